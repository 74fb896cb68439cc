/*
 * Replaces the branch table with three branches and ticks the first and third on
 * RewardSetBranch.aspx. It checks that reopening shows just those two ticked, then saves with only
 * the first ticked and checks that the link table holds only branch 1 for the reward.
 */
using System.Text.RegularExpressions;

public class RewardSetBranchTests
{
    [Fact]
    public void SaveKeepsExactlyTheCheckedBranches()
    {
        Db.Scalar("DELETE FROM rewardpointbranch; DELETE FROM branch; INSERT INTO branch VALUES (1, 'Siam'), (2, 'Silom'), (3, 'Sathorn')");
        int id = Db.Reward("Gold");
        var site = Site.SignIn();
        site.Get("RewardSetBranch.aspx?KeyID=" + id);
        Assert.Contains(">Gold<", site.Html);
        site.Post(("chkBranch$0", "1"), ("chkBranch$2", "3"), ("bntSave", "Save"));
        Assert.Contains("window.close();", site.Html);
        site.Get("RewardSetBranch.aspx?KeyID=" + id);
        Assert.Equal(new[] { "Siam", "Sathorn" }, Regex.Matches(site.Html, "checked=\"checked\"[^>]*><label[^>]*>(\\w+)").Select(m => m.Groups[1].Value));
        site.Post(("chkBranch$0", "1"), ("bntSave", "Save"));
        Assert.Equal("1", Db.Scalar($"SELECT GROUP_CONCAT(BranchID) FROM rewardpointbranch WHERE RewardSettingID = {id}"));
    }
}
