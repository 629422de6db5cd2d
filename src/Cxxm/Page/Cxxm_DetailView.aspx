<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Cxxm_DetailView" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>项目登记</title></head>
<body>
<% System.Data.DataRow r = objCxxm_DetailViewBLL.ViewDR; %>
<table border="1">
	<tr><td>项目编号</td><td><%=r["itm_number"]%></td><td>施工许可证号</td><td><%=r["sgxkzbh"]%></td></tr>
	<tr><td>工程名称</td><td><%=r["gcmc"]%></td><td>工程地点</td><td><%=r["gcdd"]%></td></tr>
	<tr><td>建设单位</td><td><%=r["jsdw"]%></td><td>负责人/电话</td><td><%=r["jsdwfzr"]%> <%=r["jsdwfzrdh"]%></td></tr>
	<tr><td>建筑面积</td><td><%=r["jzmj"]%></td><td>造价</td><td><%=r["zj"]%></td></tr>
	<tr><td>结构层次</td><td><%=r["jgcc"]%></td><td>开工/竣工日期</td><td><%=r["kgrq"]%> <%=r["jgrq"]%></td></tr>
	<tr><td><asp:HyperLink id="HLnk_Sgdw" runat="server" Text="施工单位" /></td><td><%=r["sgdw"]%></td><td>地址/邮编</td><td><%=r["sgdwdz"]%> <%=r["sgdwyb"]%></td></tr>
	<tr><td><asp:HyperLink id="HLnk_Xmjl" runat="server" Text="项目经理" /></td><td><%=r["xmjl"]%></td><td>证书号/电话</td><td><%=r["xmjlzzzsh"]%> <%=r["xmjldh"]%></td></tr>
	<tr><td><asp:HyperLink id="HLnk_Jldw" runat="server" Text="监理单位" /></td><td><%=r["jldw"]%></td><td><asp:HyperLink id="HLnk_Zj" runat="server" Text="总监" />/电话</td><td><%=r["jldwfzr"]%> <%=r["jldwfzrdh"]%></td></tr>
	<tr><td><asp:HyperLink id="HLnk_Kcdw" runat="server" Text="勘察单位" /></td><td><%=r["kcdw"]%></td><td><asp:HyperLink id="HLnk_Kcfzr" runat="server" Text="勘察负责人" />/电话</td><td><%=r["kcdwfzr"]%> <%=r["kcdwfzrdh"]%></td></tr>
	<tr><td><asp:HyperLink id="HLnk_Sjdw" runat="server" Text="设计单位" /></td><td><%=r["sjdw"]%></td><td><asp:HyperLink id="HLnk_Sjfzr" runat="server" Text="设计负责人" />/电话</td><td><%=r["sjdwfzr"]%> <%=r["sjdwfzrdh"]%></td></tr>
	<tr><td>安监单位</td><td><%=r["ajdw"]%> <%=r["ajfzr"]%></td><td>质监单位</td><td><%=r["zjdw"]%> <%=r["zjfzr"]%></td></tr>
</table>
</body>
</html>
