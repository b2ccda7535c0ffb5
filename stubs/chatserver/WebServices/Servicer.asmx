<%@ WebService Language="C#" Class="ChatServer.ServicerService, ChatServer" %>
