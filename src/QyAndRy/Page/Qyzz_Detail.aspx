<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Qyzz_Detail" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>企业资质</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p>企业名称 <asp:TextBox id="TBenterp_nam" runat="server" ReadOnly="true" />
		<asp:Label id="Label_msg" runat="server" Visible="false" Text="您没有编辑该企业资质的权限" /></p>
	<asp:PlaceHolder id="PlaceHolderTemp" runat="server">
	<p>主/增项 <asp:DropDownList id="NONULLDropDownList_MainFlag" runat="server" />
		资质类别 <asp:DropDownList id="NONULLDropDownList_type_id" runat="server" />
		资质等级 <asp:DropDownList id="NONULLDropDownList_level_id" runat="server" /></p>
	</asp:PlaceHolder>
	<p><asp:Button id="BT_New" runat="server" Text="新增" /> <asp:Button id="BT_Save" runat="server" Text="保存" />
		<asp:Button id="BT_Cancel" runat="server" Text="取消" /> <asp:Button id="BtnVerify" runat="server" Text="审核" /></p>
	<sky:PowerDataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:BoundColumn DataField="InnerNo" HeaderText="编号" />
			<asp:BoundColumn DataField="type_id" HeaderText="资质类别" />
			<asp:BoundColumn DataField="MainFlag" HeaderText="主/增项" />
			<asp:BoundColumn DataField="level_id" HeaderText="资质等级" />
			<asp:TemplateColumn HeaderText="审核"><ItemTemplate>
				<asp:CheckBox id="_CheckBox_qyzz_bz" runat="server" Checked='<%# Convert.ToBoolean(Eval("issue_bz")) %>' />
			</ItemTemplate></asp:TemplateColumn>
			<asp:TemplateColumn><ItemTemplate>
				<asp:HyperLink id="HyperLink_Edit" runat="server" Text="编辑" NavigateUrl='<%# "Qyzz_Detail.aspx?InnerNo=" + Eval("InnerNo") + "&Enterprise_ID=" + Eval("Enterprise_ID") + "&QYTYPE=" + Request["QYTYPE"] %>' />
				<asp:LinkButton id="LinkButton_Delete" runat="server" CommandName="Delete" Text="删除" />
			</ItemTemplate></asp:TemplateColumn>
		</Columns>
	</sky:PowerDataGrid>
</form>
</body>
</html>
