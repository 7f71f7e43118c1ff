<%@ Control Language="C#" AutoEventWireup="false" Inherits="System.Web.UI.UserControl" %>
<wx:GroupBox ID="gbSearchCriteria" runat="server" GroupBoxTitle="License Status Codes">
  <wx:EditBox ID="ebStatusCode" runat="server" Label="License Status" Bind="StatusCodeLink.TradeStatusCode.Code" />
</wx:GroupBox>
<wx:NavigationBar ID="nbSearch" runat="server">
  <wx:Button ID="button1" runat="server" Text="Search" Handler="PerformSearch" />
</wx:NavigationBar>
<wx:Grid ID="gdSearch" runat="server" Bind="StatusCodeLink" PrimaryColumn="StatusCodeLink.TradeStatusCode.Code" Title="License Status Codes">
  <wx:GridColumn ID="gcStatusCodeLinkKey" runat="server" Bind="StatusCodeLink.StatusCodeLinkKey" Title="Key" HideAlways="true" />
  <wx:GridColumn ID="gcStatusCode" runat="server" Bind="StatusCodeLink.TradeStatusCode.Code" Title="License Status" />
  <wx:GridColumn ID="gcDescription" runat="server" Bind="StatusCodeLink.TradeStatusCode.Description" Title="Description" />
  <wx:GridColumn ID="gcLicenseType" runat="server" Bind="StatusCodeLink.LicenseTypeKey.LicenseType" Title="License Type" />
</wx:Grid>
<wx:NavigationBar ID="nbSelect" runat="server">
  <wx:Button ID="button2" runat="server" Text="Select" Handler="OnSelect" />
  <wx:Button ID="button3" runat="server" Text="Cancel" Handler="OnCancel" />
</wx:NavigationBar>
