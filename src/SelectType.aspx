<%@ Page language="c#" Inherits="EntPerson.SelectType" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>诚信管理系统</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p>欢迎您：<span id="LoginName"><%=LoginName%></span> <asp:Label id="LBStatus" runat="server" Visible="false" />
		<asp:LinkButton id="Btn_Exit" runat="server" Text="退出" /></p>
	<p><asp:Image id="Img_QyAndRy" runat="server" Visible="false" AlternateText="当前" />
		<asp:HyperLink id="HLnk_QyAndRy" runat="server" Text="企业及人员信息管理" />
		<asp:Image id="Img_Cxxm" runat="server" Visible="false" AlternateText="当前" />
		<asp:HyperLink id="HLnk_Cxxm" runat="server" Text="诚信项目管理" /></p>
	<asp:Panel id="PanelQy" runat="server">
	<table border="1" id="Counts">
		<tr><th></th><th>总数</th><th>已审</th><th>未审</th></tr>
		<asp:Panel id="PanelQyTj" runat="server">
		<tr id="Qy"><td>企业</td><td><%=QyTotalNumber%></td><td><%=QyYsNumber%></td><td><%=QyWsNumber%></td></tr>
		</asp:Panel>
		<tr id="QyRy"><td>企业获奖</td><td><%=QyRyTotalNumber%></td><td><%=QyRyYsNumber%></td><td><%=QyRyWsNumber%></td></tr>
		<tr id="QyBlJl"><td>企业不良记录</td><td><%=QyBlJlTotalNumber%></td><td><%=QyBlJlYsNumber%></td><td><%=QyBlJlWsNumber%></td></tr>
		<tr id="QyGlRy"><td>管理人员</td><td><%=QyGlRyTotalNumber%></td><td><%=QyGlRyYsNumber%></td><td><%=QyGlRyWsNumber%></td></tr>
		<tr id="QyJsRy"><td>技术人员</td><td><%=QyJsRyTotalNumber%></td><td><%=QyJsRyYsNumber%></td><td><%=QyJsRyWsNumber%></td></tr>
		<tr id="QyZcRy"><td>注册人员</td><td><%=QyZcRyTotalNumber%></td><td><%=QyZcRyYsNumber%></td><td><%=QyZcRyWsNumber%></td></tr>
	</table>
	</asp:Panel>
	<asp:Panel id="PanelXm" runat="server">
	<table border="1">
		<tr id="Xm"><td>项目</td><td><%=XmTotalNumber%></td><td><%=XmYsNumber%></td><td><%=XmWsNumber%></td></tr>
		<tr id="XmRy"><td>项目获奖</td><td><%=XmRyTotalNumber%></td><td><%=XmRyYsNumber%></td><td><%=XmRyWsNumber%></td></tr>
		<tr id="XmBlJl"><td>项目不良记录</td><td><%=XmBlJlTotalNumber%></td><td><%=XmBlJlYsNumber%></td><td><%=XmBlJlWsNumber%></td></tr>
	</table>
	</asp:Panel>
</form>
</body>
</html>
