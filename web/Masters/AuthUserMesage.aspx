<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_AuthUserMesage" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server"><asp:Label ID="lblMessage" runat="server" /></asp:Content>
