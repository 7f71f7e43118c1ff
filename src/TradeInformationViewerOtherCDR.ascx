<%@ Control Language="C#" AutoEventWireup="false" %>
<wx:UserControlContainer ID="uccParents" runat="server" />
<wx:UserControlContainer ID="uccChildren" runat="server" />
