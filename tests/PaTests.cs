/*
 * Tests the /pa/ event site end to end by posting its forms through a Browser and then checking
 * both the pages returned and the events table read through Db. LogIn must run first, because the
 * event pages send a browser with no session back to login.aspx. Add and SetStatus each load a
 * page and then post its form. AddToday then finds the new event's id by its name, and Row and
 * Lists read that event back from the table and from the list pages. Suffix gives each run's event
 * names their own tail, so the by-name lookups in Id find this run's rows and not older ones.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Tests
{
    // Personal assistant /pa/: the seeded user admin/admin and the events he adds.
    public class PaTests
    {
        /// <summary>
        /// Set once when the class loads and shared by every test in it. The tests keep their names
        /// distinct by putting a different prefix before it, such as "add" or "today".
        /// </summary>
        static readonly string Suffix = DateTime.Now.Ticks.ToString();
        /// <summary>
        /// A 24-hour date-and-time pattern with seconds. It writes every time field that Add posts.
        /// </summary>
        const string F = "yyyy-MM-dd HH:mm:ss";

        static Browser LogIn()
        {
            // Each new Browser starts without a session, so a test that needs a second user
            // creates another one, as the wrong-password and other-user checks do.
            var b = new Browser("pa");
            b.Get("login.aspx");
            return b.Post(new() { ["txtLoginName"] = "admin", ["txtPassword"] = "admin", ["btnLoginIn"] = "登录" });
        }

        // Adds an event on AddNewEvent.aspx with its plan begin at now + begin, and returns the page.
        static Browser Add(Browser b, string name, TimeSpan begin, TimeSpan finish, TimeSpan final)
        {
            // Reading the clock once keeps the three posted times in exactly the order of their
            // offsets. For example, offsets of 2 minutes, 3 minutes and 1 hour give begin < finish
            // < final.
            var now = DateTime.Now;
            // The page is loaded first, and its form is then posted back through the lnkAdd link.
            // Callers read the result from b itself, because Post changes it in place.
            b.Get("Implement/AddNewEvent.aspx");
            return b.Post(new()
            {
                ["txtEventName"] = name, ["txtEventContent"] = "内容", ["txtEventMem"] = "备注",
                ["txtPlanBeginTime"] = (now + begin).ToString(F), ["txtPlanFinishTime"] = (now + finish).ToString(F),
                ["txtFinalFinishTime"] = (now + final).ToString(F)
            }, target: "lnkAdd");
        }

        static string AddToday(Browser b, string name)
        {
            // The offsets keep begin before finish before final, so the add is accepted, and they
            // put the plan begin only minutes ahead, which is what places the event on
            // TodayEvents.aspx.
            Add(b, name, TimeSpan.FromMinutes(2), TimeSpan.FromMinutes(3), TimeSpan.FromHours(1));
            return Id(name);
        }

        /// <summary>
        /// Looks up by name, which is unique only because of Suffix. The refused-add checks depend
        /// on this returning null when no event has that name.
        /// </summary>
        static string Id(string name) => (string)Db.Scalar("pa", "select eventid from events where eventname = @p0", name);

        /// <summary>
        /// Expects the event to exist, because it indexes the first result row.
        /// </summary>
        static Dictionary<string, object> Row(string id) => Db.Query("pa", "select * from events where eventid = @p0", id)[0];

        // Sets the event's status on its detail page (0 waiting, 1 running, 2 finished, 4 deleted).
        static Browser SetStatus(Browser b, string id, string status)
        {
            // The status is posted as the value of the rdbEventStatus radio list, and lnkSave
            // submits the form. The page is reloaded each time so that the post comes from the
            // current detail form.
            b.Get("Implement/EventDetail.aspx?itemid=" + id);
            return b.Post(new() { ["rdbEventStatus"] = status }, target: "lnkSave");
        }

        /// <summary>
        /// The closing quote after the id stops a false match: a link to event 123 also begins with
        /// itemid=12, but it does not end with itemid=12".
        /// </summary>
        static bool Lists(Browser b, string page, string id) =>
            b.Get(page).Html.Contains("EventDetail.aspx?itemid=" + id + "\"");

        [Fact]
        public void LogInLandsOnWorkspace_WrongPasswordGetsMessage()
        {
            var b = LogIn();
            // A correct login leads to the workspace frameset. The itemid in its URL is the same
            // value that later turns up as the event's eventexer.
            Assert.Contains("index.aspx?itemid=1", b.Url);
            Assert.Contains("<frameset", b.Html);

            // A separate browser, so the failed login runs without b's session.
            var w = new Browser("pa");
            w.Get("login.aspx").Post(new() { ["txtLoginName"] = "admin", ["txtPassword"] = "wrong", ["btnLoginIn"] = "登录" });
            Assert.Contains("login.aspx", w.Url);
            Assert.Contains("用户名或密码错误", w.Html);
        }

        [Fact]
        public void WorkspaceFramesAndFunctionListOpenEveryPage()
        {
            var b = LogIn();
            Assert.Contains("src=\"FunctionList.aspx\"", b.Html);
            Assert.Contains("src=\"ContentPane.aspx\"", b.Html);
            b.Get("FunctionList.aspx");
            // The function list must hold exactly 8 links.
            var links = b.Doc.DocumentNode.SelectNodes("//a");
            Assert.Equal(8, links.Count);
            foreach (var a in links)
            {
                var href = a.GetAttributeValue("href", "");
                // The logout link replaces the whole window, while every other link opens in the
                // main frame.
                Assert.Equal(href.EndsWith("Logout.aspx") ? "_top" : "main", a.GetAttributeValue("target", ""));
                // The logout link is checked but never followed, so the session stays alive for
                // the links after it.
                if (!href.EndsWith("Logout.aspx"))
                    Assert.Equal(200, b.Get(href).Status);
                // Goes back to the function list before the next link is followed.
                b.Get("FunctionList.aspx");
            }
        }

        [Fact]
        public void AddEventStoresIt_TimesOutOfOrderAreRefused()
        {
            var b = LogIn();
            var name = "add" + Suffix;
            Add(b, name, TimeSpan.FromMinutes(2), TimeSpan.FromHours(1), TimeSpan.FromHours(2));
            Assert.Contains("添加成功", b.Html);
            var row = Row(Id(name));
            // The event belongs to the logged-in user, and a new event has no actual begin time
            // and is not finished.
            Assert.Equal("1", row["eventexer"]);
            Assert.Equal("备注", row["eventdesc"]);
            Assert.Null(row["actbegintime"]);
            Assert.Equal("N", row["isfinished"]);

            // plan finish before plan begin, then final finish before plan finish
            Add(b, name + "a", TimeSpan.FromHours(2), TimeSpan.FromHours(1), TimeSpan.FromHours(3));
            // This post and the one after each break the order once, and both are refused with the
            // same message and store nothing.
            Assert.Contains("请按时间顺序", b.Html);
            Add(b, name + "b", TimeSpan.FromMinutes(2), TimeSpan.FromHours(2), TimeSpan.FromHours(1));
            Assert.Contains("请按时间顺序", b.Html);
            Assert.Null(Id(name + "a"));
            Assert.Null(Id(name + "b"));
        }

        [Fact]
        public void ListsShowTheUsersEventsByState()
        {
            var b = LogIn();
            var today = AddToday(b, "today" + Suffix);
            // Planned a week ahead, so it counts as unfinished but does not appear among today's
            // events.
            Add(b, "week" + Suffix, TimeSpan.FromDays(7), TimeSpan.FromDays(7.1), TimeSpan.FromDays(8));
            var week = Id("week" + Suffix);
            Assert.True(Lists(b, "Implement/TodayEvents.aspx", today));
            Assert.False(Lists(b, "Implement/TodayEvents.aspx", week));
            Assert.True(Lists(b, "Implement/EventsUnFinished.aspx", week));

            // past its final finish time: expired, with a way to redefine it
            Db.Execute("pa", "update events set planbegintime = sysdate - interval 3 hour, planfinishtime = sysdate - interval 2 hour,"
                + " finalfinishtime = sysdate - interval 1 hour where eventid = @p0", week);
            Assert.True(Lists(b, "Implement/EventsExpired.aspx", week));
            // Expired events offer a link to Redefine.aspx. The closing quote ties that link to
            // this event's id alone.
            Assert.Contains("Redefine.aspx?itemid=" + week + "\"", b.Html);
            Assert.False(Lists(b, "Implement/EventsUnFinished.aspx", week));
        }

        [Fact]
        public void StartFinishAndDeleteFromDetail()
        {
            var b = LogIn();
            var id = AddToday(b, "detail" + Suffix);
            SetStatus(b, id, "1");
            // A save stays on the event's own detail page.
            Assert.Contains("EventDetail.aspx?itemid=" + id, b.Url);
            Assert.NotNull(Row(id)["actbegintime"]);
            // saved again as running, it keeps the time it started
            Db.Execute("pa", "update events set actbegintime = sysdate - interval 1 hour where eventid = @p0", id);
            // The start time has just been moved an hour back, so a second running save that
            // overwrote it would change this value.
            var started = Row(id)["actbegintime"];
            SetStatus(b, id, "1");
            Assert.Equal(started, Row(id)["actbegintime"]);
            SetStatus(b, id, "2");
            // Finishing the event sets the finished flag and the actual finish time, and moves the
            // event from today's list to the finished-today list.
            Assert.Equal("Y", Row(id)["isfinished"]);
            Assert.NotNull(Row(id)["actfinishtime"]);
            Assert.True(Lists(b, "Implement/EventsFinishToday.aspx", id));
            // EventHasFinished.aspx sits at the site root, so its links carry the Implement/
            // folder.
            Assert.Contains("Implement/EventDetail.aspx?itemid=" + id + "\"", b.Get("EventHasFinished.aspx").Html);
            Assert.False(Lists(b, "Implement/TodayEvents.aspx", id));

            var gone = AddToday(b, "delete" + Suffix);
            // Status 4 marks the event deleted, which takes it out of the unfinished list.
            SetStatus(b, gone, "4");
            Assert.Equal("Y", Row(gone)["isdeleted"]);
            Assert.True(Lists(b, "Implement/EventsDeleted.aspx", gone));
            Assert.False(Lists(b, "Implement/EventsUnFinished.aspx", gone));
        }

        [Fact]
        public void RedefineBringsBackADeletedEvent()
        {
            var b = LogIn();
            var id = AddToday(b, "redefine" + Suffix);
            // The event is deleted first, so the test shows that a redefine brings it back.
            SetStatus(b, id, "4");
            var begin = DateTime.Now.AddDays(2);
            // a plan begin after the plan finish is refused
            b.Get("Implement/Redefine.aspx?itemid=" + id);
            b.Post(new()
            {
                ["txtPlanBeginTime"] = begin.AddHours(2).ToString(F),
                ["txtPlanFinishTime"] = begin.AddHours(1).ToString(F), ["txtFinalFinishTime"] = begin.AddHours(3).ToString(F)
            }, target: "lbkRedefine");
            // A refused redefine leaves the event deleted.
            Assert.Contains("请确认填写的各个时间符合逻辑", b.Html);
            Assert.Equal("Y", Row(id)["isdeleted"]);

            b.Get("Implement/Redefine.aspx?itemid=" + id);
            // The plan begin is posted in a shorter pattern with no seconds and no leading zeros,
            // which the page accepts. That is why the stored value is compared only to the minute.
            b.Post(new()
            {
                ["txtEventMem"] = "改期", ["txtPlanBeginTime"] = begin.ToString("yyyy-M-d H:mm"),
                ["txtPlanFinishTime"] = begin.AddHours(1).ToString(F), ["txtFinalFinishTime"] = begin.AddHours(2).ToString(F)
            }, target: "lbkRedefine");
            Assert.Contains("重定义成功", b.Html);
            var row = Row(id);
            Assert.Equal("N", row["isdeleted"]);
            Assert.Equal("改期", row["eventdesc"]);
            // For example, a begin of 2 days from now at 09:05:42 is posted as H:mm and stored as
            // 09:05, and both sides then format to the same minute string.
            Assert.Equal(begin.ToString("yyyy-MM-dd HH:mm"), ((DateTime)row["planbegintime"]).ToString("yyyy-MM-dd HH:mm"));
            Assert.True(Lists(b, "Implement/EventsUnFinished.aspx", id));

            // another user is sent to login from this user's event
            Db.Execute("pa", "insert ignore into users values ('2', 'other', 'other', '他人', '他人')");
            var o = new Browser("pa");
            o.Get("login.aspx").Post(new() { ["txtLoginName"] = "other", ["txtPassword"] = "other", ["btnLoginIn"] = "登录" });
            // Being logged in is not enough: the event belongs to user 1, so user 2 is sent to
            // login from both of its pages.
            Assert.EndsWith("/pa/login.aspx", o.Get("Implement/Redefine.aspx?itemid=" + id).Url);
            Assert.EndsWith("/pa/login.aspx", o.Get("Implement/EventDetail.aspx?itemid=" + id).Url);
        }

        [Fact]
        public void LogoutGoesBackToLogin()
        {
            var b = LogIn();
            var id = AddToday(b, "logout" + Suffix);
            // Logging out ends the session, and the loop below shows that every page then demands
            // a fresh login.
            b.Get("Implement/Logout.aspx");
            Assert.EndsWith("/pa/login.aspx", b.Url);
            // The login form is shown again, and it still has its login button.
            Assert.NotNull(b.Doc.GetElementbyId("btnLoginIn"));

            // without a session the pages go back to login
            foreach (var page in new[] { "Implement/TodayEvents.aspx", "Implement/EventsFinishToday.aspx", "Implement/EventsUnFinished.aspx",
                "Implement/EventsExpired.aspx", "Implement/EventsDeleted.aspx", "EventHasFinished.aspx", "Implement/AddNewEvent.aspx",
                "Implement/EventDetail.aspx?itemid=" + id, "Implement/Redefine.aspx?itemid=" + id })
                Assert.EndsWith("/pa/login.aspx", b.Get(page).Url);
        }
    }
}
