/*
 * Drives the bed site end to end: each test makes its own customer or courier in the database,
 * logs in through Login.aspx with a Browser, works the pages, then checks both the HTML and the
 * tables through Db. The helpers build on one another: LogIn returns a Browser on the page the
 * login led to, Order posts from whatever BookShow page that Browser holds, and Text, Name and
 * Click read or act on the Browser's current document. Every helper call therefore sees the page
 * left by the call before it. Row pages through a grid and leaves the Browser on the page holding
 * the row, which the following Click then posts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using Xunit;

namespace Tests
{
    public class BedTests
    {
        /// <summary>
        /// Counter appended by Unique so two calls within the same clock tick still give different
        /// strings; it is shared by all tests in the class.
        /// </summary>
        static int n;

        /// <summary>
        /// Joins the remainder of the tick count modulo one billion with the counter, for example
        /// remainder 123456789 and counter 4 give "1234567894"; callers put a letter in front.
        /// </summary>
        static string Unique() => (DateTime.Now.Ticks % 1000000000) + "" + n++;

        // a customer made in the database (the site has no register page); returns its code = login name
        static string NewCustomer()
        {
            // The code fills both the first column and the seventh, the login name, with password
            // 'pw', which LogIn sends by default.
            var code = "c" + Unique();
            Db.Execute("bed", "insert into customer values (@p0, '公司', '地址', '1', 'e', '联系人', @p0, 'pw', '', 'N')", code);
            return code;
        }

        // a free courier made in the database; returns its code
        static string NewCourier()
        {
            var code = "m" + Unique();
            Db.Execute("bed", "insert into deliveryman values (@p0, @p0, '地址', '1', 'Y', 'Y')", code);
            return code;
        }

        /// <summary>
        /// Loads Login.aspx first so the post carries that page's hidden state fields, then submits
        /// name, password and user type with btnLogin named as the pressed button, since
        /// Browser.Post never sends submit buttons by itself; the result sits wherever the login
        /// redirected, or on Login.aspx with a message.
        /// </summary>
        static Browser LogIn(string name, string password = "pw", string type = "N") =>
            new Browser("bed").Get("Login.aspx").Post(new() { ["txtLoginName"] = name, ["txtPassword"] = password, ["dplUserType"] = type, ["btnLogin"] = "登录" });

        /// <summary>
        /// The admin logs in with user type "Y", which LogInByUserType expects to land on
        /// POManage.aspx.
        /// </summary>
        static Browser Admin() => LogIn("admin", "admin", "Y");

        // ticks the books on BookShow and orders them; returns the new order's code
        static string Order(Browser b, params string[] books)
        {
            // btnPO stands for the order button being pressed; each ticked book adds its
            // checkbox's posted name with "on", as a browser sends a ticked box that has no value.
            var fields = new Dictionary<string, string> { ["btnPO"] = "定购" };
            // Each book code must equal the first cell of a tblBookList row, otherwise
            // SelectSingleNode gives null and reading its name throws.
            foreach (var book in books)
                fields[b.Doc.DocumentNode.SelectSingleNode($"//table[@id='tblBookList']//tr[td[1]='{book}']//input[@type='checkbox']").GetAttributeValue("name", "")] = "on";
            b.Post(fields);
            // BookShow is fetched again so txtCustomerCode shows the customer as the server sets
            // it, not any value edited in the old document; the greatest order code of that
            // customer is taken as the new order.
            return (string)Db.Scalar("bed", "select max(pocode) from purchaseorder where customercode = @p0", Text(b.Get("BookShow.aspx"), "txtCustomerCode"));
        }

        /// <summary>
        /// Returns null when no element has the id; an input gives its value attribute, any other
        /// element its inner text, both with entities decoded.
        /// </summary>
        static string Text(Browser b, string id) =>
            b.Doc.GetElementbyId(id) is { } e ? HtmlEntity.DeEntitize(e.Name == "input" ? e.GetAttributeValue("value", "") : e.InnerText) : null;

        /// <summary>
        /// Picks the link with exactly the given text inside the row and lets Browser.Click post
        /// its target along with any extra fields.
        /// </summary>
        static void Click(Browser b, HtmlNode row, string link, Dictionary<string, string> fields = null) =>
            b.Click(row.SelectSingleNode($".//a[.='{link}']"), fields);

        // the posted name of the control with the given id in the grid's edit row
        static string Name(Browser b, string id) =>
            b.Doc.DocumentNode.SelectSingleNode($"//*[substring(@name, string-length(@name) - {id.Length})='${id}']").GetAttributeValue("name", "");

        /// <summary>
        /// Single throws unless exactly one order has the code.
        /// </summary>
        static Dictionary<string, object> PO(string code) => Db.Query("bed", "select * from purchaseorder where pocode = @p0", code).Single();

        [Fact]
        public void LogInByUserType()
        {
            var name = NewCustomer();
            // A customer lands on BookShow.aspx and the admin on POManage.aspx; Unique codes hold
            // only a letter and digits, so appending "{" names a user no NewCustomer call makes.
            Assert.EndsWith("/bed/BookShow.aspx", LogIn(name).Url);
            Assert.EndsWith("/bed/POManage.aspx", Admin().Url);
            Assert.Equal("密码错误！", Text(LogIn(name, "wrong"), "lblMessage"));
            Assert.Equal("用户不存在！", Text(LogIn(name + "{"), "lblMessage"));
        }

        [Fact]
        public void OrderTwoBooks()
        {
            var name = NewCustomer();
            var other = NewCustomer();
            var b = LogIn(name);
            // the customer code box changed by hand: the order is still the logged-in customer's
            b.Doc.GetElementbyId("txtCustomerCode").SetAttributeValue("value", other);
            var code = Order(b, "B001", "B002");
            var po = PO(code);
            // Total, status and owner are compared as one tuple so a single assertion reports all
            // three.
            Assert.Equal((103.5m, "UnHandle", name), ((decimal)po["originalsum"], po["postatus"], po["customercode"]));
            Assert.Equal(new[] { "B001", "B002" }, Db.Query("bed", "select bookcode from podetail where pocode = @p0 order by bookcode", code).Select(r => r["bookcode"]));
            Assert.Equal(0L, Db.Scalar("bed", "select count(*) from purchaseorder where customercode = @p0", other));
            // no book ticked: a message, and no order
            Assert.Equal("请选择图书！", Text(b.Post(new() { ["btnPO"] = "定购" }), "lblMessage"));
            // The count stays at one, so the refused post made no order.
            Assert.Equal(1L, Db.Scalar("bed", "select count(*) from purchaseorder where customercode = @p0", name));
        }

        [Fact]
        public void SecondOrderGetsNewCode()
        {
            var b = LogIn(NewCustomer());
            var first = Order(b, "B001");
            var second = Order(b, "B003");
            // Two orders in a row from the same session must get distinct codes, and both must be
            // stored.
            Assert.NotEqual(first, second);
            Assert.Equal(2L, Db.Scalar("bed", "select count(*) from purchaseorder where pocode in (@p0, @p1)", first, second));
        }

        [Fact]
        public void SeeOneBook()
        {
            var b = LogIn(NewCustomer()).Get("BookDetail.aspx?itemid=B002");
            Assert.Equal(("ASP.NET实务", "李四", "58.5"), (Text(b, "txtTitle"), Text(b, "txtAuthor"), Text(b, "txtPrice")));
        }

        [Fact]
        public void SeeMyOrdersAndOne()
        {
            var b = LogIn(NewCustomer());
            var code = Order(b, "B001", "B003");
            b.Get("QueryPO.aspx");
            // Collects the texts of every cell in the order's row of tbPOList; the third and
            // fourth cells hold the total and the status text.
            var row = b.Doc.DocumentNode.SelectNodes($"//table[@id='tbPOList']//tr[td[1]='{code}']/td").Select(td => td.InnerText).ToList();
            Assert.Equal(("84", "未处理"), (row[2], row[3]));
            // Without POCode in the query string the detail boxes are not rendered at all.
            Assert.Null(b.Doc.GetElementbyId("txtPOCode"));
            b.Get("QueryPO.aspx?POCode=" + code);
            Assert.Equal((code, "84", "84"), (Text(b, "txtPOCode"), Text(b, "txtActuralFees"), Text(b, "txtAllFees")));
        }

        [Fact]
        public void LogOutFromBookShowAndAdminMenu()
        {
            // Posting btnExit ends the session: afterwards both customer pages redirect to
            // Login.aspx, and the admin menu's exit link, posted as the event target, leads there
            // as well.
            var b = LogIn(NewCustomer()).Post(new() { ["btnExit"] = "退出" });
            Assert.EndsWith("/bed/Login.aspx", b.Url);
            Assert.EndsWith("/bed/Login.aspx", b.Get("BookShow.aspx").Url);
            Assert.EndsWith("/bed/Login.aspx", b.Get("QueryPO.aspx").Url);
            Assert.EndsWith("/bed/Login.aspx", Admin().Post(target: "AdminTitle1$lnkExit").Url);
        }

        [Fact]
        public void ListAndPageOrders()
        {
            var name = NewCustomer();
            // Inserts one order per pass until the table holds at least eleven: starting from 4 it
            // inserts 7 (counts 4 to 10) to reach 11, and starting above 10 it inserts none; the
            // test expects the eleventh code on the grid's second page.
            for (var count = Convert.ToInt32(Db.Scalar("bed", "select count(*) from purchaseorder")); count <= 10; count++)
                Db.Execute("bed", "insert into purchaseorder (pocode, ordereddate, shipto, postatus, customercode) values (@p0, sysdate, '地址', 'UnHandle', @p1)", "p" + Unique(), name);
            var codes = Db.Query("bed", "select pocode from purchaseorder order by pocode").Select(r => (string)r["pocode"]).ToList();
            var b = Admin();
            Assert.NotNull(b.Row("dgPOManage", codes[0]));
            // Clicks the ">" pager link in the grid's last row; on the next page codes[10] must
            // show and codes[0] must be gone.
            b.Click(b.Doc.DocumentNode.SelectSingleNode("//table[@id='dgPOManage']//tr[last()]//a[.='&gt;']"));
            Assert.NotNull(b.Doc.DocumentNode.SelectSingleNode($"//table[@id='dgPOManage']//tr[normalize-space(td[1])='{codes[10]}']"));
            Assert.Null(b.Doc.DocumentNode.SelectSingleNode($"//table[@id='dgPOManage']//tr[normalize-space(td[1])='{codes[0]}']"));
        }

        [Fact]
        public void ShipWithCourierThenFinish()
        {
            var code = Order(LogIn(NewCustomer()), "B001", "B002");
            var man = NewCourier();
            var b = Admin();
            Click(b, b.Row("dgPOManage", code), "编辑");
            // Each Click posts the page, so the row is looked up again, and Name runs on the edit
            // page before Click posts; Name matches a posted name ending in "$" plus the id, e.g.
            // "$chkShip2" against the last nine characters of "grid$row$chkShip2".
            Click(b, b.Row("dgPOManage", code), "更新", new() { [Name(b, "chkShip2")] = "on", [Name(b, "dplMan2")] = man });
            // Shipping moves the order to Handling, records the courier in bookdelivery and sets
            // the courier's status to N.
            Assert.Equal("Handling", PO(code)["postatus"]);
            Assert.Equal(man, Db.Scalar("bed", "select mancode from bookdelivery where pocode = @p0", code));
            Assert.Equal("N", Db.Scalar("bed", "select status from deliveryman where mancode = @p0", man));

            // A second edit-and-update with only chkFinished2 ticked finishes the order, stamps
            // finishdate and sets the courier's status back to Y.
            Click(b, b.Row("dgPOManage", code), "编辑");
            Click(b, b.Row("dgPOManage", code), "更新", new() { [Name(b, "chkFinished2")] = "on" });
            var po = PO(code);
            Assert.Equal("Handled", po["postatus"]);
            Assert.NotNull(po["finishdate"]);
            Assert.Equal("Y", Db.Scalar("bed", "select status from deliveryman where mancode = @p0", man));
        }

        [Fact]
        public void FinishUnshippedOrderIsRefused()
        {
            var code = Order(LogIn(NewCustomer()), "B003");
            var b = Admin();
            Click(b, b.Row("dgPOManage", code), "编辑");
            Click(b, b.Row("dgPOManage", code), "更新", new() { [Name(b, "chkFinished2")] = "on" });
            // Finishing an order that was never shipped is refused with a message and leaves
            // finishdate empty.
            Assert.Equal("请按顺序先发货！", Text(b, "lblMessage"));
            Assert.Null(PO(code)["finishdate"]);
        }

        [Fact]
        public void EditFinishedOrderIsRefused()
        {
            var code = Order(LogIn(NewCustomer()), "B003");
            // The order is made finished directly in the database, skipping the ship step in the
            // grid.
            Db.Execute("bed", "update purchaseorder set shipdate = sysdate, finishdate = sysdate, postatus = 'Handled' where pocode = @p0", code);
            var b = Admin();
            Click(b, b.Row("dgPOManage", code), "编辑");
            // After the edit click the row still offers 编辑 and no 更新 link appears anywhere, so the
            // row did not enter edit mode.
            Assert.NotNull(b.Row("dgPOManage", code).SelectSingleNode(".//a[.='编辑']"));
            Assert.Null(b.Doc.DocumentNode.SelectSingleNode("//a[.='更新']"));
        }

        [Fact]
        public void SeeOrderCustomer()
        {
            var name = NewCustomer();
            var code = Order(LogIn(name), "B001");
            var b = Admin();
            // The customer link's href is entity-decoded first, since an & in it is written as
            // &amp; in the HTML.
            b.Get(HtmlEntity.DeEntitize(b.Row("dgPOManage", code).SelectSingleNode(".//a[starts-with(@href,'CustomerDetail.aspx')]").GetAttributeValue("href", "")));
            Assert.Equal((name, "公司", name), (Text(b, "txtCustomerCode"), Text(b, "txtCompanyName"), Text(b, "txtUserName")));
        }

        [Fact]
        public void ListAndEditCourier()
        {
            var man = NewCourier();
            // The admin menu link is posted as the event target to reach the courier grid.
            var b = Admin().Post(target: "AdminTitle1$lnkManageMan");
            Click(b, b.Row("dgMan", man), "编辑");
            // Naming chkEnab2 with null makes Post drop it, which submits the box unticked; the
            // test then expects status N while active stays Y.
            Click(b, b.Row("dgMan", man), "更新", new() { [Name(b, "txtName")] = "孙快递", [Name(b, "chkEnab2")] = null });
            Assert.Contains("孙快递", b.Row("dgMan", man).InnerText);
            var row = Db.Query("bed", "select * from deliveryman where mancode = @p0", man).Single();
            Assert.Equal(("孙快递", "Y", "N"), (row["manname"], row["active"], row["status"]));
        }

        [Fact]
        public void AdminPageHoldsMenu()
        {
            // Both menu links must also work from AdminPage.aspx, each posted as the event target.
            var b = Admin().Get("AdminPage.aspx");
            Assert.EndsWith("/bed/DeliveryManManage.aspx", b.Post(target: "AdminTitle1$lnkManageMan").Url);
            Assert.EndsWith("/bed/POManage.aspx", b.Get("AdminPage.aspx").Post(target: "AdminTitle1$lnkManagePO").Url);
        }
    }
}
