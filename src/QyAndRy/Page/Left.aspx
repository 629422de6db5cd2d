<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Left" AutoEventWireup="false" %>
<%@ Register TagPrefix="uc" TagName="FuncNav" Src="FuncNav.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>菜单</title></head>
<body onload="Start()">
<form id="Form1" method="post" runat="server">
	<uc:FuncNav id="FuncNav1" runat="server" />
</form>
</body>
</html>
