<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Grid ID="gStatusLog" runat="server" Bind="ViewTradeLicense.StatusLog" PrimaryColumn="StatusLog.StatusLogKey" Title="Status Log">
  <wx:GridColumn ID="gcStatusLogKey" runat="server" Bind="StatusLog.StatusLogKey" HideAlways="true" />
  <wx:GridColumn ID="gcStatusDate" runat="server" Bind="StatusLog.ChangeDateTime" Title="Changed" />
  <wx:GridColumn ID="gcStatusStatus" runat="server" Bind="StatusLog.TradeStatus.Code" Title="Status" />
  <wx:GridColumn ID="gcStatusMilestone" runat="server" Bind="StatusLog.ProcessState.Code" Title="Milestone" />
  <wx:GridColumn ID="gcStatusBy" runat="server" Bind="StatusLog.ChangedBy" Title="By" />
</wx:Grid>
<wx:Label ID="labelReturnFromAllLogLink" runat="server" Text="Back" InfoViewer="OnReturnFromAllLog" />
