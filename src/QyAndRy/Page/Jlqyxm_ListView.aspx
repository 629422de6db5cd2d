<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Jlqyxm_ListView" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>选择监理项目</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<sky:PowerDataGrid id="PDGrd_Jlqyxm" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:BoundColumn DataField="RecID" HeaderText="编号" />
			<asp:BoundColumn DataField="gcmc" HeaderText="工程名称" />
			<asp:BoundColumn DataField="jsdw" HeaderText="建设单位" />
			<asp:BoundColumn DataField="gdlxdh" HeaderText="工地电话" />
			<asp:BoundColumn DataField="zjzy" HeaderText="专业" />
			<asp:BoundColumn DataField="jlgcsid" HeaderText="总监编号" />
			<asp:BoundColumn DataField="jldwfzr" HeaderText="总监" />
			<asp:ButtonColumn CommandName="Select" Text="选择" />
		</Columns>
	</sky:PowerDataGrid>
	<asp:Button id="Btn_Save" runat="server" Text="确定" /> <asp:Button id="Btn_Cancel" runat="server" Text="取消" />
</form>
</body>
</html>
