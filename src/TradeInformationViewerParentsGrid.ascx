<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Grid ID="grParents" runat="server" Bind="ViewTradeLicense.ParentRelationships" PrimaryColumn="ParentChildRelationship.ParentChildRelationshipKey" Title="Parent Licenses" AddHandler="OnParentAdd">
  <wx:GridColumn ID="gcParentKey" runat="server" Bind="ParentChildRelationship.ParentChildRelationshipKey" HideAlways="true" />
  <wx:GridColumn ID="gcParentNumber" runat="server" Bind="ParentChildRelationship.ParentLicense.LicenseNumber" Title="License #" Zoom="OnParentUpdate" />
  <wx:GridColumn ID="gcParentComments" runat="server" Bind="ParentChildRelationship.Comments" Title="Comments" />
</wx:Grid>
<wx:Label ID="labelReturnAllParentsLink" runat="server" Text="Back" InfoViewer="OnReturnAllParents" />
