<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeLicensesPopup" %>
<wx:GroupBox ID="gbSearchCriteria" runat="server" GroupBoxTitle="Find a License">
  <wx:EditBox ID="ebApNumber" runat="server" Label="License #" Bind="TradeLicense.LicenseNumber" />
  <wx:EditBox ID="ebApplType" runat="server" Label="License Type" Bind="TradeLicense.LicenseType.LicenseType" />
  <wx:EditBox ID="ebLicenseCategory" runat="server" Label="Category" Bind="TradeLicense.LicenseCategory.Code" PopupHandler="OnLicenseCategoryPopup" />
  <wx:EditBox ID="ebApplStatus" runat="server" Label="License Status" Bind="TradeLicense.TradeStatus.Code" PopupHandler="OnApplicationStatusPopup" />
  <wx:EditBox ID="ebLicenseeLastName" runat="server" Label="Licensee Last Name" Bind="TradeLicense.Licensee.Identity.LastName" />
  <wx:EditBox ID="ebLicenseeFirstName" runat="server" Label="Licensee First Name" Bind="TradeLicense.Licensee.Identity.FirstName" />
  <wx:DropDownBox ID="ddbApplicantType" runat="server" Label="Contact Type">
    <wx:DropDownItem ID="ddiApplicantTypeNone" runat="server" Text="" Value="" />
    <wx:DropDownItem runat="server" Text="Licensee" Value="Licensee" />
    <wx:DropDownItem runat="server" Text="Applicant" Value="Applicant" />
  </wx:DropDownBox>
</wx:GroupBox>
<wx:NavigationBar ID="nbSearchTradeAppl" runat="server">
  <wx:Button ID="button1" runat="server" Text="Search" Handler="PerformSearch" />
  <wx:Button ID="button2" runat="server" Text="Clear" Handler="ForcedClearForm" />
</wx:NavigationBar>
<wx:Grid ID="gdSearch" runat="server" Bind="TradeLicense" PrimaryColumn="TradeLicense.LicenseNumber" Title="Trade Licenses">
  <wx:GridColumn ID="gcApplKey" runat="server" Bind="TradeLicense.TradeLicenseKey" Title="Key" HideAlways="true" />
  <wx:GridColumn ID="gridColumn1" runat="server" Bind="TradeLicense.LicenseNumber" Title="License #" />
  <wx:GridColumn ID="gridColumn2" runat="server" Bind="TradeLicense.LicenseType.LicenseType" Title="Type" />
  <wx:GridColumn ID="gridColumn3" runat="server" Bind="TradeLicense.TradeStatus.Code" Title="Status" />
  <wx:GridColumn ID="gridColumn4" runat="server" Bind="TradeLicense.ProcessState.Code" Title="Milestone" />
  <wx:GridColumn ID="gridColumn5" runat="server" Bind="TradeLicense.Licensee.Identity.LastName" Title="Licensee" />
  <wx:GridColumn ID="gridColumn6" runat="server" Bind="TradeLicense.ExpireDateTime" Title="Expires" />
</wx:Grid>
<wx:NavigationBar ID="nbSelect" runat="server">
  <wx:Button ID="button3" runat="server" Text="Select" Handler="OnSelect" />
  <wx:Button ID="button4" runat="server" Text="Cancel" Handler="OnCancel" />
</wx:NavigationBar>
