<%@ WebService Language="C#" Class="ChatServer.ServicerGroupService, ChatServer" %>
