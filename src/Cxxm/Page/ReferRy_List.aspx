<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.ReferRy_List" AutoEventWireup="false" %>
<%@ Register TagPrefix="sky" Namespace="SkySword.Web.UI" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>相关人员</title></head>
<body>
	<sky:PowerDataGrid id="PDGrd_ReferRy" runat="server" AutoGenerateColumns="false">
		<Columns>
			<asp:BoundColumn DataField="rymc" HeaderText="人员类型" />
			<asp:BoundColumn DataField="name" HeaderText="姓名" />
			<asp:BoundColumn DataField="enterp_nam" HeaderText="所在企业" />
		</Columns>
	</sky:PowerDataGrid>
</body>
</html>
