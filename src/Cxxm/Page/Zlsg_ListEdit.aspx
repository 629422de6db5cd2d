<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Zlsg_ListEdit" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>质量事故</title></head>
<body>
<asp:Label id="Lbl_Msg" runat="server" Visible="false" Text="您没有查看质量事故信息的权限！" />
<form id="Form1" method="post" runat="server">
	<p><asp:HyperLink id="HLnk_AddZlsg" runat="server" Visible="false" Text="新增质量事故" onclick="window.open(this.href,'','width=640,height=480');return false;" />
		<asp:Button id="Btn_SaveVerify" runat="server" Visible="false" Text="保存审核" /></p>
	<sky:PowerDataGrid id="PDGrd_Zlsg" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:BoundColumn DataField="accident_id" HeaderText="编号" />
			<asp:BoundColumn DataField="sgbt" HeaderText="事故标题" />
			<asp:BoundColumn DataField="sgfsrq" HeaderText="发生日期" DataFormatString="{0:yyyy-MM-dd}" />
			<asp:BoundColumn DataField="sgfsdd" HeaderText="发生地点" />
			<asp:BoundColumn DataField="djbm" HeaderText="登记部门" />
			<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:CheckBox id="ChB_Verify" runat="server" Enabled="false" Checked='<%# Convert.ToBoolean(DataBinder.Eval(Container.DataItem, "issue_bz")) %>' /></ItemTemplate></asp:TemplateColumn>
			<asp:TemplateColumn HeaderText="公示"><ItemTemplate><asp:CheckBox id="ChB_Sfgs" runat="server" Enabled="false" Checked='<%# Convert.ToBoolean(DataBinder.Eval(Container.DataItem, "sfgs_bz")) %>' /></ItemTemplate></asp:TemplateColumn>
			<asp:TemplateColumn HeaderText="编辑" Visible="false"><ItemTemplate><asp:HyperLink id="HLnk_Edit" runat="server" Text="编辑" onclick="if(this.href)window.open(this.href,'','width=640,height=480');return false;"
				NavigateUrl='<%# "Zlsg_DetailEdit.aspx?Itm_Number=" + HttpUtility.UrlEncode(DataBinder.Eval(Container.DataItem, "itm_number").ToString()) + "&Accident_ID=" + DataBinder.Eval(Container.DataItem, "accident_id") %>' /></ItemTemplate></asp:TemplateColumn>
			<asp:TemplateColumn HeaderText="删除" Visible="false"><ItemTemplate><asp:LinkButton id="LnkBtn_Delete" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
		</Columns>
	</sky:PowerDataGrid>
</form>
</body>
</html>
