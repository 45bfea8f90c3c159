<%@ Page Language="C#" AutoEventWireup="true" Inherits="Reports_GetWeekMonthDate" %>
<form id="form1" runat="server"></form>
