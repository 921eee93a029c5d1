/*
 * Drives the bulletin board site end to end: each test seeds rows straight into the bbs database
 * through Db, walks pages with a Browser that keeps its place across Get and Post, and checks both
 * the HTML and the rows left behind. Unique names from a tick-based counter keep tests apart in
 * the one shared database, so assertions look at a test's own rows or at counts read live rather
 * than at fixed totals. LogIn gives a browser acting as a user or as admin, and the grid helpers
 * at the end find a grid's edit row and fill its inputs in order for the update postback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using Xunit;

namespace Tests
{
    public class BbsTests
    {
        /// <summary>
        /// Appended after the tick part in Unique so that two names made within the same tick still
        /// differ.
        /// </summary>
        static int n;

        /// <summary>
        /// The tick count modulo 10^9 keeps at most nine digits, then the counter follows; e.g.
        /// ticks ending in 123456789 with n at 3 give "1234567893".
        /// </summary>
        static string Unique() => (DateTime.Now.Ticks % 1000000000) + "" + n++;

        // a user made in the database (the site has no register page); returns the login name
        static string NewUser(string isVoid = "N")
        {
            var name = "u" + Unique();
            // The login name fills both of the first two columns, and the password is always pw to
            // match LogIn's default; isVoid goes in the fifth column, and "Y" gives a user whose
            // login is refused as not activated, as LogInByKindOfUser checks.
            Db.Execute("bbs", "insert into users values (@p0, @p0, 'pw', 'N', @p1, 'N')", name, isVoid);
            return name;
        }

        // a category holding the given number of messages (titles t0, t1, ...); returns its id
        static string NewCategory(int messages = 0)
        {
            var id = "c" + Unique();
            // The id doubles as the category's name, which is why the home page test expects the
            // link text to equal the id.
            Db.Execute("bbs", "insert into category values (@p0, @p0, 'd')", id);
            // Message i gets id+"m"+i, title "t"+i and a publish time of 08:i on the same day, so
            // date order matches title order; e.g. i = 11 is published at 08:11 as t11. rootid is
            // null and void is N, as for a new thread.
            for (int i = 0; i < messages; i++)
                Db.Execute("bbs", "insert into msgs values (@p0, @p1, 'admin', @p2, @p3, 'body', null, 'N')",
                    id + "m" + i, id, new DateTime(2026, 1, 1, 8, i, 0), "t" + i);
            return id;
        }

        /// <summary>
        /// The browser comes back wherever the login post lands: index.aspx for a user,
        /// Manage/AdminIndex.aspx for admin, or login.aspx with lblMessage set on failure.
        /// </summary>
        static Browser LogIn(string name, string password = "pw") =>
            new Browser("bbs").Get("login.aspx").Post(new() { ["txtLoginName"] = name, ["txtPassword"] = password, ["btnLogin"] = "登录" });

        /// <summary>
        /// Entities are decoded so markup stored in the data compares as typed, e.g.
        /// &amp;lt;b&amp;gt; in the page reads back as &lt;b&gt;.
        /// </summary>
        static string Text(Browser b, string id) => HtmlEntity.DeEntitize(b.Doc.GetElementbyId(id)?.InnerText);

        /// <summary>
        /// The link is matched by its exact text inside the row, and fields go with the postback it
        /// triggers.
        /// </summary>
        static void Click(Browser b, HtmlNode row, string link, Dictionary<string, string> fields = null) =>
            b.Click(row.SelectSingleNode($".//a[.='{link}']"), fields);

        [Fact]
        public void HomeShowsCategoriesCountsAndName()
        {
            var id = NewCategory();
            var b = new Browser("bbs").Get("");
            Assert.NotNull(b.Doc.DocumentNode.SelectSingleNode($"//table[@id='tbCategory']//a[@href='./categories/category.aspx?categoryid={id}'][.='{id}']"));
            // The expected counts are read live from the table, so users added by other tests do
            // not break the check.
            Assert.Equal(Db.Scalar("bbs", "select count(*) from users") + "人", Text(b, "lblRegisteredUser"));
            Assert.Equal(Db.Scalar("bbs", "select count(*) from users where loginin = 'Y'") + "人", Text(b, "lblOnlineUserNo"));
            Assert.NotNull(b.Doc.DocumentNode.SelectSingleNode("//a[@href='login.aspx']"));

            // a name and description holding markup show as typed
            var tag = "c" + Unique();
            Db.Execute("bbs", "insert into category values (@p0, @p1, @p2)", tag, "讨论<b>" + tag, "如何用<table>排版");
            var cells = b.Get("").Doc.DocumentNode.SelectNodes($"//table[@id='tbCategory']//tr[td/a[@href='./categories/category.aspx?categoryid={tag}']]/td");
            Assert.Equal(new[] { "讨论<b>" + tag, "如何用<table>排版" }, cells.Select(td => HtmlEntity.DeEntitize(td.InnerText)));

            var name = NewUser();
            Assert.Equal(name, Text(LogIn(name).Get("index.aspx"), "lblUser"));
        }

        [Fact]
        public void LogInByKindOfUser()
        {
            var name = NewUser();
            Assert.EndsWith("/bbs/index.aspx", LogIn(name).Url);
            Assert.Equal("Y", Db.Scalar("bbs", "select loginin from users where loginname = @p0", name));
            Assert.EndsWith("/bbs/Manage/AdminIndex.aspx", LogIn("admin", "admin").Url);

            Assert.Equal("用户不存在！", Text(LogIn("nobody" + Unique()), "lblMessage"));
            Assert.Equal("密码错误", Text(LogIn(name, "wrong"), "lblMessage"));
            Assert.Equal("用户未被激活，请与管理员联系！", Text(LogIn(NewUser("Y")), "lblMessage"));
        }

        [Fact]
        public void LogOutFromHomeCategoryAndAdminMenu()
        {
            var name = NewUser();
            // A postback aimed at the link control logs out; it must also reset loginin to N in
            // the database.
            var b = LogIn(name).Post(target: "lnkLogout");
            Assert.EndsWith("/bbs/login.aspx", b.Url);
            Assert.Equal("N", Db.Scalar("bbs", "select loginin from users where loginname = @p0", name));
            Assert.Equal("", Text(b.Get("index.aspx"), "lblUser"));

            // The same logout is reached through the category page's own link, lnkExist.
            b = LogIn(name).Get("categories/category.aspx?categoryid=1").Post(target: "lnkExist");
            Assert.EndsWith("/bbs/login.aspx", b.Url);
            Assert.Equal("N", Db.Scalar("bbs", "select loginin from users where loginname = @p0", name));
            Assert.Equal("", Text(b.Get("index.aspx"), "lblUser"));

            // The admin's exit link lives inside the AdminMenu11 control, so its postback target
            // carries that prefix with a $.
            b = LogIn("admin", "admin").Post(target: "AdminMenu11$lnkExit");
            Assert.EndsWith("/bbs/login.aspx", b.Url);
            Assert.Equal("", Text(b.Get("index.aspx"), "lblUser"));
        }

        [Fact]
        public void CategoryListsAndPagesItsMessages()
        {
            // 12 messages with a page size of 10 leave t0..t9 on page one and t10, t11 behind the
            // > link.
            var id = NewCategory(12);
            var b = new Browser("bbs").Get("categories/category.aspx?categoryid=" + id);
            Assert.Equal("12篇", Text(b, "lblMsgsNum"));
            var titles = b.Doc.DocumentNode.SelectNodes("//table[@id='dgMessagesByCategory']//a[starts-with(@href,'MessageDetail.aspx?MsgId=')]");
            Assert.Equal(10, titles.Count);
            // The first link on page one is m0, the earliest message, so the list runs oldest
            // first.
            Assert.Equal($"MessageDetail.aspx?MsgId={id}m0", titles[0].GetAttributeValue("href", ""));

            b.Click(b.Doc.DocumentNode.SelectSingleNode("//table[@id='dgMessagesByCategory']//a[.='&gt;']"));
            titles = b.Doc.DocumentNode.SelectNodes("//table[@id='dgMessagesByCategory']//a[starts-with(@href,'MessageDetail.aspx?MsgId=')]");
            Assert.Equal(new[] { "t10", "t11" }, titles.Select(a => a.InnerText));

            // messages of different months list by their date
            id = NewCategory(2);
            // m0 keeps 2026-01-01 08:00 while m1 moves to 2026-02-01 08:00, so t0 must still come
            // first.
            Db.Execute("bbs", "update msgs set publishdate = @p1 where msgid = @p0", id + "m1", new DateTime(2026, 2, 1, 8, 0, 0));
            titles = b.Get("categories/category.aspx?categoryid=" + id).Doc.DocumentNode.SelectNodes("//table[@id='dgMessagesByCategory']//a[starts-with(@href,'MessageDetail.aspx?MsgId=')]");
            Assert.Equal(new[] { "t0", "t1" }, titles.Select(a => a.InnerText));
        }

        [Fact]
        public void ReadMessage()
        {
            var id = NewCategory(1);
            var b = new Browser("bbs").Get($"categories/MessageDetail.aspx?MsgId={id}m0");
            Assert.Equal(("t0", "admin", "body"), (Text(b, "lblTitle"), Text(b, "lblAuthor"), Text(b, "txtContent").Trim()));
            Assert.StartsWith("2026/1/1 8:00", Text(b, "lblPublishDate"));

            // a title and author holding markup show as typed, on the message and in the category's list
            Db.Execute("bbs", "update msgs set title = @p1, author = @p2 where msgid = @p0", id + "m0", "<table>怎么用", "a<b>");
            b.Get($"categories/MessageDetail.aspx?MsgId={id}m0");
            Assert.Equal(("<table>怎么用", "a<b>"), (Text(b, "lblTitle"), Text(b, "lblAuthor")));
            var cells = b.Get("categories/category.aspx?categoryid=" + id).Doc.DocumentNode.SelectNodes($"//table[@id='dgMessagesByCategory']//tr[td/a[@href='MessageDetail.aspx?MsgId={id}m0']]/td");
            // The first cell is skipped; the next two hold the title and the author.
            Assert.Equal(new[] { "<table>怎么用", "a<b>" }, cells.Skip(1).Take(2).Select(td => HtmlEntity.DeEntitize(td.InnerText)));
        }

        [Fact]
        public void PostNewThread()
        {
            var id = NewCategory();
            // An image button click arrives as its .x and .y coordinates; without a login this
            // lands on login.aspx.
            var b = new Browser("bbs").Get("categories/category.aspx?categoryid=" + id).Post(new() { ["imgBtPostnew1.x"] = "1", ["imgBtPostnew1.y"] = "1" });
            Assert.EndsWith("/bbs/login.aspx", b.Url);

            var name = NewUser();
            b = LogIn(name).Get("categories/category.aspx?categoryid=" + id).Post(new() { ["imgBtPostnew1.x"] = "1", ["imgBtPostnew1.y"] = "1" });
            Assert.Equal(name, Text(b, "lblUser"));
            // Posting the form returns to the category page, whose count must now read 1.
            b.Post(new() { ["txtMsgTitle"] = "新帖", ["txtMsgContent"] = "内容", ["btnPost"] = "发表" });
            Assert.Equal("1篇", Text(b, "lblMsgsNum"));
            var row = Db.Query("bbs", "select * from msgs where categoryid = @p0", id).Single();
            // A new thread has a null rootid and void N.
            Assert.Equal(("新帖", "内容", name, null, "N"), (row["title"], row["content"], row["author"], row["rootid"], row["void"]));
            Assert.True(DateTime.Now - (DateTime)row["publishdate"] < TimeSpan.FromMinutes(5));
        }

        [Fact]
        public void ReplyToMessage()
        {
            var id = NewCategory(1);
            // Replying without a login also redirects to login.aspx.
            var b = new Browser("bbs").Get($"categories/MessageDetail.aspx?MsgId={id}m0").Post(new() { ["btnReplay"] = "回复" });
            Assert.EndsWith("/bbs/login.aspx", b.Url);

            var name = NewUser();
            b = LogIn(name).Get("categories/category.aspx?categoryid=" + id).Get($"categories/MessageDetail.aspx?MsgId={id}m0");
            b.Post(new() { ["btnReplay"] = "回复" });
            // The reply form is filled in advance with RE: followed by the original title.
            Assert.Equal("RE:t0", b.Doc.GetElementbyId("txtMsgTitle").GetAttributeValue("value", ""));
            // Posting the prefilled form as is stores a reply whose rootid is the original message
            // and whose category is the same.
            b.Post(new() { ["btnPost"] = "发表" });
            Assert.Equal("2篇", Text(b, "lblMsgsNum"));
            var row = Db.Query("bbs", "select * from msgs where rootid = @p0", id + "m0").Single();
            Assert.Equal(("RE:t0", name, id), (row["title"], row["author"], row["categoryid"]));
        }

        [Fact]
        public void AdminMenuLeadsToTheManagePages()
        {
            var b = LogIn("admin", "admin");
            // b moves with each post, so the second and third posts are sent from the manage page
            // the previous one reached, through that page's admin menu.
            Assert.EndsWith("/bbs/Manage/UserManage.aspx", b.Post(target: "AdminMenu11$lnkUserManage").Url);
            Assert.EndsWith("/bbs/Manage/CategoryManage.aspx", b.Post(target: "AdminMenu11$lnkCategoryManage").Url);
            Assert.EndsWith("/bbs/Manage/MessageManage.aspx", b.Post(target: "AdminMenu11$lnkMessageManage").Url);
        }

        [Fact]
        public void ManageUsersSetsAdminAndVoid()
        {
            var name = NewUser();
            var b = LogIn("admin", "admin").Get("Manage/UserManage.aspx");
            Click(b, b.Row("dgUserManage", name), "编辑");
            // Both check boxes set to on mark the user as admin and as void, in that order, and a
            // void user can no longer log in.
            Click(b, EditRow(b, "dgUserManage"), "更新", Boxes(b, "dgUserManage", "on", "on"));
            Assert.Equal(("Y", "Y"), ((string)Db.Scalar("bbs", "select isadmin from users where loginname = @p0", name),
                (string)Db.Scalar("bbs", "select void from users where loginname = @p0", name)));
            Assert.Equal("用户未被激活，请与管理员联系！", Text(LogIn(name), "lblMessage"));
        }

        [Fact]
        public void ManageCategoriesAddsAndRenames()
        {
            var name = "版" + Unique();
            // lnkAddRow opens a blank row in edit mode for the new category.
            var b = LogIn("admin", "admin").Get("Manage/CategoryManage.aspx").Post(target: "lnkAddRow");
            Click(b, EditRow(b, "dgCategory"), "更新", Boxes(b, "dgCategory", name, "描述"));
            Assert.Equal("添加成功！", Text(b, "lblMessage"));
            // The new category's id is assigned by the site, so it is looked up by the name and
            // description just typed.
            var id = (string)Db.Scalar("bbs", "select categoryid from category where name = @p0 and description = '描述'", name);

            Click(b, b.Get("Manage/CategoryManage.aspx").Row("dgCategory", id), "编辑");
            Click(b, EditRow(b, "dgCategory"), "更新", Boxes(b, "dgCategory", name + "改", "新描述"));
            // || joins strings here, so a correct rename reads back as the new name, |, and the
            // new description.
            Assert.Equal(name + "改|新描述", Db.Scalar("bbs", "select name || '|' || description from category where categoryid = @p0", id));

            // a name and description holding markup show as typed
            Db.Execute("bbs", "update category set name = @p1, description = @p2 where categoryid = @p0", id, "讨论<b>" + name, "如何用<table>排版");
            var cells = b.Get("Manage/CategoryManage.aspx").Row("dgCategory", id).SelectNodes("td");
            Assert.Equal(new[] { "讨论<b>" + name, "如何用<table>排版" }, cells.Skip(1).Take(2).Select(td => HtmlEntity.DeEntitize(td.InnerText)));

            b.Post(target: "lnkAddRow");
            Click(b, EditRow(b, "dgCategory"), "更新", Boxes(b, "dgCategory", "", "描述"));
            // An empty name must be refused with the failure message.
            Assert.Equal("添加新版面失败！", Text(b, "lblMessage"));

            // a new row alone on a new page, then cancelled: back to the last page that has rows
            while (Convert.ToInt64(Db.Scalar("bbs", "select count(*) from category")) % 10 != 0) NewCategory();
            b.Get("Manage/CategoryManage.aspx").Post(target: "lnkAddRow");
            Click(b, EditRow(b, "dgCategory"), "取消");
            Assert.Null(EditRow(b, "dgCategory"));
            // With no edit links the ?. gives null, which fails the comparison with 10.
            Assert.Equal(10, b.Doc.DocumentNode.SelectNodes("//table[@id='dgCategory']//a[.='编辑']")?.Count);
        }

        [Fact]
        public void ManageMessagesMarksDeleted()
        {
            var id = NewCategory(2);
            Db.Execute("bbs", "update msgs set title = @p1, author = @p2 where msgid = @p0", id + "m0", "<table>怎么用", "a<b>");
            // Choosing the category in the drop-down and aiming the postback at it loads that
            // category's messages into the grid.
            var b = LogIn("admin", "admin").Get("Manage/MessageManage.aspx").Post(new() { ["dplCategory"] = id }, target: "dplCategory");
            Click(b, b.Row("dgMessage", id + "m1"), "编辑");
            // Its single check box set to on marks the message void, which must also take it out
            // of the list.
            Click(b, EditRow(b, "dgMessage"), "更新", Boxes(b, "dgMessage", "on"));
            Assert.Equal("Y", Db.Scalar("bbs", "select void from msgs where msgid = @p0", id + "m1"));
            Assert.Null(b.Row("dgMessage", id + "m1"));
            Assert.NotNull(b.Row("dgMessage", id + "m0"));
            Assert.Equal(new[] { "<table>怎么用", "a<b>" }, b.Row("dgMessage", id + "m0").SelectNodes("td").Skip(1).Take(2).Select(td => HtmlEntity.DeEntitize(td.InnerText)));

            // with no category at all the pages that list them still open
            var kept = Db.Query("bbs", "select * from category");
            Db.Execute("bbs", "set statement foreign_key_checks = 0 for delete from category");
            try
            {
                // Each page that lists categories must still answer 200 with none.
                Assert.Equal(200, b.Get("Manage/MessageManage.aspx").Status);
                Assert.Equal(200, b.Get("Manage/CategoryManage.aspx").Status);
                Assert.Equal(200, b.Get("index.aspx").Status);
            }
            finally
            {
                foreach (var c in kept)
                    Db.Execute("bbs", "insert into category values (@p0, @p1, @p2)", c["categoryid"], c["name"], c["description"]);
            }
        }

        // the grid's row in edit mode
        static HtmlNode EditRow(Browser b, string grid) =>
            b.Doc.DocumentNode.SelectSingleNode($"//table[@id='{grid}']//tr[.//input[@type='text' or @type='checkbox']]");

        // the edit row's text boxes or check boxes, in order, given the values (a checkbox: "on" or null)
        static Dictionary<string, string> Boxes(Browser b, string grid, params string[] values)
        {
            // The edit row is the first grid row holding a text box or check box; values pair with
            // its inputs by position, so fewer values than inputs throws, and two inputs of the
            // same name would make ToDictionary throw.
            var inputs = EditRow(b, grid).SelectNodes(".//input[@type='text' or @type='checkbox']");
            return inputs.Select((e, i) => (e.GetAttributeValue("name", ""), values[i])).ToDictionary(x => x.Item1, x => x.Item2);
        }
    }
}
