<%@ Page Language="C#" AutoEventWireup="true" Inherits="ExportReportData" %>
