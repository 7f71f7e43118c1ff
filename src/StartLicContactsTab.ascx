<%@ Control Language="C#" AutoEventWireup="false" Inherits="System.Web.UI.UserControl" %>
<wx:GroupBox ID="gbLicensee" runat="server" GroupBoxTitle="Licensee">
  <wx:UserControlContainer ID="uccLicenseContact" runat="server" />
  <wx:CheckBox ID="cbRespAccountHolder" runat="server" Label="Responsible Account Holder" Bind="LicenseContact.IsRespAccountHolder" Visible="false" />
</wx:GroupBox>
<wx:Grid ID="gTradeApplicantGrid" runat="server" Bind="TradeLicense.LicenseContacts" PrimaryColumn="LicenseContact.ApplicantKey" Title="Contacts"
  AddHandler="OnApplicantRowAdd" EditHandler="OnApplicantRowChange" DeleteHandler="OnApplicantRowDelete" CanAdd="true" CanDelete="true">
  <wx:GridColumn ID="gcApplicantKey" runat="server" Bind="LicenseContact.ApplicantKey" Title="Key" HideAlways="true" />
  <wx:GridColumn ID="gcLastName" runat="server" Bind="LicenseContact.Contact.Identity.LastName" Title="Last Name" />
  <wx:GridColumn ID="gcFirstName" runat="server" Bind="LicenseContact.Contact.Identity.FirstName" Title="First Name" />
  <wx:GridColumn ID="gcContactType" runat="server" Bind="LicenseContact.ContactType" Title="Type" />
  <wx:GridColumn ID="gcCapacity" runat="server" Bind="LicenseContact.Capacity.Code" Title="Capacity" />
  <wx:GridColumn ID="gcLicensee" runat="server" Bind="LicenseContact.IsLicensee" Title="Licensee" />
  <wx:GridColumn ID="ColRespAccountHolder" runat="server" Bind="LicenseContact.IsRespAccountHolder" Title="Responsible Account Holder" HideAlways="true" />
</wx:Grid>
