<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Qyglzs_View" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>管理证书</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<sky:PowerDataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:TemplateColumn HeaderText="证书名称"><ItemTemplate>
				<a href='Qyglzs_View.aspx?InnerNo=<%# Eval("InnerNo") %>&amp;Enterprise_ID=<%# Eval("Enterprise_ID") %>'><%# Eval("zsmc") %></a>
			</ItemTemplate></asp:TemplateColumn>
			<asp:BoundColumn DataField="zsbfdw" HeaderText="颁发单位" />
			<asp:BoundColumn DataField="status" HeaderText="状态" />
		</Columns>
	</sky:PowerDataGrid>
	<asp:Panel id="PanelTemp" runat="server">
	<table border="1" id="Qyglzs">
		<tr><td>证书名称</td><td><%= dr["zsmc"] %></td><td>颁发单位</td><td><%= dr["zsbfdw"] %></td></tr>
		<tr><td>颁发时间</td><td><%= dr["zsbfsj"] %></td><td>状态</td><td><%= dr["status"] %></td></tr>
		<tr><td>有效期起</td><td><%= dr["zsyxqsj"] %></td><td>有效期止</td><td><%= dr["zsyxzsj"] %></td></tr>
		<tr><td>说明</td><td colspan="3"><%= dr["zssm"] %></td></tr>
	</table>
	<p><asp:LinkButton id="LinkButtonLook" runat="server" Text="查看证书图片" />
		<asp:Label id="Label_Error" runat="server" Visible="false" /></p>
	<asp:Image id="Image1" runat="server" Visible="false" AlternateText="证书图片" />
	</asp:Panel>
</form>
</body>
</html>
