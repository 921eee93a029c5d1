/*
 * Drives the bm book-management site through Browser and checks the results in its database
 * through Db. Tests seed their own books and users with names ending in T, a per-run suffix, and
 * log in as the seeded admin or student, or as a new user with password pw. Pages are driven by
 * posting link-button targets: Click finds a link by its text, optionally inside the grid row
 * keyed by its first cell, and posts the target taken from its href. Tests that insert loans by
 * hand delete them again in finally blocks, by user code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using HtmlAgilityPack;
using Xunit;

namespace Tests
{
    // Book management (/bm/): seed users admin/admin (A001) and student/student (S001).
    public class BmTests
    {
        /// <summary>
        /// Drops the first eight digits of the tick count to keep the fast-changing tail; it is
        /// fixed once per run, so tests keep their names apart by their own prefixes such as 查询, 借阅
        /// or 还书.
        /// </summary>
        static readonly string T = DateTime.Now.Ticks.ToString().Substring(8);

        static Browser Login(string name, string password)
        {
            // The form is posted with lnkLogin as the event target, which is how a link button
            // submits.
            var b = new Browser("bm").Get("login.aspx");
            return b.Post(new() { ["txtLoginName"] = name, ["txtPassword"] = password }, target: "lnkLogin");
        }

        // Clicks a link button (or grid command) by its text, in the grid row whose first cell is `row` if given.
        static Browser Click(Browser b, string text, string row = null, Dictionary<string, string> fields = null)
        {
            // With a row given, the XPath keeps only links inside a tr whose first cell, trimmed,
            // equals the row key, such as a book id in the maintenance grid.
            var a = b.Doc.DocumentNode.SelectSingleNode((row == null ? "" : $"//tr[td[1][normalize-space()='{row}']]") + $"//a[normalize-space()='{text}']");
            // Fails with the link text and page URL instead of a null reference when the link is
            // missing.
            Assert.True(a != null, $"no link {text} on {b.Url}");
            // The href has the form javascript:__doPostBack('target',''), so splitting on the
            // single quote and taking the second piece yields the target; posting it with the
            // given fields acts as the click.
            return b.Post(fields, target: HtmlEntity.DeEntitize(a.GetAttributeValue("href", "")).Split('\'')[1]);
        }

        /// <summary>
        /// Column is 1-based as in XPath; returns null when no row has that first cell.
        /// </summary>
        static string Cell(Browser b, string row, int column) =>
            b.Doc.DocumentNode.SelectSingleNode($"//tr[td[1][normalize-space()='{row}']]/td[{column}]")?.InnerText.Trim();

        /// <summary>
        /// Returns the full posted name of the first input whose name contains "$" plus the id,
        /// which is how controls in the grid's edit row are named.
        /// </summary>
        static string Field(Browser b, string id) =>
            b.Doc.DocumentNode.SelectSingleNode($"//input[contains(@name, '${id}')]").GetAttributeValue("name", "");

        static string NewBook(string name, int quantity)
        {
            // Author and publisher end in T, which the query test searches on; the id is read back
            // by name, so each name must be unique, which prefix plus T gives.
            Db.Execute("bookmanage", "insert into book (name, publishhouse, author, quantity) values (@p0, @p1, @p2, @p3)", name, "出版社" + T, "作者" + T, quantity);
            return (string)Db.Scalar("bookmanage", "select bookid from book where name = @p0", name);
        }

        static string NewUser(string name)
        {
            // The name doubles as user code and login name, with password pw.
            Db.Execute("bookmanage", "insert into users values (@p0, @p0, 'pw', 'N')", name);
            return name;
        }

        // The site's connections to its database, other than the one asking.
        static long Connections() =>
            (long)Db.Scalar("bookmanage", "select count(*) from information_schema.processlist where user = 'bookmanage' and id <> connection_id()");

        [Fact]
        public void Login_AdminAndStudentLandOnTheirPages()
        {
            Assert.EndsWith("/Admin.aspx", Login("admin", "admin").Url);
            // The student logs in with an upper-case name, so login names are expected to match
            // regardless of case.
            Assert.EndsWith("/student.aspx", Login("STUDENT", "student").Url);
        }

        [Fact]
        public void Login_UnknownUserWrongPasswordAndReset()
        {
            // An unknown name gets the unknown-user message; a wrong password for a real user
            // stays on login.aspx without that message.
            Assert.Contains("用户不存在！", Login("nobody" + T, "x").Html);
            var b = Login("student", "wrong");
            Assert.EndsWith("/login.aspx", b.Url);
            Assert.DoesNotContain("用户不存在", b.Html);
            // Reset is posted with a name typed in, and the reloaded box must come back empty.
            b.Post(new() { ["txtLoginName"] = "student" }, target: "lnkReset");
            Assert.Equal("", b.Doc.GetElementbyId("txtLoginName").GetAttributeValue("value", ""));
        }

        [Fact]
        public void Logout_FromBothMenus()
        {
            Assert.EndsWith("/login.aspx", Click(Login("student", "student"), "注销").Url);
            Assert.EndsWith("/login.aspx", Click(Login("admin", "admin"), "注销").Url);
        }

        [Fact]
        public void Menus_LeadToTheirPages()
        {
            var b = Login("student", "student");
            // Each menu link is tried from every page of that role, including a BorrowBook page,
            // and must reach its target page.
            foreach (var (text, page) in new[] { ("查询图书", "QueryBook.aspx"), ("我的借阅", "PersonalBorrow.aspx") })
                foreach (var from in new[] { "student.aspx", "QueryBook.aspx", "PersonalBorrow.aspx", "BorrowBook.aspx?itemid=1" })
                    Assert.EndsWith("/" + page, Click(b.Get(from), text).Url);
            b = Login("admin", "admin");
            foreach (var (text, page) in new[] { ("添加图书", "Admin_AddBook.aspx"), ("维护图书", "Admin_MatainBook.aspx"), ("还书", "Admin_MatainUser.aspx") })
                foreach (var from in new[] { "Admin.aspx", "Admin_AddBook.aspx", "Admin_MatainBook.aspx", "Admin_MatainUser.aspx" })
                    Assert.EndsWith("/" + page, Click(b.Get(from), text).Url);
        }

        [Fact]
        public void QueryBook_ByNameAuthorOrPublisherLinksToBorrow()
        {
            var id = NewBook("查询" + T, 1);
            var b = Login("student", "student").Get("QueryBook.aspx");
            foreach (var field in new[] { "txtBookName", "txtBookAuthor", "txtBookPublishHouse" })
            {
                // The name is searched with only part of it, 询 plus T, and author and publisher
                // with T alone, so each box is expected to find the book from a part of the stored
                // text.
                b.Get("QueryBook.aspx").Post(new() { [field] = field == "txtBookName" ? "询" + T : T, ["btnQuery"] = "查询" });
                // The result row is found by the book name in its second cell, and its link must
                // lead to that book's borrow page.
                var link = b.Doc.DocumentNode.SelectSingleNode($"//tr[td[2]='查询{T}']//a");
                Assert.Equal("BorrowBook.aspx?itemid=" + id, link?.GetAttributeValue("href", ""));
            }
        }

        [Fact]
        public void BorrowBook_TakesOneFromStockAndStoresTheLoan()
        {
            var id = NewBook("借阅" + T, 2);
            // The page is loaded while two copies are in stock.
            var b = Login("student", "student").Get("BorrowBook.aspx?itemid=" + id);
            Assert.Equal("借阅" + T, b.Doc.GetElementbyId("txtName").GetAttributeValue("value", ""));
            // another user borrows the book after the page showed its stock
            Login(NewUser("o" + T), "pw").Get("BorrowBook.aspx?itemid=" + id).Post(new() { ["btnBorrow"] = "借阅" });
            // This post comes from the page loaded before the other loan; both loans must succeed,
            // leaving the stock at 0.
            b.Post(new() { ["btnBorrow"] = "借阅" });
            Assert.Contains("借阅成功！", b.Html);
            Assert.Equal(0m, Db.Scalar("bookmanage", "select quantity from book where bookid = @p0", id));
            // Exactly one open loan for S001, the student's code, with a planned return more than
            // 29 days ahead.
            Assert.Equal(1L, Db.Scalar("bookmanage", "select count(*) from borrow where bookid = @p0 and usercode = 'S001' and finished = 'N' and planreturndate > sysdate + interval 29 day", id));
        }

        [Fact]
        public void BorrowBook_RefusesTheSameBookTwiceAnOverdueUserAndAMissingOrOutOfStockBook()
        {
            var late = NewUser("l" + T);
            // A user with a loan of book 1 due yesterday, deleted again in finally even when an
            // assertion fails.
            Db.Execute("bookmanage", "insert into borrow (bookid, usercode, planreturndate) values ('1', @p0, sysdate - interval 1 day)", late);
            try
            {
                var b = Login("student", "student").Get("BorrowBook.aspx?itemid=" + NewBook("两次" + T, 3));
                // The second borrow is posted from the page the first one returned.
                b.Post(new() { ["btnBorrow"] = "借阅" }).Post(new() { ["btnBorrow"] = "借阅" });
                Assert.Contains("您已经借阅了此书，不能借同一本书多次！！！", b.Html);
                var id = NewBook("无库存" + T, 0);
                // A book with no stock is refused and no borrow row is written for it.
                b.Get("BorrowBook.aspx?itemid=" + id).Post(new() { ["btnBorrow"] = "借阅" });
                Assert.Contains("此图书已全部借出！！！", b.Html);
                Assert.Equal(0L, Db.Scalar("bookmanage", "select count(*) from borrow where bookid = @p0", id));
                // An unknown id still returns status 200; the refusal appears only when borrowing
                // is posted.
                Assert.Equal(200, b.Get("BorrowBook.aspx?itemid=none" + T).Status);
                Assert.Contains("发生逻辑错误，不存在此图书！！！", b.Post(new() { ["btnBorrow"] = "借阅" }).Html);
                Assert.Contains("不能借书，您有逾期书籍，请与管理员联系！！！", Login(late, "pw").Get("BorrowBook.aspx?itemid=2").Post(new() { ["btnBorrow"] = "借阅" }).Html);
            }
            finally { Db.Execute("bookmanage", "delete from borrow where usercode = @p0", late); }
        }

        [Fact]
        public void PersonalBorrow_ShowsMyLoansAndWhetherOverdue()
        {
            var user = NewUser("p" + T);
            string late = NewBook("过期" + T, 1), due = NewBook("未期" + T, 1);
            // One loan due yesterday and one left to the column's default planned date, which the
            // test expects not to be overdue.
            Db.Execute("bookmanage", "insert into borrow (bookid, usercode, planreturndate) values (@p0, @p1, sysdate - interval 1 day)", late, user);
            Db.Execute("bookmanage", "insert into borrow (bookid, usercode) values (@p0, @p1)", due, user);
            try
            {
                var b = Login(user, "pw").Get("PersonalBorrow.aspx");
                Assert.Equal("已过期", Cell(b, late, 7));
                Assert.Equal("未过期", Cell(b, due, 7));
                // Only these two rows show a state in column 7, since the new user has no other
                // loans.
                Assert.Equal(2, b.Doc.DocumentNode.SelectNodes("//tr[td[7]='已过期' or td[7]='未过期']").Count);
            }
            finally { Db.Execute("bookmanage", "delete from borrow where usercode = @p0", user); }
        }

        [Fact]
        public void AddBook_StoresTheBookAndRefusesADuplicate()
        {
            var b = Login("admin", "admin").Get("Admin_AddBook.aspx");
            // The same fields are posted twice; the second post must be refused as a duplicate.
            var book = new Dictionary<string, string> { ["txtName"] = "新书" + T, ["txtAuthor"] = "作者" + T, ["txtPublishHouse"] = "出版社" + T, ["txtQuantity"] = "4", ["btnAdd"] = "添加" };
            Assert.Contains("添加成功！！！", b.Post(book).Html);
            Assert.Contains("要添加的书籍已经存在！！！", b.Post(book).Html);
            // The stored quantity is still 4 and only one row has the name, so the refused post
            // wrote nothing.
            Assert.Equal(4m, Db.Query("bookmanage", "select quantity from book where name = @p0", "新书" + T)[0]["quantity"]);
            Assert.Single(Db.Query("bookmanage", "select * from book where name = @p0", "新书" + T));
        }

        [Fact]
        public void MatainBook_EditsAndDeletesABook()
        {
            var id = NewBook("维护" + T, 1);
            // The edit link is taken from the row whose first cell is the book id.
            var b = Click(Login("admin", "admin").Get("Admin_MatainBook.aspx"), "编辑", id);
            // Field reads the edit row's control names from b before Click posts the update.
            Click(b, "更新", id, new() { [Field(b, "txtName")] = "改名" + T, [Field(b, "txtQuantity")] = "7" });
            Assert.Contains("更新成功！！！", b.Html);
            Assert.Equal("改名" + T, Cell(b, id, 2));
            var row = Db.Query("bookmanage", "select * from book where bookid = @p0", id)[0];
            Assert.Equal(("改名" + T, 7m), ((string)row["name"], (decimal)row["quantity"]));
            // Deleting from the same row removes the book from the table.
            Assert.Contains("删除成功！！！", Click(b, "删除", id).Html);
            Assert.Equal(0L, Db.Scalar("bookmanage", "select count(*) from book where bookid = @p0", id));
        }

        [Fact]
        public void MatainUser_ListsOpenLoansAndReturnsOne()
        {
            var user = NewUser("r" + T);
            var id = NewBook("还书" + T, 1);
            // An open loan inserted directly, without touching the book's stock of 1.
            Db.Execute("bookmanage", "insert into borrow (bookid, usercode) values (@p0, @p1)", id, user);
            var b = Login("admin", "admin").Get("Admin_MatainUser.aspx").Post(new() { ["txtUserName"] = user, ["btnQuery"] = "查询" });
            Assert.Equal(user, Cell(b, "还书" + T, 2));
            // Counts the site's server connections as user bookmanage, leaving out the one running
            // the count; Db opens unpooled connections, so the test's own earlier ones are closed
            // by then, and the count after the return must not exceed this one.
            var open = Connections();
            Assert.Contains("还书成功！！！", Click(b, "还书", "还书" + T).Html);
            Assert.True(Connections() <= open, "the return left connections open");
            // Returning adds the copy back, taking stock from 1 to 2, and closes the loan with
            // auditor A001, the admin's code, and an actual return date.
            Assert.Equal(2m, Db.Scalar("bookmanage", "select quantity from book where bookid = @p0", id));
            var loan = Db.Query("bookmanage", "select * from borrow where bookid = @p0", id)[0];
            Assert.Equal(("Y", "A001", true), ((string)loan["finished"], (string)loan["auditor"], loan["actreturndate"] != null));
        }

        [Fact]
        public void MatainUser_FeeIsATenthPerDayOverdue()
        {
            var user = NewUser("f" + T);
            string late = NewBook("逾期" + T, 1), due = NewBook("未到" + T, 1);
            // The overdue loan is due on the first of the current month, so it is Day - 1 days
            // late.
            var first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            Db.Execute("bookmanage", "insert into borrow (bookid, usercode, planreturndate) values (@p0, @p1, @p2)", late, user, first);
            Db.Execute("bookmanage", "insert into borrow (bookid, usercode) values (@p0, @p1)", due, user);
            try
            {
                var b = Login("admin", "admin").Get("Admin_MatainUser.aspx").Post(new() { ["txtUserName"] = user, ["btnQuery"] = "查询" });
                // Column 5 holds the fee at 0.1 per day late: on the 15th, 14 days give 1.4, and
                // on the 1st it is 0; the invariant culture expects '.' as the decimal point.
                Assert.Equal((DateTime.Today.Day - 1) * 0.1m, decimal.Parse(Cell(b, "逾期" + T, 5), CultureInfo.InvariantCulture));
                // A loan not yet due carries a fee of 0.
                Assert.Equal(0m, decimal.Parse(Cell(b, "未到" + T, 5), CultureInfo.InvariantCulture));
            }
            finally { Db.Execute("bookmanage", "delete from borrow where usercode = @p0", user); }
        }
    }
}
