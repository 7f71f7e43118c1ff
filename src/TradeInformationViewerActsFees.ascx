<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeInformationViewerActsFees" %>
<wx:GroupArea ID="GBActAndFeesBalances" runat="server">
  <wx:EditBox ID="ebUnpaidFees" runat="server" Label="Unpaid Fees" Bind="ViewTradeLicense.Application.TotalUnpaidFees" ReadOnly="true" />
  <wx:EditBox ID="ebPaidFees" runat="server" Label="Paid Fees" Bind="ViewTradeLicense.Application.TotalPaidFees" ReadOnly="true" />
  <wx:EditBox ID="ebOverPayments" runat="server" Label="Overpayments" Bind="ViewTradeLicense.Application.TotalOverpayments" ReadOnly="true" />
  <wx:EditBox ID="ebDepositBalance" runat="server" Label="Deposit Balance" Bind="ViewTradeLicense.Application.TotalDeposits" ReadOnly="true" />
<wx:Label ID="labelActFeesPayFeesLink" runat="server" Text="Pay Fees" InfoViewer="OnPayFees" />
<wx:Label ID="labelActFeesCreateFeeLink" runat="server" Text="Create Fee" InfoViewer="OnCreateFee" />
<wx:Label ID="labelActFeesRefundFeeLink" runat="server" Text="Refund Fee" InfoViewer="OnRefundFee" />
<wx:Label ID="labelActFeesRefundOverpaymentLink" runat="server" Text="Refund Overpayment" InfoViewer="OnRefundOverpayment" />
<wx:Label ID="labelActFeesTransferOverpaymentLink" runat="server" Text="Transfer Overpayment" InfoViewer="OnTransferOverpayment" />
<wx:Label ID="labelActFeesRefundDepositsLink" runat="server" Text="Refund Deposits" InfoViewer="OnRefundDeposits" />
<wx:Label ID="labelActFeesClearDepositsLink" runat="server" Text="Clear Deposits" InfoViewer="OnClearDeposits" />
<wx:Label ID="labelActFeesViewAllDepositsLink" runat="server" Text="View Deposits" InfoViewer="OnViewAllDeposits" />
</wx:GroupArea>
<wx:GroupArea ID="GBFeePayments" runat="server">
  <wx:Label ID="labelLastPaymentTxt" runat="server" />
  <wx:Label ID="labelLastPaymentStatusTxt" runat="server" />
<wx:Label ID="labelReverseLastPaymentLink" runat="server" Text="Reverse Last Payment" InfoViewer="OnReverseLastPayment" />
<wx:Label ID="labelVoidLastPaymentLink" runat="server" Text="Void Last Payment" InfoViewer="OnVoidLastPayment" />
  <wx:UserControlContainer ID="uccActFeePaymentSwap" runat="server" />
</wx:GroupArea>
<wx:GroupArea ID="GBConditions" runat="server">
  <wx:UserControlContainer ID="uccConditions" runat="server" />
</wx:GroupArea>
<wx:GroupArea ID="GBReviews" runat="server">
  <wx:UserControlContainer ID="uccReviews" runat="server" />
</wx:GroupArea>
