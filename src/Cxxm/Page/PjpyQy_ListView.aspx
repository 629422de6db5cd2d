<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.PjpyQy_ListView" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>企业获奖</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p>企业编号 <asp:TextBox id="TB_Enterprise_ID" runat="server" />
		企业名称 <asp:TextBox id="TB_enterp_nam" runat="server" />
		<asp:PlaceHolder id="PH_Search" runat="server">
		奖项名称 <asp:TextBox id="TB_cred_nam" runat="server" />
		评定部门 <asp:DropDownList id="DDL_cred_dept" runat="server" />
		评定日期 <asp:TextBox id="TB_cred_dat" runat="server" />
		批准文号 <asp:TextBox id="TB_pzwh" runat="server" />
		</asp:PlaceHolder>
		<asp:ImageButton id="ImgBtn_Search" runat="server" AlternateText="查询" /></p>
	<sky:PowerDataGrid id="PDGrd_Pjpy" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:HyperLinkColumn DataTextField="cred_nam" DataNavigateUrlField="prize_id" DataNavigateUrlFormatString="Pjpy_DetailView.aspx?Prize_ID={0}&amp;IsItem=0" HeaderText="奖项名称" />
			<asp:BoundColumn DataField="enterp_nam" HeaderText="企业名称" />
			<asp:BoundColumn DataField="cred_type" HeaderText="奖惩类型" />
			<asp:BoundColumn DataField="cred_dept" HeaderText="评定部门" />
			<asp:BoundColumn DataField="cred_dat" DataFormatString="{0:d}" HeaderText="评定日期" />
			<asp:BoundColumn DataField="pzwh" HeaderText="批准文号" />
		</Columns>
	</sky:PowerDataGrid>
</form>
</body>
</html>
