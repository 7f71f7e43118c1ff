<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.Page" %>
<wx:GroupBox ID="gbFee" runat="server" GroupBoxTitle="Create Fee">
  <wx:EditBox ID="ebDescription" runat="server" Label="Description" Bind="Fee.Description" Required="true" />
  <wx:EditBox ID="ebAmount" runat="server" Label="Amount" Bind="Fee.Amount" Required="true" />
  <wx:CheckBox ID="cbDeposit" runat="server" Label="Deposit" Bind="Fee.IsDeposit" />
</wx:GroupBox>
<wx:NavigationBar ID="nbFee" runat="server">
  <wx:Button ID="btSave" runat="server" Text="Save" Handler="OnFeeSave" />
  <wx:Button ID="btClose" runat="server" Text="Close" Handler="OnFeeClose" />
</wx:NavigationBar>
