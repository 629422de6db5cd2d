<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Cxxm_QySumView" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>企业项目</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<sky:PowerDataGrid id="PDGrd_Cxxm" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:BoundColumn DataField="itm_number" HeaderText="项目编号" />
			<asp:BoundColumn DataField="sgxkzbh" HeaderText="施工许可证编号" />
			<asp:BoundColumn DataField="gcmc" HeaderText="工程名称" />
			<asp:BoundColumn DataField="xmjl" HeaderText="项目经理" />
			<asp:BoundColumn DataField="jzmj" HeaderText="建筑面积" />
			<asp:BoundColumn DataField="zj" HeaderText="造价" />
		</Columns>
	</sky:PowerDataGrid>
</form>
</body>
</html>
