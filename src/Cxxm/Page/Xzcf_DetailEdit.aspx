<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Xzcf_DetailEdit" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>行政处罚</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p>工程名称 <asp:TextBox id="TB_gcmc" runat="server" ReadOnly="true" /></p>
	<asp:PlaceHolder id="PH_Xzcf" runat="server">
	<p>处罚种类 <asp:TextBox id="NONULLTEXTBOX_cfzl" runat="server" /></p>
	<p>处罚部门 <asp:DropDownList id="NONULLDROPDOWNLIST_cfbm" runat="server" /></p>
	<p>处罚日期 <asp:TextBox id="NONULLTEXTBOX_cfrq" runat="server" /></p>
	<p>批准文号 <asp:TextBox id="TB_pzwh" runat="server" /></p>
	<p>处罚情况 <asp:TextBox id="TB_cfqk" runat="server" TextMode="MultiLine" /></p>
	</asp:PlaceHolder>
	<p><asp:Button id="Btn_Save" runat="server" Text="保存" /> <asp:Button id="Btn_Cancel" runat="server" Text="取消" /></p>
</form>
</body>
</html>
