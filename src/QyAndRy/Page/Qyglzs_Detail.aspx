<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Qyglzs_Detail" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>管理证书</title></head>
<body>
<form id="Form1" method="post" runat="server" enctype="multipart/form-data">
	<p>企业名称 <asp:TextBox id="TEXTBOX_enterp_nam" runat="server" ReadOnly="true" />
		<asp:Label id="Label_msg" runat="server" Visible="false" Text="您没有编辑该企业管理证书的权限" /></p>
	<asp:PlaceHolder id="PlaceHolderTemp" runat="server">
	<p>证书名称 <asp:DropDownList id="NONULLDropDownList_zsmc" runat="server" />
		颁发单位 <asp:TextBox id="TextBox_zsbfdw" runat="server" />
		颁发时间 <asp:TextBox id="TextBox_zsbfsj" runat="server" /></p>
	<p>有效期起 <asp:TextBox id="TextBox_zsyxqsj" runat="server" />
		有效期止 <asp:TextBox id="TextBox_zsyxzsj" runat="server" />
		状态 <asp:TextBox id="TextBox_status" runat="server" /></p>
	<p>说明 <asp:TextBox id="TextBox_zssm" runat="server" TextMode="MultiLine" /></p>
	</asp:PlaceHolder>
	<p><asp:LinkButton id="LinkButtonSC" runat="server" Text="上传证书图片" />
		<asp:LinkButton id="LinkButtonLook" runat="server" Text="查看证书图片" />
		<asp:Label id="Label_Error" runat="server" Visible="false" /></p>
	<asp:Panel id="PanelUpLoad" runat="server"><input id="txtUpFile" type="file" runat="server" /></asp:Panel>
	<asp:Image id="Image1" runat="server" AlternateText="证书图片" />
	<p><asp:Button id="BT_New" runat="server" Text="新增" /> <asp:Button id="BT_Save" runat="server" Text="保存" />
		<asp:Button id="BT_Cancel" runat="server" Text="取消" /> <asp:Button id="BtnVerify" runat="server" Text="审核" /></p>
	<sky:PowerDataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:TemplateColumn HeaderText="审核"><ItemTemplate>
				<asp:CheckBox id="_CheckBox_glzs_bz" runat="server" Checked='<%# Convert.ToBoolean(Eval("issue_bz")) %>' />
			</ItemTemplate></asp:TemplateColumn>
			<asp:BoundColumn DataField="InnerNo" HeaderText="编号" />
			<asp:BoundColumn DataField="zsmc" HeaderText="证书名称" />
			<asp:BoundColumn DataField="zsbfdw" HeaderText="颁发单位" />
			<asp:BoundColumn DataField="zs_FileName" HeaderText="图片" />
			<asp:TemplateColumn><ItemTemplate>
				<asp:HyperLink id="HyperLink_Edit" runat="server" Text="编辑" NavigateUrl='<%# "Qyglzs_Detail.aspx?InnerNo=" + Eval("InnerNo") + "&Enterprise_ID=" + Eval("Enterprise_ID") + "&QYTYPE=" + Request["QYTYPE"] %>' />
				<asp:LinkButton id="LinkButton_Delete" runat="server" CommandName="Delete" Text="删除" />
			</ItemTemplate></asp:TemplateColumn>
		</Columns>
	</sky:PowerDataGrid>
</form>
</body>
</html>
