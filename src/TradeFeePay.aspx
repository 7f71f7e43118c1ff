<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:Grid ID="gFees" runat="server" Bind="Fees" PrimaryColumn="Fee.FeeKey" Title="Unpaid Fees">
    <wx:GridColumn ID="gcFeeKey" runat="server" Bind="Fee.FeeKey" Title="Key" HideAlways="true" />
    <wx:GridColumn ID="gcFeeDesc" runat="server" Bind="Fee.Description" Title="Fee" />
    <wx:GridColumn ID="gcAmount" runat="server" Bind="Fee.Amount" Title="Amount" />
    <wx:GridColumn ID="gcAmountPaid" runat="server" Bind="Fee.AmountPaid" Title="Paid" />
    <wx:GridColumn ID="gcBalance" runat="server" Bind="Fee.Balance" Title="Balance" />
    <wx:GridColumn ID="gcFeeStatus" runat="server" Bind="Fee.FeeStatus" Title="Status" />
</wx:Grid>
<wx:GroupBox ID="gbPayment" runat="server" GroupBoxTitle="Payment">
  <wx:EditBox ID="ebPaymentAmount" runat="server" Label="Amount" Bind="FeePayment.PaymentAmount" Required="true" />
  <wx:EditBox ID="ebPaymentMethod" runat="server" Label="Method" Bind="FeePayment.PaymentMethod" />
  <wx:EditBox ID="ebComments" runat="server" Label="Comments" Bind="FeePayment.Comments" />
</wx:GroupBox>
<wx:NavigationBar ID="nbFee" runat="server">
  <wx:Button ID="btSave" runat="server" Text="Save" Handler="OnFeeSave" />
  <wx:Button ID="btClose" runat="server" Text="Close" Handler="OnFeeClose" />
</wx:NavigationBar>
