<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Ryjbqk_View" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>人员基本情况</title></head>
<body>
<form id="Form1" method="post" runat="server">
<% if (dr != null) { %>
	<table border="1">
		<tr><td>人员类型</td><td><%= RyType %></td></tr>
		<tr><td>姓名</td><td><%= dr["name"] %></td></tr>
		<tr><td>身份证号</td><td><%= dr["sfzh"] %></td></tr>
		<tr><td>证书编号</td><td><%= dr["numb"] %></td></tr>
		<tr><td>专业</td><td><%= dr["zy"] %></td></tr>
		<tr><td>资质等级</td><td><%= dr["qualigrade"] %></td></tr>
		<tr><td>职称</td><td><%= dr["zc"] %></td></tr>
		<tr><td>职务</td><td><%= dr["zw"] %></td></tr>
		<tr><td>学历</td><td><%= dr["xl"] %></td></tr>
		<tr><td>电话</td><td><%= dr["tel"] %></td></tr>
		<tr><td>手机</td><td><%= dr["mobile"] %></td></tr>
		<asp:PlaceHolder id="PH_Jlry" runat="server" Visible="false"><tr><td>岗检证书</td><td><%= dr["yjkh"] %></td></tr></asp:PlaceHolder>
	</table>
<% } %>
</form>
</body>
</html>
