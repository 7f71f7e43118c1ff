<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeLicenseTypePopup" %>
<wx:GroupBox ID="gbCriteria" runat="server" GroupBoxTitle="License Types">
  <wx:EditBox ID="ebApplType" runat="server" Label="License Type" Bind="LicenseType.LicenseType" />
  <wx:EditBox ID="ebDescript" runat="server" Label="Description" Bind="LicenseType.Description" />
  <wx:CheckBox ID="ckEffectiveOnly" runat="server" Label="Effective only" Checked="true" />
</wx:GroupBox>
<wx:NavigationBar ID="nbLicenseTypes" runat="server">
  <wx:Button ID="btnSearch" runat="server" Text="Search" Handler="PerformSearch" />
  <wx:Button ID="btnSelect" runat="server" Text="Select" Handler="OnSelect" />
  <wx:Button ID="btnCancel" runat="server" Text="Cancel" Handler="OnCancel" />
</wx:NavigationBar>
<wx:Grid ID="gdSearch" runat="server" Bind="LicenseType" PrimaryColumn="LicenseType.LicenseTypeKey" Title="License Types">
  <wx:GridColumn ID="gcTypeKey" runat="server" Bind="LicenseType.LicenseTypeKey" Title="Key" HideAlways="true" />
  <wx:GridColumn ID="gcType" runat="server" Bind="LicenseType.LicenseType" Title="License Type" />
  <wx:GridColumn ID="gcDescription" runat="server" Bind="LicenseType.Description" Title="Description" />
  <wx:GridColumn ID="gcExpire" runat="server" Bind="LicenseType.ExpireDate" Title="Expires" />
</wx:Grid>
