<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Qyjbqk_Detail" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>企业基本情况</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:Label id="Label_msg" runat="server" Visible="false" Text="您没有修改该企业信息的权限" />
	<asp:PlaceHolder id="PlaceHolder_BDQY" runat="server">
		<p>企业类型 <asp:DropDownList id="NONULLDropdownlist_QyType" runat="server" /></p>
		<p>企业分类 <asp:DropDownList id="NONULLDropdownlist_QyFl" runat="server" AutoPostBack="true" /></p>
		<p>企业名称 <asp:TextBox id="NONULLTextBox_enterp_nam" runat="server" /></p>
		<p>详细地址 <asp:TextBox id="NONULLTextBox_detail_add" runat="server" /></p>
		<p>邮编 <asp:TextBox id="Textbox_detail_zipcode" runat="server" /></p>
		<p>联系电话 <asp:TextBox id="NONULLTextBox_qylxdh" runat="server" /></p>
		<p>联系人 <asp:TextBox id="NONULLTextBox_Qylxr" runat="server" /></p>
		<p>传真 <asp:TextBox id="Textbox_fax_code" runat="server" /></p>
		<p>电子邮件 <asp:TextBox id="TEXTBOX_email_name" runat="server" /></p>
		<p>网址 <asp:TextBox id="Textbox_web_address" runat="server" /></p>
		<p>主管部门 <asp:TextBox id="NONULLTextBox_chie_admin" runat="server" /></p>
		<p>备注 <asp:TextBox id="TB_bz" runat="server" TextMode="MultiLine" /></p>
	</asp:PlaceHolder>
	<asp:PlaceHolder id="PH_Qyzz" runat="server">
		<p>主项资质证书号 <asp:TextBox id="NONULLTextBox_zzzsh" runat="server" /></p>
	</asp:PlaceHolder>
	<asp:Panel id="PanelWdqy" runat="server">
		<p>驻昆地址 <asp:TextBox id="NONULLTextbox_address" runat="server" /></p>
		<p>邮编 <asp:TextBox id="Textbox_zipcode" runat="server" /></p>
		<p>传真 <asp:TextBox id="Textbox_faxcode" runat="server" /></p>
		<p>联系人 <asp:TextBox id="NONULLTextBox_lxr" runat="server" /></p>
		<p>联系电话 <asp:TextBox id="NONULLTextBox_lxdh" runat="server" /></p>
		<p>委托法人姓名 <asp:TextBox id="NONULLTextbox_wtfrxm" runat="server" /></p>
		<p>委托法人职务 <asp:TextBox id="NONULLTextbox_wtfrzw" runat="server" /></p>
		<p>委托法人电话 <asp:TextBox id="NONULLTextBox_wtfrdh" runat="server" /></p>
		<p>委托法人手机 <asp:TextBox id="Textbox_wtfrsj" runat="server" /></p>
		<p>授权期限 <asp:TextBox id="NONULLTextBox_sqqx" runat="server" /></p>
		<p>承接业务范围 <asp:TextBox id="TextBox_cjywfw" runat="server" TextMode="MultiLine" /></p>
	</asp:Panel>
	<p><asp:Button id="Button1" runat="server" Text="保存" /> <asp:Button id="Button2" runat="server" Text="关闭" /></p>
</form>
</body>
</html>
