/*
 * Drives the running priority settings page over HTTP as a dealer's browser would, and checks the
 * HTML it returns. Visit opens the page with the gateway's values in the query string and keeps
 * the latest HTML in Page. Its postbacks send back that page's hidden fields. Products and Message
 * read the grid and the status label out of that HTML. Each test uses its own user id, and the
 * last test shows that an order saved under an id is what a later visit with that id sees.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using FT.iNetNet;
using Xunit;

public class FundAllocationSettingsTests
{
    /// <summary>
    /// The order the move tests start from, for a user id with no saved order.
    /// </summary>
    private static readonly string[] Seeded = { "Equity", "Derivatives", "Currency", "Commodity" };

    /// <summary>One visit of a dealer, as a browser makes it: the page opened with the gateway's values, then its postbacks.</summary>
    private class Visit
    {
        private readonly HttpClient client = new HttpClient();
        private readonly string url;
        public string Page;

        public Visit(string userId, string leaveOut = null, string key = null)
        {
            var values = new Dictionary<string, string>
            {
                { "Product", "PG" }, { "UserID", userId }, { "GroupId", "G1" }, { "SessionID", key ?? CommonMethods.GetSessionId(userId, "G1", 0) },
                { "DealerCode", "DC1" }, { "GroupCode", "GC1" }, { "ManagerId", "M1" }
            };
            // Dictionary.Remove throws on null, so without leaveOut the empty key, which is
            // absent, is removed and nothing changes.
            values.Remove(leaveOut ?? "");
            url = "http://127.0.0.1:8080/FundAllocationSettings.aspx?" + string.Join("&", values.Select(v => v.Key + "=" + Uri.EscapeDataString(v.Value)));
            Page = client.GetStringAsync(url).Result;
        }

        public string[] Products
        {
            // Takes only cells whose content has no markup, so cells holding controls are not
            // counted.
            get { return Regex.Matches(Page, "<td>([^<]+)</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray(); }
        }

        public string Message
        {
            get { return Regex.Match(Page, "id=\"lblText\">(.*?)</td>", RegexOptions.Singleline).Groups[1].Value; }
        }

        public void Post(params string[] fields)
        {
            // Carries over the fields named with two leading underscores, such as __VIEWSTATE and
            // __EVENTVALIDATION, so the server can restore the page. Each named field is then
            // added with the value 5, which makes that control count as clicked.
            var form = Regex.Matches(Page, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"").Cast<Match>()
                .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            foreach (string field in fields)
                form[field] = "5";
            Page = client.PostAsync(url, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        }

        public void Click(string image, int row)
        {
            // Row 0 becomes gvFASettings$ctl02$imgMoveUp, since the row index is offset by two; an
            // image button click is posted as its name with .x and .y.
            string name = string.Format("gvFASettings$ctl{0:00}${1}", row + 2, image);
            Post(name + ".x", name + ".y");
        }
    }

    [Fact]
    public void OpensWithTheDealersProductsInPriorityOrder()
    {
        var visit = new Visit("T1");
        Assert.Equal(Seeded, visit.Products);
        Assert.Contains("<th scope=\"col\">Product Name</th>", visit.Page);
        Assert.Contains("name=\"btnSubmit\"", visit.Page);
    }

    [Fact]
    public void RefusesAMissingValueOrAWrongKey()
    {
        // Pairs each refused visit with the message it must show; a refused page has no submit
        // button and no product cells.
        foreach (var refusal in new[]
        {
            new Visit("T2", leaveOut: "Product"), new Visit("T2", leaveOut: "DealerCode"), new Visit("T2", key: "wrong")
        }.Zip(new[] { "Product is not passed", "Dealer Code is not passed", "Invalid Key passed" }, Tuple.Create))
        {
            Assert.Equal(refusal.Item2, refusal.Item1.Message);
            Assert.DoesNotContain("btnSubmit", refusal.Item1.Page);
            Assert.Empty(refusal.Item1.Products);
        }
    }

    [Fact]
    public void MovesAProductUpButNotTheTopRow()
    {
        var visit = new Visit("T3");
        visit.Click("imgMoveUp", 1);
        Assert.Equal(new[] { "Derivatives", "Equity", "Currency", "Commodity" }, visit.Products);
        // The top row cannot go up: the order stays and the page calls its popup script with the
        // reason.
        visit.Click("imgMoveUp", 0);
        Assert.Equal(new[] { "Derivatives", "Equity", "Currency", "Commodity" }, visit.Products);
        Assert.Contains("showModalPopup('Payment Gateway', 'Product cannot be moved up from the current position', null);", visit.Page);
    }

    [Fact]
    public void MovesAProductDownButNotTheLastRow()
    {
        var visit = new Visit("T4");
        // Row 0 down makes the same swap as row 1 up; row 3 is the last of the four seeded rows
        // and is refused.
        visit.Click("imgMoveDown", 0);
        Assert.Equal(new[] { "Derivatives", "Equity", "Currency", "Commodity" }, visit.Products);
        visit.Click("imgMoveDown", 3);
        Assert.Contains("showModalPopup('Payment Gateway', 'Product cannot be moved down from the current position', null);", visit.Page);
    }

    [Fact]
    public void SavesTheOrderForTheNextVisitOrShowsTheError()
    {
        var visit = new Visit("T5");
        visit.Click("imgMoveDown", 0);
        string[] moved = visit.Products;
        visit.Post("btnSubmit");
        Assert.Equal("<font color='green'>Priority Settings updated successfully</font>", visit.Message);
        // A new visit with the same user id reads the saved order back.
        Assert.Equal(moved, new Visit("T5").Products);

        string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../src/App_Data/Logs/PG.log");
        Func<int> logged = () => Regex.Matches(File.ReadAllText(logFile), "btnSubmit_Click: 22001: value too long").Count;
        // Counting before and after keeps the check right however many earlier runs logged this
        // error.
        int before = logged();
        // This user id is too long to be saved, so the save fails with PostgreSQL error 22001 and
        // adds one log line.
        var refused = new Visit("T5-longer-than-the-column");
        refused.Post("btnSubmit");
        Assert.Equal("<font color='red'>Error occurred, while updating Priority Settings</font>", refused.Message);
        Assert.Equal(before + 1, logged());
    }
}
