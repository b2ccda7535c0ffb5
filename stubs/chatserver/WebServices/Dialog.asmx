<%@ WebService Language="C#" Class="ChatServer.DialogService, ChatServer" %>
