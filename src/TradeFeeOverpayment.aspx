<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:GroupBox ID="gbOverpayment" runat="server" GroupBoxTitle="Overpayment">
  <wx:EditBox ID="ebOverPayments" runat="server" Label="Overpayment" Bind="TradeLicense.Application.TotalOverpayments" ReadOnly="true" />
  <wx:EditBox ID="ebAmount" runat="server" Label="Amount" Required="true" />
  <wx:EditBox ID="ebReason" runat="server" Label="Reason" />
</wx:GroupBox>
<wx:NavigationBar ID="nbFee" runat="server">
  <wx:Button ID="btSave" runat="server" Text="Save" Handler="OnFeeSave" />
  <wx:Button ID="btClose" runat="server" Text="Close" Handler="OnFeeClose" />
</wx:NavigationBar>
