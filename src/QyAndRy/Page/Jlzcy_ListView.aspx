<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Jlzcy_ListView" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>监理项目</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:PlaceHolder id="PH_Jlzcy" runat="server">
	<table>
		<tr><td>工程名称</td><td><asp:TextBox id="NONULLTEXTBOX_gcmc" runat="server" /></td></tr>
		<tr><td>建设单位</td><td><asp:TextBox id="NONULLTEXTBOX_jsdw" runat="server" /></td></tr>
		<tr><td>工地电话</td><td><asp:TextBox id="NONULLTEXTBOX_gdlxdh" runat="server" /></td></tr>
		<tr><td>专业</td><td><asp:DropDownList id="NONULLDROPDOWNLIST_zjzy" runat="server" /></td></tr>
		<tr><td>总监</td><td><asp:TextBox id="NONULLTEXTBOX_jlgcsid" runat="server" /> <asp:TextBox id="NONULLTEXTBOX_jldwfzr" runat="server" /></td></tr>
	</table>
	</asp:PlaceHolder>
	<sky:PowerDataGrid id="PDGrd_Jlzcy" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:BoundColumn DataField="jlgcsid" HeaderText="人员编号" />
			<asp:BoundColumn DataField="jldwfzr" HeaderText="姓名" />
			<asp:BoundColumn DataField="mana_qualitype" HeaderText="资格" />
			<asp:BoundColumn DataField="mana_zw" HeaderText="职务" />
		</Columns>
	</sky:PowerDataGrid>
</form>
</body>
</html>
