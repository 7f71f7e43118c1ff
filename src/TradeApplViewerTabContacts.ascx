<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeApplViewerTabContacts" %>
<wx:EditBox ID="ebLicensee" runat="server" Label="Licensee" Bind="TradeLicense.Licensee.Identity.LastName" ReadOnly="true" />
<wx:Grid ID="gLicApplicants" runat="server" Bind="TradeLicense.LicenseContacts" PrimaryColumn="LicenseContact.ApplicantKey" Title="Additional Contacts">
  <wx:GridColumn ID="gcApplicantKey" runat="server" Bind="LicenseContact.ApplicantKey" HideAlways="true" />
  <wx:GridColumn ID="gcApplicantName" runat="server" Bind="LicenseContact.Contact.Identity.LastName" Title="Name" Zoom="Welririx.CDR.TradeLicense.TradeContactsApplet" />
  <wx:GridColumn ID="gcApplicantCoName" runat="server" Bind="LicenseContact.Contact.Identity.CompanyName" Title="Company" />
  <wx:GridColumn ID="gcApplicantCapacity" runat="server" Bind="LicenseContact.Capacity.Code" Title="Capacity" />
  <wx:GridColumn ID="gcPrimaryApplicant" runat="server" Bind="LicenseContact.IsPrimary" Title="Primary" />
</wx:Grid>
