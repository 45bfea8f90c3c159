<%@ Page Language="C#" AutoEventWireup="true" Inherits="MasterFile_GetNotification" %>
<form id="form1" runat="server"></form>
