<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeApplViewerTabFees" %>
<wx:GroupBox ID="gbFeeBalances" runat="server" GroupBoxTitle="Balances">
  <wx:EditBox ID="ebUnpaidFees" runat="server" Label="Unpaid Fees" Bind="TradeLicense.Application.TotalUnpaidFees" ReadOnly="true" />
  <wx:EditBox ID="ebPaidFees" runat="server" Label="Paid Fees" Bind="TradeLicense.Application.TotalPaidFees" ReadOnly="true" />
  <wx:EditBox ID="ebOverPayments" runat="server" Label="Overpayments" Bind="TradeLicense.Application.TotalOverpayments" ReadOnly="true" />
</wx:GroupBox>
<wx:Grid ID="gAllFees" runat="server" Bind="TradeLicense.Application.Fees" PrimaryColumn="Fee.FeeKey" Title="Fees" AddHandler="OnFeeAddRow">
  <wx:GridColumn ID="gcFeeKey" runat="server" Bind="Fee.FeeKey" HideAlways="true" />
  <wx:GridColumn ID="gcFeeDescription" runat="server" Bind="Fee.Description" Title="Fee" />
  <wx:GridColumn ID="gcFeeAmount" runat="server" Bind="Fee.Amount" Title="Amount" />
  <wx:GridColumn ID="gcFeePaid" runat="server" Bind="Fee.AmountPaid" Title="Paid" />
  <wx:GridColumn ID="gcFeeStatus" runat="server" Bind="Fee.FeeStatus" Title="Status" />
</wx:Grid>
<wx:Grid ID="gFeePayments" runat="server" Bind="TradeLicense.Application.FeePayments" PrimaryColumn="FeePayment.PaymentKey" Title="Payments">
  <wx:GridColumn ID="gcPaymentKey" runat="server" Bind="FeePayment.PaymentKey" Title="Payment #" />
  <wx:GridColumn ID="gcPaymentAmount" runat="server" Bind="FeePayment.PaymentAmount" Title="Amount" />
  <wx:GridColumn ID="gcPaymentMethod" runat="server" Bind="FeePayment.PaymentMethod" Title="Method" />
  <wx:GridColumn ID="gcPaymentStatus" runat="server" Bind="FeePayment.PaymentStatus" Title="Status" />
</wx:Grid>
<wx:Label ID="labelVoidLastPaymentLink" runat="server" Text="Void Last Payment" InfoViewer="OnVoidLastPayment" />
<wx:Label ID="labelViewDepositsLink" runat="server" Text="View Deposits" InfoViewer="OnViewAllDeposits" />
<wx:Grid ID="gFeeTransactions" runat="server" Bind="TradeLicense.Application.FeeTransactions" PrimaryColumn="FeeTransaction.FeeTransactionKey" Title="Transactions">
  <wx:GridColumn ID="gcTransactionKey" runat="server" Bind="FeeTransaction.FeeTransactionKey" HideAlways="true" />
  <wx:GridColumn ID="gcTransactionDate" runat="server" Bind="FeeTransaction.TransactionDate" Title="Date" />
  <wx:GridColumn ID="gcTransactionType" runat="server" Bind="FeeTransaction.TransactionType" Title="Type" />
  <wx:GridColumn ID="gcTransactionAmount" runat="server" Bind="FeeTransaction.Amount" Title="Amount" />
</wx:Grid>
<wx:Label ID="labelViewTransactionLink" runat="server" Text="View Transactions" InfoViewer="OnViewTransaction" />
