<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeChangeStatusState" %>
<wx:GroupBox ID="GroupBox1" runat="server" GroupBoxTitle="License">
  <wx:EditBox ID="ebApNumber" runat="server" Label="License #" Bind="TradeLicense.LicenseNumber" ReadOnly="true" />
</wx:GroupBox>
<wx:GroupBox ID="GroupBox2" runat="server" GroupBoxTitle="Milestone and Status">
  <wx:EditBox ID="ebProcessStatus" runat="server" Label="Milestone" Bind="TradeLicense.ProcessState.Code" Required="true" PopupHandler="ProcessStatePopup" ChangeHandler="OnProcessStateTextChanged" />
  <wx:EditBox ID="ebApplStatus" runat="server" Label="License Status" Bind="TradeLicense.TradeStatus.Code" PopupHandler="OnApplicationStatusPopup" />
  <wx:DropDownBox ID="ddbState" runat="server" Label="State" Bind="StatusLog.State">
    <wx:DropDownItem ID="ddiStateOpen" runat="server" Text="Open" Value="Open" />
    <wx:DropDownItem ID="ddiStateClosed" runat="server" Text="Closed" Value="Closed" />
    <wx:DropDownItem ID="ddiStateVoid" runat="server" Text="Void" Value="Void" />
    <wx:DropDownItem ID="ddiStateDeleted" runat="server" Text="Deleted" Value="Deleted" />
    <wx:DropDownItem ID="ddiStateStopWork" runat="server" Text="Stop Work" Value="StopWork" />
  </wx:DropDownBox>
</wx:GroupBox>
<wx:GroupBox ID="GroupBox3" runat="server" GroupBoxTitle="Comments">
  <wx:HTMLComments ID="HTMLStatusLogComments" runat="server" Label="Comments" Bind="StatusLog.Comments" />
</wx:GroupBox>
<wx:NavigationBar ID="nbChangeStateStatus" runat="server">
  <wx:Button ID="button1" runat="server" Text="Save" Handler="OnChangeStateStatusSave" />
  <wx:MenuCommand ID="mcCancel" runat="server" Text="Cancel" Handler="OnChangeStateStatusCancel" />
</wx:NavigationBar>
