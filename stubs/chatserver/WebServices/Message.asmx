<%@ WebService Language="C#" Class="ChatServer.MessageService, ChatServer" %>
