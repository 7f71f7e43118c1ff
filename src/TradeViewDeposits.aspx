<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeViewDeposits" %>
<wx:Grid ID="gDeposits" runat="server" Bind="TradeLicense.Application.Deposits" PrimaryColumn="Fee.FeeKey" Title="Deposits">
  <wx:GridColumn ID="gcFeeKey" runat="server" Bind="Fee.FeeKey" Title="Key" HideAlways="true" />
  <wx:GridColumn ID="gcFeeDesc" runat="server" Bind="Fee.Description" Title="Deposit" />
  <wx:GridColumn ID="gcAmount" runat="server" Bind="Fee.Amount" Title="Amount" />
  <wx:GridColumn ID="gcAmountPaid" runat="server" Bind="Fee.AmountPaid" Title="Paid" />
  <wx:GridColumn ID="gcDepositBalance" runat="server" Bind="Fee.DepositBalance" Title="Balance" />
  <wx:GridColumn ID="gcFeeStatus" runat="server" Bind="Fee.FeeStatus" Title="Status" />
</wx:Grid>
<wx:NavigationBar ID="NBTradeViewDeposits" runat="server">
  <wx:Button ID="btClose" runat="server" Text="Close" Handler="CloseView" />
</wx:NavigationBar>
