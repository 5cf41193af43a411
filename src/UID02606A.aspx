<%@ Page Language="C#" Inherits="Ixlelin.UserPanel.UID02606A" %>
