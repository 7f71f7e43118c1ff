<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Grid ID="gConditions" runat="server" Bind="ViewTradeLicense.Conditions" PrimaryColumn="Condition.ConditionKey" Title="Conditions" AddHandler="OnConditionAdd" DeleteHandler="OnConditionDelete">
  <wx:GridColumn ID="gcConditionKey" runat="server" Bind="Condition.ConditionKey" HideAlways="true" />
  <wx:GridColumn ID="gcConditionType" runat="server" Bind="Condition.ConditionType.Code" Title="Condition" Zoom="OnConditionChange" />
  <wx:GridColumn ID="gcApprovalCode" runat="server" Bind="Condition.ApprovalCode.Code" Title="Approval" />
  <wx:GridColumn ID="gcAssignedTo" runat="server" Bind="Condition.AssignedTo.EmployeeID" Title="Assigned To" />
</wx:Grid>
<wx:Label ID="labelReturnFromAllConditionLink" runat="server" Text="Back" InfoViewer="OnReturnFromAllCondition" />
