<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_AjaxLeaveCompOff" %>
<form id="form1" runat="server"></form>
