<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:GroupBox ID="gbMilestones" runat="server" GroupBoxTitle="Supervisor Override">
  <wx:EditBox ID="ebLicenseNumber" runat="server" Label="License #" Bind="TradeLicense.LicenseNumber" ReadOnly="true" />
  <wx:EditBox ID="ebMilestoneFrom" runat="server" Label="Current Milestone" Bind="SupervisorApproval.MilestoneFrom.Code" ReadOnly="true" />
  <wx:EditBox ID="ebMilestoneTo" runat="server" Label="Next Milestone" Bind="SupervisorApproval.MilestoneTo.Code" ReadOnly="true" />
  <wx:EditBox ID="ebUserName" runat="server" Label="Supervisor User Name" Bind="SupervisorApproval.Supervisor.UserName" />
  <wx:EditBox ID="ebPassword" runat="server" Label="Password" DataType="Password" />
</wx:GroupBox>
<wx:NavigationBar ID="nbSupervisorOverride" runat="server">
  <wx:Button ID="btSave" runat="server" Text="Move to Next Milestone" Handler="OnSupervisorOverrideSave" />
  <wx:Button ID="btClose" runat="server" Text="Close" Handler="CloseModalView" />
</wx:NavigationBar>
