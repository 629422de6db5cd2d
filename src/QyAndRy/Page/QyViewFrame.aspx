<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.QyViewFrame" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>企业信息</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p><asp:HyperLink id="HL_Qy_JBQK" runat="server" Text="基本情况" />
		<asp:HyperLink id="HL_Qy_ZZLB" runat="server" Text="资质类别" />
		<asp:HyperLink id="HL_Qy_GLZS" runat="server" Text="管理证书" />
		<asp:HyperLink id="HL_Qy_QYRY" runat="server" Text="企业荣誉" />
		<asp:HyperLink id="HL_Qy_XZCF" runat="server" Text="行政处罚" />
		<asp:HyperLink id="HL_Qy_CDGC" runat="server" Text="承担工程" />
		<asp:HyperLink id="HL_Qy_RYQK" runat="server" Text="人员情况" />
		<asp:HyperLink id="HL_Qy_ZCRY" runat="server" Text="注册人员" /></p>
	<iframe id="content" name="content" src="<%= pageUrl %>" width="100%" height="600"></iframe>
</form>
</body>
</html>
