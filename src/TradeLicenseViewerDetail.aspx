<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.InfoViewerPage" %>
<wx:TabPane ID="tpViewerDetail" runat="server">
  <wx:TabPage ID="tbDetail" runat="server" Title="Detail" Method="Rule_swpDetails" />
  <wx:TabPage ID="tbComment" runat="server" Title="Comments" Method="Rule_swpComments" />
</wx:TabPane>
<wx:NavigationBar ID="nbDetail" runat="server">
  <wx:Button ID="btnSave" runat="server" Text="Save" Handler="OnSave" />
  <wx:Button ID="btnSaveClose" runat="server" Text="Save and Close" Handler="OnClickSaveAndClose" />
  <wx:Button ID="btnClose" runat="server" Text="Close" Handler="OnClose" />
  <wx:Label ID="lblDetailLog" runat="server" Text="Change Log" Bind="LicenseDetail.LicenseDetailKey" InfoViewer="Welririx.CDR.TradeLicense.TradeLicenseDetailLogApplet" />
</wx:NavigationBar>
