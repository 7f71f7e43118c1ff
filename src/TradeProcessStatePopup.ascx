<%@ Control Language="C#" AutoEventWireup="false" Inherits="System.Web.UI.UserControl" %>
<wx:GroupBox ID="gbSearchCriteria" runat="server" GroupBoxTitle="Milestones">
  <wx:EditBox ID="ebProcessState" runat="server" Label="Milestone" Bind="LicenseProcessState.Code" />
  <wx:EditBox ID="ebDescription" runat="server" Label="Description" Bind="LicenseProcessState.Description" />
</wx:GroupBox>
<wx:NavigationBar ID="nbSearch" runat="server">
  <wx:Button ID="button1" runat="server" Text="Search" Handler="PerformSearch" />
</wx:NavigationBar>
<wx:Grid ID="gdSearch" runat="server" Bind="LicenseProcessState" PrimaryColumn="LicenseProcessState.Code" Title="Milestones">
  <wx:GridColumn ID="gcProcessStateKey" runat="server" Bind="LicenseProcessState.ProcessStateKey" Title="Key" HideAlways="true" />
  <wx:GridColumn ID="gcCode" runat="server" Bind="LicenseProcessState.Code" Title="Milestone" />
  <wx:GridColumn ID="gcDescription" runat="server" Bind="LicenseProcessState.Description" Title="Description" />
  <wx:GridColumn ID="gcStatus" runat="server" Bind="LicenseProcessState.TradeStatus.Code" Title="License Status" />
  <wx:GridColumn ID="gcSequence" runat="server" Bind="LicenseProcessState.Sequence" Title="Sequence" HideAlways="true" />
</wx:Grid>
<wx:NavigationBar ID="nbSelect" runat="server">
  <wx:Button ID="button2" runat="server" Text="Select" Handler="OnSelect" />
  <wx:Button ID="button3" runat="server" Text="Cancel" Handler="OnCancel" />
</wx:NavigationBar>
