<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Cxxm_QySum" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>各企业统计</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:PlaceHolder id="PH_Search" runat="server">
	<p>企业编号<asp:TextBox id="TB_Enterprise_ID" runat="server" /> 企业名称<asp:TextBox id="TB_enterp_nam" runat="server" />
		地址<asp:TextBox id="TB_detail_add" runat="server" /> 企业类型<asp:DropDownList id="DDL_QyType" runat="server" />
		企业分类<asp:DropDownList id="DDL_Qyfl" runat="server" />
	</asp:PlaceHolder>
		<asp:ImageButton id="ImgBtn_Search" runat="server" AlternateText="查询" /></p>
	<sky:PowerDataGrid id="PDGrd_Enterp" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:BoundColumn DataField="Enterprise_ID" HeaderText="企业编号" />
			<asp:HyperLinkColumn DataTextField="enterp_nam" HeaderText="企业名称" DataNavigateUrlField="Enterprise_ID" DataNavigateUrlFormatString="Cxxm_QySumView.aspx?Enterprise_ID={0}" />
		</Columns>
	</sky:PowerDataGrid>
</form>
</body>
</html>
