<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeInformationViewerScheduleEdit" %>
<wx:GroupBox ID="GroupBox1" runat="server" GroupBoxTitle="Periodic Inspection">
  <wx:EditBox ID="ebInspectionType" runat="server" Label="Inspection Type" Bind="InspectionSchedule.InspectionType.Code" Required="true" Enabled="false" PopupHandler="OnInspectionTypePopup" />
  <wx:EditBox ID="ebEffective" runat="server" Label="Effective" Bind="InspectionSchedule.EffectiveDate" DataType="Date" />
  <wx:EditBox ID="ebExpire" runat="server" Label="Expires" Bind="InspectionSchedule.ExpireDate" DataType="Date" />
  <wx:EditBox ID="ebAssignTo" runat="server" Label="Assign To" Bind="InspectionSchedule.AssignedTo.EmployeeID" />
  <wx:CheckBox ID="cbAutoAssign" runat="server" Label="Assign automatically" Bind="InspectionSchedule.IsAutoAssign" />
  <wx:CheckBox ID="cbHold" runat="server" Label="On hold" Bind="InspectionSchedule.IsOnHold" />
</wx:GroupBox>
<wx:GroupBox ID="gbRecurrence" runat="server" GroupBoxTitle="Recurrence">
  <wx:UserControlContainer ID="UserControlContainer1" runat="server" AppletMoniker="Welririx.Resources.TimeSchedulingApplet" Bind="InspectionSchedule.TimeSchedule" />
</wx:GroupBox>
<wx:GroupBox ID="gbComments" runat="server" GroupBoxTitle="Comments">
  <wx:HTMLComments ID="htmlComments" runat="server" Label="Comments" Bind="InspectionSchedule.Comments" />
</wx:GroupBox>
<wx:NavigationBar ID="NBTradeInformationViewerScheduleEdit" runat="server">
  <wx:Button ID="btSave" runat="server" Text="Save" Handler="OnSaveInspectionSchedule" />
  <wx:Button ID="btClose" runat="server" Text="Close" Handler="OnCloseInspectionSchedule" />
</wx:NavigationBar>
