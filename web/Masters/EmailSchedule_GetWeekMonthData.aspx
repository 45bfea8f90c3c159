<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_EmailSchedule_GetWeekMonthData" %>
