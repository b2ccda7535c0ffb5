<%@ WebService Language="C#" Class="ChatServer.DialogTransInviteService, ChatServer" %>
