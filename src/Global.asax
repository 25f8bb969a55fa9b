<%@ Application Codebehind="Global.asax.cs" Inherits="Vendor_Zenrino.MvcApplication" Language="C#" %>
