<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:Grid ID="gPayments" runat="server" Bind="Payments" PrimaryColumn="FeePayment.PaymentKey" Title="Payments">
    <wx:GridColumn ID="gcFeePaymentKey" runat="server" Bind="FeePayment.PaymentKey" Title="Payment #" />
    <wx:GridColumn ID="gcPaymentDate" runat="server" Bind="FeePayment.PaymentDate" Title="Date" />
    <wx:GridColumn ID="gcPaymentAmount" runat="server" Bind="FeePayment.PaymentAmount" Title="Amount" />
    <wx:GridColumn ID="gcPaymentMethod" runat="server" Bind="FeePayment.PaymentMethod" Title="Method" />
    <wx:GridColumn ID="gcPaymentStatus" runat="server" Bind="FeePayment.PaymentStatus" Title="Status" />
</wx:Grid>
<wx:NavigationBar ID="nbFee" runat="server">
  <wx:Button ID="btSave" runat="server" Text="Save" Handler="OnFeeSave" />
  <wx:Button ID="btClose" runat="server" Text="Close" Handler="OnFeeClose" />
</wx:NavigationBar>
