<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeLicenseViewerHeaderNo" %>
<wx:Label ID="labelNoAccess" runat="server" Text="You do not have access to view this license." />
