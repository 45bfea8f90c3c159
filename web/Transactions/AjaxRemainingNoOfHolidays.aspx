<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_AjaxRemainingNoOfHolidays" %>
<form id="form1" runat="server"></form>
