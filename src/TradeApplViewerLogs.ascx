<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Grid ID="gEventLog" runat="server" Bind="TradeLicense.Log" PrimaryColumn="Log.LogKey" Title="Event Log" AddHandler="OngEventLogRowAdd">
  <wx:GridColumn ID="gcLicenseLogKey" runat="server" Bind="Log.LogKey" HideAlways="true" />
  <wx:GridColumn ID="gcLogType" runat="server" Bind="Log.LogType" Title="Type" Zoom="OngEventLogRowChange" />
  <wx:GridColumn ID="gcLogFrom" runat="server" Bind="Log.FromDate" Title="From" />
  <wx:GridColumn ID="gcLogTo" runat="server" Bind="Log.ToDate" Title="To" />
  <wx:GridColumn ID="gcLogTotal" runat="server" Bind="Log.TotalTime" Title="Total Time" />
  <wx:GridColumn ID="gcLogComments" runat="server" Bind="Log.Comments" Title="Comments" />
</wx:Grid>
<wx:Grid ID="gStatus" runat="server" Bind="TradeLicense.StatusLog" PrimaryColumn="StatusLog.StatusLogKey" Title="Status Log">
  <wx:GridColumn ID="gcStatusLogKey" runat="server" Bind="StatusLog.StatusLogKey" HideAlways="true" />
  <wx:GridColumn ID="gcStatusDate" runat="server" Bind="StatusLog.ChangeDateTime" Title="Changed" />
  <wx:GridColumn ID="gcStatusStatus" runat="server" Bind="StatusLog.TradeStatus.Code" Title="Status" />
  <wx:GridColumn ID="gcStatusMilestone" runat="server" Bind="StatusLog.ProcessState.Code" Title="Milestone" />
  <wx:GridColumn ID="gcStatusBy" runat="server" Bind="StatusLog.ChangedBy" Title="By" />
</wx:Grid>
