<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeChangeApplicants" %>
<wx:GroupBox ID="GroupBox3" runat="server" GroupBoxTitle="License">
  <wx:EditBox ID="ebApNumber" runat="server" Label="License #" Bind="TradeLicense.LicenseNumber" ReadOnly="true" />
</wx:GroupBox>
<wx:Grid ID="gApplicants" runat="server" Bind="TradeLicense.LicenseContacts" PrimaryColumn="LicenseContact.ApplicantKey" Title="Contacts"
  AddHandler="OnApplicantRowAdd" EditHandler="OnApplicantRowChange" DeleteHandler="OnDeleteApplicant">
  <wx:GridColumn ID="gcApplicantKey" runat="server" Bind="LicenseContact.ApplicantKey" Title="Key" HideAlways="true" />
  <wx:GridColumn ID="gcLastName" runat="server" Bind="LicenseContact.Contact.Identity.LastName" Title="Last Name" />
  <wx:GridColumn ID="gcFirstName" runat="server" Bind="LicenseContact.Contact.Identity.FirstName" Title="First Name" />
  <wx:GridColumn ID="gcContactType" runat="server" Bind="LicenseContact.ContactType" Title="Type" />
  <wx:GridColumn ID="gcCapacity" runat="server" Bind="LicenseContact.Capacity.Code" Title="Capacity" />
  <wx:GridColumn ID="gcPrimaryApplicant" runat="server" Bind="LicenseContact.IsLicensee" Title="Licensee" />
  <wx:GridColumn ID="gcRespAccountHolder" runat="server" Bind="LicenseContact.IsRespAccountHolder" Title="Responsible Account Holder" HideAlways="true" />
</wx:Grid>
<wx:NavigationBar ID="nbTradeChangeApplicants" runat="server">
  <wx:Button ID="button1" runat="server" Text="Finish" Handler="OnTradeChangeApplicantsFinish" />
  <wx:Button ID="button2" runat="server" Text="Cancel" Handler="OnTradeChangeApplicantsCancel" />
</wx:NavigationBar>
