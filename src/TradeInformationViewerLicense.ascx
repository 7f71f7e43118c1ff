<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeInformationViewerLicense" %>
<wx:GroupArea ID="GBAppDesc" runat="server">
  <wx:UserControlContainer ID="uccLicensee" runat="server" AppletMoniker="Welririx.Resources.ContactReadOnlyApplet" Bind="ViewTradeLicense.Licensee.ContactKey" />
  <wx:EditBox ID="ebLicenseCategory" runat="server" Label="Category" Bind="ViewTradeLicense.LicenseCategory.Code" ReadOnly="true" />
  <wx:EditBox ID="PriorityEditBox" runat="server" Label="Priority" Bind="ViewTradeLicense.Priority.Code" ReadOnly="true" />
<wx:Label ID="labelChangeInfoLink" runat="server" Text="Change License Information" InfoViewer="OnChangeLicenseInfo" />
<wx:Label ID="labelChangeApplicantLink" runat="server" Text="Change Additional Contacts" InfoViewer="OnChangeApplicants" />
</wx:GroupArea>
<wx:GroupArea ID="GBComments" runat="server">
  <wx:HTMLComments ID="htmlComments" runat="server" Label="Description of work" Bind="ViewTradeLicense.Comments" ReadOnly="true" />
</wx:GroupArea>
<wx:GroupArea ID="GBApplDetails" runat="server">
  <wx:UserControlContainer ID="uccApplDetails" runat="server" />
</wx:GroupArea>
<wx:GroupArea ID="Grouparea1" runat="server">
  <wx:UserControlContainer ID="uccEmployee" runat="server" />
</wx:GroupArea>
<wx:GroupArea ID="GBAdditionalContacts" runat="server">
  <wx:UserControlContainer ID="uccAdditionalApplicants" runat="server" />
</wx:GroupArea>
<wx:GroupArea ID="GBAttachment" runat="server">
  <wx:UserControlContainer ID="uccAttachment" runat="server" />
</wx:GroupArea>
