<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_Emp_ChildrenView" %>
