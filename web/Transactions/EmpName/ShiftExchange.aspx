<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_EmpName_ShiftExchange" %>
