<%@ Page Language="C#" AutoEventWireup="true" Inherits="Base.BasePage" MasterPageFile="~/Reports/TA_Page_Template_Rpt.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPHRpt" runat="server" />
