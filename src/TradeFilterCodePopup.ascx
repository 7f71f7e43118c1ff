<%@ Control Language="C#" AutoEventWireup="false" Inherits="System.Web.UI.UserControl" %>
<wx:GroupBox ID="gbCriteria" runat="server" GroupBoxTitle="License Categories">
  <wx:EditBox ID="ebCode" runat="server" Label="Code" Bind="LicenseTypeCatLink.LicenseCategory.Code" />
  <wx:EditBox ID="ebDescription" runat="server" Label="Description" Bind="LicenseTypeCatLink.LicenseCategory.Description" />
</wx:GroupBox>
<wx:NavigationBar ID="nbFilterCodes" runat="server">
  <wx:Button ID="btnSearch" runat="server" Text="Search" Handler="PerformSearch" />
  <wx:Button ID="btnSelect" runat="server" Text="Select" Handler="OnSelect" />
  <wx:Button ID="btnCancel" runat="server" Text="Cancel" Handler="OnCancel" />
</wx:NavigationBar>
<wx:Grid ID="gdFilterCodes" runat="server" Bind="LicenseTypeCatLink" PrimaryColumn="LicenseTypeCatLink.LicenseCategory.Code" Title="License Categories">
  <wx:GridColumn ID="gcCode" runat="server" Bind="LicenseTypeCatLink.LicenseCategory.Code" Title="Code" />
  <wx:GridColumn ID="gcDescription" runat="server" Bind="LicenseTypeCatLink.LicenseCategory.Description" Title="Description" />
</wx:Grid>
