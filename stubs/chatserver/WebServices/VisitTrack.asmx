<%@ WebService Language="C#" Class="ChatServer.VisitTrackService, ChatServer" %>
