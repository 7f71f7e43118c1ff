<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Grid ID="gFeePayments" runat="server" Bind="ViewTradeLicense.Application.FeePayments" PrimaryColumn="FeePayment.PaymentKey" Title="Payments">
  <wx:GridColumn ID="gcPaymentKey" runat="server" Bind="FeePayment.PaymentKey" Title="Payment #" />
  <wx:GridColumn ID="gcPaymentAmount" runat="server" Bind="FeePayment.PaymentAmount" Title="Amount" />
  <wx:GridColumn ID="gcPaymentStatus" runat="server" Bind="FeePayment.PaymentStatus" Title="Status" />
</wx:Grid>
<wx:Label ID="labelConfirmPaymentLink" runat="server" Text="Confirm Payment" InfoViewer="OnConfirmPayment" />
<wx:Label ID="labelReturnFromAllPaymentLink" runat="server" Text="Back" InfoViewer="OnReturnFromAllPayment" />
