<%@ Page language="c#" Inherits="EntPerson.Cxxm.Page.Sgxkz_ListPrint" AutoEventWireup="false" %>
<%@ Register TagPrefix="cr" Namespace="CrystalDecisions.Web" Assembly="Stubs" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8"><title>施工许可证列表</title></head>
<body>
	<cr:CrystalReportViewer id="Sgxkz_ListRpt" runat="server" />
</body>
</html>
