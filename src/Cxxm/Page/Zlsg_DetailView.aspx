<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Zlsg_DetailView" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>质量事故</title></head>
<body>
<% System.Data.DataRow r = objZlsg_DetailViewBLL.ViewDR; %>
<table border="1">
	<asp:PlaceHolder id="PH_Item" runat="server">
	<tr><td>工程名称</td><td><%=objZlsg_DetailViewBLL.ViewDR["gcmc"]%></td></tr>
	<tr><td>施工单位</td><td><%=objZlsg_DetailViewBLL.ViewDR["enterp_nam"]%></td></tr>
	<tr><td>项目经理</td><td><%=objZlsg_DetailViewBLL.ViewDR["name"]%></td></tr>
	</asp:PlaceHolder>
	<asp:PlaceHolder id="PH_Enterp" runat="server">
	<tr><td>企业编号</td><td><%=objZlsg_DetailViewBLL.ViewDR["Enterprise_ID"]%></td></tr>
	<tr><td>企业名称</td><td><%=objZlsg_DetailViewBLL.ViewDR["enterp_nam"]%></td></tr>
	</asp:PlaceHolder>
	<tr><td>事故标题</td><td><%=r["sgbt"]%></td></tr>
	<tr><td>发生日期</td><td><%=r["sgfsrq"]%></td></tr>
	<tr><td>发生地点</td><td><%=r["sgfsdd"]%></td></tr>
	<tr><td>登记部门</td><td><%=r["djbm"]%></td></tr>
	<tr><td>事故描述</td><td><%=r["sgms"]%></td></tr>
</table>
<iframe src="ReferQy_List.aspx?PageType=ZLSG&amp;Accident_ID=<%=r["accident_id"]%>" width="100%"></iframe>
<iframe src="ReferRy_List.aspx?PageType=ZLSG&amp;Accident_ID=<%=r["accident_id"]%>" width="100%"></iframe>
</body>
</html>
