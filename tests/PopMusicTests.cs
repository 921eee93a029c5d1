/*
 * Tests the /popmusic/ site. Categories, songs, users and votes are written straight into the
 * database through Db, and the pages are then driven through a Browser. Grid links post back, so
 * Link reads the postback target out of a link's __doPostBack href. Field finds a control by the
 * end of its form name, optionally inside the grid row whose first cell is a given id. Field uses
 * substring to test that ending: for id "txtName" (7 characters), it compares the last 7
 * characters of each name, so a name like "a$b$txtName" matches. Cells reads one grid column's
 * text for the assertions.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using Xunit;

namespace Tests
{
    // PopMusic /popmusic/: the seeded admin/admin and user/user, and the categories, songs and users a test makes.
    public class PopMusicTests
    {
        /// <summary>
        /// Shared tail for every name made in this class, so searches and counts by name find only
        /// this run's rows.
        /// </summary>
        static readonly string Suffix = DateTime.Now.Ticks.ToString();
        /// <summary>
        /// Compared with the vote month that the database formats as rrrr-mm.
        /// </summary>
        static readonly string Month = DateTime.Now.ToString("yyyy-MM");

        static Browser LogIn(string name, string password)
        {
            var b = new Browser("popmusic");
            b.Get("index.aspx");
            // Posts the login form after loading index.aspx. Where the browser ends up shows the
            // outcome: the songs page for admin, the vote page for a user, or a message.
            return b.Post(new() { ["txtLoginName"] = name, ["txtPassword"] = password, ["btLogin"] = "登录" });
        }

        static string NewCategory(string name)
        {
            Db.Execute("popmusic", "insert into Category(Name) values (@p0)", name);
            // Reads the new id back as a string, the same form that is later posted as a dropdown
            // value.
            return (string)Db.Scalar("popmusic", "select Id from Category where Name = @p0", name);
        }

        // A song in the category, published now (or on 1 January this year).
        static string NewSong(string name, string category, bool january = false)
        {
            // The January form dates the song on day 1 of the current year, so it counts toward
            // this year but not toward this month, unless the month is January.
            Db.Execute("popmusic", "insert into Songs(Name, Singer, Alblumn, PubDate, CategoryId) values (@p0, '歌手', '专辑', "
                + (january ? "MAKEDATE(YEAR(SYSDATE), 1)" : "SYSDATE") + ", @p1)", name, category);
            // max(Id) picks the newest song with the name, in case earlier rows share it.
            return (string)Db.Scalar("popmusic", "select max(Id) from Songs where Name = @p0", name);
        }

        static string NewUser(string name)
        {
            // The password is the same as the name, so the test can log in as the new user, who is
            // not an admin.
            Db.Execute("popmusic", "insert into Users(Name, Password, IsAdmin) values (@p0, @p0, 'N')", name);
            return (string)Db.Scalar("popmusic", "select Id from Users where Name = @p0", name);
        }

        // The postback target of the link with this text (in the grid row whose first cell is row).
        static string Link(Browser b, string text, string row = null)
        {
            // Without a row, the search covers the whole page. With a row, it is limited to the
            // table row whose first cell's trimmed text equals row.
            var scope = row == null ? b.Doc.DocumentNode : b.Doc.DocumentNode.SelectSingleNode($"//tr[td[1][normalize-space()='{row}']]");
            // Compares the decoded text, so the pager link written as &gt; matches ">". The first
            // link with that text wins.
            var a = scope.SelectNodes(".//a").First(n => HtmlEntity.DeEntitize(n.InnerText).Trim() == text);
            // Decodes the href first, then takes the first argument of __doPostBack, which is the
            // control that the postback names.
            return Regex.Match(HtmlEntity.DeEntitize(a.GetAttributeValue("href", "")), @"__doPostBack\('([^']*)'").Groups[1].Value;
        }

        // The form name of the control whose id ends so (in the row whose first cell is row).
        static string Field(Browser b, string id, string row = null) =>
            b.Doc.DocumentNode.SelectSingleNode((row == null ? "" : $"//tr[td[1][normalize-space()='{row}']]") + $"//*[substring(@name, string-length(@name) - {id.Length - 1}) = '{id}']")
                .GetAttributeValue("name", "");

        /// <summary>
        /// Skips the header row, and col counts from 1. A grid with no data rows gives an empty
        /// array instead of null. The pager's row is counted as well.
        /// </summary>
        static string[] Cells(Browser b, string grid, int col) =>
            b.Doc.DocumentNode.SelectNodes($"//table[@id='{grid}']//tr[position() > 1]/td[{col}]")?
                .Select(n => HtmlEntity.DeEntitize(n.InnerText).Trim()).ToArray() ?? new string[0];

        /// <summary>
        /// Posts the category dropdown with itself as the target, which reloads the list for that
        /// category.
        /// </summary>
        static Browser Top(Browser b, string category) => b.Post(new() { ["dplCategory"] = category }, target: "dplCategory");

        // Adds a song on SongsAdmin.aspx (the blank row, then update) and returns the page.
        static Browser AddSong(Browser b, string name, string date, string category) =>
            Update(b.Post(new() { ["btAdd"] = "添加歌曲" }), name, date, category);

        // Fills in the row in edit mode and updates it.
        static Browser Update(Browser b, string name, string date, string category)
        {
            // Only the row in edit mode has these controls, so the first match of each name is
            // that row's.
            return b.Post(new()
            {
                [Field(b, "txtName")] = name, [Field(b, "txtSinger")] = "歌手" + Suffix, [Field(b, "txtAlblumn")] = "专辑",
                [Field(b, "txtPubDate")] = date, [Field(b, "dplCategory2")] = category
            }, target: Link(b, "更新"));
        }

        static int Songs(string name) => Convert.ToInt32(Db.Scalar("popmusic", "select count(*) from Songs where Name = @p0", name));

        [Fact]
        public void LogIn_AdminToSongs_UserToVote_UnknownOrWrongGetsMessage()
        {
            // Each account is sent to its own start page.
            Assert.EndsWith("/SongsAdmin.aspx", LogIn("admin", "admin").Url);
            Assert.EndsWith("/VoteSongs.aspx", LogIn("user", "user").Url);
            Assert.Contains("用户不存在！", LogIn("nobody" + Suffix, "x").Html);
            Assert.Contains("密码错误！", LogIn("admin", "wrong").Html);
        }

        [Fact]
        public void Anonymous_EntersThisMonthsList()
        {
            var b = new Browser("popmusic");
            b.Get("");
            // The anonymous button leads to this month's list, with no one logged in.
            b.Post(new() { ["btnNoname"] = "匿名" });
            Assert.EndsWith("/TopSort.aspx?Month=" + DateTime.Now.Month, b.Url);
            Assert.Contains("本月前10名金曲!", b.Html);
            Assert.Contains("当前状态:未登录", b.Html);
        }

        [Fact]
        public void TopTen_ThisMonthAndThisYear_OfTheCategory()
        {
            var cat = NewCategory("类别" + Suffix);
            var now = NewSong("本月" + Suffix, cat);
            var jan = NewSong("一月" + Suffix, cat, january: true);
            var user = NewUser("top" + Suffix);
            // The current song gets one vote and the January song gets two.
            foreach (var song in new[] { now, jan, jan })
                Db.Execute("popmusic", "insert into Sort values (@p0, null, SYSDATE, @p1)", song, user);

            var b = new Browser("popmusic");
            b.Get("TopSort.aspx?Month=" + DateTime.Now.Month);
            var month = Cells(Top(b, cat), "dgSort", 1);
            Assert.Contains("本月" + Suffix, month);
            // In January both songs are this month's, so that case is not checked.
            if (DateTime.Now.Month != 1) Assert.DoesNotContain("一月" + Suffix, month);

            b.Post(target: Link(b, "本年度前10名"));
            Assert.EndsWith("/TopSort.aspx?Year=" + DateTime.Now.Year, b.Url);
            Assert.Contains("本年度前10名金曲!", b.Html);
            // The year list ranks the January song first on its two votes, ahead of the current
            // song with one.
            Assert.Equal(new[] { "一月" + Suffix, "本月" + Suffix }, Cells(Top(b, cat), "dgSort", 1).Take(2));
        }

        [Fact]
        public void Search_ByTheFields()
        {
            var cat = NewCategory("搜索" + Suffix);
            NewSong("甲" + Suffix, cat);
            NewSong("乙" + Suffix, cat);
            var b = LogIn("user", "user");
            Assert.Contains("甲" + Suffix, b.Html);
            // Every search field is filled, and only the matching song is left in the songs grid.
            b.Post(new() { ["txtName"] = "甲" + Suffix, ["txtSinger"] = "歌手", ["txtAlblumn"] = "专辑", ["dplCategory"] = cat, ["btnQuery"] = "查询" });
            Assert.Equal(new[] { "甲" + Suffix }, Cells(b, "dgSongs", 3));
        }

        [Fact]
        public void Vote_StoresThisMonth_OnceASong_AndLeadsTheMonthsList()
        {
            var cat = NewCategory("投票" + Suffix);
            var a = NewSong("甲" + Suffix, cat);
            var z = NewSong("乙" + Suffix, cat);
            var user = NewUser("v" + Suffix);
            var b = LogIn("v" + Suffix, "v" + Suffix);
            // Ticks the vote box in song z's row. Voting a second time for the same song adds no
            // row.
            b.Post(new() { [Field(b, "chkVote1", z)] = "on", ["btnVote"] = "投票" });
            b.Post(new() { [Field(b, "chkVote1", z)] = "on", ["btnVote"] = "投票" });
            var votes = Db.Query("popmusic", "select to_char(SubmitDate, 'rrrr-mm') m from Sort where SongId = @p0 and UserId = @p1", z, user);
            Assert.Equal(Month, Assert.Single(votes)["m"]);

            b.Post(target: Link(b, "本月前10名"));
            // Only z has votes, so it is the only song of the category in this month's list.
            Assert.Equal("乙" + Suffix, Assert.Single(Cells(Top(b, cat), "dgSort", 1)));
        }

        [Fact]
        public void ClearVoteForm()
        {
            var b = LogIn("user", "user");
            var box = Field(b, "chkVote1");
            // The reselect button empties the name box and unticks every box.
            b.Post(new() { ["txtName"] = "x", [box] = "on", ["btnRevote"] = "重选" });
            Assert.Equal("", b.Doc.GetElementbyId("txtName").GetAttributeValue("value", ""));
            Assert.Null(b.Doc.DocumentNode.SelectSingleNode("//input[@type='checkbox'][@checked]"));
        }

        [Fact]
        public void LogOut_FromBothMenus()
        {
            var b = LogIn("user", "user");
            b.Post(target: Link(b, "注销"));
            Assert.EndsWith("/index.aspx", b.Url);
            // After logging out, VoteSongs.aspx sends the browser back to the index page.
            Assert.EndsWith("/index.aspx", b.Get("VoteSongs.aspx").Url);

            b = LogIn("admin", "admin");
            b.Post(target: Link(b, "注销"));
            Assert.EndsWith("/index.aspx", b.Url);
            // The same holds for the admin menu and SongsAdmin.aspx.
            Assert.EndsWith("/index.aspx", b.Get("SongsAdmin.aspx").Url);
        }

        [Fact]
        public void SongsList_IsPaged()
        {
            var cat = NewCategory("分页" + Suffix);
            // Eleven songs make sure there is a second page.
            for (int i = 0; i < 11; i++) NewSong("页" + i + Suffix, cat);
            var b = LogIn("admin", "admin");
            var first = Cells(b, "dgSongs", 1);
            Assert.Equal(11, first.Length); // ten songs and the pager
            b.Post(target: Link(b, ">"));
            // The first ten rows of page two share no cell with those of page one, leaving out the
            // pager's row.
            Assert.Empty(Cells(b, "dgSongs", 1).Take(10).Intersect(first.Take(10)));
        }

        [Fact]
        public void AddSong_ThenEditItsNameAndCategory()
        {
            var cat = NewCategory("新歌" + Suffix);
            var other = NewCategory("改类" + Suffix);
            var b = AddSong(LogIn("admin", "admin"), "新歌" + Suffix, DateTime.Now.ToString("yyyy-MM-dd"), cat);
            // Looked up by both name and category, so only the song just added counts.
            var id = (string)Db.Scalar("popmusic", "select Id from Songs where Name = @p0 and CategoryId = @p1", "新歌" + Suffix, cat);
            Assert.NotNull(id);

            // The row is found by the song id shown in its first cell.
            b.Post(target: Link(b, "编辑", id));
            b.Post(new() { [Field(b, "txtName")] = "改名" + Suffix, [Field(b, "dplCategory2")] = other }, target: Link(b, "更新"));
            var row = Db.Query("popmusic", "select Name, CategoryId from Songs where Id = @p0", id)[0];
            Assert.Equal("改名" + Suffix, row["Name"]);
            Assert.Equal(other, row["CategoryId"]);
        }

        [Fact]
        public void AddSong_BadDateOrNoCategoryGetsMessage()
        {
            var cat = NewCategory("错误" + Suffix);
            var b = AddSong(LogIn("admin", "admin"), "错日" + Suffix, "日期", cat);
            Assert.Contains("请按\"年－月－日\"的顺序输入日期！", b.Html);
            // The row is still in edit mode, so it is filled again, this time with no category.
            b = Update(b, "无类" + Suffix, "2020-01-02", "");
            Assert.Contains("请选择歌曲类别！", b.Html);
            // Neither refused song was stored.
            Assert.Equal(0, Songs("错日" + Suffix) + Songs("无类" + Suffix));
        }

        [Fact]
        public void AddSong_WhenTheNewRowFillsThePage()
        {
            var cat = NewCategory("满页" + Suffix);
            var count = Convert.ToInt32(Db.Scalar("popmusic", "select count(*) from Songs"));
            // Tops the song count up to end in 9, so the added song fills the last page. For
            // example, 23 songs gives (19 − 3) % 10 = 6 more, for 29, and the new one makes 30.
            for (int i = 0; i < (19 - count % 10) % 10; i++) NewSong("补" + i + Suffix, cat);
            var b = AddSong(LogIn("admin", "admin"), "满页" + Suffix, "2020-01-02", cat);
            Assert.Equal(1, Songs("满页" + Suffix));
        }

        [Fact]
        public void Categories_AddAndRename()
        {
            var b = LogIn("admin", "admin");
            b.Post(target: Link(b, "类别管理"));
            // Adding a category opens a blank row in edit mode, and that row is filled in and
            // updated like a song.
            b.Post(new() { ["btnAdd"] = "添加类别" });
            b.Post(new() { [Field(b, "txtCategoryName")] = "加" + Suffix }, target: Link(b, "更新"));
            var id = (string)Db.Scalar("popmusic", "select Id from Category where Name = @p0", "加" + Suffix);
            Assert.NotNull(id);

            b.Post(target: Link(b, "编辑", id));
            b.Post(new() { [Field(b, "txtCategoryName")] = "改" + Suffix }, target: Link(b, "更新"));
            Assert.Equal("改" + Suffix, Db.Scalar("popmusic", "select Name from Category where Id = @p0", id));
        }

        [Fact]
        public void Users_RenameAndMakeAdmin()
        {
            var id = NewUser("u" + Suffix);
            var b = LogIn("admin", "admin");
            b.Post(target: Link(b, "用户管理"));
            b.Post(target: Link(b, "编辑", id));
            // A ticked admin box stores IsAdmin as Y.
            b.Post(new() { [Field(b, "txtName")] = "w" + Suffix, [Field(b, "chkAdmin2")] = "on" }, target: Link(b, "更新"));
            var row = Db.Query("popmusic", "select Name, IsAdmin from Users where Id = @p0", id)[0];
            Assert.Equal("w" + Suffix, row["Name"]);
            Assert.Equal("Y", row["IsAdmin"]);
        }

        [Fact]
        public void Menus_LeadToTheirPages()
        {
            var b = LogIn("admin", "admin");
            Assert.EndsWith("/CategoryAdmin.aspx", b.Post(target: Link(b, "类别管理")).Url);
            Assert.EndsWith("/UserAdmin.aspx", b.Post(target: Link(b, "用户管理")).Url);
            Assert.EndsWith("/SongsAdmin.aspx", b.Post(target: Link(b, "歌曲管理")).Url);
            // Without a login, UserAdmin.aspx sends the browser to the index page, and a plain
            // user is sent there too.
            Assert.EndsWith("/index.aspx", new Browser("popmusic").Get("UserAdmin.aspx").Url);
            Assert.EndsWith("/index.aspx", LogIn("user", "user").Get("UserAdmin.aspx").Url);

            b = new Browser("popmusic").Get("TopSort.aspx?Year=" + DateTime.Now.Year);
            Assert.EndsWith("/TopSort.aspx?Month=" + DateTime.Now.Month, b.Post(target: Link(b, "本月前10名")).Url);
            // Voting needs a login: anonymous users go to the index, while a logged-in user
            // reaches the vote page.
            Assert.EndsWith("/index.aspx", b.Post(target: Link(b, "投票")).Url);
            b = LogIn("user", "user");
            b.Post(target: Link(b, "本年度前10名"));
            Assert.EndsWith("/VoteSongs.aspx", b.Post(target: Link(b, "投票")).Url);
        }
    }
}
