<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:Grid ID="gFailedApplications" runat="server" Bind="FailedApplications" Title="These licenses were not changed">
  <wx:GridColumn ID="gcLicenseNumber" runat="server" Bind="TradeLicense.LicenseNumber" Title="License #" />
  <wx:GridColumn ID="gcLicenseType" runat="server" Bind="TradeLicense.LicenseType.LicenseType" Title="Type" />
  <wx:GridColumn ID="gcStatus" runat="server" Bind="TradeLicense.TradeStatus.Code" Title="Status" />
</wx:Grid>
<wx:NavigationBar ID="nbFailedApplications" runat="server">
  <wx:Button ID="btnClose" runat="server" Text="Close" Handler="OnCloseFailedApplications" />
</wx:NavigationBar>
