<%@ Page language="c#" Inherits="EntPerson.QyAndRy.Page.Jlzcy_ListEdit" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>监理项目</title></head>
<body>
<form id="Form_Cxxm_Detail" method="post" runat="server">
	<asp:PlaceHolder id="PH_Jlzcy" runat="server">
	<table>
		<tr><td>工程名称</td><td><asp:TextBox id="NONULLTEXTBOX_gcmc" runat="server" /></td></tr>
		<tr><td>建设单位</td><td><asp:TextBox id="NONULLTEXTBOX_jsdw" runat="server" /></td></tr>
		<tr><td>工地电话</td><td><asp:TextBox id="NONULLTEXTBOX_gdlxdh" runat="server" /></td></tr>
		<tr><td>专业</td><td><asp:DropDownList id="DROPDOWNLIST_zjzy" runat="server" /></td></tr>
		<tr><td>总监</td><td><asp:TextBox id="TEXTBOX_jlgcsid" runat="server" /> <asp:TextBox id="TEXTBOX_jldwfzr" runat="server" /> <asp:LinkButton id="LnkBtn_Zj" runat="server" Text="选择" /></td></tr>
	</table>
	</asp:PlaceHolder>
	<asp:Button id="Btn_Save" runat="server" Text="保存" /> <asp:Button id="Btn_Cancel" runat="server" Text="取消" />
	<p><asp:HyperLink id="HLnk_AddJlzcy" runat="server" Text="添加监理组成员" onclick="window.open(this.href,'','width=640,height=480');return false;" /></p>
	<sky:PowerDataGrid id="PDGrd_Jlzcy" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:BoundColumn DataField="InnerNo" HeaderText="编号" />
			<asp:BoundColumn DataField="jlgcsid" HeaderText="人员编号" />
			<asp:BoundColumn DataField="jldwfzr" HeaderText="姓名" />
			<asp:BoundColumn DataField="mana_qualitype" HeaderText="资格" />
			<asp:BoundColumn DataField="mana_zw" HeaderText="职务" />
			<asp:TemplateColumn HeaderText="编辑"><ItemTemplate><asp:HyperLink id="HLnk_Edit" runat="server" Text="编辑" onclick="window.open(this.href,'','width=640,height=480');return false;" NavigateUrl='<%# "Jlzcy_DetailEdit.aspx?InnerNo=" + DataBinder.Eval(Container.DataItem, "InnerNo") + "&RecID=" + DataBinder.Eval(Container.DataItem, "RecID") + "&Enterprise_ID=" + objJlzcy_ListEditBLL.Enterprise_ID %>' /></ItemTemplate></asp:TemplateColumn>
			<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:LinkButton id="LnkBtn_Delete" runat="server" CommandName="Delete" Text="删除" /></ItemTemplate></asp:TemplateColumn>
		</Columns>
	</sky:PowerDataGrid>
</form>
</body>
</html>
