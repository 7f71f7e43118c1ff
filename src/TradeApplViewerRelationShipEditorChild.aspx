<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.CDR.TradeLicense.TradeApplViewerRelationShipEditor" %>
<wx:GroupBox ID="GroupBox1" runat="server" GroupBoxTitle="Child License">
  <wx:EditBox ID="ebAppNo" runat="server" Label="License #" Required="true" Bind="ParentChildRelationship.ChildLicense.LicenseNumber" PopupHandler="TradeLicensesPopupWithoutExpired" />
</wx:GroupBox>
<wx:GroupBox ID="GroupBox2" runat="server" GroupBoxTitle="Comments">
  <wx:HTMLComments ID="HTMLComments1" runat="server" Label="Comments" Bind="ParentChildRelationship.Comments" />
</wx:GroupBox>
<wx:NavigationBar ID="NavigationBar1" runat="server">
  <wx:Button ID="button1" runat="server" Text="OK" Handler="OnParentChildSave" Argument="Child" />
  <wx:Button ID="button2" runat="server" Text="Close" Handler="OnRelationClose" />
</wx:NavigationBar>
