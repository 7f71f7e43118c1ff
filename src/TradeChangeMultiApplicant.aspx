<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:GroupBox ID="gbChangeType" runat="server" GroupBoxTitle="Change the Contacts of the Selected Licenses">
  <wx:DropDownBox ID="ddbChangeType" runat="server" Label="Change" Value="Add" ChangeHandler="OnSelectChangeType">
    <wx:DropDownItem runat="server" Text="Add" Value="Add" />
    <wx:DropDownItem runat="server" Text="Remove" Value="Remove" />
    <wx:DropDownItem runat="server" Text="Replace the licensee" Value="Replace" />
  </wx:DropDownBox>
</wx:GroupBox>
<wx:GroupBox ID="GroupBox1" runat="server" GroupBoxTitle="Contact">
  <wx:UserControlContainer ID="uccLicenseContactSwap" runat="server" />
  <wx:DropDownBox ID="ddbApplicantType" runat="server" Label="Contact Type" Bind="LicenseContact.ContactType" ChangeHandler="OnSelectApplicantType">
    <wx:DropDownItem runat="server" Text="Contact" Value="Contact" />
    <wx:DropDownItem runat="server" Text="Applicant" Value="Applicant" />
    <wx:DropDownItem runat="server" Text="Owner" Value="Owner" />
    <wx:DropDownItem runat="server" Text="Licensed" Value="Licensed" />
    <wx:DropDownItem runat="server" Text="Site Contact" Value="SiteContact" />
  </wx:DropDownBox>
  <wx:EditBox ID="ebCapacityType" runat="server" Label="Capacity" Bind="LicenseContact.Capacity.Code" />
  <wx:EditBox ID="ebEffectiveDate" runat="server" Label="Effective" Bind="LicenseContact.EffectiveDate" />
  <wx:EditBox ID="ebExpireDate" runat="server" Label="Expires" Bind="LicenseContact.ExpireDate" />
  <wx:CheckBox ID="cbRespAccountHolder" runat="server" Label="Responsible Account Holder" Bind="LicenseContact.IsRespAccountHolder" Visible="false" />
  <wx:HTMLComments ID="PropOwnerEditComments" runat="server" Label="Comments" Bind="LicenseContact.Comments" />
</wx:GroupBox>
<wx:NavigationBar ID="nbChangeMultiApplicant" runat="server">
  <wx:Button ID="btnOk" runat="server" Text="OK" Handler="OnChangeMultipleApplicants" />
  <wx:Button ID="btnCancel" runat="server" Text="Cancel" Handler="OnTradeChangeApplicantsCancel" />
</wx:NavigationBar>
