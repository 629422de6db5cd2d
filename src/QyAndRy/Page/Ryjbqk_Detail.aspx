<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Ryjbqk_Detail" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>人员基本情况</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p>所在单位 <asp:TextBox id="TB_SZDW" runat="server" ReadOnly="true" />
		<asp:Label id="Label_msg" runat="server" Visible="false" Text="您没有编辑该人员的权限" /></p>
	<asp:PlaceHolder id="PlaceHolder1" runat="server">
		<p>人员类型 <asp:DropDownList id="NONULLDropDownList_ryType" runat="server" AutoPostBack="true" /></p>
		<p>姓名 <asp:TextBox id="NONULLTextBox_name" runat="server" />
			身份证号 <asp:TextBox id="NONULLTextBox_sfzh" runat="server" /></p>
		<p>证书编号 <asp:TextBox id="NONULLTextbox_numb" runat="server" />
			专业 <asp:DropDownList id="NONULLDropdownlist_zy" runat="server" />
			资质等级 <asp:DropDownList id="NONULLDropdownlist_qualigrade" runat="server" /></p>
		<p>职称 <asp:DropDownList id="DropDownList_zc" runat="server" />
			职务 <asp:DropDownList id="Dropdownlist_zw" runat="server" />
			学历 <asp:TextBox id="TextBox_xl" runat="server" /></p>
		<p>电话 <asp:TextBox id="TextBox_tel" runat="server" />
			手机 <asp:TextBox id="Textbox_mobile" runat="server" /></p>
		<asp:PlaceHolder id="PH_Jlry" runat="server" Visible="false"><p>岗检证书 <asp:TextBox id="TB_yjkh" runat="server" /></p></asp:PlaceHolder>
	</asp:PlaceHolder>
	<p><asp:Button id="btnSave" runat="server" Text="保存" /> <asp:Button id="BtnCancel" runat="server" Text="关闭" /></p>
</form>
</body>
</html>
