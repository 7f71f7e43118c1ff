<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeCondition" %>
<wx:GroupBox ID="GroupBox5" runat="server" GroupBoxTitle="Condition">
  <wx:EditBox ID="ebConditionType" runat="server" Label="Condition Type" Bind="Condition.ConditionType.Code" Required="true" PopupHandler="TradeConditionTypePopup" />
  <wx:EditBox ID="ebApproval" runat="server" Label="Approval Code" Bind="Condition.ApprovalCode.Code" />
  <wx:EditBox ID="ebApprovedBy" runat="server" Label="Approved By" Bind="Condition.ApprovedBy.EmployeeID" ReadOnly="true" />
  <wx:EditBox ID="ebAssignedTo" runat="server" Label="Assigned To" Bind="Condition.AssignedTo.EmployeeID" />
  <wx:HTMLComments ID="HTMLComments2" runat="server" Label="Comments" Bind="Condition.Comments" />
</wx:GroupBox>
<wx:NavigationBar ID="NBBldgConditions" runat="server">
  <wx:Button ID="btSave" runat="server" Text="Save" Handler="OnConditionSave" />
  <wx:Button ID="btSaveClose" runat="server" Text="Save and Close" Handler="OnConditionSaveClose" />
  <wx:Button ID="btClose" runat="server" Text="Close" Handler="OnCloseCondition" />
</wx:NavigationBar>
