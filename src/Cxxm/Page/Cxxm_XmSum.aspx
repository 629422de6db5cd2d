<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Cxxm_XmSum" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>查询项目统计</title></head>
<body>
	<table border="1" id="XmSum">
		<tr><td>项目总数</td><td><%=SumInfo[0]%></td></tr>
		<tr><td>总建筑面积</td><td><%=SumInfo[1]%></td></tr>
		<tr><td>总造价</td><td><%=SumInfo[2]%></td></tr>
		<tr><td>自用面积</td><td><%=SumInfo[3]%></td></tr>
		<tr><td>总装饰面积</td><td><%=SumInfo[4]%></td></tr>
	</table>
</body>
</html>
