<%@ WebService Language="C#" Class="AutoCompleteExtender" %>
