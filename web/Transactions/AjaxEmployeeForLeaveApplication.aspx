<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_AjaxEmployeeForLeaveApplication" %>
<form id="form1" runat="server"></form>
