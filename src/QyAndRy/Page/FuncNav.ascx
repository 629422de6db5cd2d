<%@ Control language="c#" Inherits="EntPerson.QyAndRy.Page.FuncNav" AutoEventWireup="false" %>
