<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Cxxm_ListView" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>诚信项目</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:PlaceHolder id="PH_CxxmQuery" runat="server"><p>
		工程名称 <asp:TextBox id="TB_gcmc" runat="server" />
		施工许可证号 <asp:TextBox id="TB_sgxkzbh" runat="server" />
		施工单位 <asp:TextBox id="TB_sgdw" runat="server" />
		项目经理 <asp:TextBox id="TB_xmjl" runat="server" />
		监理单位 <asp:TextBox id="TB_jldw" runat="server" />
		总监 <asp:TextBox id="TB_jldwfzr" runat="server" />
		工程类别 <asp:DropDownList id="DDL_gclb" runat="server" />
		投资类别 <asp:DropDownList id="DDL_tzlb" runat="server" />
		所属乡镇 <asp:DropDownList id="DDL_ssxz" runat="server" /></p>
	</asp:PlaceHolder>
	<p>项目状态 <asp:DropDownList id="DDL_xmzt" runat="server"><asp:ListItem>全部</asp:ListItem><asp:ListItem>在建</asp:ListItem><asp:ListItem>竣工</asp:ListItem></asp:DropDownList>
		<asp:ImageButton id="ImgBtn_Search" runat="server" AlternateText="查询" /></p>
	<sky:PowerDataGrid id="PDGrd_Cxxm" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:BoundColumn DataField="itm_number" HeaderText="项目编号" />
			<asp:BoundColumn DataField="xmzt" HeaderText="状态" />
			<asp:HyperLinkColumn DataTextField="gcmc" DataNavigateUrlField="itm_number" DataNavigateUrlFormatString="ListViewFrame.aspx?PageType=XMDJ&amp;Itm_Number={0}" Target="_blank" HeaderText="工程名称" />
			<asp:BoundColumn DataField="jsdw" HeaderText="建设单位" />
			<asp:BoundColumn DataField="htgq" HeaderText="合同工期" />
			<asp:BoundColumn DataField="sjgq" HeaderText="实际工期" />
			<asp:BoundColumn DataField="zj" HeaderText="造价" />
			<asp:BoundColumn HeaderText="获奖" />
			<asp:BoundColumn HeaderText="处罚" />
			<asp:BoundColumn HeaderText="质量事故" />
			<asp:BoundColumn HeaderText="安全事故" />
			<asp:BoundColumn DataField="sjwczj" HeaderText="实际完成造价" />
		</Columns>
	</sky:PowerDataGrid>
</form>
</body>
</html>
