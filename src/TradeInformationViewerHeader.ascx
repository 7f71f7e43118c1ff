<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:EditBox ID="ebLicenseType" runat="server" Label="License Type" Bind="ViewTradeLicense.LicenseType.LicenseType" ReadOnly="true" />
<wx:TextTemplate ID="ttManageAccountLink" runat="server">
  <wx:Label ID="labelManageAccountLink" runat="server" Text="Manage Account" InfoViewer="OnManageAccount" />
</wx:TextTemplate>
<wx:NavigationBar ID="nbInformation" runat="server">
  <wx:Button ID="btnSOP" runat="server" Text="SOP" Handler="OpenSOP" />
</wx:NavigationBar>
