<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Xzcf_ListView" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>行政处罚</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:PlaceHolder id="PH_IsNotItem" runat="server"><p>
		项目编号 <asp:TextBox id="TB_itm_number" runat="server" />
		工程名称 <asp:TextBox id="TB_gcmc" runat="server" />
		<asp:PlaceHolder id="PH_Search" runat="server">
		处罚种类 <asp:TextBox id="TB_cfzl" runat="server" />
		处罚部门 <asp:DropDownList id="DDL_cfbm" runat="server" />
		处罚日期 <asp:TextBox id="TB_cfrq" runat="server" />
		批准文号 <asp:TextBox id="TB_pzwh" runat="server" />
		</asp:PlaceHolder>
		<asp:ImageButton id="ImgBtn_Search" runat="server" AlternateText="查询" /></p>
	</asp:PlaceHolder>
	<sky:PowerDataGrid id="PDGrd_Xzcf" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:HyperLinkColumn DataTextField="cfzl" DataNavigateUrlField="penalty_id" DataNavigateUrlFormatString="Xzcf_DetailView.aspx?Penalty_ID={0}&amp;IsItem=1" HeaderText="处罚种类" />
			<asp:BoundColumn DataField="gcmc" HeaderText="工程名称" />
			<asp:BoundColumn DataField="jsdw" HeaderText="建设单位" />
			<asp:BoundColumn DataField="sgdw" HeaderText="施工单位" />
			<asp:BoundColumn DataField="wfzl" HeaderText="违法种类" />
			<asp:BoundColumn DataField="cfbm" HeaderText="处罚部门" />
			<asp:BoundColumn DataField="cfrq" DataFormatString="{0:d}" HeaderText="处罚日期" />
			<asp:BoundColumn DataField="pzwh" HeaderText="批准文号" />
		</Columns>
	</sky:PowerDataGrid>
</form>
</body>
</html>
