<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeConditionSupervisor" %>
<wx:GroupBox ID="gbConditionSupervisor" runat="server" GroupBoxTitle="Supervisor Approval">
  <wx:EditBox ID="ebUserName" runat="server" Label="Supervisor User Name" Bind="SupervisorApproval.Supervisor.UserName" />
  <wx:EditBox ID="ebPassword" runat="server" Label="Password" DataType="Password" />
</wx:GroupBox>
<wx:NavigationBar ID="nbConditionSupervisor" runat="server">
  <wx:Button ID="btApprove" runat="server" Text="Approve" Handler="OnConditionSuperSave" />
  <wx:Button ID="btCancel" runat="server" Text="Cancel" Handler="OnConditionSuperClose" />
</wx:NavigationBar>
