<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_levels" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevelFilter_Updated_WithoutMandatory.ascx" TagName="TA_uc_OrgLevelFilter" TagPrefix="uc1" %>
<html>
<body>
<form id="form1" runat="server">
  <uc1:TA_uc_OrgLevelFilter ID="TA_uc_OrgLevelFilter1" runat="server" />
</form>
</body>
</html>
