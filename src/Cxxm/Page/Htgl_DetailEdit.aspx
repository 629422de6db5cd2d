<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Htgl_DetailEdit" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>合同管理</title></head>
<body>
<asp:Label id="Lbl_Msg" runat="server" Visible="false" Text="您没有查看合同管理信息的权限！" />
<form id="Form1" method="post" runat="server">
	<p>工程名称 <asp:TextBox id="TB_gcmc" runat="server" ReadOnly="true" />
		<asp:CheckBox id="ChB_Verify" runat="server" Text="审核" AutoPostBack="true" Enabled="false" /></p>
	<asp:PlaceHolder id="PH_Htgl" runat="server">
	<p>实际工期 <asp:TextBox id="NONULLTEXTBOX_sjgq" runat="server" ReadOnly="true" /></p>
	<p>实际开工日期 <asp:TextBox id="NONULLTEXTBOX_sjkgrq" runat="server" ReadOnly="true" /></p>
	<p>实际竣工日期 <asp:TextBox id="NONULLTEXTBOX_sjjgrq" runat="server" ReadOnly="true" /></p>
	<p>实际完成造价 <asp:TextBox id="NONULLTEXTBOX_sjwczj" runat="server" ReadOnly="true" /></p>
	<p>实际完成面积 <asp:TextBox id="TB_sjwcmj" runat="server" ReadOnly="true" /></p>
	<p>合同实施情况 <asp:TextBox id="TB_htssqk" runat="server" TextMode="MultiLine" ReadOnly="true" /></p>
	</asp:PlaceHolder>
	<p><asp:Label id="Lbl_Message" runat="server" Text="您没有编辑该合同信息的权限，只能查看。" />
		<asp:Button id="Btn_Save" runat="server" Visible="false" Text="保存" /> <asp:Button id="Btn_Cancel" runat="server" Text="返回" /></p>
</form>
</body>
</html>
