<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:GroupBox ID="GBInformation" runat="server" GroupBoxTitle="License Status">
	<wx:EditBox ID="ebAPNo" runat="server" Label="License #" Bind="TradeLicense.LicenseNumber" ReadOnly="true" />
	<wx:EditBox ID="ebLicenseType" runat="server" Label="License Type" Bind="TradeLicense.LicenseType.LicenseType" ReadOnly="true" />
	<wx:EditBox ID="ebStatus" runat="server" Label="Status" Bind="TradeLicense.TradeStatus.Code" ReadOnly="true" />
	<wx:EditBox ID="ebProcessState" runat="server" Label="Milestone" Bind="TradeLicense.ProcessState.Code" ReadOnly="true" />
	<wx:EditBox ID="ebIssued" runat="server" Label="Issued" Bind="TradeLicense.LicenseIssuedDateTime" ReadOnly="true" />
	<wx:EditBox ID="ebExpires" runat="server" Label="Expires" Bind="TradeLicense.ExpireDateTime" ReadOnly="true" />
	<wx:TextButton ID="lbTradeApplViewer" runat="server" Text="View License" Handler="OnTradeApplViewer" />
</wx:GroupBox>
