<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_Settings_BrandingPreview" %>
<%@ Register Src="~/UserControls/TA_uc_Header.ascx" TagPrefix="uc" TagName="Header" %>
<%@ Register Src="~/UserControls/TA_uc_Footer.ascx" TagPrefix="uc" TagName="Footer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Preview</title></head>
<body>
<script type="text/javascript" src="../js/Common.js"></script>
<form id="form1" runat="server">
<uc:Header ID="TA_uc_Header1" runat="server" />
<asp:Label ID="lblUser" runat="server" />
<uc:Footer ID="TA_uc_Footer1" runat="server" />
</form>
</body>
</html>
