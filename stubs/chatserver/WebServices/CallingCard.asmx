<%@ WebService Language="C#" Class="ChatServer.CallingCardService, ChatServer" %>
