<%@ WebService Language="C#" Class="ChatServer.StapleMessageService, ChatServer" %>
