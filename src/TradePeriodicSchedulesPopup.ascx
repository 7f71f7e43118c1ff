<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradePeriodicSchedulesPopup" %>
<wx:GroupBox ID="gbSearchCriteria" runat="server" GroupBoxTitle="Periodic Inspection Schedules">
  <wx:EditBox ID="ebInspType" runat="server" Label="Inspection Type" Bind="PeriodicInspectionScheduleSetup.InspectionType.Code" />
  <wx:CheckBox ID="ckEffectiveOnly" runat="server" Label="Effective only" Checked="true" />
</wx:GroupBox>
<wx:NavigationBar ID="nbSearch" runat="server">
  <wx:Button ID="button1" runat="server" Text="Search" Handler="PerformSearch" />
</wx:NavigationBar>
<wx:Grid ID="gdSearch" runat="server" Bind="PeriodicInspectionScheduleSetup" PrimaryColumn="PeriodicInspectionScheduleSetup.InspectionType.Code" Title="Inspection Types">
  <wx:GridColumn ID="gcSetupKey" runat="server" Bind="PeriodicInspectionScheduleSetup.PeriodicInspectionScheduleSetupKey" Title="Key" HideAlways="true" />
  <wx:GridColumn ID="gcInspectionType" runat="server" Bind="PeriodicInspectionScheduleSetup.InspectionType.Code" Title="Inspection Type" />
  <wx:GridColumn ID="gcDescription" runat="server" Bind="PeriodicInspectionScheduleSetup.InspectionType.Description" Title="Description" />
  <wx:GridColumn ID="gcEffective" runat="server" Bind="PeriodicInspectionScheduleSetup.EffectiveDate" Title="Effective" />
  <wx:GridColumn ID="gcExpire" runat="server" Bind="PeriodicInspectionScheduleSetup.ExpireDate" Title="Expires" />
</wx:Grid>
<wx:NavigationBar ID="nbSelect" runat="server">
  <wx:Button ID="button2" runat="server" Text="Select" Handler="OnSelect" />
  <wx:Button ID="button3" runat="server" Text="Cancel" Handler="OnCancel" />
</wx:NavigationBar>
