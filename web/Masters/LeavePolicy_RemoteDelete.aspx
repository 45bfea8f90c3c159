<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_LeavePolicy_RemoteDelete" %>
