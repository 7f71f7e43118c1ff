<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Grid ID="grChildren" runat="server" Bind="ViewTradeLicense.ChildRelationships" PrimaryColumn="ParentChildRelationship.ParentChildRelationshipKey" Title="Child Licenses" AddHandler="OnChildAdd">
  <wx:GridColumn ID="gcChildKey" runat="server" Bind="ParentChildRelationship.ParentChildRelationshipKey" HideAlways="true" />
  <wx:GridColumn ID="gcChildNumber" runat="server" Bind="ParentChildRelationship.ChildLicense.LicenseNumber" Title="License #" Zoom="OnChildUpdate" />
  <wx:GridColumn ID="gcChildComments" runat="server" Bind="ParentChildRelationship.Comments" Title="Comments" />
</wx:Grid>
<wx:Label ID="labelReturnAllChildrenLink" runat="server" Text="Back" InfoViewer="OnReturnAllChildren" />
