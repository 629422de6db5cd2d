<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Ryxyqk_Detail" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>人员信用情况</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p><asp:Button id="btnNew" runat="server" Text="新增" /> <asp:Button id="btnSave" runat="server" Text="保存" /> <asp:Button id="btnCancel" runat="server" Text="取消" /></p>
</form>
</body>
</html>
