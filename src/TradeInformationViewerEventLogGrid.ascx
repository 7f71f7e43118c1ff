<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Grid ID="gEventLog" runat="server" Bind="ViewTradeLicense.Log" PrimaryColumn="Log.LogKey" Title="Event Log" AddHandler="OngEventLogRowAdd">
  <wx:GridColumn ID="gcLicenseLogKey" runat="server" Bind="Log.LogKey" HideAlways="true" />
  <wx:GridColumn ID="gcLogType" runat="server" Bind="Log.LogType" Title="Type" Zoom="OngEventLogRowChange" />
  <wx:GridColumn ID="gcLogFrom" runat="server" Bind="Log.FromDate" Title="From" />
  <wx:GridColumn ID="gcLogTo" runat="server" Bind="Log.ToDate" Title="To" />
  <wx:GridColumn ID="gcLogComments" runat="server" Bind="Log.Comments" Title="Comments" />
</wx:Grid>
<wx:Label ID="labelReturnFromAllEventLogLink" runat="server" Text="Back" InfoViewer="OnReturnFromAllEventLog" />
