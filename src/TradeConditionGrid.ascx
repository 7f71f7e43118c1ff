<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeConditionGrid" %>
<wx:Grid ID="gConditions" runat="server" Bind="TradeLicense.Conditions" PrimaryColumn="Condition.ConditionKey" Title="Conditions" AddHandler="OnConditionAdd" DeleteHandler="OnConditionDelete">
  <wx:GridColumn ID="gcConditionKey" runat="server" Bind="Condition.ConditionKey" HideAlways="true" />
  <wx:GridColumn ID="gcCondTypeKey" runat="server" Bind="Condition.ConditionType.ConditionTypeKey" HideAlways="true" />
  <wx:GridColumn ID="gcConditionType" runat="server" Bind="Condition.ConditionType.Code" Title="Condition" Zoom="OnConditionChange" />
  <wx:GridColumn ID="gcApprovalCode" runat="server" Bind="Condition.ApprovalCode.Code" Title="Approval" />
  <wx:GridColumn ID="gcApprovedBy" runat="server" Bind="Condition.ApprovedBy.EmployeeID" Title="Approved By" />
  <wx:GridColumn ID="gcAssignedTo" runat="server" Bind="Condition.AssignedTo.EmployeeID" Title="Assigned To" />
  <wx:GridColumn ID="gcComments" runat="server" Bind="Condition.Comments" Title="Comments" />
</wx:Grid>
