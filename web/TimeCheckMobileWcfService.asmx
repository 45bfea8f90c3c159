<%@ WebService Language="C#" Class="TimeCheckMobileWcfService.MobileService" %>
