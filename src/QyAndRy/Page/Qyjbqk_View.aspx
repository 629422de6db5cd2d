<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Qyjbqk_View" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>企业基本情况</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<table border="1">
		<tr><td>企业名称</td><td id="enterp_nam"><%= dr["enterp_nam"] %></td></tr>
		<tr><td>企业编号</td><td><%= dr["Enterprise_ID"] %></td></tr>
		<tr><td>企业分类</td><td><%= dr["QyFl"] %></td></tr>
		<tr><td>详细地址</td><td><%= dr["detail_add"] %></td></tr>
		<tr><td>邮编</td><td><%= dr["detail_zipcode"] %></td></tr>
		<tr><td>联系人</td><td><%= dr["Qylxr"] %></td></tr>
		<tr><td>联系电话</td><td><%= dr["qylxdh"] %></td></tr>
		<tr><td>传真</td><td><%= dr["fax_code"] %></td></tr>
		<tr><td>电子邮件</td><td><%= dr["email_name"] %></td></tr>
		<tr><td>网址</td><td><%= dr["web_address"] %></td></tr>
		<tr><td>主管部门</td><td><%= dr["chie_admin"] %></td></tr>
		<tr><td>备注</td><td><%= dr["bz"] %></td></tr>
		<tr><td>主项资质</td><td><%= drQyzz["type_id"] %> <%= drQyzz["level_id"] %></td></tr>
		<tr><td>资质证书号</td><td id="zzzsh"><%= drQyzz["zzzsh"] %></td></tr>
		<tr><td>发证机关</td><td><%= drQyzz["visa_unit"] %></td></tr>
	</table>
	<asp:PlaceHolder id="PH_Wdqy" runat="server" Visible="false">
	<table border="1">
		<tr><td>驻昆地址</td><td id="address"><%= drWdqy["address"] %></td></tr>
		<tr><td>邮编</td><td><%= drWdqy["zipcode"] %></td></tr>
		<tr><td>传真</td><td><%= drWdqy["faxcode"] %></td></tr>
		<tr><td>联系人</td><td><%= drWdqy["lxr"] %></td></tr>
		<tr><td>联系电话</td><td><%= drWdqy["lxdh"] %></td></tr>
		<tr><td>委托法人</td><td><%= drWdqy["wtfrxm"] %> <%= drWdqy["wtfrzw"] %> <%= drWdqy["wtfrdh"] %> <%= drWdqy["wtfrsj"] %></td></tr>
		<tr><td>授权期限</td><td><%= drWdqy["sqqx"] %></td></tr>
		<tr><td>承接业务范围</td><td><%= drWdqy["cjywfw"] %></td></tr>
	</table>
	</asp:PlaceHolder>
</form>
</body>
</html>
