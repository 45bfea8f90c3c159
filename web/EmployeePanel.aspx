<%@ Page Language="C#" AutoEventWireup="true" Inherits="EmployeePanel" %>
<html><body><form id="form1" runat="server"><a href="Masters/UserProfile.aspx">Profile</a> <a href="MyCalendar.aspx">Calendar</a> <a href="Help/Help.aspx">Help</a></form></body></html>
