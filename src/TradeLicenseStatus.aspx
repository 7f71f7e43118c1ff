<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeLicenseStat" %>
<wx:GroupBox ID="GroupBox1" runat="server" GroupBoxTitle="Trade License Status">
  <wx:TextButton ID="tbBeginMsg" runat="server" />
  <wx:TextButton ID="tbZoomMsg" runat="server" Handler="OnZoom" />
  <wx:TextButton ID="tbEndMsg" runat="server" />
  <wx:EditBox ID="ebProcessState" runat="server" Label="Milestone" Bind="TradeLicense.ProcessState.Code" ReadOnly="true" />
  <wx:HTMLComments ID="HTMLProcessStateComments" runat="server" Label="Milestone Comments" Bind="TradeLicense.ProcessState.Comments" ReadOnly="true" />
</wx:GroupBox>
<wx:NavigationBar ID="nbLicenseStatus" runat="server">
  <wx:Button ID="btCheckStatus" runat="server" Text="Check Status" Handler="OnCheckStatus" />
  <wx:Button ID="btClose" runat="server" Text="Close" Handler="OnAPStatusClose" />
</wx:NavigationBar>
