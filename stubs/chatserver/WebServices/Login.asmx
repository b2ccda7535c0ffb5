<%@ WebService Language="C#" Class="ChatServer.LoginService, ChatServer" %>
