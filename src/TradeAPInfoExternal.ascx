<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeAPInfoExternal" %>
<wx:Grid ID="gTradeAPInfoExternal" runat="server" Title="Trade Licenses" PrimaryColumn="TRADELICENSEKEY">
	<wx:GridColumn ID="gcAddrKey" runat="server" Bind="TRADELICENSEKEY" HideAlways="true" />
	<wx:GridColumn ID="gcLicenseNumber" runat="server" Title="License #" Bind="LICENSENUMBER" />
	<wx:GridColumn ID="gcLicenseType" runat="server" Title="License Type" Bind="LICENSETYPE" />
	<wx:GridColumn ID="gcStatus" runat="server" Title="Status" Bind="TRADELICSTATUS" />
	<wx:GridColumn ID="gcExpires" runat="server" Title="Expires" Bind="EXPIREDATETIME" />
</wx:Grid>
