<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:GroupBox ID="GBSearch" runat="server" GroupBoxTitle="Search">
  <wx:UserControlContainer ID="SearchEdit" runat="server">
    <wx:EditBox ID="EBLicenseNumber" runat="server" Label="License #" Bind="SearchLicense.LicenseNumber" PopupHandler="OnLicenseNoPopup" />
  </wx:UserControlContainer>
  <wx:UserControlContainer ID="uccContactSearch" runat="server" AppletMoniker="Welririx.Resources.ContactSearchItemApplet">
    <wx:EditBox ID="ebContactLastName" runat="server" Label="Contact Last Name" />
    <wx:EditBox ID="ebContactFirstName" runat="server" Label="Contact First Name" />
    <wx:EditBox ID="ebContactCompany" runat="server" Label="Company" />
  </wx:UserControlContainer>
  <wx:UserControlContainer ID="SearchCheck" runat="server">
    <wx:CheckBox ID="cbExpired" runat="server" Label="Expired licenses too" />
  </wx:UserControlContainer>
  <wx:NavigationBar ID="nbSearch" runat="server">
    <wx:Button ID="btnSearch" runat="server" Text="Search" Handler="OnSearchLicenses" />
    <wx:Button ID="btnClear" runat="server" Text="Clear" Handler="OnClear" />
  </wx:NavigationBar>
</wx:GroupBox>
<wx:NavigationBar ID="NBApplicationInformationViewer" runat="server">
  <wx:Button ID="btnViewPrev" runat="server" Text="Previous" Handler="OnViewPrevious" />
  <wx:Button ID="btnViewNext" runat="server" Text="Next" Handler="OnViewNext" />
</wx:NavigationBar>
<wx:UserControlContainer ID="uccInformationSwap" runat="server" RemoteSource="/TradeInformationViewerBlank.ascx" />
