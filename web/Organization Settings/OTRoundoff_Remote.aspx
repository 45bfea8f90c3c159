<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organization_Settings_OTRoundoff_Remote" %>
