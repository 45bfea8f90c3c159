<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_AjaxShiftExchange" %>
