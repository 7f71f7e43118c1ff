<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Grid ID="gridLicenseDetails" runat="server" Bind="TradeLicense.Details" PrimaryColumn="LicenseDetail.LicenseDetailKey" Title="License Details" AddHandler="OnAddDetail" DeleteHandler="OnDeleteDetail">
  <wx:GridColumn ID="gcLicenseDetailKey" runat="server" Bind="LicenseDetail.LicenseDetailKey" HideAlways="true" />
  <wx:GridColumn ID="gcDetailType" runat="server" Bind="LicenseDetail.LicenseDetailType.Description" Title="Detail" Zoom="Welririx.CDR.TradeLicense.TradeLicenseViewerDetailApplet" ZoomDelegate="DetailZoomClosed" />
</wx:Grid>
