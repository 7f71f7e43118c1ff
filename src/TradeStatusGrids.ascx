<%@ Control Language="C#" AutoEventWireup="false" Inherits="System.Web.UI.UserControl" %>
<wx:GroupBox ID="gbStatus" runat="server" GroupBoxTitle="What Is Outstanding for the Milestone">
  <wx:Grid ID="gRevStatus" runat="server" PrimaryColumn="gcProcessStateKeyR" Title="Reviews">
    <wx:GridColumn ID="gcStatusR" runat="server" Title="Status" />
    <wx:GridColumn ID="gcTitleR" runat="server" Title="Check" />
    <wx:GridColumn ID="gcItemDescriptionR" runat="server" Title="Description" />
    <wx:GridColumn ID="gcItemStatusR" runat="server" Title="Result" />
    <wx:GridColumn ID="gcProcessStateKeyR" runat="server" HideAlways="true" />
  </wx:Grid>
  <wx:Grid ID="gFeeStatus" runat="server" PrimaryColumn="gcProcessStateKeyFee" Title="Fees">
    <wx:GridColumn ID="gcStatusFee" runat="server" Title="Status" />
    <wx:GridColumn ID="gcTitleFee" runat="server" Title="Check" />
    <wx:GridColumn ID="gcItemDescriptionFee" runat="server" Title="Description" />
    <wx:GridColumn ID="gcItemStatusFee" runat="server" Title="Result" />
    <wx:GridColumn ID="gcProcessStateKeyFee" runat="server" HideAlways="true" />
  </wx:Grid>
  <wx:Grid ID="gCondStatus" runat="server" PrimaryColumn="gcProcessStateKeyC" Title="Conditions">
    <wx:GridColumn ID="gcStatusC" runat="server" Title="Status" />
    <wx:GridColumn ID="gcTitleC" runat="server" Title="Check" />
    <wx:GridColumn ID="gcItemDescriptionC" runat="server" Title="Description" />
    <wx:GridColumn ID="gcItemStatusC" runat="server" Title="Result" />
    <wx:GridColumn ID="gcProcessStateKeyC" runat="server" HideAlways="true" />
  </wx:Grid>
  <wx:Grid ID="gMiscStatus" runat="server" PrimaryColumn="gcProcessStateKeyM" Title="Miscellaneous">
    <wx:GridColumn ID="gcStatusM" runat="server" Title="Status" />
    <wx:GridColumn ID="gcTitleM" runat="server" Title="Check" />
    <wx:GridColumn ID="gcItemDescriptionM" runat="server" Title="Description" />
    <wx:GridColumn ID="gcItemStatusM" runat="server" Title="Result" />
    <wx:GridColumn ID="gcProcessStateKeyM" runat="server" HideAlways="true" />
  </wx:Grid>
  <wx:Grid ID="gRequiredStatus" runat="server" PrimaryColumn="gcProcessStateKeyRF" Title="Required">
    <wx:GridColumn ID="gcStatusRF" runat="server" Title="Status" />
    <wx:GridColumn ID="gcTitleRF" runat="server" Title="Check" />
    <wx:GridColumn ID="gcItemDescriptionRF" runat="server" Title="Description" />
    <wx:GridColumn ID="gcItemStatusRF" runat="server" Title="Result" />
    <wx:GridColumn ID="gcProcessStateKeyRF" runat="server" HideAlways="true" />
  </wx:Grid>
</wx:GroupBox>
