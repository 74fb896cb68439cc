/*
 * Adds or edits one reward point setting. Page_Load sets the label texts for the session language,
 * opens a connection and reads KeyID from the query string. On the first request it also fills the
 * base-on list and, for a positive KeyID, loads that row into the form. bntSave_Click validates
 * the inputs and builds one SQL body that becomes either an update of that row or an insert of a
 * new active row. On success it redirects to rewardmanagement.aspx; on failure it leaves an alert
 * in script, and OnUnload closes the per-request connection.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using POSMySQL.POSControl;
using MySql.Data.MySqlClient;
using System.Globalization;

public partial class RewardEdit : System.Web.UI.Page
{
    /// <summary>
    /// Replaced in Page_Load by the already opened connection from EstablishConnection; OnUnload
    /// closes it.
    /// </summary>
    private MySqlConnection objConn = new MySqlConnection();
    private CDBUtil objDB = new CDBUtil();
    /// <summary>
    /// Empty unless bntSave_Click sets it to an alert call; the tests find that alert in the
    /// returned page.
    /// </summary>
    public string script = "";
    /// <summary>
    /// 0 means add: a missing or non-numeric KeyID makes TryParse write 0, and both showData and
    /// bntSave_Click treat anything not above 0 as a new reward.
    /// </summary>
    private int rewardID;
    /// <summary>
    /// The invariant culture gives a dot decimal separator and fixed date patterns, both in the
    /// form and in the SQL text, whatever the server culture.
    /// </summary>
    private CultureInfo provider = CultureInfo.InvariantCulture;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Language 2 is the default when the session has none; setLbTheme gives every other value
        // the English texts.
        if (Session["LangID"] == null) { Session["LangID"] = 2; }
        setLbTheme(Convert.ToInt32(Session["LangID"]));

        objConn = objDB.EstablishConnection();
        int.TryParse(Request.QueryString["KeyID"], out rewardID);

        // Binding and loading only on the first request matters because showData on a postback
        // would overwrite the values the user typed before bntSave_Click reads them.
        if (!this.IsPostBack)
        {
            DdlPointBaseOn.DataSource = objDB.List("select BaseOnID, Description from rewardpointbaseon order by BaseOnID", objConn);
            DdlPointBaseOn.DataValueField = "BaseOnID";
            DdlPointBaseOn.DataTextField = "Description";
            DdlPointBaseOn.DataBind();
            if (rewardID > 0) showData();
        }
    }
    protected void setLbTheme(int lang)
    {
        if (lang == 2)
        {
            lbHeader.Text = "ตั้งค่าการให้แต้มสะสม";
            lbRewardName.Text = "ชื่อรายการ";
            lbPointBaseOn.Text = "ประเภทรายการ";
            lbCalculatePrice.Text = "ต่อราคา";
            lbPerPoint.Text = "ต่อคะแนน";
            lbStartPrice.Text = "เริ่มคำนวน";
            chkRoundingUp.Text = "ปัดแต้มขึ้น";
            chkServiceCharge.Text = "รวมค่าบริการ";
            lbStartDate.Text = "เริ่มวันที่";
            lbEndDate.Text = "สิ้นสุดวันที่";
            bntSave.Text = "บันทึก";
        }
        else
        {
            lbHeader.Text = "Reward Setting";
            lbRewardName.Text = "Reward Name";
            lbPointBaseOn.Text = "Reward Type";
            lbCalculatePrice.Text = "Per Price";
            lbPerPoint.Text = "Per Point";
            lbStartPrice.Text = "Start Calculate";
            chkRoundingUp.Text = "Round points up";
            chkServiceCharge.Text = "Include service charge";
            lbStartDate.Text = "Start Date";
            lbEndDate.Text = "End Date";
            bntSave.Text = "Save";
        }
    }
    private void showData()
    {
        // Takes the first row, so a KeyID that matches no row makes Rows[0] throw.
        DataRow row = objDB.List("select * from rewardpointsetting where RewardSettingID = " + rewardID, objConn).Rows[0];
        txtRewardName.Text = row["RewardName"].ToString();
        // Runs after the DataBind in Page_Load because SelectedValue must match one of the bound
        // BaseOnID values.
        DdlPointBaseOn.SelectedValue = row["PointBaseOn"].ToString();
        txtCalculatePrice.Text = Convert.ToDecimal(row["CalculatePrice"]).ToString(provider);
        txtPerPoint.Text = Convert.ToDecimal(row["PerPoint"]).ToString(provider);
        txtStartPrice.Text = Convert.ToDecimal(row["StartPriceForCalculatePoint"]).ToString(provider);
        // Flags are stored as numbers; any text other than 0 counts as checked.
        chkRoundingUp.Checked = row["IsPointRoundingUp"].ToString() != "0";
        chkServiceCharge.Checked = row["CalculateIncludeServiceCharge"].ToString() != "0";
        // Shown as dd/MM/yyyy, which the d/M/yyyy parse in bntSave_Click accepts back.
        txtStartDate.Text = Convert.ToDateTime(row["StartPointTime"]).ToString("dd/MM/yyyy", provider);
        // A NULL end means open-ended: txtEndDate stays empty, and saving it empty writes NULL
        // again.
        if (!Convert.IsDBNull(row["EndPointTime"]))
            txtEndDate.Text = Convert.ToDateTime(row["EndPointTime"]).ToString("dd/MM/yyyy", provider);
    }

    protected void bntSave_Click(object sender, EventArgs e)
    {
        int int_lang = Convert.ToInt32(Session["LangID"]);
        decimal price, perPoint, startPrice;
        DateTime startDate, endDate;
        // Parsed before the check so that an empty end date (allowed, hasEnd false) can be told
        // apart from text that is not a date (rejected).
        bool hasEnd = DateTime.TryParseExact(txtEndDate.Text.Trim(), "d/M/yyyy", provider, DateTimeStyles.None, out endDate);
        // An empty name, any number that fails to parse, or a missing or invalid start date
        // returns with an alert before any SQL is built, so nothing is saved.
        if (txtRewardName.Text.Trim() == "" || !decimal.TryParse(txtCalculatePrice.Text, out price)
            || !decimal.TryParse(txtPerPoint.Text, out perPoint) || !decimal.TryParse(txtStartPrice.Text, out startPrice)
            || !DateTime.TryParseExact(txtStartDate.Text.Trim(), "d/M/yyyy", provider, DateTimeStyles.None, out startDate)
            || (!hasEnd && txtEndDate.Text.Trim() != ""))
        {
            if (int_lang == 2) script = "alert('กรุณากรอกชื่อรายการ ตัวเลข และวันที่ (dd/MM/yyyy) ให้ถูกต้อง');";
            else script = "alert('Please give a name, numbers and dates (dd/MM/yyyy).');";
            return;
        }

        // Holds only the table name and SET list so the same text serves both update and insert;
        // the name is escaped because it sits inside quotes.
        string strSql = " rewardpointsetting set RewardName = '" + MySqlHelper.EscapeString(txtRewardName.Text.Trim()) + "' \r\n";
        // Numbers are written with the invariant culture, so 100.5 goes into the SQL as 100.5 and
        // never as 100,5.
        strSql = strSql + " ,PointBaseOn = " + DdlPointBaseOn.SelectedValue + " ,CalculatePrice = " + price.ToString(provider);
        strSql = strSql + " ,PerPoint = " + perPoint.ToString(provider) + " ,StartPriceForCalculatePoint = " + startPrice.ToString(provider);
        strSql = strSql + " ,IsPointRoundingUp = " + (chkRoundingUp.Checked ? 1 : 0) + " ,CalculateIncludeServiceCharge = " + (chkServiceCharge.Checked ? 1 : 0);
        // Dates are written as yyyy-MM-dd, the MySQL date literal form.
        strSql = strSql + " ,StartPointTime = '" + startDate.ToString("yyyy-MM-dd", provider) + "' ,EndPointTime = ";
        strSql = strSql + (hasEnd ? "'" + endDate.ToString("yyyy-MM-dd", provider) + "'" : "NULL");
        strSql = strSql + " ,UpdateDate = Now() ,UpdateBy = " + Session["StaffID"] + " \r\n";
        // A positive rewardID updates that row; otherwise the MySQL INSERT ... SET form is used,
        // with Activated 1 and Deleted 0 added so a new reward starts active and listed.
        if (rewardID > 0) strSql = "update" + strSql + " where RewardSettingID = " + rewardID;
        else strSql = "insert into" + strSql + " ,Activated = 1 ,Deleted = 0";

        try
        {
            objDB.sqlExecute(strSql, objConn);
        }
        catch (Exception ex)
        {
            // The message is JavaScript-encoded because it is placed inside a single-quoted alert
            // string.
            if (int_lang == 2) script = "alert('ไม่สามารถทำการบันทึกได้" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');";
            else script = "alert('Cannot save data. Error " + HttpUtility.JavaScriptStringEncode(ex.Message) + "');";
            return;
        }
        // Kept outside the try, so the abort that Response.Redirect raises to end the response is
        // not caught and reported as a save error.
        Response.Redirect("rewardmanagement.aspx");
    }

    protected override void OnUnload(EventArgs e)
    {
        base.OnUnload(e);
        // Closes the connection that Page_Load opened; every request opens its own.
        objConn.Close();
    }
}
