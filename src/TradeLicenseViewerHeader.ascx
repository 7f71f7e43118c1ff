<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeLicenseViewerHeader" %>
<wx:EditBox ID="ebLicenseType" runat="server" Label="License Type" Bind="TradeLicense.LicenseType.LicenseType" ReadOnly="true" />
<wx:Label ID="labelAppStat1" runat="server" />
<wx:Label ID="labelAppStat2" runat="server" />
<wx:Label ID="labelAppStat3" runat="server" />
<wx:NavigationBar ID="nbTradeApplViewer" runat="server">
  <wx:NavigationBar ID="btAction" runat="server">
    <wx:MenuCommand ID="mcChangeStatusState" runat="server" Text="Change Status/Milestone" Handler="OnChangeStatusState" />
    <wx:MenuCommand ID="mcChangeLicenseInfo" runat="server" Text="Change License Information" Handler="OnChangeAPInfo" />
    <wx:MenuCommand ID="mcChangeApplicants" runat="server" Text="Change Additional Contacts" Handler="OnChangeApplicants" />
    <wx:MenuCommand ID="mcSupervisorOverride" runat="server" Text="Supervisor Override" Handler="OnSupervisorOverride" />
  </wx:NavigationBar>
  <wx:Button ID="btnCheckStatus" runat="server" Text="Check Status" Handler="OnCheckStatus" />
  <wx:Button ID="btnInformation" runat="server" Text="SOP" Handler="OpenSOP" />
</wx:NavigationBar>
