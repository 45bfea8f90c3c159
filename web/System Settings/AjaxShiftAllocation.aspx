<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_Settings_AjaxShiftAllocation" %>
