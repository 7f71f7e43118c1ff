<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:GroupBox ID="gbLicenseInformation" runat="server" GroupBoxTitle="Change License Information">
  <wx:EditBox ID="ebLicenseNumber" runat="server" Label="License #" Bind="TradeLicense.LicenseNumber" ReadOnly="true" />
  <wx:EditBox ID="ebLicenseType" runat="server" Label="License Type" Bind="TradeLicense.LicenseType.LicenseType" ReadOnly="true" PopupHandler="OnPopupLicenseType" />
  <wx:EditBox ID="ebCategory" runat="server" Label="Category" Bind="TradeLicense.LicenseCategory.Code" PopupHandler="OnLicenseCategoryPopup" />
  <wx:EditBox ID="PriorityEditBox" runat="server" Label="Priority" Bind="TradeLicense.Priority.Code" />
  <wx:HTMLComments ID="HTMLDescOfWork" runat="server" Label="Description of Work" Bind="TradeLicense.Comments" />
</wx:GroupBox>
<wx:GroupBox ID="gbLicensee" runat="server" GroupBoxTitle="Licensee">
  <wx:UserControlContainer ID="UccLicenseContact" runat="server" />
  <wx:CheckBox ID="cbRespAccountHolder" runat="server" Label="Responsible Account Holder" Bind="LicenseContact.IsRespAccountHolder" Visible="false" />
</wx:GroupBox>
<wx:NavigationBar ID="nbChangeAPInfo" runat="server">
  <wx:Button ID="btnSave" runat="server" Text="Save" Handler="OnTradeChangeAPInfoSave" />
  <wx:Button ID="btnCancel" runat="server" Text="Cancel" Handler="OnTradeChangeAPInfoCancel" />
</wx:NavigationBar>
