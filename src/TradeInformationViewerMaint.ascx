<%@ Control Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeInformationViewerMaint" %>
<wx:Label ID="labelMaintChangeStatusLink" runat="server" Text="Change Status/Milestone" InfoViewer="OnChangeLicenseStatusState" />
<wx:Label ID="labelMaintChangeApplicationDetailsLink" runat="server" Text="Change License Information" InfoViewer="OnChangeLicenseInfo" />
<wx:Label ID="labelMaintChangeApplicantLink" runat="server" Text="Change Additional Contacts" InfoViewer="OnChangeApplicants" />
<wx:Label ID="labelMaintPayFeeLink" runat="server" Text="Pay Fees" InfoViewer="OnPayFees" />
<wx:Label ID="labelMaintCreateFeeLink" runat="server" Text="Create Fee" InfoViewer="OnCreateFee" />
<wx:Label ID="labelMaintRecalcFeeLink" runat="server" Text="Recalculate Fee" InfoViewer="OnRecalculateFee" />
<wx:Label ID="labelMaintAdjustFeeLink" runat="server" Text="Adjust Fees" InfoViewer="OnAdjustFee" />
<wx:Label ID="labelMaintWaiveFeeLink" runat="server" Text="Waive Fee" InfoViewer="OnWaiveFee" />
<wx:Label ID="labelMaintRefundFeeLink" runat="server" Text="Refund Fee" InfoViewer="OnRefundFee" />
<wx:Label ID="labelMaintConfirmPaymentLink" runat="server" Text="Confirm Payment" InfoViewer="OnConfirmPayment" />
<wx:Label ID="labelMaintReversePaymentLink" runat="server" Text="Reverse Payment" InfoViewer="OnReversePayment" />
<wx:Label ID="labelMaintVoidPaymentLink" runat="server" Text="Void Payment" InfoViewer="OnVoidPayment" />
<wx:Label ID="labelMaintRefundOverpaymentLink" runat="server" Text="Refund Overpayment" InfoViewer="OnRefundOverpayment" />
<wx:Label ID="labelMaintTransferOverpaymentLink" runat="server" Text="Transfer Overpayment" InfoViewer="OnTransferOverpayment" />
<wx:Label ID="labelMaintCreateReviewLink" runat="server" Text="Create Review" InfoViewer="OnCreateReview" />
<wx:Label ID="labelMaintRefundDepositLink" runat="server" Text="Refund Deposits" InfoViewer="OnRefundDeposits" />
<wx:Label ID="labelClearRefundDepositLink" runat="server" Text="Clear Deposits" InfoViewer="OnClearDeposits" />
<wx:Label ID="labelTransactionLink" runat="server" Text="View Transactions" InfoViewer="OnViewTransaction" />
