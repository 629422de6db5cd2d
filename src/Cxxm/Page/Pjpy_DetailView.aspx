<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Pjpy_DetailView" AutoEventWireup="true" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>评奖评优</title></head>
<body>
<% System.Data.DataRow r = objPjpy_DetailViewBLL.ViewDR; %>
<table border="1">
	<asp:PlaceHolder id="PH_Item" runat="server">
	<tr><td>工程名称</td><td><%=objPjpy_DetailViewBLL.ViewDR["gcmc"]%></td></tr>
	<tr><td>施工单位</td><td><%=objPjpy_DetailViewBLL.ViewDR["enterp_nam"]%></td></tr>
	<tr><td>项目经理</td><td><%=objPjpy_DetailViewBLL.ViewDR["name"]%></td></tr>
	</asp:PlaceHolder>
	<asp:PlaceHolder id="PH_Enterp" runat="server">
	<tr><td>企业编号</td><td><%=objPjpy_DetailViewBLL.ViewDR["Enterprise_ID"]%></td></tr>
	<tr><td>企业名称</td><td><%=objPjpy_DetailViewBLL.ViewDR["enterp_nam"]%></td></tr>
	</asp:PlaceHolder>
	<asp:PlaceHolder id="PH_Person" runat="server">
	<tr><td>人员编号</td><td><%=objPjpy_DetailViewBLL.ViewDR["rybh"]%></td></tr>
	<tr><td>姓名</td><td><%=objPjpy_DetailViewBLL.ViewDR["ryxm"]%></td></tr>
	</asp:PlaceHolder>
	<tr><td>奖惩类型</td><td><%=r["cred_type"]%></td></tr>
	<tr><td>奖项名称</td><td><%=r["cred_nam"]%></td></tr>
	<tr><td>评定部门</td><td><%=r["cred_dept"]%></td></tr>
	<tr><td>评定日期</td><td><%=r["cred_dat"]%></td></tr>
	<tr><td>批准文号</td><td><%=r["pzwh"]%></td></tr>
	<tr><td>详细情况</td><td><%=r["cred_detail"]%></td></tr>
</table>
<iframe src="ReferQy_List.aspx?PageType=PJPY&amp;Prize_ID=<%=r["prize_id"]%>" width="100%"></iframe>
<iframe src="ReferRy_List.aspx?PageType=PJPY&amp;Prize_ID=<%=r["prize_id"]%>" width="100%"></iframe>
</body>
</html>
