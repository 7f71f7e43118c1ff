<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:Grid ID="gDeposits" runat="server" Bind="Fees" PrimaryColumn="Fee.FeeKey" Title="Deposits">
    <wx:GridColumn ID="gcFeeKey" runat="server" Bind="Fee.FeeKey" Title="Key" HideAlways="true" />
    <wx:GridColumn ID="gcFeeDesc" runat="server" Bind="Fee.Description" Title="Deposit" />
    <wx:GridColumn ID="gcAmountPaid" runat="server" Bind="Fee.AmountPaid" Title="Paid" />
    <wx:GridColumn ID="gcDepositBalance" runat="server" Bind="Fee.DepositBalance" Title="Balance" />
</wx:Grid>
<wx:GroupBox ID="gbDeposits" runat="server" GroupBoxTitle="Deposits">
  <wx:EditBox ID="ebReason" runat="server" Label="Reason" />
</wx:GroupBox>
<wx:NavigationBar ID="nbFee" runat="server">
  <wx:Button ID="btSave" runat="server" Text="Save" Handler="OnFeeSave" />
  <wx:Button ID="btClose" runat="server" Text="Close" Handler="OnFeeClose" />
</wx:NavigationBar>
