/*
 * Chooses the branches a reward applies to. On the first load it shows the reward's name and one
 * checkbox per branch, ticked wherever a rewardpointbranch row links that branch to the reward.
 * Saving replaces all of the reward's links with the ticked branches and then closes the window
 * through script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using POSMySQL.POSControl;
using MySql.Data.MySqlClient;

public partial class RewardSetBranch : System.Web.UI.Page
{
    private MySqlConnection objConn = new MySqlConnection();
    private CDBUtil objDB = new CDBUtil();
    public string script = "";
    private int rewardID;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["LangID"] == null) { Session["LangID"] = 2; }
        setLbTheme(Convert.ToInt32(Session["LangID"]));

        objConn = objDB.EstablishConnection();
        int.TryParse(Request.QueryString["KeyID"], out rewardID);

        if (!this.IsPostBack)
        {
            string strSql = "select RewardName from rewardpointsetting where RewardSettingID = " + rewardID;
            // The name is HTML-encoded before it goes into the label; a KeyID with no reward makes
            // Rows[0] throw.
            lbRewardName.Text = HttpUtility.HtmlEncode(objDB.List(strSql, objConn).Rows[0]["RewardName"]);

            strSql = "select t1.BranchID ,t1.BranchName ,t2.BranchID as SetBranchID from branch t1 \r\n";
            // The RewardSettingID test sits in the ON clause, not in WHERE, so every branch is
            // still listed and SetBranchID is NULL only where this reward has no link.
            strSql = strSql + " left join rewardpointbranch t2 on t2.BranchID = t1.BranchID and t2.RewardSettingID = " + rewardID;
            DataTable dt = objDB.List(strSql + " order by t1.BranchID", objConn);
            chkBranch.DataSource = dt;
            chkBranch.DataValueField = "BranchID";
            chkBranch.DataTextField = "BranchName";
            chkBranch.DataBind();
            // After DataBind the items follow the row order of dt, so index i pairs each checkbox
            // with its row.
            for (int i = 0; i < dt.Rows.Count; i++)
                chkBranch.Items[i].Selected = !Convert.IsDBNull(dt.Rows[i]["SetBranchID"]);
        }
    }
    protected void setLbTheme(int lang)
    {
        if (lang == 2)
        {
            lbHeader.Text = "ร้านสาขา";
            bntSave.Text = "บันทึก";
        }
        else
        {
            lbHeader.Text = "Set Branch";
            bntSave.Text = "Save";
        }
    }

    protected void bntSave_Click(object sender, EventArgs e)
    {
        // Delete-then-insert in one batch means unticked branches lose their link and ticking none
        // leaves none; ticking branches 1 and 3 gives the delete plus two inserts.
        string strSql = "delete from rewardpointbranch where RewardSettingID = " + rewardID + "; \r\n";
        foreach (ListItem item in chkBranch.Items)
            if (item.Selected) strSql = strSql + " insert into rewardpointbranch (RewardSettingID, BranchID) values (" + rewardID + ", " + item.Value + "); \r\n";
        objDB.sqlExecute(strSql, objConn);
        script = "window.close();";
    }

    protected override void OnUnload(EventArgs e)
    {
        base.OnUnload(e);
        objConn.Close();
    }
}
