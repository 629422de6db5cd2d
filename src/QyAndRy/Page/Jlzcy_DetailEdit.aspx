<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Jlzcy_DetailEdit" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>监理组成员</title></head>
<body>
<form id="Form_Cxxm_Detail" method="post" runat="server">
	<asp:PlaceHolder id="PH_Jlzcy" runat="server">
	<table>
		<tr><td>成员</td><td><asp:TextBox id="TEXTBOX_jlgcsid" runat="server" /> <asp:TextBox id="TEXTBOX_jldwfzr" runat="server" /> <asp:LinkButton id="LnkBtn_Zj" runat="server" Text="选择" /></td></tr>
		<tr><td>资格</td><td><asp:DropDownList id="NONULLDROPDOWNLIST_mana_qualitype" runat="server" /></td></tr>
		<tr><td>职务</td><td><asp:DropDownList id="NONULLDROPDOWNLIST_mana_zw" runat="server" /></td></tr>
	</table>
	</asp:PlaceHolder>
	<asp:Button id="Btn_Save" runat="server" Text="保存" /> <asp:Button id="Btn_Cancel" runat="server" Text="取消" />
</form>
</body>
</html>
