<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeApplBrowserInfoBlank" %>
<wx:GroupBox ID="GBInformation" runat="server" GroupBoxTitle="License Status">
	<wx:EditBox ID="ebAPNo" runat="server" Label="License #" Bind="TradeLicense.LicenseNumber" ReadOnly="true" />
	<wx:Label ID="labelNoAccess" runat="server" Text="You do not have the right to view this license." />
</wx:GroupBox>
