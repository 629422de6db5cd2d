<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Qyjbxx_zc" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>企业注册</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:PlaceHolder id="PlaceHolderJbxx" runat="server">
		<p>企业联系人 <asp:TextBox id="NONULLTextbox_Qylxr" runat="server" /></p>
		<p>邮编 <asp:TextBox id="Textbox_detail_zipcode" runat="server" /></p>
		<p>传真 <asp:TextBox id="Textbox_fax_code" runat="server" /></p>
		<p>电子邮件 <asp:TextBox id="TEXTBOX_email_name" runat="server" /></p>
		<p>网址 <asp:TextBox id="Textbox_web_address" runat="server" /></p>
		<p>主管部门 <asp:TextBox id="Textbox_chie_admin" runat="server" /></p>
	</asp:PlaceHolder>
	<asp:PlaceHolder id="PlaceHolderQyzz" runat="server">
		<p>主项资质 <asp:DropDownList id="DROPDOWNLIST_MAINFLAG" runat="server" /></p>
		<p>资质类别 <asp:DropDownList id="NONULLDROPDOWNLIST_TYPE_ID" runat="server" /></p>
		<p>资质等级 <asp:DropDownList id="DROPDOWNLIST_LEVEL_ID" runat="server" /></p>
		<p>发证机关 <asp:DropDownList id="DROPDOWNLIST_VISA_UNIT" runat="server" /></p>
		<p>资质证书号 <asp:TextBox id="NONULLTEXTBOX_zzzsh" runat="server" /></p>
	</asp:PlaceHolder>
	<asp:Panel id="PanelWdqy" runat="server" Visible="false">
		<p>驻昆地址 <asp:TextBox id="NONULLTextbox_address" runat="server" /></p>
		<p>邮编 <asp:TextBox id="Textbox_zipcode" runat="server" /></p>
		<p>传真 <asp:TextBox id="Textbox_faxcode" runat="server" /></p>
		<p>联系人 <asp:TextBox id="NONULLTextbox_lxr" runat="server" /></p>
		<p>联系电话 <asp:TextBox id="NONULLTextbox_lxdh" runat="server" /></p>
		<p>委托法人姓名 <asp:TextBox id="NONULLTextbox_wtfrxm" runat="server" /></p>
		<p>委托法人职务 <asp:TextBox id="NONULLTextbox_wtfrzw" runat="server" /></p>
		<p>委托法人电话 <asp:TextBox id="NONULLTextbox_wtfrdh" runat="server" /></p>
		<p>委托法人手机 <asp:TextBox id="NONULLTextbox_wtfrsj" runat="server" /></p>
		<p>授权期限 <asp:TextBox id="NONULLTextbox_sqqx" runat="server" /></p>
	</asp:Panel>
	<p><asp:Button id="BT_Save" runat="server" Text="保存" /> <asp:Button id="BT_Cancel" runat="server" Text="取消" /></p>
</form>
</body>
</html>
