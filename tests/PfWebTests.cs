/*
 * Tests the /pfweb/ finance site, which needs no login, so each test opens a fresh
 * Browser("pfweb"). Records are added through AddFinicalItem.aspx: PickType first posts the in/out
 * choice, which fills the category list, and AddRecord then posts a chosen category, an amount and
 * a note. Month reads the current month's totals from Summary.aspx. Tests take these totals before
 * and after a change and compare the difference, because the database also holds records from
 * earlier runs. Id, Sessions and direct queries check what was stored.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Xunit;

namespace Tests
{
    // Personal finance /pfweb/: categories, records dated now, the month's totals, editing a record.
    public class PfWebTests
    {
        /// <summary>
        /// Ticks taken modulo 10^9, so the tail is at most nine digits. Notes are unique only
        /// through this tail together with their prefixes.
        /// </summary>
        static readonly string Suffix = (DateTime.Now.Ticks % 1000000000).ToString();

        // Picks IN or OUT on AddFinicalItem.aspx, which loads that type's categories; returns the first.
        static string PickType(Browser b, string inout)
        {
            // Posting the radio alone reloads the page with that type's categories in
            // dplFinicalItems.
            b.Get("AddFinicalItem.aspx").Post(new() { ["rdbFinacialType"] = inout });
            // Skips the empty-valued placeholder option and takes the first real category.
            return b.Doc.DocumentNode.SelectSingleNode("//select[@name='dplFinicalItems']/option[@value!='']").GetAttributeValue("value", "");
        }

        /// <summary>
        /// PickType runs first, so that the category list holds options of the wanted type before
        /// the form is posted.
        /// </summary>
        static Browser AddRecord(Browser b, string inout, string amount, string note) =>
            b.Post(new() { ["dplFinicalItems"] = PickType(b, inout), ["txtAmount"] = amount, ["txtDescription"] = note }, target: "lnkAdd");

        /// <summary>
        /// Looks the record up by its note, which is unique only because of Suffix.
        /// </summary>
        static string Id(string note) => Db.Scalar("pf", "select recordid from finacialrecords where description = @p0", note).ToString();

        // Summary.aspx for this year and month: the page, with its income and expense boxes read as numbers.
        static (Browser, decimal, decimal) Month()
        {
            var b = new Browser("pfweb");
            // The year is posted before the month. The last test shows that posting the month
            // alone does not refresh the summary.
            b.Get("Summary.aspx").Post(new() { ["dplYear"] = DateTime.Now.Year.ToString() });
            b.Post(new() { ["dplMonth"] = DateTime.Now.Month.ToString() });
            // The page comes back too, so callers can look for the records' links in it.
            return (b, Box(b, "txtMonthIncoming"), Box(b, "txtMonthOut"));
        }

        // the site's open connections to its database, the test's own among them
        static long Sessions() => (long)Db.Scalar("pf", "select count(*) from information_schema.processlist where user = 'pf'");

        static decimal Box(Browser b, string id)
        {
            var box = b.Doc.GetElementbyId(id);
            // A missing box counts as 0. The invariant culture makes a value such as "100.5" parse
            // the same under any locale.
            return box == null ? 0 : decimal.Parse(box.GetAttributeValue("value", ""), CultureInfo.InvariantCulture);
        }

        [Fact]
        public void FramesetHoldsMenuAndContents()
        {
            // The empty path loads the site's root page, which holds the two frames.
            var b = new Browser("pfweb").Get("");
            Assert.Contains("src=\"left.aspx\"", b.Html);
            Assert.Contains("name=\"contents\" src=\"contents.aspx\"", b.Html);
            foreach (var page in new[] { "ItemConfig.aspx", "AddFinicalItem.aspx", "Summary.aspx" })
                Assert.Contains("href=\"" + page + "\" target=\"contents\"", b.Get("left.aspx").Html);
            Assert.Equal(200, b.Get("contents.aspx").Status);
        }

        [Fact]
        public void CategoryIsSaved()
        {
            var name = "奖金" + Suffix;
            var b = new Browser("pfweb").Get("ItemConfig.aspx");
            b.Post(new() { ["rdbFinacialType"] = "OUT", ["txtName"] = name, ["txtDescription"] = "年终" }, target: "lnkAddItem");
            Assert.Contains("保存成功!", b.Html);
            // Checks the stored category type directly.
            Assert.Equal("OUT", Db.Scalar("pf", "select \"inout\" from types where name = @p0", name));
            // A fresh browser sees the new category among the OUT options.
            Assert.Contains(">" + name + "</option>", new Browser("pfweb").Get("AddFinicalItem.aspx").Post(new() { ["rdbFinacialType"] = "OUT" }).Html);
        }

        [Fact]
        public void RecordIsAdded_CancelClearsForm()
        {
            var b = new Browser("pfweb");
            var note = "午饭" + Suffix;
            // Seven whole digits and two decimals must be stored exactly, and the record time is
            // set to the current date.
            AddRecord(b, "OUT", "1234567.89", note);
            Assert.Contains("增加成功!", b.Html);
            var row = Db.Query("pf", "select * from finacialrecords where description = @p0", note)[0];
            Assert.Equal(1234567.89m, (decimal)row["amount"]);
            Assert.Equal(DateTime.Today, ((DateTime)row["recordtime"]).Date);

            // The form is filled and then cancelled. Afterwards no radio is checked, the empty
            // placeholder is selected and the amount box is empty.
            b.Post(new() { ["dplFinicalItems"] = PickType(b, "IN"), ["txtAmount"] = "3", ["txtDescription"] = "x" }, target: "lnkCancel");
            Assert.Null(b.Doc.DocumentNode.SelectSingleNode("//input[@checked]"));
            Assert.Equal("", b.Doc.DocumentNode.SelectSingleNode("//select/option[@selected]").GetAttributeValue("value", "x"));
            Assert.Equal("", b.Doc.GetElementbyId("txtAmount").GetAttributeValue("value", ""));
        }

        [Fact]
        public void MonthShowsRecordsAndTotals()
        {
            // Totals before the adds. Only the differences are checked, so older records don't
            // matter.
            var (_, income, spent) = Month();
            var b = new Browser("pfweb");
            AddRecord(b, "IN", "100.5", "工资" + Suffix);
            AddRecord(b, "OUT", "20.25", "车费" + Suffix);
            var (m, income2, spent2) = Month();
            // For example, an income of 400 becomes 500.5 after adding 100.5.
            Assert.Equal(income + 100.5m, income2);
            Assert.Equal(spent + 20.25m, spent2);
            Assert.Contains("href=\"EditRecord.aspx?itemid=" + Id("工资" + Suffix) + "\"", m.Html);
            Assert.Contains("车费" + Suffix, m.Html);
            // records opened at the same time each show their own amount
            var ids = new[] { Id("工资" + Suffix), Id("车费" + Suffix) };
            // Six fresh browsers open the two records at once. Even values of i open the income
            // record and expect "100.5", and odd values open the expense record and expect
            // "20.25".
            Parallel.For(0, 6, i => Assert.Equal(i % 2 == 0 ? "100.5" : "20.25",
                new Browser("pfweb").Get("EditRecord.aspx?itemid=" + ids[i % 2]).Doc.GetElementbyId("txtAmount").GetAttributeValue("value", "")));
        }

        [Fact]
        public void EditedAmountChangesTotal()
        {
            var b = new Browser("pfweb");
            var note = "房租" + Suffix;
            AddRecord(b, "OUT", "50", note);
            var (_, _, spent) = Month();
            b.Get("EditRecord.aspx?itemid=" + Id(note));
            // The edit page shows the amount without decimals and checks the expense radio.
            Assert.Equal("50", b.Doc.GetElementbyId("txtAmount").GetAttributeValue("value", ""));
            Assert.Equal("支出", b.Doc.DocumentNode.SelectSingleNode("//input[@checked]").GetAttributeValue("value", ""));
            // An amount that is not a number puts a message into lblMessage.
            b.Post(new() { ["txtAmount"] = "八十" }, target: "lnkSave");
            Assert.NotEqual("", b.Doc.GetElementbyId("lblMessage").InnerText);
            // The number of open connections before the repeated saves, used to show that five
            // saves do not leave five connections open.
            var sessions = Sessions();
            for (var i = 0; i < 5; i++)
                b.Post(new() { ["txtAmount"] = "123456.78", ["txtDetail"] = note + "改" }, target: "lnkSave");
            Assert.Contains("更新成功！", b.Html);
            Assert.True(Sessions() <= sessions + 1); // each save gives its connection back
            // The amount goes from 50 to 123456.78, so spending rises by 123456.78 − 50 =
            // 123406.78.
            Assert.Equal(spent + 123406.78m, Month().Item3);
            // The saves also replace the description, so the record is now found under the new
            // note.
            Assert.Equal(note + "改", Db.Scalar("pf", "select description from finacialrecords where recordid = @p0", Id(note + "改")));
            // Cancelling on the edit page returns to the summary.
            b.Post(target: "lnkCancel");
            Assert.EndsWith("Summary.aspx", b.Url);
        }

        [Fact]
        public void EmptyNameNoCategoryNegativeAndTooLargeAmountAreRefused()
        {
            var b = new Browser("pfweb").Get("ItemConfig.aspx");
            b.Post(new() { ["rdbFinacialType"] = "IN", ["txtName"] = "", ["txtDescription"] = "空" + Suffix }, target: "lnkAddItem");
            Assert.Contains("类型和名称不能为空值", b.Html);
            // The refused category is not stored.
            Assert.Equal(0L, Db.Scalar("pf", "select count(*) from types where description = @p0", "空" + Suffix));

            // Loads the form but posts no category, so the next post is missing its category.
            PickType(b, "IN");
            b.Post(new() { ["txtAmount"] = "5", ["txtDescription"] = "无项目" + Suffix }, target: "lnkAdd");
            Assert.Contains("收支类型和具体项目名称不能为空！", b.Html);
            AddRecord(b, "IN", "-1", "负数" + Suffix);
            Assert.Contains("收入/支出金额必须大于0", b.Html);
            // After a refused amount, the amount box stays enabled so the user can correct it.
            Assert.Null(b.Doc.GetElementbyId("txtAmount").Attributes["disabled"]);
            // A fourteen-digit amount fails when it is saved, and the page reports an error.
            AddRecord(b, "OUT", "99999999999999", "太大" + Suffix);
            Assert.Contains("操作失败!", b.Html);
            // None of the three refused records was stored.
            Assert.Equal(0L, Db.Scalar("pf", "select count(*) from finacialrecords where description in (@p0, @p1, @p2)", "无项目" + Suffix, "负数" + Suffix, "太大" + Suffix));
        }

        [Fact]
        public void YearChangeAloneRefreshesSummary()
        {
            var note = "书" + Suffix;
            AddRecord(new Browser("pfweb"), "OUT", "9", note);
            var b = new Browser("pfweb").Get("Summary.aspx");
            // Changing only the month does not load the records, so the new note is missing.
            b.Post(new() { ["dplMonth"] = DateTime.Now.Month.ToString() });
            Assert.DoesNotContain(note, b.Html);
            // Posting the year does load them, and the note appears.
            b.Post(new() { ["dplYear"] = DateTime.Now.Year.ToString() });
            Assert.Contains(note, b.Html);
        }
    }
}
