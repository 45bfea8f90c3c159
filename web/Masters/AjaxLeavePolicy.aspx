<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_AjaxLeavePolicy" %>
