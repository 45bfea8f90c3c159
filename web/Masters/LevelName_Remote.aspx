<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_LevelName_Remote" %>
