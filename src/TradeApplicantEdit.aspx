<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeApplicantEdit" %>
<asp:Label ID="TextOwnerName" runat="server" />
<wx:GroupBox ID="GroupBox1" runat="server" GroupBoxTitle="License Contact">
  <wx:UserControlContainer ID="uccLicenseContactSwap" runat="server" />
  <wx:DropDownBox ID="ddbApplicantType" runat="server" Label="Contact Type" Bind="LicenseContact.ContactType" ChangeHandler="OnSelectApplicantType">
    <wx:DropDownItem runat="server" Text="Contact" Value="Contact" />
    <wx:DropDownItem runat="server" Text="Applicant" Value="Applicant" />
    <wx:DropDownItem runat="server" Text="Owner" Value="Owner" />
    <wx:DropDownItem runat="server" Text="Licensed" Value="Licensed" />
    <wx:DropDownItem runat="server" Text="Site Contact" Value="SiteContact" />
    <wx:DropDownItem runat="server" Text="Licensee" Value="Licensee" />
    <wx:DropDownItem runat="server" Text="N/A" Value="NA" />
  </wx:DropDownBox>
  <wx:EditBox ID="ebCapacityType" runat="server" Label="Capacity" Bind="LicenseContact.Capacity.Code" />
  <wx:EditBox ID="ebEffectiveDate" runat="server" Label="Effective" Bind="LicenseContact.EffectiveDate" />
  <wx:EditBox ID="ebExpireDate" runat="server" Label="Expires" Bind="LicenseContact.ExpireDate" />
  <wx:CheckBox ID="cbRespAccountHolder" runat="server" Label="Responsible Account Holder" Bind="LicenseContact.IsRespAccountHolder" Visible="false" />
</wx:GroupBox>
<wx:GroupBox ID="gbOtherLicenseContactComments" runat="server" GroupBoxTitle="Comments">
  <wx:HTMLComments ID="PropOwnerEditComments" runat="server" Label="Comments" Bind="LicenseContact.Comments" />
</wx:GroupBox>
<wx:NavigationBar ID="NavigationBar1" runat="server">
  <wx:Button ID="button1" runat="server" Text="Save" Handler="OnTradeLicenseContactEditSave" />
  <wx:Button ID="button2" runat="server" Text="Cancel" Handler="OnApplicantModalClose" />
</wx:NavigationBar>
