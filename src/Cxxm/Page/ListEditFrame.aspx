<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.ListEditFrame" AutoEventWireup="true" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>诚信项目管理</title></head>
<body>
	<p><asp:HyperLink id="HLnk_Cxsy" runat="server" Text="模块首页" />
		<asp:HyperLink id="HLnk_Xmdj" runat="server" Text="项目登记" />
		<asp:HyperLink id="HLnk_Pjpy" runat="server" Text="评奖评优" />
		<asp:HyperLink id="HLnk_Xzcf" runat="server" Text="行政处罚" />
		<asp:HyperLink id="HLnk_Zlsg" runat="server" Text="质量事故" />
		<asp:HyperLink id="HLnk_Aqsg" runat="server" Text="安全事故" />
		<asp:HyperLink id="HLnk_Htgl" runat="server" Text="合同管理" /></p>
	<iframe id="mainFrame" name="mainFrame" src="<%=frameUrl%>" width="100%" height="600"></iframe>
</body>
</html>
