<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Zlsg_ListView" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>质量事故</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:PlaceHolder id="PH_IsNotItem" runat="server"><p>
		项目编号 <asp:TextBox id="TB_itm_number" runat="server" />
		工程名称 <asp:TextBox id="TB_gcmc" runat="server" />
		<asp:PlaceHolder id="PH_Search" runat="server">
		事故标题 <asp:TextBox id="TB_sgbt" runat="server" />
		发生日期 <asp:TextBox id="TB_sgfsrq" runat="server" />
		发生地点 <asp:TextBox id="TB_sgfsdd" runat="server" />
		登记部门 <asp:DropDownList id="DDL_djbm" runat="server" />
		</asp:PlaceHolder>
		<asp:ImageButton id="ImgBtn_Search" runat="server" AlternateText="查询" /></p>
	</asp:PlaceHolder>
	<sky:PowerDataGrid id="PDGrd_Zlsg" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:HyperLinkColumn DataTextField="sgbt" DataNavigateUrlField="accident_id" DataNavigateUrlFormatString="Zlsg_DetailView.aspx?Accident_ID={0}&amp;IsItem=1" HeaderText="事故标题" />
			<asp:BoundColumn DataField="gcmc" HeaderText="工程名称" />
			<asp:BoundColumn DataField="jsdw" HeaderText="建设单位" />
			<asp:BoundColumn DataField="sgdw" HeaderText="施工单位" />
			<asp:BoundColumn DataField="sgfsrq" DataFormatString="{0:d}" HeaderText="发生日期" />
			<asp:BoundColumn DataField="sgfsdd" HeaderText="发生地点" />
			<asp:BoundColumn DataField="djbm" HeaderText="登记部门" />
		</Columns>
	</sky:PowerDataGrid>
</form>
</body>
</html>
