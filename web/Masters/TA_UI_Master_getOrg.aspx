<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_getOrg" %>
<html><body><form id="form1" runat="server"></form></body></html>
