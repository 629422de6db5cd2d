<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Qyzz_View" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>企业资质</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<sky:PowerDataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:TemplateColumn HeaderText="资质类别"><ItemTemplate>
				<a href='Qyzz_View.aspx?InnerNo=<%# Eval("InnerNo") %>&amp;Enterprise_ID=<%# Eval("Enterprise_ID") %>'><%# Eval("type_id") %></a>
			</ItemTemplate></asp:TemplateColumn>
			<asp:BoundColumn DataField="MainFlag" HeaderText="主/增项" />
			<asp:BoundColumn DataField="level_id" HeaderText="资质等级" />
		</Columns>
	</sky:PowerDataGrid>
	<asp:Panel id="PanelView" runat="server">
	<table border="1" id="Qyzz">
		<tr><td>主/增项</td><td><%= dr["MainFlag"] %></td><td>资质类别</td><td><%= dr["type_id"] %></td></tr>
		<tr><td>资质等级</td><td><%= dr["level_id"] %></td><td>发证机关</td><td><%= dr["visa_unit"] %></td></tr>
		<tr><td>资质证书号</td><td colspan="3"><%= dr["zzzsh"] %></td></tr>
	</table>
	</asp:Panel>
</form>
</body>
</html>
