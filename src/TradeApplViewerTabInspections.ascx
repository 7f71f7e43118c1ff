<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Grid ID="gInspections" runat="server" Bind="TradeLicense.Inspections" PrimaryColumn="InspectionKey" Title="Inspections" AddHandler="OnCreateInspection">
  <wx:GridColumn ID="gcInspectionKey" runat="server" Bind="InspectionKey" HideAlways="true" />
  <wx:GridColumn ID="gcInspectionType" runat="server" Bind="Inspection.InspectionType" Title="Type" />
  <wx:GridColumn ID="gcInspectionDescription" runat="server" Bind="Inspection.Description" Title="Description" />
  <wx:GridColumn ID="gcInspector" runat="server" Bind="Inspection.Inspector" Title="Inspector" />
  <wx:GridColumn ID="gcInspectionScheduled" runat="server" Bind="Inspection.ScheduledDate" Title="Scheduled" />
  <wx:GridColumn ID="gcInspectionResult" runat="server" Bind="Inspection.InspectionResult.Code" Title="Result" />
</wx:Grid>
<wx:Label ID="lbRecordInspectionResults" runat="server" Text="Record Results" />
<wx:Grid ID="gInspectionSchedules" runat="server" Bind="TradeLicense.PeriodicInspections" PrimaryColumn="PeriodicInspectionSchedule.PeriodicInspectionScheduleKey" Title="Periodic Inspection Schedules" AddHandler="OnAddInspectionSchedule">
  <wx:GridColumn ID="gcScheduleKey" runat="server" Bind="PeriodicInspectionSchedule.PeriodicInspectionScheduleKey" HideAlways="true" />
  <wx:GridColumn ID="gcScheduleType" runat="server" Bind="PeriodicInspectionSchedule.InspectionType.Code" Title="Inspection Type" Zoom="OnEditInspectionSchedule" />
  <wx:GridColumn ID="gcScheduleNext" runat="server" Bind="PeriodicInspectionSchedule.NextScheduled" Title="Next" />
  <wx:GridColumn ID="gcScheduleEffective" runat="server" Bind="PeriodicInspectionSchedule.EffectiveDate" Title="Effective" />
  <wx:GridColumn ID="gcScheduleExpire" runat="server" Bind="PeriodicInspectionSchedule.ExpireDate" Title="Expires" />
</wx:Grid>
