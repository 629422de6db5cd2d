<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Qypjpy_Detail" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>企业荣誉</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p>企业名称 <asp:TextBox id="TBenterp_nam" runat="server" ReadOnly="true" />
		<asp:Label id="Label_msg" runat="server" Visible="false" Text="您没有编辑该企业荣誉的权限" /></p>
	<asp:PlaceHolder id="PlaceHolderTemp" runat="server">
	<p>荣誉名称 <asp:TextBox id="NONULLTextbox_cred_nam" runat="server" />
		获奖日期 <asp:TextBox id="NONULLTextBox_cred_dat" runat="server" />
		评定部门 <asp:DropDownList id="NONULLDropDownList_cred_dept" runat="server" /></p>
	<p>说明 <asp:TextBox id="Textbox_cred_detail" runat="server" TextMode="MultiLine" /></p>
	</asp:PlaceHolder>
	<p><asp:Button id="btnNew" runat="server" Text="新增" /> <asp:Button id="btnSave" runat="server" Text="保存" />
		<asp:Button id="btnCancel" runat="server" Text="取消" /> <asp:Button id="BtnVerify" runat="server" Text="审核" />
		<asp:Button id="Btn_Gs" runat="server" Text="公示" /></p>
	<sky:PowerDataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:TemplateColumn HeaderText="审核"><ItemTemplate>
				<asp:CheckBox id="_CheckBox_pjpy_bz" runat="server" Checked='<%# Convert.ToBoolean(Eval("issue_bz")) %>' />
			</ItemTemplate></asp:TemplateColumn>
			<asp:TemplateColumn HeaderText="公示"><ItemTemplate>
				<asp:CheckBox id="_CheckBox_sfgs_bz" runat="server" Checked='<%# Convert.ToBoolean(Eval("sfgs_bz")) %>' />
			</ItemTemplate></asp:TemplateColumn>
			<asp:BoundColumn DataField="prize_id" HeaderText="编号" />
			<asp:BoundColumn DataField="cred_nam" HeaderText="荣誉名称" />
			<asp:BoundColumn DataField="cred_dat" HeaderText="获奖日期" DataFormatString="{0:d}" />
			<asp:BoundColumn DataField="cred_dept" HeaderText="评定部门" />
			<asp:TemplateColumn><ItemTemplate>
				<asp:HyperLink id="HyperLink_Edit" runat="server" Text="编辑" NavigateUrl='<%# "Qypjpy_Detail.aspx?prize_id=" + Eval("prize_id") + "&Enterprise_ID=" + Request["Enterprise_ID"] + "&QYTYPE=" + Request["QYTYPE"] %>' />
				<asp:LinkButton id="LinkButton_Delete" runat="server" CommandName="Delete" Text="删除" />
			</ItemTemplate></asp:TemplateColumn>
		</Columns>
	</sky:PowerDataGrid>
</form>
</body>
</html>
