<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.SearchTradeLicenses" %>
<wx:GroupBox ID="gbSearchCriteria" runat="server" GroupBoxTitle="Search Trade Licenses">
  <wx:EditBox ID="ebApNumber" runat="server" Label="License #" Bind="TradeLicense.LicenseNumber" />
  <wx:EditBox ID="ebApplType" runat="server" Label="License Type" Bind="TradeLicense.LicenseType.LicenseType" />
  <wx:EditBox ID="ebLicenseCategory" runat="server" Label="Category" Bind="TradeLicense.LicenseCategory.Code" PopupHandler="OnLicenseCategoryPopup" />
  <wx:EditBox ID="ebPriority" runat="server" Label="Priority" Bind="TradeLicense.Priority.Code" />
  <wx:EditBox ID="ebProcessState" runat="server" Label="Milestone" Bind="TradeLicense.ProcessState.Code" PopupHandler="OnMileStonePopup" />
  <wx:EditBox ID="ebApplStatus" runat="server" Label="License Status" Bind="TradeLicense.TradeStatus.Code" PopupHandler="OnApplicationStatusPopup" />
  <wx:EditBox ID="ebLicenseeLastName" runat="server" Label="Licensee Last Name" Bind="TradeLicense.Licensee.Identity.LastName" />
  <wx:EditBox ID="ebLicenseeFirstName" runat="server" Label="Licensee First Name" Bind="TradeLicense.Licensee.Identity.FirstName" />
  <wx:DropDownBox ID="ddbApplicantType" runat="server" Label="Contact Type" Bind="TradeLicense.LicenseContacts.ContactType">
    <wx:DropDownItem ID="ddiApplicantTypeNone" runat="server" Text="" Value="" />
    <wx:DropDownItem runat="server" Text="Applicant" Value="Applicant" />
    <wx:DropDownItem runat="server" Text="Owner" Value="Owner" />
    <wx:DropDownItem runat="server" Text="Site Contact" Value="SiteContact" />
    <wx:DropDownItem runat="server" Text="Contact" Value="Contact" />
  </wx:DropDownBox>
  <wx:EditBox ID="ebCapacityType" runat="server" Label="Contact Capacity" Bind="TradeLicense.LicenseContacts.Capacity.Code" />
  <wx:EditBox ID="ebLastName" runat="server" Label="Contact Last Name" Bind="TradeLicense.LicenseContacts.Contact.Identity.LastName" />
  <wx:EditBox ID="ebFirstName" runat="server" Label="Contact First Name" Bind="TradeLicense.LicenseContacts.Contact.Identity.FirstName" />
  <wx:SearchRange ID="srPermitIssuedDate" runat="server" Label="Issued" Bind="TradeLicense.LicenseIssuedDateTime" />
  <wx:SearchRange ID="srExpireDate" runat="server" Label="Expires" Bind="TradeLicense.ExpireDateTime" />
</wx:GroupBox>
<wx:NavigationBar ID="nbSearchTradeAppl" runat="server">
  <wx:Button ID="button1" runat="server" Text="Search" Handler="PerformSearch" />
  <wx:Button ID="button2" runat="server" Text="Clear" Handler="OnClickClear" />
</wx:NavigationBar>
<wx:TabPane ID="gdSearchTabPane" runat="server">
  <wx:TabPage ID="List" runat="server" Title="List">
    <wx:Grid ID="gdSearch" runat="server" Bind="TradeLicense" PrimaryColumn="TradeLicense.TradeLicenseKey" Title="Trade Licenses">
      <wx:GridColumn ID="gcApplKey" runat="server" Bind="TradeLicense.TradeLicenseKey" Title="Key" HideAlways="true" />
      <wx:GridColumn ID="gridColumn10" runat="server" Bind="TradeLicense.LicenseType.LicenseTypeKey" Title="Type Key" HideAlways="true" />
      <wx:GridColumn ID="gridColumn1" runat="server" Bind="TradeLicense.LicenseNumber" Title="License #" />
      <wx:GridColumn ID="gridColumn2" runat="server" Bind="TradeLicense.LicenseType.LicenseType" Title="Type" />
      <wx:GridColumn ID="gridColumn3" runat="server" Bind="TradeLicense.TradeStatus.Code" Title="Status" />
      <wx:GridColumn ID="gridColumn4" runat="server" Bind="TradeLicense.ProcessState.Code" Title="Milestone" />
      <wx:GridColumn ID="gridColumn5" runat="server" Bind="TradeLicense.LicenseCategory.Code" Title="Category" />
      <wx:GridColumn ID="gridColumn6" runat="server" Bind="TradeLicense.Priority.Code" Title="Priority" />
      <wx:GridColumn ID="gcAddress" runat="server" Bind="TradeLicense.Licensee.Identity.LastName" Title="Licensee" />
      <wx:GridColumn runat="server" Bind="TradeLicense.ExpireDateTime" Title="Expires" />
    </wx:Grid>
  </wx:TabPage>
</wx:TabPane>
<wx:NavigationBar ID="nbActions" runat="server">
  <wx:MenuCommand ID="mcChangeLicenseInfo" runat="server" Text="Change License Information" Handler="OnChangeAPInfo" />
  <wx:MenuCommand ID="mcChangeStatusState" runat="server" Text="Change Status/Milestone" Handler="OnChangeStatusState" />
  <wx:MenuCommand ID="mcChangeApplicants" runat="server" Text="Change Additional Contacts" Handler="OnChangeApplicants" />
  <wx:MenuCommand ID="mcChangeSiteProperty" runat="server" Text="Change Site/Property" Handler="OnChangeSitePropertyInfo" />
  <wx:MenuCommand ID="mcSetParent" runat="server" Text="Set Parent" Handler="OnSetParent" />
  <wx:MenuCommand ID="mcDeleteLicense" runat="server" Text="Delete License" Handler="OnDeleteLicense" />
  <wx:MenuCommand ID="mcCreateReview" runat="server" Text="Create Review" Handler="OnCreateReview" />
  <wx:MenuCommand ID="mcCreateInspection" runat="server" Text="Create Inspection" Handler="OnCreateInspection" />
</wx:NavigationBar>
