<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_Employee_Spouse" %>
