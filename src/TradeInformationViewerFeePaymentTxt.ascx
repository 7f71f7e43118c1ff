<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Label ID="labelTotalNumOfPaymentsTxt" runat="server" />
<wx:Label ID="labelReviewAllPaymentsLink" runat="server" Text="Review all" InfoViewer="OnReviewAllPayments" />
<wx:Label ID="labelConfirmPaymentLink" runat="server" Text="Confirm Payment" InfoViewer="OnConfirmPayment" />
