/*
 * Checks the reward list page over HTTP: which rows it shows and how it marks them, its language
 * texts, the filter sent as an async update-panel postback, paging within a filter, and the status
 * change and delete triggered by the KeyID and DeleteID query values. The constructor empties
 * rewardpointsetting so each test sees only the rows it seeds, and Column reads one SQL expression
 * back for a given row.
 */
using System.Text.RegularExpressions;

public class RewardManagementTests
{
    /// <summary>
    /// Posted name of the filter list; FilterBy sends it both as the event target and as the field
    /// carrying the chosen value.
    /// </summary>
    const string Filter = "ctl00$ContentPlaceHolder1$DdlFillterData";

    public RewardManagementTests() => Db.Scalar("DELETE FROM rewardpointsetting");

    /// <summary>
    /// Seeds one row with no end date, one whose end date has passed, and one deactivated row with
    /// a far end date, the three cases the list and filter tests tell apart.
    /// </summary>
    static void SeedOpenEndedOff()
    {
        Db.Reward("Open");
        Db.Reward("Ended", end: "'2025-12-31'");
        Db.Reward("Off", activated: 0, end: "'2099-12-31'");
    }

    static Site FilterBy(string value)
    {
        var site = Site.SignIn();
        // Imitates an update-panel async postback: the ScriptManager field names the panel and the
        // trigger, and __ASYNCPOST marks it async, so the reply comes in the delta format whose
        // hidden fields Site.Read also picks up.
        site.Post(("ctl00$ScriptManager1", "ctl00$ContentPlaceHolder1$updatepanel2|" + Filter), ("__EVENTTARGET", Filter), ("__ASYNCPOST", "true"), (Filter, value));
        return site;
    }

    static string Column(int id, string column) =>
        Db.Scalar($"SELECT {column} FROM rewardpointsetting WHERE RewardSettingID = {id}")!.ToString()!;

    [Fact]
    public void ListShowsRewardsNotDeletedWithTheirDatesAndStatus()
    {
        SeedOpenEndedOff();
        Db.Reward("Gone", deleted: 1);
        var site = Site.SignIn();
        foreach (var part in new[] { "Bill total", "100.00", "color:green;\">13/01/2026<", "font-weight: bold;\">-<", "/images/checkbl.gif" })
            Assert.Contains(part, site.Row("Open"));
        Assert.Contains("color:red;font-weight: bold;\">31/12/2025<", site.Row("Ended"));
        Assert.Contains("/images/warning_24.png", site.Row("Ended"));
        Assert.Contains("color:green;\">31/12/2099<", site.Row("Off"));
        Assert.Contains("/images/crossbl.gif", site.Row("Off"));
        Assert.Empty(site.Row("Gone"));
    }

    [Fact]
    public void TextsAreThaiWithoutALanguageAndEnglishForLanguageOne()
    {
        var thai = new Site();
        thai.Get("rewardmanagement.aspx");
        Assert.Contains("charset=utf-8", thai.Html);
        Assert.Contains("ระบบจัดการ การให้แต้มสะสม", thai.Html);
        Assert.Contains("ยกเลิกการใช้งาน Reward", thai.Html);
        var english = Site.SignIn(langID: "1");
        Assert.Contains("Reward Setting", english.Html);
        Assert.Contains("Disable Reward", english.Html);
    }

    [Theory]
    [InlineData("1", "Open Ended")]
    [InlineData("2", "Off")]
    [InlineData("3", "Ended")]
    public void FilterShowsOnlyTheChosenRewards(string filter, string shown)
    {
        SeedOpenEndedOff();
        var site = FilterBy(filter);
        foreach (var name in new[] { "Open", "Ended", "Off" })
            Assert.Equal(shown.Split(' ').Contains(name), site.Row(name) != "");
    }

    [Fact]
    public void PagingShowsTwentyRowsAPageAndKeepsTheFilter()
    {
        // Seeds 22 deactivated and 21 active rows; filter 2 lists only the 22 deactivated ones, so
        // at 20 a page the second page holds 2, counted by their edit links.
        for (int i = 10; i < 32; i++) Db.Reward("Off" + i, activated: 0);
        for (int i = 10; i < 31; i++) Db.Reward("On" + i);
        var site = FilterBy("2");
        site.Post(("__EVENTTARGET", "ctl00$ContentPlaceHolder1$GridReward"), ("__EVENTARGUMENT", "Page$2"), (Filter, "2"));
        Assert.Equal(2, Regex.Matches(site.Html, @"RewardEdit\.aspx\?KeyID=").Count);
        Assert.NotEmpty(site.Row("Off31"));
    }

    [Fact]
    public void ChangeStatusFlipsActivatedAndRecordsTheStaff()
    {
        int id = Db.Reward("Open");
        var site = Site.SignIn("7");
        // Requesting the list with KeyID toggles Activated for that row, so the second identical
        // request flips it back.
        site.Get("rewardmanagement.aspx?KeyID=" + id);
        Assert.Contains("crossbl.gif", site.Row("Open"));
        Assert.Equal("0 7 1", Column(id, "CONCAT_WS(' ', Activated, UpdateBy, UpdateDate IS NOT NULL)"));
        site.Get("rewardmanagement.aspx?KeyID=" + id);
        Assert.Contains("checkbl.gif", site.Row("Open"));
    }

    [Fact]
    public void ChangeStatusWithAKeyNotANumberOrAFailedUpdateChangesNothing()
    {
        int id = Db.Reward("Open");
        var site = Site.SignIn();
        site.Get("rewardmanagement.aspx?KeyID=x" + id);
        Assert.DoesNotContain("alert(", site.Html);
        var signedOut = new Site();
        // A client that never signed in gets the save-failure alert, and the row keeps Activated
        // at 1.
        signedOut.Get("rewardmanagement.aspx?KeyID=" + id);
        Assert.Matches(@"alert\('ไม่สามารถทำการบันทึกได้[^']+'\);", signedOut.Html);
        Assert.Equal("1", Column(id, "Activated"));
    }

    [Fact]
    public void DeleteMarksTheRowDeletedAndDropsItFromTheList()
    {
        int id = Db.Reward("Open");
        var site = Site.SignIn();
        // DeleteID only marks the row Deleted, and the list leaves out deleted rows.
        site.Get("rewardmanagement.aspx?DeleteID=" + id);
        Assert.Empty(site.Row("Open"));
        Assert.Equal("1", Column(id, "Deleted"));
    }

    [Fact]
    public void AddGoesToRewardEditAndEachRowLinksToEditAndSetBranch()
    {
        int id = Db.Reward("Open");
        var site = Site.SignIn();
        Assert.Contains($"RewardEdit.aspx?KeyID={id}'", site.Row("Open"));
        Assert.Contains($"OpenWindow('RewardSetBranch.aspx?KeyID={id}')", site.Row("Open"));
        site.Post(("ctl00$ContentPlaceHolder1$bntAdd", "Add Reward"));
        Assert.Equal("/RewardEdit.aspx", site.At!.AbsolutePath);
    }
}
