<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.SelectPerson" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>选择人员</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:PlaceHolder id="PH_Search" runat="server">
	<p>姓名<asp:TextBox id="TB_name" runat="server" /> 证书编号<asp:TextBox id="TB_numb" runat="server" />
		身份证号<asp:TextBox id="TB_sfzh" runat="server" />
	</asp:PlaceHolder>
		<asp:ImageButton id="Imagebutton1" runat="server" AlternateText="查询" /></p>
	<sky:PowerDataGrid id="PDGrd_Person" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:ButtonColumn CommandName="Select" Text="选择" />
			<asp:BoundColumn DataField="Person_ID" HeaderText="人员编号" />
			<asp:BoundColumn DataField="name" HeaderText="姓名" />
			<asp:BoundColumn DataField="numb" HeaderText="证书编号" />
		</Columns>
	</sky:PowerDataGrid>
	<asp:Button id="Btn_Save" runat="server" Text="确定" /> <asp:Button id="Btn_Cancel" runat="server" Text="取消" />
</form>
</body>
</html>
