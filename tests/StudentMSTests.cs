/*
 * Tests the /studentms/ site, where students register, log in and choose courses, and a teacher
 * enters scores. NewLogin creates a login name that is new in each call, and Register posts the
 * registration form from the login page and returns the student code the database gave it. A
 * student's login redirects to SelectCourse.aspx with that code as itemid. Choose then moves
 * courses into the selected list one post at a time and saves them. Later checks read
 * students_course_list to see what the pages stored.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Tests
{
    public class StudentMSTests
    {
        /// <summary>
        /// Counts calls to NewLogin, so two logins made within the same tick still differ.
        /// </summary>
        static int n;

        /// <summary>
        /// Ticks modulo 10^9 followed by the counter, for example "s" + "123456789" + "0".
        /// </summary>
        static string NewLogin() => "s" + (DateTime.Now.Ticks % 1000000000) + n++;

        // registers a student from the login page and returns the new student code
        static string Register(string login)
        {
            var b = new Browser("studentms").Get("Login.aspx");
            // The first post follows the register link from the login page to the registration
            // form, and the second post submits it.
            b.Post(target: "lnkRegister");
            b.Post(Profile(login, "2001", "9", "1"), target: "lnkRegister");
            Assert.Contains("注册成功，请重新登录！", b.Html);
            // The student code is read from the database by the login name, because the page does
            // not show it.
            return (string)Db.Scalar("studentms", "select studentcode from students where loginname = @p0", login);
        }

        /// <summary>
        /// The birth date parts are strings, so an impossible month such as 13 can be posted.
        /// </summary>
        static Dictionary<string, string> Profile(string login, string year, string month, string day) => new()
        {
            ["txtLoginName"] = login, ["txtPassword1"] = "pw", ["txtPassword2"] = "pw", ["txtName"] = "李四",
            ["rdbSex"] = "女", ["txtYear"] = year, ["txtMonth"] = month, ["txtDate"] = day,
            ["txtProvince"] = "浙江", ["dplGrade"] = "二年级", ["txtDesc"] = "test"
        };

        static Browser LogIn(string login, string password)
        {
            var b = new Browser("studentms").Get("");
            return b.Post(new() { ["txtUserName"] = login, ["txtPassword"] = password }, target: "lnkLoginIn");
        }

        static Browser Choose(Browser b, params string[] courses)
        {
            // Each course is a separate post of the list's value with the select button, and the
            // save link comes last.
            foreach (var c in courses)
                b.Post(new() { ["lstCourses"] = c, ["btnSelect"] = "选择 >>" });
            return b.Post(target: "lnkSave");
        }

        [Fact]
        public void RegisterStudent()
        {
            var login = NewLogin();
            var code = Register(login);
            var row = Db.Query("studentms", "select * from students where studentcode = @p0", code)[0];
            // The form's name, sex and grade are stored, and the three date parts become one birth
            // date.
            Assert.Equal(("李四", "女", "二年级", new DateTime(2001, 9, 1)), ((string)row["name"], (string)row["sex"], (string)row["grade"], (DateTime)row["birthdate"]));

            var b = new Browser("studentms").Get("Register.aspx").Post(Profile(login, "2001", "9", "1"), target: "lnkRegister");
            Assert.Contains("登录名已存在，请更改!", b.Html);
            // A new login name isolates the date check from the duplicate-name check.
            b.Post(Profile(NewLogin(), "2001", "13", "1"), target: "lnkRegister");
            Assert.Contains("请正确输入出生年月", b.Html);
            // The cancel link goes back to the login page.
            b.Post(target: "lblCancel");
            Assert.EndsWith("/Login.aspx", b.Url);
        }

        [Fact]
        public void LogInAsStudentOrTeacher()
        {
            var login = NewLogin();
            var code = Register(login);
            Assert.EndsWith("/SelectCourse.aspx?itemid=" + code, LogIn(login, "pw").Url);
            // The teacher's login leads to the scores page, with the teacher's own code.
            Assert.EndsWith("/Score.aspx?itemid=t001", LogIn("teacher", "teacher").Url);
            var b = LogIn(login, "wrong");
            Assert.EndsWith("/Login.aspx", b.Url);
            Assert.Contains("登录用户名/密码错误，请重试", b.Html);

            // a password as registered, spaces and all
            var spaced = Profile(login = NewLogin(), "2001", "9", "1");
            // Both password boxes get the leading space, and the login only works if it is kept.
            spaced["txtPassword1"] = spaced["txtPassword2"] = " pw";
            new Browser("studentms").Get("Register.aspx").Post(spaced, target: "lnkRegister");
            Assert.Contains("/SelectCourse.aspx?itemid=", LogIn(login, " pw").Url);
        }

        [Fact]
        public void SelectAndSaveCourses()
        {
            var login = NewLogin();
            var code = Register(login);
            // not without logging in as that student, nor without a student code
            Assert.EndsWith("/Login.aspx", new Browser("studentms").Get("SelectCourse.aspx?itemid=" + code).Url);
            // Without a code in the query, the page also redirects to login.
            Assert.EndsWith("/Login.aspx", new Browser("studentms").Get("SelectCourse.aspx").Url);
            var b = LogIn(login, "pw");
            // The page shows the login name of the student who logged in.
            Assert.Equal(login, b.Doc.GetElementbyId("txtLoginName").GetAttributeValue("value", ""));
            Choose(b, "C001", "C002");
            // Saving goes to the student's menu.
            Assert.EndsWith("/FunctionLists.aspx?itemid=" + code, b.Url);
            Db.Execute("studentms", "update students_course_list set score = 75 where studentcode = @p0 and coursecode = 'C001'", code);

            // saved again: each course once, the score kept
            b.Get("SelectCourse.aspx?itemid=" + code);
            // The saved choices come back in the selected list.
            Assert.Equal(2, b.Doc.DocumentNode.SelectNodes("//select[@name='lstSelectedCourse']/option").Count);
            b.Post(target: "lnkSave");
            var rows = Db.Query("studentms", "select coursecode, score from students_course_list where studentcode = @p0 order by coursecode", code);
            Assert.Equal(2, rows.Count);
            // Saving again keeps one row for each course and leaves the score of 75 alone, since
            // the rows are sorted so that C001 comes first.
            Assert.Equal(75m, rows[0]["score"]);

            // start again deletes the saved choices; leaving without saving goes to the menu
            b.Get("SelectCourse.aspx?itemid=" + code).Post(new() { ["btnReselect"] = "重选" });
            // Reselecting deletes every saved choice, and both courses go back into the list to
            // choose from.
            Assert.Equal(0L, Db.Scalar("studentms", "select count(*) from students_course_list where studentcode = @p0", code));
            Assert.Equal(2, b.Doc.DocumentNode.SelectNodes("//select[@name='lstCourses']/option").Count);
            b.Post(target: "lnkCancel");
            Assert.EndsWith("/FunctionLists.aspx?itemid=" + code, b.Url);
        }

        [Fact]
        public void FunctionLists()
        {
            var login = NewLogin();
            var code = Register(login);
            var b = LogIn(login, "pw").Get("FunctionLists.aspx?itemid=" + code);
            var links = b.Doc.DocumentNode.SelectNodes("//a");
            // The menu has exactly the course link for this student, then a link back to the login
            // page.
            Assert.Equal("SelectCourse.aspx?itemid=" + code, links[0].GetAttributeValue("href", ""));
            Assert.Equal("Login.aspx", links[1].GetAttributeValue("href", ""));
            b.Get(links[0].GetAttributeValue("href", ""));
            Assert.Equal(code, b.Doc.GetElementbyId("txtStudentCode").GetAttributeValue("value", ""));
        }

        [Fact]
        public void TeacherScores()
        {
            var login = NewLogin();
            var code = Register(login);
            Choose(LogIn(login, "pw"), "C001");
            // Without a login, the teacher's page sends the browser to the login page.
            Assert.EndsWith("/Login.aspx", new Browser("studentms").Get("Score.aspx?itemid=t001").Url);
            Db.Execute("studentms", "update courses set teachercode = 'T001' where coursecode = 'C002'");
            var b = LogIn("teacher", "teacher");
            // Clicks the link with that text in this student's row of the score grid.
            Browser Click(string text) => b.Click(b.Row("dgScore", code).SelectSingleNode($".//a[.='{text}']"));
            Browser Update(string score, string second)
            {
                // Only opens edit mode when no score box is on the page yet, so consecutive
                // updates can follow a failed one, which leaves the row open.
                if (b.Doc.DocumentNode.SelectSingleNode("//input[contains(@name,'txtScore')]") == null)
                    Click("编辑");
                // The second score box's name is derived from the score box's name by swapping the
                // control id.
                var s = b.Doc.DocumentNode.SelectSingleNode("//input[contains(@name,'txtScore')]").GetAttributeValue("name", "");
                return b.Click(b.Doc.DocumentNode.SelectSingleNode("//a[.='更新']"),
                    new() { [s] = score, [s.Replace("txtScore", "txtSecondScore")] = second });
            }
            // The stored decimal is read as a double, so the assertions can compare it with plain
            // numbers.
            double Stored() => (double)(decimal)Db.Scalar("studentms", "select score from students_course_list where studentcode = @p0", code);

            Click("编辑");
            // Editing shows both score boxes, and cancelling hides them again.
            Assert.NotNull(b.Doc.DocumentNode.SelectSingleNode("//input[contains(@name,'txtSecondScore')]"));
            Click("取消");
            Assert.Null(b.Doc.DocumentNode.SelectSingleNode("//input[contains(@name,'txtScore')]"));

            Update("55", "70");
            Assert.Equal(55, Stored());
            Assert.Equal(70m, Db.Scalar("studentms", "select secondscore from students_course_list where studentcode = @p0", code));

            // A score over 100 is refused. A resit score is also refused when the first score
            // already passes.
            Assert.Contains("输入数据错误,不能为负数或者超过100!", Update("120", "0").Html);
            Assert.Contains("初试已经及格,不用参加补考,请修正!", Update("80", "50").Html);
            // Neither refused update changed the stored score.
            Assert.Equal(55, Stored());

            // the teacher's other course: the list posts back as it changes
            Db.Execute("studentms", "insert into students_course_list (studentcode, coursecode) values (@p0, 'C002')", code);
            // The course dropdown posts back when it changes, which is why posting it with itself
            // as the target reloads the grid for the course chosen.
            Assert.Contains("__doPostBack", b.Doc.GetElementbyId("dplCourses").GetAttributeValue("onchange", ""));
            b.Post(new() { ["dplCourses"] = "C002" }, target: "dplCourses");
            // The student's row now shows the other course.
            Assert.Contains("操作系统", b.Row("dgScore", code).InnerText);

            // The return link leads to the login page.
            b.Post(target: "lnkReturn");
            Assert.EndsWith("/Login.aspx", b.Url);
        }
    }
}
