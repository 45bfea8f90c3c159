<%@ Page Language="C#" AutoEventWireup="true" Inherits="Base.BasePage" MasterPageFile="~/Organization Settings/Organization.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server" />
