<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Ryjbqk_List" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>人员列表</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p><asp:Label id="Label_ryType" runat="server" /> <asp:HyperLink id="HL_ADDMAN" runat="server" Text="新增人员" Target="_blank" /></p>
	<p><asp:PlaceHolder id="PlaceHolderSearch" runat="server">
		证书编号 <asp:TextBox id="TextBox_numb" runat="server" />
		企业名称 <asp:TextBox id="TB_enterp_nam" runat="server" />
		姓名 <asp:TextBox id="TextBox_name" runat="server" />
		身份证号 <asp:TextBox id="TextBox_sfzh" runat="server" />
		专业 <asp:TextBox id="TB_Zy" runat="server" />
		资质等级 <asp:TextBox id="TB_qualigrade" runat="server" />
	</asp:PlaceHolder>
	<asp:PlaceHolder id="PH_Sfsh" runat="server">是否审核 <asp:DropDownList id="DropDownList_Issue_bz" runat="server">
		<asp:ListItem Value="">全部</asp:ListItem><asp:ListItem Value="0">未审核</asp:ListItem><asp:ListItem Value="1">已审核</asp:ListItem>
	</asp:DropDownList></asp:PlaceHolder>
	<asp:ImageButton id="IBSearch" runat="server" AlternateText="查询" /></p>
	<sky:PowerDataGrid id="MyDataGrid" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:BoundColumn DataField="Person_ID" HeaderText="人员编号" />
			<asp:TemplateColumn HeaderText="审核"><ItemTemplate><asp:CheckBox id="_CheckBox_rysh" runat="server" Checked='<%# Eval("issue_bz") %>' /></ItemTemplate></asp:TemplateColumn>
			<asp:BoundColumn DataField="enterp_nam" HeaderText="所在企业" />
			<asp:TemplateColumn HeaderText="姓名"><ItemTemplate><asp:HyperLink runat="server" Target="_blank" Text='<%# Eval("name") %>'
				NavigateUrl='<%# "RyViewFrame.aspx?PAGE=JBQK&Person_ID=" + Eval("Person_ID") + "&Enterprise_ID=" + Eval("Enterprise_ID") + "&RYTYPE=" + Eval("RyType") %>' /></ItemTemplate></asp:TemplateColumn>
			<asp:BoundColumn DataField="sfzh" HeaderText="身份证号" />
			<asp:BoundColumn DataField="rymc" HeaderText="人员类型" />
			<asp:BoundColumn DataField="numb" HeaderText="证书编号" />
			<asp:BoundColumn DataField="zy" HeaderText="专业" />
			<asp:BoundColumn DataField="qualigrade" HeaderText="资质等级" />
			<asp:TemplateColumn><ItemTemplate><asp:HyperLink runat="server" Target="_blank" Text="编辑"
				NavigateUrl='<%# "RyEditFrame.aspx?PAGE=JBQK&Person_ID=" + Eval("Person_ID") + "&Enterprise_ID=" + Eval("Enterprise_ID") + "&RYTYPE=" + Eval("RyType") %>' /></ItemTemplate></asp:TemplateColumn>
			<asp:TemplateColumn><ItemTemplate><asp:HyperLink runat="server" Text="调动"
				NavigateUrl='<%# "javascript:void(window.open(\"SelectToEnterp.aspx?Enterprise_ID=" + Eval("Enterprise_ID") + "&Person_ID=" + Eval("Person_ID") + "\"))" %>' /></ItemTemplate></asp:TemplateColumn>
			<asp:BoundColumn DataField="mobile" HeaderText="手机" />
			<asp:BoundColumn DataField="Enterprise_ID" HeaderText="企业编号" />
			<asp:TemplateColumn><ItemTemplate><asp:LinkButton id="LinkButton_Delete" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
		</Columns>
	</sky:PowerDataGrid>
	<asp:Button id="BtnVerify" runat="server" Text="审核" />
</form>
</body>
</html>
