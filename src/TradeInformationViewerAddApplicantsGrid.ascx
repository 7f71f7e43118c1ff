<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Grid ID="grAddContacts" runat="server" Bind="ViewTradeLicense.LicenseContacts" PrimaryColumn="LicenseContact.ApplicantKey" Title="Additional Contacts">
  <wx:GridColumn ID="gcApplicantKey" runat="server" Bind="LicenseContact.ApplicantKey" HideAlways="true" />
  <wx:GridColumn ID="gcApplicantName" runat="server" Bind="LicenseContact.Contact.Identity.LastName" Title="Name" />
  <wx:GridColumn ID="gcApplicantCapacity" runat="server" Bind="LicenseContact.Capacity.Code" Title="Capacity" />
</wx:Grid>
<wx:Label ID="labelReturnFromAllContactsLink" runat="server" Text="Back" InfoViewer="OnReturnFromAllAdditionalContacts" />
