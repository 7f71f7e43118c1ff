<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:Grid ID="grParents" runat="server" Bind="TradeLicense.ParentRelationships" PrimaryColumn="ParentChildRelationship.ParentChildRelationshipKey" Title="Parent Licenses" AddHandler="OnParentAdd">
  <wx:GridColumn ID="gcParentKey" runat="server" Bind="ParentChildRelationship.ParentChildRelationshipKey" HideAlways="true" />
  <wx:GridColumn ID="gcParentNumber" runat="server" Bind="ParentChildRelationship.ParentLicense.LicenseNumber" Title="License #" Zoom="OnParentUpdate" />
  <wx:GridColumn ID="gcParentType" runat="server" Bind="ParentChildRelationship.ParentLicense.LicenseType.LicenseType" Title="Type" />
  <wx:GridColumn ID="gcParentComments" runat="server" Bind="ParentChildRelationship.Comments" Title="Comments" />
</wx:Grid>
<wx:Grid ID="grChildren" runat="server" Bind="TradeLicense.ChildRelationships" PrimaryColumn="ParentChildRelationship.ParentChildRelationshipKey" Title="Child Licenses" AddHandler="OnChildAdd">
  <wx:GridColumn ID="gcChildKey" runat="server" Bind="ParentChildRelationship.ParentChildRelationshipKey" HideAlways="true" />
  <wx:GridColumn ID="gcChildNumber" runat="server" Bind="ParentChildRelationship.ChildLicense.LicenseNumber" Title="License #" Zoom="OnChildUpdate" />
  <wx:GridColumn ID="gcChildType" runat="server" Bind="ParentChildRelationship.ChildLicense.LicenseType.LicenseType" Title="Type" />
  <wx:GridColumn ID="gcChildComments" runat="server" Bind="ParentChildRelationship.Comments" Title="Comments" />
</wx:Grid>
<wx:UserControlContainer ID="uccRelatedApplications" runat="server" />
