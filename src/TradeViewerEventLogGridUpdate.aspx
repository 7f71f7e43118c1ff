<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeViewerEventLogGridUpdate" %>
<wx:GroupBox ID="GroupBox1" runat="server" GroupBoxTitle="Event Log">
  <wx:EditBox ID="ebLogType" runat="server" Label="Type" Required="true" Bind="EventLog.LogType" />
  <wx:EditBox ID="ebLogFromDate" runat="server" Label="From" Bind="EventLog.FromDate" />
  <wx:EditBox ID="ebLogToDate" runat="server" Label="To" Bind="EventLog.ToDate" />
  <wx:EditBox ID="ebTotalTime" runat="server" Label="Total Time" Bind="EventLog.TotalTime" />
  <wx:EditBox ID="ebStartedBy" runat="server" Label="Started By" Bind="EventLog.StartedBy" />
  <wx:EditBox ID="ebStoppedBy" runat="server" Label="Stopped By" Bind="EventLog.StoppedBy" />
  <wx:HTMLComments ID="HTMLComments1" runat="server" Label="Comments" Bind="EventLog.Comments" />
</wx:GroupBox>
<wx:NavigationBar ID="NavigationBar1" runat="server">
  <wx:Button ID="btnSave" runat="server" Text="Save" Handler="OnClickSaveEventLog" />
  <wx:Button ID="btnClose" runat="server" Text="Close" Handler="CloseModalView" />
</wx:NavigationBar>
