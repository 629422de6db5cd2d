<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Htgl_DetailView" AutoEventWireup="true" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>合同管理</title></head>
<body>
<% System.Data.DataRow r = objHtgl_DetailViewBLL.ViewDR; %>
<table border="1">
	<tr><td>工程名称</td><td><%=r["gcmc"]%></td></tr>
	<tr><td>实际开工日期</td><td><%=r["sjkgrq"]%></td></tr>
	<tr><td>实际竣工日期</td><td><%=r["sjjgrq"]%></td></tr>
	<tr><td>实际工期</td><td><%=r["sjgq"]%></td></tr>
	<tr><td>实际完成造价</td><td><%=r["sjwczj"]%></td></tr>
	<tr><td>实际完成面积</td><td><%=r["sjwcmj"]%></td></tr>
	<tr><td>合同实施情况</td><td><%=r["htssqk"]%></td></tr>
</table>
</body>
</html>
