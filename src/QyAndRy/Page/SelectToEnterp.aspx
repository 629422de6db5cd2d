<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.SelectToEnterp" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>选择调入企业</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p><asp:PlaceHolder id="PH_Search" runat="server">
		企业名称 <asp:TextBox id="TB_enterp_nam" runat="server" />
		企业编号 <asp:TextBox id="TB_Enterprise_ID" runat="server" />
		地址 <asp:TextBox id="TB_detail_add" runat="server" />
		企业类型 <asp:DropDownList id="DDL_QyType" runat="server" />
		企业分类 <asp:DropDownList id="DDL_Qyfl" runat="server" />
	</asp:PlaceHolder>
	<asp:ImageButton id="ImgBtn_Search" runat="server" AlternateText="查询" /></p>
	<sky:PowerDataGrid id="PDGrd_Enterp" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:ButtonColumn CommandName="Select" Text="选择" />
			<asp:BoundColumn DataField="Enterprise_ID" HeaderText="企业编号" />
			<asp:BoundColumn DataField="enterp_nam" HeaderText="企业名称" />
			<asp:BoundColumn DataField="detail_add" HeaderText="地址" />
		</Columns>
	</sky:PowerDataGrid>
	<p><asp:Button id="Btn_Save" runat="server" Text="保存" /> <asp:Button id="Btn_Cancel" runat="server" Text="取消" /></p>
</form>
</body>
</html>
