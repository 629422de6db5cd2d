<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.RyEditFrame" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>人员信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p><asp:HyperLink id="HL_Ry_JBQK" runat="server" Text="基本情况" />
		<asp:HyperLink id="HL_Ry_GLZS" runat="server" Text="管理证书" />
		<asp:HyperLink id="HL_Ry_PJPY" runat="server" Text="个人荣誉" />
		<asp:HyperLink id="HL_Ry_XZCF" runat="server" Text="行政处罚" />
		<asp:HyperLink id="HL_Ry_DDQK" runat="server" Text="调动情况" /></p>
	<iframe id="content" name="content" src="<%= pageUrl %>" width="100%" height="600"></iframe>
</form>
</body>
</html>
