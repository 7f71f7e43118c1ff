<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Grid ID="gDetailTypes" runat="server" Bind="LicenseDetailType" PrimaryColumn="LicenseDetailType.LicenseDetailTypeKey" Title="Detail Types">
  <wx:GridColumn ID="gcDetailTypeKey" runat="server" Bind="LicenseDetailType.LicenseDetailTypeKey" HideAlways="true" />
  <wx:GridColumn ID="gcDetailTypeDescription" runat="server" Bind="LicenseDetailType.Description" Title="Detail" />
</wx:Grid>
<wx:NavigationBar ID="nbSelect" runat="server">
  <wx:Button ID="btnSelect" runat="server" Text="Select" Handler="OnSelect" />
  <wx:Button ID="btnCancel" runat="server" Text="Cancel" Handler="OnCancel" />
</wx:NavigationBar>
