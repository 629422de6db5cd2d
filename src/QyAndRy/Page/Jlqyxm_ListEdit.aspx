<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Jlqyxm_ListEdit" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>监理项目</title></head>
<body>
<asp:Label id="Lbl_Msg" runat="server" Visible="false" Text="您没有查看权限！" />
<form id="Form1" method="post" runat="server">
	<asp:HyperLink id="HLnk_AddJlqyxm" runat="server" Visible="false" Text="添加项目" onclick="window.open(this.href,'','width=640,height=480');return false;" />
	<sky:PowerDataGrid id="PDGrd_Jlqyxm" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:BoundColumn DataField="RecID" HeaderText="编号" />
			<asp:BoundColumn DataField="gcmc" HeaderText="工程名称" />
			<asp:BoundColumn DataField="jsdw" HeaderText="建设单位" />
			<asp:BoundColumn DataField="gdlxdh" HeaderText="工地电话" />
			<asp:BoundColumn DataField="zjzy" HeaderText="专业" />
			<asp:BoundColumn DataField="jlgcsid" HeaderText="总监编号" />
			<asp:BoundColumn DataField="jldwfzr" HeaderText="总监" />
			<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:CheckBox id="ChB_Verify" runat="server" Enabled="false" Checked='<%# Convert.ToBoolean(DataBinder.Eval(Container.DataItem, "issue_bz")) %>' /></ItemTemplate></asp:TemplateColumn>
			<asp:TemplateColumn HeaderText="编辑" Visible="false"><ItemTemplate><asp:HyperLink id="HLnk_Edit" runat="server" Text="编辑" onclick="if(this.href)window.open(this.href,'','width=640,height=480');return false;" NavigateUrl='<%# "Jlzcy_ListEdit.aspx?RecID=" + DataBinder.Eval(Container.DataItem, "RecID") + "&Enterprise_ID=" + DataBinder.Eval(Container.DataItem, "Enterprise_ID") %>' /></ItemTemplate></asp:TemplateColumn>
			<asp:TemplateColumn HeaderText="删除" Visible="false"><ItemTemplate><asp:LinkButton id="LnkBtn_Delete" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
		</Columns>
	</sky:PowerDataGrid>
	<asp:Button id="Btn_SaveVerify" runat="server" Visible="false" Text="保存审核" />
</form>
</body>
</html>
