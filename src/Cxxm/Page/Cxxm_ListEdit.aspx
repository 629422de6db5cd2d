<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Cxxm_ListEdit" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>项目列表</title></head>
<body>
<asp:Label id="Lbl_Msg" runat="server" Visible="false" Text="您没有查看该信息的权限！" />
<form id="Form1" method="post" runat="server">
	<asp:PlaceHolder id="PH_CxxmQuery" runat="server">
	<p>工程名称<asp:TextBox id="TB_gcmc" runat="server" /> 施工许可证编号<asp:TextBox id="TB_sgxkzbh" runat="server" />
		建设单位<asp:TextBox id="TB_jsdw" runat="server" /> 施工单位<asp:TextBox id="TB_sgdw" runat="server" />
		项目经理<asp:TextBox id="TB_xmjl" runat="server" /> 监理单位<asp:TextBox id="TB_jldw" runat="server" />
		总监<asp:TextBox id="TB_jldwfzr" runat="server" /></p>
	<p>工程类别<asp:DropDownList id="DDL_gclb" runat="server" /> 投资类别<asp:DropDownList id="DDL_tzlb" runat="server" />
		所属乡镇<asp:DropDownList id="DDL_ssxz" runat="server" />
		发证日期<asp:TextBox id="BEGINDATETEXTBOX_fzrq" runat="server" />至<asp:TextBox id="ENDDATETEXTBOX_fzrq" runat="server" /></p>
	</asp:PlaceHolder>
	<asp:PlaceHolder id="PH_Sfsh" runat="server" Visible="false">是否审核<asp:DropDownList id="DDL_sfsh" runat="server">
		<asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="1">已审核</asp:ListItem><asp:ListItem Value="0">未审核</asp:ListItem>
	</asp:DropDownList></asp:PlaceHolder>
	<asp:ImageButton id="ImgBtn_Search" runat="server" AlternateText="查询" />
	<asp:HyperLink id="HLnk_AddCxxm" runat="server" Visible="false" NavigateUrl="Cxxm_DetailEdit.aspx" Target="_blank" Text="增加项目" />
	<asp:LinkButton id="LnkBtn_QySum" runat="server" Visible="false" Text="各企业统计" />
	<asp:LinkButton id="LnkBtn_XmSum" runat="server" Visible="false" Text="查询项目统计" />
	<sky:PowerDataGrid id="PDGrd_Cxxm" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:BoundColumn DataField="itm_number" HeaderText="项目编号" />
			<asp:BoundColumn DataField="sgxkzbh" HeaderText="施工许可证编号" />
			<asp:HyperLinkColumn DataTextField="gcmc" HeaderText="工程名称" />
			<asp:BoundColumn DataField="jsdw" HeaderText="建设单位" />
			<asp:BoundColumn DataField="gclb" HeaderText="类型" />
			<asp:BoundColumn DataField="sgdw" HeaderText="施工单位" />
			<asp:BoundColumn DataField="xmjl" HeaderText="项目经理" />
			<asp:BoundColumn DataField="fzrq" HeaderText="发证日期" DataFormatString="{0:d}" />
			<asp:TemplateColumn HeaderText="审核" Visible="false"><ItemTemplate>
				<asp:CheckBox id="ChB_Verify" runat="server" Enabled="false" Checked='<%# Convert.ToBoolean(Eval("issue_bz")) %>' />
			</ItemTemplate></asp:TemplateColumn>
			<asp:TemplateColumn HeaderText="编辑" Visible="false"><ItemTemplate>
				<asp:HyperLink id="HLnk_Edit" runat="server" Text="编辑" Target="_blank" NavigateUrl='<%# "Cxxm_DetailEdit.aspx?Itm_Number=" + Eval("itm_number") %>' />
			</ItemTemplate></asp:TemplateColumn>
			<asp:TemplateColumn HeaderText="删除" Visible="false"><ItemTemplate>
				<asp:LinkButton id="LnkBtn_Delete" runat="server" Text="删除" CommandName="Delete" />
			</ItemTemplate></asp:TemplateColumn>
			<asp:TemplateColumn HeaderText="打印" Visible="false"><ItemTemplate>
				<asp:HyperLink id="HLnk_Print" runat="server" Text="打印" Target="_blank" Enabled="false" NavigateUrl='<%# "Sgxkz_DetailPrint.aspx?Itm_Number=" + Eval("itm_number") %>' />
			</ItemTemplate></asp:TemplateColumn>
			<asp:HyperLinkColumn />
		</Columns>
	</sky:PowerDataGrid>
	<asp:Button id="Btn_SaveVerify" runat="server" Visible="false" Text="保存审核" />
</form>
</body>
</html>
