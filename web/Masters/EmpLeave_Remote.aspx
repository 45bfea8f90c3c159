<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_EmpLeave_Remote" %>
