<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="PGNavigator.ascx.cs" Inherits="UserControls_PGNavigator" %>
<div class="menu"><a href="<%= ResolveUrl("~/FundAllocationSettings.aspx") %>">Fund Allocation Settings</a></div>
