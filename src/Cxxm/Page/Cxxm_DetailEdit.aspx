<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Cxxm_DetailEdit" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>项目登记</title></head>
<body>
<form id="Form_Cxxm_Detail" method="post" runat="server">
	<table border="1">
		<tr><td>施工许可证编号</td><td><asp:TextBox id="TB_sgxkzbh" runat="server" /></td><td>发证日期</td><td><asp:TextBox id="TB_fzrq" runat="server" /></td></tr>
		<tr><td>*工程名称</td><td><asp:TextBox id="NONULLTEXTBOX_gcmc" runat="server" /></td><td>*工程地点</td><td><asp:TextBox id="NONULLTEXTBOX_gcdd" runat="server" /></td></tr>
		<tr><td>*工程类别</td><td><asp:DropDownList id="NONULLDROPDOWNLIST_gclb" runat="server" /></td><td>*投资类别</td><td><asp:DropDownList id="NONULLDROPDOWNLIST_tzlb" runat="server" /></td></tr>
		<tr><td>*所属乡镇</td><td><asp:DropDownList id="NONULLDROPDOWNLIST_ssxz" runat="server" /></td><td>结构层次</td><td><asp:TextBox id="TB_jgcc" runat="server" /></td></tr>
		<tr><td>建筑面积</td><td><asp:TextBox id="TB_jzmj" runat="server" /></td><td>*造价</td><td><asp:TextBox id="NONULLTEXTBOX_zj" runat="server" /></td></tr>
		<tr><td>自用面积</td><td><asp:TextBox id="TB_symj" runat="server" /></td><td>装饰面积</td><td><asp:TextBox id="TB_zzmj" runat="server" /></td></tr>
		<tr><td>公用用房面积</td><td><asp:TextBox id="TB_gyyfmj" runat="server" /></td><td>商业办公用房面积</td><td><asp:TextBox id="TB_shbgyfmj" runat="server" /></td></tr>
		<tr><td>*合同工期</td><td><asp:TextBox id="NONULLTEXTBOX_htgq" runat="server" /></td><td>*开工日期</td><td><asp:TextBox id="NONULLTEXTBOX_kgrq" runat="server" /></td></tr>
		<tr><td>*竣工日期</td><td><asp:TextBox id="NONULLTEXTBOX_jgrq" runat="server" /></td><td>质量目标</td><td><asp:TextBox id="TB_zlmb" runat="server" /></td></tr>
		<tr><td>安全目标</td><td><asp:TextBox id="TB_aqmb" runat="server" /></td><td></td><td></td></tr>
		<tr><td>建设单位</td><td><asp:TextBox id="TB_jsdw" runat="server" /></td><td>建设单位负责人</td><td><asp:TextBox id="TB_jsdwfzr" runat="server" /> 电话<asp:TextBox id="TB_jsdwfzrdh" runat="server" /></td></tr>
		<tr><td><asp:HyperLink id="HLnkSgdw" runat="server" Text="*施工单位" NavigateUrl="javascript:void(window.open('SelectEnterp.aspx?QyType=SGQY','SelectEnterp','width=720,height=500,scrollbars=yes'))" /></td>
			<td><asp:TextBox id="NONULLTEXTBOX_sgdwid" runat="server" /><asp:TextBox id="NONULLTEXTBOX_sgdw" runat="server" /></td>
			<td><asp:LinkButton id="LnkBtnXmjl" runat="server" Text="*项目经理" /></td>
			<td><asp:TextBox id="NONULLTEXTBOX_xmjlid" runat="server" /><asp:TextBox id="NONULLTEXTBOX_xmjl" runat="server" /></td></tr>
		<tr><td><asp:HyperLink id="HLnkJldw" runat="server" Text="监理单位" NavigateUrl="javascript:void(window.open('SelectEnterp.aspx?QyType=JLQY','SelectEnterp','width=720,height=500,scrollbars=yes'))" /></td>
			<td><asp:TextBox id="TEXTBOX_jldwid" runat="server" /><asp:TextBox id="TEXTBOX_jldw" runat="server" /></td>
			<td><asp:LinkButton id="LnkBtnZj" runat="server" Text="总监" /></td>
			<td><asp:TextBox id="TEXTBOX_jlgcsid" runat="server" /><asp:TextBox id="TEXTBOX_jldwfzr" runat="server" /></td></tr>
		<tr><td><asp:HyperLink id="HLnkKcdw" runat="server" Text="勘察单位" NavigateUrl="javascript:void(window.open('SelectEnterp.aspx?QyType=KCQY','SelectEnterp','width=720,height=500,scrollbars=yes'))" /></td>
			<td><asp:TextBox id="TB_kcdwid" runat="server" /><asp:TextBox id="TB_kcdw" runat="server" /></td>
			<td><asp:LinkButton id="LnkBtnKcfzr" runat="server" Text="勘察负责人" /></td>
			<td><asp:TextBox id="TB_kcfzrid" runat="server" /><asp:TextBox id="TB_kcdwfzr" runat="server" /></td></tr>
		<tr><td><asp:HyperLink id="HLnkSjdw" runat="server" Text="设计单位" NavigateUrl="javascript:void(window.open('SelectEnterp.aspx?QyType=SJQY','SelectEnterp','width=720,height=500,scrollbars=yes'))" /></td>
			<td><asp:TextBox id="TB_sjdwid" runat="server" /><asp:TextBox id="TB_sjdw" runat="server" /></td>
			<td><asp:LinkButton id="LnkBtnSjfzr" runat="server" Text="设计负责人" /></td>
			<td><asp:TextBox id="TB_sjfzrid" runat="server" /><asp:TextBox id="TB_sjdwfzr" runat="server" /></td></tr>
		<tr><td>备注</td><td colspan="3"><asp:TextBox id="TB_bz" runat="server" TextMode="MultiLine" /></td></tr>
	</table>
	<asp:TextBox id="TB_RecID" runat="server" style="display:none" />
	<asp:Button id="Btn_Save" runat="server" Text="保存" />
</form>
</body>
</html>
