<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.ReferQy_List" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>相关企业</title></head>
<body>
	<sky:PowerDataGrid id="PDGrd_ReferQy" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:BoundColumn DataField="qymc" HeaderText="企业类型" />
			<asp:BoundColumn DataField="Enterprise_ID" HeaderText="企业编号" />
			<asp:BoundColumn DataField="enterp_nam" HeaderText="企业名称" />
		</Columns>
	</sky:PowerDataGrid>
</body>
</html>
