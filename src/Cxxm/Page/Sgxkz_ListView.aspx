<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Sgxkz_ListView" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>施工许可证查询</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:PlaceHolder id="PH_SgxkzQuery" runat="server">
	<p>工程名称<asp:TextBox id="TB_gcmc" runat="server" /> 施工单位<asp:TextBox id="TB_sgdw" runat="server" />
		项目经理<asp:TextBox id="TB_xmjl" runat="server" /> 监理单位<asp:TextBox id="TB_jldw" runat="server" />
		总监<asp:TextBox id="TB_jldwfzr" runat="server" />
	</asp:PlaceHolder>
		项目状态<asp:DropDownList id="DDL_xmzt" runat="server">
			<asp:ListItem Value="">全部</asp:ListItem><asp:ListItem>在建</asp:ListItem><asp:ListItem>竣工</asp:ListItem>
		</asp:DropDownList>
		<asp:ImageButton id="ImgBtn_Search" runat="server" AlternateText="查询" />
		<asp:ImageButton id="ImageButton1" runat="server" AlternateText="打印" /></p>
	<sky:PowerDataGrid id="PDGrd_Sgxkz" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:BoundColumn DataField="sgxkzbh" HeaderText="施工许可证编号" />
			<asp:BoundColumn DataField="gcmc" HeaderText="工程名称" />
			<asp:BoundColumn DataField="jsdw" HeaderText="建设单位" />
			<asp:BoundColumn DataField="sgdw" HeaderText="施工单位" />
			<asp:BoundColumn DataField="xmjl" HeaderText="项目经理" />
			<asp:BoundColumn DataField="jldw" HeaderText="监理单位" />
			<asp:BoundColumn DataField="jldwfzr" HeaderText="总监" />
			<asp:BoundColumn DataField="fzrq" HeaderText="发证日期" DataFormatString="{0:d}" />
			<asp:BoundColumn DataField="xmzt" HeaderText="项目状态" />
		</Columns>
	</sky:PowerDataGrid>
</form>
</body>
</html>
