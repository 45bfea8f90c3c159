<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_usergroups_del" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server" />
