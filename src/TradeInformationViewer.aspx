<%@ Page Language="C#" AutoEventWireup="false" Inherits="Welririx.UI.Web.Controls.InfoViewerPage" %>
<wx:UserControlContainer ID="uccInformationSwap" runat="server" />
