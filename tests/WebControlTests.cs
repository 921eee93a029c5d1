/*
 * Checks that the webcontrol page writes its welcome alert script on first load but not after a
 * postback, finding the call through AlertLine.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    public class WebControlTests
    {
        // the line of the page's startup script that calls alert, or null
        static string AlertLine(Browser b) =>
            b.Doc.DocumentNode.SelectNodes("//script")?.SelectMany(s => s.InnerText.Split('\n'))
                .FirstOrDefault(l => l.Contains("alert("));

        [Fact]
        public void FirstLoadShowsTheMessage()
        {
            var b = new Browser("webcontrol").Get("");
            Assert.Equal(200, b.Status);
            var line = AlertLine(b);
            // the inner quotes must arrive backslash-escaped inside the JavaScript string literal
            Assert.Contains("alert(\"Welcome to \\\"WebControl\\\"!\");", line);
            Assert.DoesNotContain("<!--", line);
        }

        [Fact]
        public void PostbackShowsNone()
        {
            var b = new Browser("webcontrol").Get("");
            // the button's name and value make up the postback form
            b.Post(new() { ["btnPost"] = "Post back" });
            Assert.Equal(200, b.Status);
            Assert.Contains("btnPost", b.Html);
            // null covers both no alert line and no script element at all
            Assert.Null(AlertLine(b));
        }
    }
}
