<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Ryglzs_View" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>管理证书</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p>姓名 <%= ryName %></p>
	<sky:PowerDataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:TemplateColumn HeaderText="证书名称"><ItemTemplate><asp:HyperLink runat="server" Text='<%# Eval("zsmc") %>'
				NavigateUrl='<%# "Ryglzs_View.aspx?InnerNo=" + Eval("InnerNo") + "&Person_ID=" + Eval("Person_ID") + "&Enterprise_ID=" + Request.QueryString["Enterprise_ID"] + "&RyType=" + Request.QueryString["RyType"] %>' /></ItemTemplate></asp:TemplateColumn>
			<asp:BoundColumn DataField="zsbfdw" HeaderText="颁发单位" />
			<asp:BoundColumn DataField="zsyxzsj" HeaderText="有效期至" DataFormatString="{0:d}" />
		</Columns>
	</sky:PowerDataGrid>
	<asp:Panel id="PanelTemp" runat="server">
		<table border="1">
			<tr><td>证书名称</td><td><%= dr["zsmc"] %></td></tr>
			<tr><td>颁发单位</td><td><%= dr["zsbfdw"] %></td></tr>
			<tr><td>颁发时间</td><td><%= dr["zsbfsj"] %></td></tr>
			<tr><td>有效期</td><td><%= dr["zsyxqsj"] %> 至 <%= dr["zsyxzsj"] %></td></tr>
			<tr><td>状态</td><td><%= dr["status"] %></td></tr>
			<tr><td>说明</td><td><%= dr["zssm"] %></td></tr>
		</table>
		<asp:LinkButton id="LinkButtonLook" runat="server" Text="查看图片" />
	</asp:Panel>
	<asp:Label id="Label_Error" runat="server" Visible="false" />
	<asp:Image id="Image1" runat="server" Visible="false" AlternateText="证书图片" />
</form>
</body>
</html>
