<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Zlsg_DetailEdit" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>质量事故</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p>工程名称 <asp:TextBox id="TB_gcmc" runat="server" ReadOnly="true" /></p>
	<asp:PlaceHolder id="PH_Zlsg" runat="server">
	<p>事故标题 <asp:TextBox id="NONULLTEXTBOX_sgbt" runat="server" /></p>
	<p>发生日期 <asp:TextBox id="NONULLTEXTBOX_sgfsrq" runat="server" /></p>
	<p>发生地点 <asp:TextBox id="TB_sgfsdd" runat="server" /></p>
	<p>登记部门 <asp:DropDownList id="NONULLDROPDOWNLIST_djbm" runat="server" /></p>
	<p>事故描述 <asp:TextBox id="TB_sgms" runat="server" TextMode="MultiLine" /></p>
	</asp:PlaceHolder>
	<p><asp:Button id="Btn_Save" runat="server" Text="保存" /> <asp:Button id="Btn_Cancel" runat="server" Text="取消" /></p>
</form>
</body>
</html>
