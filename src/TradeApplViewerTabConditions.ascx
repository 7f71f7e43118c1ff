<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Grid ID="gConditions" runat="server" Bind="TradeLicense.Conditions" PrimaryColumn="Condition.ConditionKey" Title="Conditions" AddHandler="OnConditionAdd" DeleteHandler="OnConditionDelete">
  <wx:GridColumn ID="gcConditionKey" runat="server" Bind="Condition.ConditionKey" HideAlways="true" />
  <wx:GridColumn ID="gcConditionType" runat="server" Bind="Condition.ConditionType.Code" Title="Condition" Zoom="OnConditionChange" />
  <wx:GridColumn ID="gcApprovalCode" runat="server" Bind="Condition.ApprovalCode.Code" Title="Approval" />
  <wx:GridColumn ID="gcApprovedBy" runat="server" Bind="Condition.ApprovedBy.EmployeeID" Title="Approved By" />
  <wx:GridColumn ID="gcApprovedDate" runat="server" Bind="Condition.ApprovedDateTime" Title="Approved" />
  <wx:GridColumn ID="gcAssignedTo" runat="server" Bind="Condition.AssignedTo.EmployeeID" Title="Assigned To" />
</wx:Grid>
<wx:Label ID="lbApprove" runat="server" Text="Approve selected" />
