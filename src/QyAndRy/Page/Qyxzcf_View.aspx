<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Qyxzcf_View" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>行政处罚</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p><asp:Label id="Label1" runat="server" /></p>
	<sky:PowerDataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:BoundColumn DataField="cfzl" HeaderText="处罚种类" />
			<asp:BoundColumn DataField="cfbm" HeaderText="处罚部门" />
			<asp:BoundColumn DataField="cfrq" HeaderText="处罚日期" DataFormatString="{0:d}" />
		</Columns>
	</sky:PowerDataGrid>
	<p><asp:Label id="status" runat="server" /></p>
	<sky:PowerDataGrid id="MyDataGridXm" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:BoundColumn DataField="itm_number" HeaderText="项目编号" />
			<asp:BoundColumn DataField="wfzl" HeaderText="违法种类" />
			<asp:BoundColumn DataField="cfzl" HeaderText="处罚种类" />
			<asp:BoundColumn DataField="cfbm" HeaderText="处罚部门" />
			<asp:BoundColumn DataField="cfrq" HeaderText="处罚日期" DataFormatString="{0:d}" />
		</Columns>
	</sky:PowerDataGrid>
</form>
</body>
</html>
