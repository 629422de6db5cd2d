<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Qyxy_Detail" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>信用情况</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:PlaceHolder id="PlaceHolder1" runat="server" />
	<p><asp:Button id="btnNew" runat="server" Text="新增" /> <asp:Button id="btnSave" runat="server" Text="保存" />
		<asp:Button id="btnCancel" runat="server" Text="取消" /></p>
	<sky:PowerDataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="false" />
</form>
</body>
</html>
