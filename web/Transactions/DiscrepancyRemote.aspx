<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_DiscrepancyRemote" %>
<form id="form1" runat="server"></form>
