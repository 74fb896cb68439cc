/// <summary>
/// Drives RewardEdit.aspx over HTTP against the test database, which the constructor empties before
/// each test. Form fills every edit field, with fixed base-on, per-point, start-price and rounding
/// values, and prefixes each field with the content placeholder's naming container. The tests check
/// that adding redirects to the list and stores the flags and the signed-in staff. They check that
/// editing shows the saved name and start date and updates the row instead of adding one. They
/// check that an empty name, a non-number price, a missing start or an impossible end date returns
/// the alert, keeps the typed value and stores nothing.
/// </summary>
public class RewardEditTests
{
    public RewardEditTests() => Db.Scalar("DELETE FROM rewardpointsetting");

    static (string, string)[] Form(string name, string price, string start, string end) =>
        new[] { ("txtRewardName", name), ("DdlPointBaseOn", "2"), ("txtCalculatePrice", price), ("txtPerPoint", "3"), ("txtStartPrice", "50"),
            ("chkRoundingUp", "on"), ("txtStartDate", start), ("txtEndDate", end), ("bntSave", "Save") }
        .Select(f => ("ctl00$ContentPlaceHolder1$" + f.Item1, f.Item2)).ToArray();

    [Fact]
    public void AddSavesANewRewardThatTheListShows()
    {
        var site = Site.SignIn("7");
        site.Get("RewardEdit.aspx");
        site.Post(Form("Mother's Day", "100.5", "13/05/2026", ""));
        Assert.Equal("/rewardmanagement.aspx", site.At!.AbsolutePath);
        foreach (var part in new[] { "Product", "100.50", "3.00", "50.00", "13/05/2026<", ">-<", "checkbl.gif" })
            Assert.Contains(part, site.Row("Mother&#39;s Day"));
        Assert.Equal("1 0 7 0", Db.Scalar("SELECT CONCAT_WS(' ', IsPointRoundingUp, CalculateIncludeServiceCharge, UpdateBy, Deleted) FROM rewardpointsetting"));
    }

    [Fact]
    public void EditShowsTheRewardAndSavesTheChange()
    {
        int id = Db.Reward("Open");
        var site = Site.SignIn();
        site.Get("RewardEdit.aspx?KeyID=" + id);
        Assert.Contains("value=\"Open\"", site.Html);
        Assert.Contains("value=\"13/01/2026\"", site.Html);
        site.Post(Form("Renamed", "80", "13/01/2026", "31/12/2099"));
        Assert.Contains("80.00", site.Row("Renamed"));
        Assert.Contains("31/12/2099", site.Row("Renamed"));
        Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM rewardpointsetting"));
    }

    [Theory]
    [InlineData("", "100", "13/05/2026", "")]
    [InlineData("Gold", "ten", "13/05/2026", "")]
    [InlineData("Gold", "100", "", "")]
    [InlineData("Gold", "100", "13/05/2026", "31/13/2026")]
    public void AMistakeShowsTheAlertKeepsTheFormAndSavesNothing(string name, string price, string start, string end)
    {
        var site = Site.SignIn();
        site.Get("RewardEdit.aspx");
        site.Post(Form(name, price, start, end));
        Assert.Contains("alert('Please give a name", site.Html);
        Assert.Contains($"value=\"{price}\"", site.Html);
        Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM rewardpointsetting"));
    }
}
