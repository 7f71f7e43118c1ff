<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeConditionTypePopup" %>
<wx:GroupBox ID="gbSearchCriteria" runat="server" GroupBoxTitle="Condition Types">
  <wx:EditBox ID="ebConditionType" runat="server" Label="Condition Type" Bind="ConditionType.Code" />
  <wx:EditBox ID="ebDesc" runat="server" Label="Description" Bind="ConditionType.Description" />
  <wx:CheckBox ID="cbEffectiveOnly" runat="server" Label="Effective only" Checked="true" />
</wx:GroupBox>
<wx:NavigationBar ID="nbSearch" runat="server">
  <wx:Button ID="button1" runat="server" Text="Search" Handler="PerformSearch" />
</wx:NavigationBar>
<wx:Grid ID="gdSearch" runat="server" Bind="ConditionType" PrimaryColumn="ConditionType.Code" Title="Condition Types">
  <wx:GridColumn ID="gcConditionTypeKey" runat="server" Bind="ConditionType.ConditionTypeKey" Title="Key" HideAlways="true" />
  <wx:GridColumn ID="gcCode" runat="server" Bind="ConditionType.Code" Title="Condition Type" />
  <wx:GridColumn ID="gcDescription" runat="server" Bind="ConditionType.Description" Title="Description" />
  <wx:GridColumn ID="gcSupervisor" runat="server" Bind="ConditionType.IsSupervisorApprovalRequired" Title="Supervisor Approval" />
</wx:Grid>
<wx:NavigationBar ID="nbSelect" runat="server">
  <wx:Button ID="button2" runat="server" Text="Select" Handler="OnSelect" />
  <wx:Button ID="button3" runat="server" Text="Cancel" Handler="OnCancel" />
</wx:NavigationBar>
