<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeContractorLicenseGrid" %>
<wx:EditBox ID="ebApNumber" runat="server" Label="License #" Bind="TradeLicense.LicenseNumber" ReadOnly="true" />
<wx:Grid ID="GDTradeContractorLicenseGrid0" runat="server" Title="Contractors" Bind="TradeLicense.LicenseContacts" PrimaryColumn="ApplicantKey">
	<wx:GridColumn ID="GDColTradeLicenseApplicant" runat="server" Bind="ApplicantKey" HideAlways="true" />
	<wx:GridColumn ID="GDColContractor" runat="server" Title="Contractor" Bind="LicenseContact.Contact.Identity.LastName" />
	<wx:GridColumn ID="GDColSubContractor" runat="server" Title="Company" Bind="LicenseContact.Contact.Identity.CompanyName" />
	<wx:GridColumn ID="GDColApplicantType" runat="server" Title="Type" Bind="LicenseContact.ContactType" />
	<wx:GridColumn ID="GDColPrimary" runat="server" Title="Primary" Bind="LicenseContact.IsPrimary" />
	<wx:GridColumn ID="GDColCapacity" runat="server" Title="Capacity" Bind="LicenseContact.Capacity" />
	<wx:GridColumn ID="GDColEffective" runat="server" Title="Effective" Bind="LicenseContact.EffectiveDate" />
	<wx:GridColumn ID="GDColExpire" runat="server" Title="Expires" Bind="LicenseContact.ExpireDate" />
</wx:Grid>
<wx:NavigationBar ID="NBTradeContractorLicenseGrid" runat="server">
	<wx:Button ID="btnNext" runat="server" Text="Next" Handler="OnChangeContractorLicenseNext" />
	<wx:Button ID="btnClose" runat="server" Text="Close" Handler="OnContractorLicenseEditClose" />
</wx:NavigationBar>
