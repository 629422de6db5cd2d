<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Xzcf_DetailView" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>行政处罚</title></head>
<body>
<% System.Data.DataRow r = objXzcf_DetailViewBLL.ViewDR; %>
<table border="1">
	<asp:PlaceHolder id="PH_Item" runat="server">
	<tr><td>工程名称</td><td><%=objXzcf_DetailViewBLL.ViewDR["gcmc"]%></td></tr>
	<tr><td>施工单位</td><td><%=objXzcf_DetailViewBLL.ViewDR["enterp_nam"]%></td></tr>
	<tr><td>项目经理</td><td><%=objXzcf_DetailViewBLL.ViewDR["name"]%></td></tr>
	</asp:PlaceHolder>
	<asp:PlaceHolder id="PH_Enterp" runat="server">
	<tr><td>企业编号</td><td><%=objXzcf_DetailViewBLL.ViewDR["Enterprise_ID"]%></td></tr>
	<tr><td>企业名称</td><td><%=objXzcf_DetailViewBLL.ViewDR["enterp_nam"]%></td></tr>
	</asp:PlaceHolder>
	<asp:PlaceHolder id="PH_Person" runat="server">
	<tr><td>人员编号</td><td><%=objXzcf_DetailViewBLL.ViewDR["rybh"]%></td></tr>
	<tr><td>姓名</td><td><%=objXzcf_DetailViewBLL.ViewDR["ryxm"]%></td></tr>
	</asp:PlaceHolder>
	<tr><td>违法种类</td><td><%=r["wfzl"]%></td></tr>
	<tr><td>处罚种类</td><td><%=r["cfzl"]%></td></tr>
	<tr><td>处罚部门</td><td><%=r["cfbm"]%></td></tr>
	<tr><td>处罚日期</td><td><%=r["cfrq"]%></td></tr>
	<tr><td>批准文号</td><td><%=r["pzwh"]%></td></tr>
	<tr><td>处罚情况</td><td><%=r["cfqk"]%></td></tr>
</table>
<iframe src="ReferQy_List.aspx?PageType=XZCF&amp;Penalty_ID=<%=r["penalty_id"]%>" width="100%"></iframe>
<iframe src="ReferRy_List.aspx?PageType=XZCF&amp;Penalty_ID=<%=r["penalty_id"]%>" width="100%"></iframe>
</body>
</html>
