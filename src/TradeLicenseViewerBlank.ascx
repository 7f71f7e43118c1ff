<%@ Control Language="C#" AutoEventWireup="false" %>
