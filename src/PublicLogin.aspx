<%@ Page language="c#" Inherits="WebPlat.PublicLogin" AutoEventWireup="false" %>
<%-- Stand-in for the WebPlat platform's sign-in page (its code is in stubs/WebPlat). --%>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>登录</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p>用户名 <asp:TextBox id="TB_LoginName" runat="server" /></p>
	<p>密码 <asp:TextBox id="TB_Password" runat="server" TextMode="Password" /></p>
	<p><asp:Button id="Btn_Login" runat="server" Text="登录" /> <asp:Label id="Lbl_Msg" runat="server" ForeColor="Red" /></p>
	<p><a href="QyAndRy/Page/QyAndRyZc.aspx">注册</a></p>
</form>
</body>
</html>
