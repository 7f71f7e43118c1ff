<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeContractorLicenseGridEdit" %>
<wx:EditBox ID="ebApNumber" runat="server" Label="License #" Bind="TradeLicense.LicenseNumber" ReadOnly="true" />
<wx:Grid ID="GDTradeContractorLicenseGridEdit0" runat="server" Title="Required Licenses">
	<wx:GridColumn ID="GDColLicenseCheck" runat="server" Title="License" Bind="GDColLicenseCheck" />
</wx:Grid>
<wx:NavigationBar ID="NBTradeContractorLicenseGridEdit" runat="server">
	<wx:Button ID="btnPrevious" runat="server" Text="Previous" Handler="OnChangeContractorLicensePrevious" />
	<wx:Button ID="btnClose" runat="server" Text="Close" Handler="OnContractorLicenseEditClose" />
</wx:NavigationBar>
