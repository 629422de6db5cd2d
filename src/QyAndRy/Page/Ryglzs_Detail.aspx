<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Ryglzs_Detail" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>管理证书</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
	<p>所在单位 <asp:TextBox id="TBenterp_nam" runat="server" ReadOnly="true" /> 姓名 <asp:TextBox id="TB_NAME" runat="server" ReadOnly="true" />
		<asp:Label id="Label_msg" runat="server" Visible="false" Text="您没有编辑证书的权限" /></p>
	<asp:PlaceHolder id="PlaceHolderTemp" runat="server">
		<p>证书名称 <asp:DropDownList id="NONULLDropDownList_zsmc" runat="server" />
			颁发单位 <asp:TextBox id="Textbox_zsbfdw" runat="server" />
			颁发时间 <asp:TextBox id="Textbox_zsbfsj" runat="server" /></p>
		<p>有效期 <asp:TextBox id="TextBox_zsyxqsj" runat="server" /> 至 <asp:TextBox id="TextBox_zsyxzsj" runat="server" />
			状态 <asp:TextBox id="TextBox_status" runat="server" /></p>
		<p>说明 <asp:TextBox id="Textbox_zssm" runat="server" TextMode="MultiLine" /></p>
	</asp:PlaceHolder>
	<p><asp:LinkButton id="LinkButtonSC" runat="server" Text="上传图片" /> <asp:LinkButton id="LinkButtonLook" runat="server" Text="查看图片" />
		<asp:Label id="Label_Error" runat="server" Visible="false" /></p>
	<asp:Panel id="PanelUpLoad" runat="server"><input id="txtUpFile" type="file" runat="server" /></asp:Panel>
	<asp:Image id="Image1" runat="server" AlternateText="证书图片" />
	<p><asp:Button id="BT_New" runat="server" Text="新增" /> <asp:Button id="BT_Save" runat="server" Text="保存" />
		<asp:Button id="BT_Cancel" runat="server" Text="取消" /> <asp:Button id="BtnVerify" runat="server" Text="审核" /></p>
	<sky:PowerDataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:CheckBox id="_CheckBox_glzs_bz" runat="server" Checked='<%# Eval("issue_bz") %>' /></ItemTemplate></asp:TemplateColumn>
			<asp:BoundColumn DataField="InnerNo" HeaderText="序号" />
			<asp:BoundColumn DataField="zsmc" HeaderText="证书名称" />
			<asp:BoundColumn DataField="zsbfdw" HeaderText="颁发单位" />
			<asp:BoundColumn DataField="zsyxzsj" HeaderText="有效期至" DataFormatString="{0:d}" />
			<asp:TemplateColumn><ItemTemplate><asp:HyperLink id="HyperLink_Edit" runat="server" Text="编辑"
				NavigateUrl='<%# "Ryglzs_Detail.aspx?InnerNo=" + Eval("InnerNo") + "&Person_ID=" + Eval("Person_ID") + "&Enterprise_ID=" + Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + Request.QueryString["RYTYPE"] %>' /></ItemTemplate></asp:TemplateColumn>
			<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton_Delete" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
		</Columns>
	</sky:PowerDataGrid>
</form>
</body>
</html>
