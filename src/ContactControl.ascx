<%@ Control Language="C#" AutoEventWireup="false" Inherits="System.Web.UI.UserControl" %>
<%-- The view of the contact control stand-in (Welririx.Resources.ContactControlApplet). --%>
<wx:GroupBox ID="gbContact" runat="server" GroupBoxTitle="Contact">
  <wx:EditBox ID="ebContactKey" runat="server" Label="Contact #" DataType="Long" Bind="Contact.ContactKey" PopupHandler="OnFindContact" />
  <wx:EditBox ID="ebLastName" runat="server" Label="Last Name" Bind="Contact.Identity.LastName" />
  <wx:EditBox ID="ebFirstName" runat="server" Label="First Name" Bind="Contact.Identity.FirstName" />
  <wx:EditBox ID="ebCompanyName" runat="server" Label="Company" Bind="Contact.Identity.CompanyName" />
  <wx:EditBox ID="ebContractorId" runat="server" Label="Contractor #" Bind="Contact.Identity.ContractorId" />
  <wx:EditBox ID="ebPhone" runat="server" Label="Phone" Bind="Contact.Phone" />
  <wx:EditBox ID="ebEmail" runat="server" Label="Email" Bind="Contact.Email" />
</wx:GroupBox>
