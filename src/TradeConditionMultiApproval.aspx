<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeConditionMultiApproval" %>
<wx:GroupBox ID="GroupBox5" runat="server" GroupBoxTitle="Approve the Selected Conditions">
  <wx:EditBox ID="ebApproval" runat="server" Label="Approval Code" Bind="Condition.ApprovalCode.Code" />
  <wx:HTMLComments ID="HTMLComments2" runat="server" Label="Comments" Bind="Condition.Comments" />
</wx:GroupBox>
<wx:NavigationBar ID="NBBldgConditions" runat="server">
  <wx:Button ID="btSave" runat="server" Text="Approve" Handler="OnConditionSave" />
  <wx:Button ID="btClose" runat="server" Text="Close" Handler="OnCloseCondition" />
</wx:NavigationBar>
