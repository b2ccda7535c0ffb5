<%@ WebService Language="C#" Class="ChatServer.DialogInviteService, ChatServer" %>
