<%@ WebService Language="C#" Class="ChatServer.CustomerCompanyService, ChatServer" %>
