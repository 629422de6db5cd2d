<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Ryddrz_View" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>调动情况</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:Label id="LblMsg" runat="server" />
	<sky:PowerDataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:BoundColumn DataField="FromEnterpName" HeaderText="原单位" />
			<asp:BoundColumn DataField="ToEnterpName" HeaderText="调入单位" />
			<asp:BoundColumn DataField="ddrq" HeaderText="调动日期" DataFormatString="{0:d}" />
		</Columns>
	</sky:PowerDataGrid>
</form>
</body>
</html>
