<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Qyjbqk_List" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>企业列表</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<h3><asp:Label id="Label_qyType" runat="server" /></h3>
	<p><asp:PlaceHolder id="PlaceHolderSearch" runat="server">
		企业名称 <asp:TextBox id="TB_enterp_nam" runat="server" />
		企业编号 <asp:TextBox id="TB_Enterprise_ID" runat="server" />
		资质证书号 <asp:TextBox id="TB_quali_num" runat="server" />
		企业分类 <asp:DropDownList id="DropDownList_Qyfl" runat="server" />
		地址 <asp:TextBox id="Textbox_detail_add" runat="server" />
	</asp:PlaceHolder>
	<asp:PlaceHolder id="PH_Sfsh" runat="server">
		审核 <asp:DropDownList id="DropDownList_Issue_bz" runat="server">
			<asp:ListItem Value="0">未审核</asp:ListItem><asp:ListItem Value="1">已审核</asp:ListItem><asp:ListItem Value="">全部</asp:ListItem>
		</asp:DropDownList>
	</asp:PlaceHolder>
	<asp:ImageButton id="IBSearch" runat="server" AlternateText="查询" /></p>
	<sky:PowerDataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:TemplateColumn HeaderText="审核"><ItemTemplate>
				<asp:CheckBox id="_CheckBox_Qysh" runat="server" Checked='<%# Convert.ToBoolean(DataBinder.Eval(Container.DataItem, "issue_bz")) %>' />
			</ItemTemplate></asp:TemplateColumn>
			<asp:BoundColumn DataField="Enterprise_ID" HeaderText="企业编号" />
			<asp:BoundColumn DataField="Qyfl" HeaderText="企业分类" />
			<asp:TemplateColumn HeaderText="企业名称"><ItemTemplate>
				<a target="_blank" href='QyViewFrame.aspx?PAGE=JBQK&amp;OPERATETYPE=VIEW&amp;Enterprise_ID=<%# DataBinder.Eval(Container.DataItem, "Enterprise_ID") %>'><%# DataBinder.Eval(Container.DataItem, "enterp_nam") %></a>
			</ItemTemplate></asp:TemplateColumn>
			<asp:BoundColumn DataField="detail_add" HeaderText="地址" />
			<asp:BoundColumn DataField="qylxdh" HeaderText="联系电话" />
			<asp:TemplateColumn HeaderText="编辑"><ItemTemplate>
				<a target="_blank" href='QyEditFrame.aspx?QyType=<%# DataBinder.Eval(Container.DataItem, "QyType") %>&amp;OperateType=ADMIN&amp;Page=JBQK&amp;Enterprise_ID=<%# DataBinder.Eval(Container.DataItem, "Enterprise_ID") %>'>编辑</a>
			</ItemTemplate></asp:TemplateColumn>
			<asp:TemplateColumn HeaderText="删除"><ItemTemplate>
				<asp:LinkButton id="LinkButton_Delete" runat="server" CommandName="Delete" Text="删除" />
			</ItemTemplate></asp:TemplateColumn>
		</Columns>
	</sky:PowerDataGrid>
	<p><asp:Button id="BtnVerify" runat="server" Text="审核" /></p>
</form>
</body>
</html>
