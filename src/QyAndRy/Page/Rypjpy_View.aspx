<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Rypjpy_View" AutoEventWireup="true" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>个人荣誉</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p><asp:Label id="Label1" runat="server" /></p>
	<sky:PowerDataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:BoundColumn DataField="cred_nam" HeaderText="荣誉名称" />
			<asp:BoundColumn DataField="cred_dat" HeaderText="获奖日期" DataFormatString="{0:d}" />
			<asp:BoundColumn DataField="cred_dept" HeaderText="评定部门" />
		</Columns>
	</sky:PowerDataGrid>
	<p><asp:Label id="status" runat="server" /></p>
	<sky:PowerDataGrid id="MyDataGridXm" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:BoundColumn DataField="gcmc" HeaderText="工程名称" />
			<asp:BoundColumn DataField="cred_type" HeaderText="奖项类别" />
			<asp:BoundColumn DataField="cred_nam" HeaderText="奖项名称" />
			<asp:BoundColumn DataField="cred_dat" HeaderText="获奖日期" DataFormatString="{0:d}" />
			<asp:BoundColumn DataField="cred_dept" HeaderText="评定部门" />
		</Columns>
	</sky:PowerDataGrid>
</form>
</body>
</html>
