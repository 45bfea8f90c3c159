<%@ Page Language="C#" AutoEventWireup="true" Inherits="GetMyCalendarData" %>
<form id="form1" runat="server"></form>
