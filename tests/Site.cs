/*
 * Test client for the site. Site keeps cookies, and with them the session, across requests; it
 * records the last URL and HTML and carries the hidden __ fields of each response into the next
 * post. Db runs SQL directly against the test database. Parallel test runs are switched off
 * because all tests share that database.
 */
using System.Net;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public class Site
{
    readonly HttpClient client = new(new HttpClientHandler { CookieContainer = new CookieContainer() }) { BaseAddress = new Uri("http://127.0.0.1:8080/") };
    readonly Dictionary<string, string> hidden = new();
    public string Html = "";
    public Uri? At;

    /// <summary>
    /// Signs in through a stub page with a staff id and a language; the defaults are staff 7 and
    /// language 1.
    /// </summary>
    public static Site SignIn(string staffID = "7", string langID = "1")
    {
        var site = new Site();
        site.Get("stubs/SignIn.aspx");
        site.Post(("txtStaffID", staffID), ("ddlLang", langID), ("bntSignIn", "Sign in"));
        return site;
    }

    public string Get(string path) => Read(client.GetAsync(path).Result);

    public string Post(params (string Name, string Value)[] fields)
    {
        // Starts from the last page's hidden fields so view state and event validation go back
        // with each post, then lets the given fields override them.
        var form = new Dictionary<string, string>(hidden);
        foreach (var (name, value) in fields) form[name] = value;
        // Posts back to At, the URL of the last response, the way a browser form would.
        return Read(client.PostAsync(At, new FormUrlEncodedContent(form)).Result);
    }

    public string Row(string name) =>
        Regex.Match(Html, "<tr[^>]*>((?!</tr>).)*>" + name + "<((?!</tr>).)*</tr>", RegexOptions.Singleline).Value;

    string Read(HttpResponseMessage response)
    {
        At = response.RequestMessage!.RequestUri;
        Html = response.Content.ReadAsStringAsync().Result;
        // The first pattern reads ordinary hidden inputs; the second reads the
        // |hiddenField|name|value| entries of an async postback reply.
        foreach (Match m in Regex.Matches(Html, @"name=""(?<n>__\w+)"" id=""\w+"" value=""(?<v>[^""]*)""|\|hiddenField\|(?<n>__\w+)\|(?<v>[^|]*)\|"))
            hidden[m.Groups["n"].Value] = m.Groups["v"].Value;
        return Html;
    }
}

public static class Db
{
    public static object? Scalar(string sql)
    {
        using var conn = new MySqlConnection("server=127.0.0.1;database=pogs;uid=pogs;pwd=pogs;charset=utf8mb4");
        conn.Open();
        return new MySqlCommand(sql, conn).ExecuteScalar();
    }

    /// <summary>
    /// Inserts a reward with fixed values and returns its new id; end is pasted into the SQL as is,
    /// so callers quote dates themselves.
    /// </summary>
    public static int Reward(string name, int activated = 1, string end = "NULL", int deleted = 0) =>
        Convert.ToInt32(Scalar("INSERT INTO rewardpointsetting (RewardName, PointBaseOn, CalculatePrice, PerPoint, StartPriceForCalculatePoint, StartPointTime, EndPointTime, Activated, Deleted) " +
            $"VALUES ('{name}', 1, 100, 1, 50, '2026-01-13', {end}, {activated}, {deleted}); SELECT LAST_INSERT_ID()"));
}
