<%@ Control Language="C#" AutoEventWireup="false" Inherits="System.Web.UI.UserControl" %>
<wx:GroupBox ID="gbLicenseInformation" runat="server" GroupBoxTitle="License Information">
  <wx:EditBox ID="ebLicenseCategory" runat="server" Label="Category" Bind="TradeLicense.LicenseCategory.Code" PopupHandler="OnLicenseCategoryPopup" />
  <wx:EditBox ID="PriorityEditBox" runat="server" Label="Priority" Bind="TradeLicense.Priority.Code" />
</wx:GroupBox>
<wx:GroupBox ID="gbComments" runat="server" GroupBoxTitle="Description of Work">
  <wx:HTMLComments ID="Comments" runat="server" Label="Description" Bind="TradeLicense.Comments" />
</wx:GroupBox>
