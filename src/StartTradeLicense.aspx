<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:GroupBox ID="gbLicenseType" runat="server" GroupBoxTitle="License Type">
  <wx:EditBox ID="APTypeEditBox" runat="server" Label="License Type" Bind="TradeLicense.LicenseType.LicenseType" PopupHandler="APTypePopupSearch" Required="true" />
  <wx:Button ID="btnStartInfo" runat="server" Text="Start Instructions" Handler="OpenStartInstructions" Enabled="false" />
</wx:GroupBox>
<wx:TabPane ID="tpApplInfo" runat="server">
  <wx:TabPage ID="tpgApplApplicants" runat="server" Title="Contacts" Method="OnSelectApplicantsTab" />
  <wx:TabPage ID="tpgApplJobDescription" runat="server" Title="License Information" Method="OnSelectLicenseInformationTab" />
  <wx:TabPage ID="tpgApplDetails" runat="server" Title="Details" Method="OnSelectWorkbenchTab" />
</wx:TabPane>
<wx:NavigationBar ID="nbStartLicense" runat="server">
  <wx:Button ID="btnSave" runat="server" Text="Save" Handler="OnSaveClick" />
  <wx:Button ID="btnClear" runat="server" Text="Clear" Handler="OnClearClick" />
  <wx:Button ID="btnHome" runat="server" Text="Cancel" Handler="OnHomeClick" />
</wx:NavigationBar>
