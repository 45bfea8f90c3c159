<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_NumberofDaysCount" %>
<form id="form1" runat="server"></form>
