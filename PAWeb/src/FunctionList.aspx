<%@ Page language="c#" Codebehind="FunctionList.aspx.cs" AutoEventWireup="false" Inherits="PAWeb.FunctionList" %>
<html>
<head><title>功能列表</title></head>
<body>
<a href="Implement/TodayEvents.aspx" target="main">今日事件</a><br>
<a href="Implement/AddNewEvent.aspx" target="main">添加事件</a><br>
<a href="Implement/EventsFinishToday.aspx" target="main">今日完成</a><br>
<a href="Implement/EventsUnFinished.aspx" target="main">未完成事件</a><br>
<a href="Implement/EventsExpired.aspx" target="main">已过期事件</a><br>
<a href="Implement/EventsDeleted.aspx" target="main">已删除事件</a><br>
<a href="EventHasFinished.aspx" target="main">已完成事件</a><br>
<a href="Implement/Logout.aspx" target="_top">退出</a>
</body>
</html>
