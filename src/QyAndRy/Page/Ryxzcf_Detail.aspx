<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Ryxzcf_Detail" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>行政处罚</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p>所在单位 <asp:TextBox id="TBenterp_nam" runat="server" ReadOnly="true" /> 姓名 <asp:TextBox id="TB_NAME" runat="server" ReadOnly="true" />
		<asp:Label id="Label_msg" runat="server" Visible="false" Text="您没有编辑处罚的权限" /></p>
	<asp:PlaceHolder id="PlaceHolderTemp" runat="server">
		<p>处罚种类 <asp:TextBox id="TB_cfzl" runat="server" />
			处罚日期 <asp:TextBox id="TextBox_cfrq" runat="server" />
			处罚部门 <asp:DropDownList id="DropDownList_cfbm" runat="server" /></p>
		<p>处罚情况 <asp:TextBox id="TextBox_cfqk" runat="server" TextMode="MultiLine" /></p>
	</asp:PlaceHolder>
	<p><asp:Button id="btnNew" runat="server" Text="新增" /> <asp:Button id="btnSave" runat="server" Text="保存" />
		<asp:Button id="btnCancel" runat="server" Text="取消" /> <asp:Button id="BtnVerify" runat="server" Text="审核" />
		<asp:Button id="Btn_Gs" runat="server" Text="公示" /></p>
	<sky:PowerDataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:CheckBox id="_CheckBox_xzcf_bz" runat="server" Checked='<%# Eval("issue_bz") %>' /></ItemTemplate></asp:TemplateColumn>
			<asp:TemplateColumn HeaderText="公示"><ItemTemplate><asp:CheckBox id="_CheckBox_sfgs_bz" runat="server" Checked='<%# Eval("sfgs_bz") %>' /></ItemTemplate></asp:TemplateColumn>
			<asp:BoundColumn DataField="penalty_id" HeaderText="编号" />
			<asp:BoundColumn DataField="cfzl" HeaderText="处罚种类" />
			<asp:BoundColumn DataField="cfrq" HeaderText="处罚日期" DataFormatString="{0:d}" />
			<asp:BoundColumn DataField="cfbm" HeaderText="处罚部门" />
			<asp:TemplateColumn><ItemTemplate><asp:HyperLink id="HyperLink_Edit" runat="server" Text="编辑"
				NavigateUrl='<%# "Ryxzcf_Detail.aspx?penalty_id=" + Eval("penalty_id") + "&Person_ID=" + Request.QueryString["Person_ID"] + "&Enterprise_ID=" + Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + Request.QueryString["RYTYPE"] %>' /></ItemTemplate></asp:TemplateColumn>
			<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton_Delete" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
		</Columns>
	</sky:PowerDataGrid>
</form>
</body>
</html>
