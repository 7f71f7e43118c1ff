<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:Grid ID="gFeeTransactions" runat="server" Bind="TradeLicense.Application.FeeTransactions" PrimaryColumn="FeeTransaction.FeeTransactionKey" Title="Fee Transactions">
  <wx:GridColumn ID="gcTranNo" runat="server" Bind="FeeTransaction.FeeTransactionKey" Title="Transaction #" />
  <wx:GridColumn ID="gcTranDateTime" runat="server" Bind="FeeTransaction.TransactionDate" Title="Date" />
  <wx:GridColumn ID="gcTranType" runat="server" Bind="FeeTransaction.TransactionType" Title="Type" />
  <wx:GridColumn ID="gcFeeDescription" runat="server" Bind="FeeTransaction.Fee.Description" Title="Fee" />
  <wx:GridColumn ID="gcPaymentKey" runat="server" Bind="FeeTransaction.Payment" Title="Payment #" />
  <wx:GridColumn ID="gcTranAmt" runat="server" Bind="FeeTransaction.Amount" Title="Amount" />
  <wx:GridColumn ID="gcReason" runat="server" Bind="FeeTransaction.Reason" Title="Reason" />
  <wx:GridColumn ID="gcEmpID" runat="server" Bind="FeeTransaction.EnteredBy" Title="By" />
</wx:Grid>
<wx:NavigationBar ID="nbBldgWorkBenchEdit" runat="server">
  <wx:Button ID="btClose" runat="server" Text="Close" Handler="CloseView" />
</wx:NavigationBar>
