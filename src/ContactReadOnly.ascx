<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:EditBox ID="ebContactName" runat="server" Label="Name" Bind="Contact.Identity.FullName" ReadOnly="true" />
<wx:EditBox ID="ebContactPhone" runat="server" Label="Phone" Bind="Contact.Phone" ReadOnly="true" />
<wx:EditBox ID="ebContactEmail" runat="server" Label="E-mail" Bind="Contact.Email" ReadOnly="true" />
<wx:EditBox ID="ebContactAddress" runat="server" Label="Address" Bind="Contact.Address" ReadOnly="true" />
