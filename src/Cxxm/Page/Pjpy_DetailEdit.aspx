<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Pjpy_DetailEdit" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>评奖评优</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p>工程名称 <asp:TextBox id="TB_gcmc" runat="server" ReadOnly="true" /></p>
	<asp:PlaceHolder id="PH_Pjpy" runat="server">
	<p>奖惩类型 <asp:DropDownList id="NONULLDROPDOWNLIST_cred_type" runat="server" AutoPostBack="true" /></p>
	<p>奖项名称 <asp:DropDownList id="NONULLDROPDOWNLIST_cred_nam" runat="server" /></p>
	<p>评定部门 <asp:DropDownList id="NONULLDROPDOWNLIST_cred_dept" runat="server" /></p>
	<p>评定日期 <asp:TextBox id="NONULLTEXTBOX_cred_dat" runat="server" /></p>
	<p>批准文号 <asp:TextBox id="TB_pzwh" runat="server" /></p>
	<p>获奖情况 <asp:TextBox id="TB_cred_detail" runat="server" TextMode="MultiLine" /></p>
	</asp:PlaceHolder>
	<p><asp:Button id="Btn_Save" runat="server" Text="保存" /> <asp:Button id="Btn_Cancel" runat="server" Text="取消" /></p>
</form>
</body>
</html>
