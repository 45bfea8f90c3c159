<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_Lookup_Remote" %>
