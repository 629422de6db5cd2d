<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.QyAndRyZc" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>用户注册</title></head>
<body>
<form id="NewUser" method="post" runat="server">
	<p>用户类型 <asp:DropDownList id="NoNullDropDownList_userType" runat="server" AutoPostBack="true">
		<asp:ListItem>企业用户</asp:ListItem><asp:ListItem>管理用户</asp:ListItem></asp:DropDownList></p>
	<p>用户名 <asp:TextBox id="NoNullTextBox_loginName" runat="server" /></p>
	<p>密码 <asp:TextBox id="NoNullTextBox_password" runat="server" TextMode="Password" /></p>
	<p>确认密码 <asp:TextBox id="NoNullTB_password" runat="server" TextMode="Password" />
		<asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="NoNullTB_password" ControlToCompare="NoNullTextBox_password" ErrorMessage="两次输入的密码不一致" /></p>
	<asp:Panel id="PanelQy" runat="server">
		<p>企业类型 <asp:DropDownList id="NONULLDropdownlist_QyType" runat="server" /></p>
		<p>企业分类 <asp:DropDownList id="NONULLDropdownlist_QyFl" runat="server" /></p>
		<p>企业名称 <asp:TextBox id="NONULLTEXTBOX_enterp_nam" runat="server" /></p>
		<p>详细地址 <asp:TextBox id="NONULLTextbox_detail_add" runat="server" /></p>
		<p>联系电话 <asp:TextBox id="NONULLTextbox_qylxdh" runat="server" /></p>
	</asp:Panel>
	<asp:Panel id="PanelGLRY" runat="server">
		<p>真实姓名 <asp:TextBox id="TextBox_userRealName" runat="server" /></p>
		<p>性别 <asp:DropDownList id="TextBox_userSex" runat="server"><asp:ListItem>男</asp:ListItem><asp:ListItem>女</asp:ListItem></asp:DropDownList></p>
		<p>单位名称 <asp:TextBox id="TextBox_OrgName" runat="server" /></p>
		<p>部门 <asp:TextBox id="TextBox_OrgUnitName" runat="server" /></p>
		<p>省份 <asp:TextBox id="TextBox_UserState" runat="server" /></p>
		<p>城市 <asp:TextBox id="TextBox_UserCity" runat="server" /></p>
		<p>邮编 <asp:TextBox id="TextBox_UserZipcode" runat="server" /></p>
		<p>地址 <asp:TextBox id="TextBox_UserAddress" runat="server" /></p>
		<p>电话 <asp:TextBox id="TextBox_UserTel" runat="server" /></p>
		<p>传真 <asp:TextBox id="TextBox_UserFax" runat="server" /></p>
	</asp:Panel>
	<p><asp:Button id="BT_Next" runat="server" Text="下一步" /> <asp:Button id="BT_Save" runat="server" Text="注册" /></p>
</form>
</body>
</html>
