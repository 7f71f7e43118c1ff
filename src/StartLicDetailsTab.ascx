<%@ Control Language="C#" AutoEventWireup="false" Inherits="System.Web.UI.UserControl" %>
<wx:Grid ID="gStartDetails" runat="server" Bind="TradeLicense.Details" Title="Details">
  <wx:GridColumn ID="gcDetailType" runat="server" Bind="LicenseDetail.LicenseDetailType.Description" Title="Detail" />
</wx:Grid>
<wx:UserControlContainer ID="uccDetailSwap" runat="server" />
