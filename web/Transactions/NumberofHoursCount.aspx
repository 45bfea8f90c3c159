<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_NumberofHoursCount" Culture="en-US" %>
