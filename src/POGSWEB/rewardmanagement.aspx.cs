/*
 * Lists reward point settings from MySQL with Thai labels when LangID is 2 and English otherwise.
 * On a first load, a KeyID or DeleteID query value toggles or soft-deletes one setting before the
 * grid is built, and the filter dropdown is filled. Every request then binds the grid unfiltered.
 * A filter change or page change re-runs the query with an extra WHERE fragment. Row binding
 * reformats the date cells and colours them by expiry. The connection opened in Page_Load is
 * closed in OnUnload.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using POSMySQL.POSControl;
using MySql.Data.MySqlClient;
using System.Globalization;

public partial class RewardManagement : System.Web.UI.Page
{
    /// <summary>
    /// Replaced in Page_Load by EstablishConnection, so every query runs on that connection until
    /// OnUnload closes it.
    /// </summary>
    private MySqlConnection objConn = new MySqlConnection();
    private CDBUtil objDB = new CDBUtil();
    /// <summary>
    /// Holds an alert() call when the activation update fails; otherwise it stays empty.
    /// </summary>
    public string script = "";
    /// <summary>
    /// SQL fragment appended after "t1.Deleted = 0"; it stays empty for the "-1" filter, so all
    /// non-deleted rows are listed.
    /// </summary>
    public string optionCmd = "";
    private CultureInfo provider = CultureInfo.InvariantCulture;

    protected void Page_Load(object sender, EventArgs e)
    { 
        // Language 2 picks the Thai texts in setLbTheme and getDdlRedeemType; any other value
        // gives English.
        if (Session["LangID"] == null) { Session["LangID"] = 2; }
        int int_lang = Convert.ToInt32(Session["LangID"]);
        // Runs before the postback check, so the texts are set on every request.
        setLbTheme(int_lang);
         
        objConn = objDB.EstablishConnection();
         
        if (!this.IsPostBack)
        {
            Session.Remove("typeReward");
            Session.Remove("RewardID");
            Session.Remove("sql");
             

            // Both actions run before showData in the same request, so the grid already shows the
            // changed status or the removed row.
            if (Request.QueryString["KeyID"] != null) ChengStatusActivate(Request.QueryString["KeyID"]);
            if (Request.QueryString["DeleteID"] != null) ChengStatusDelete(Request.QueryString["DeleteID"]);
            

            // The dropdown is filled only on the first load, not on postbacks.
            getDdlRedeemType();
           
        }

        // Runs on every request; on a filter postback DdlFillterData_SelectedIndexChanged runs
        // after this and rebinds with the filter.
        showData("");
    }
    protected void setLbTheme(int lang)
    {
        if (lang == 2)
        {
            lbHeader.Text = "ระบบจัดการ การให้แต้มสะสม";
            bntAdd.Text = "เพิ่มรายการ ให้แต้ม";
            // gridview
            GridReward.EmptyDataText = "ไม่พบข้อมูลที่ทำการค้นหา";
            // Indexes 1 to 12 must match the column order of GridReward; column 0 is not
            // relabelled.
            GridReward.Columns[1].HeaderText = "ชื่อรายการ";
            GridReward.Columns[2].HeaderText = "ประเภทรายการ";
            GridReward.Columns[3].HeaderText = "ต่อราคา";
            GridReward.Columns[4].HeaderText = "ต่อคะแนน";
            GridReward.Columns[5].HeaderText = "เริ่มคำนวน";
            GridReward.Columns[6].HeaderText = "เริ่มวันที่";
            GridReward.Columns[7].HeaderText = "สิ้นสุดวันที่";
            GridReward.Columns[8].HeaderText = "สถานะ";
            GridReward.Columns[9].HeaderText = "เปลี่ยนสถานะ";
            GridReward.Columns[10].HeaderText = "แก้ไข";
            GridReward.Columns[11].HeaderText = "ร้านสาขา";
            GridReward.Columns[12].HeaderText = "ลบ";
        }
        else
        {
            lbHeader.Text = "Reward Setting";
            bntAdd.Text = "Add Reward";
            // gridView
            GridReward.EmptyDataText = "No data.";
            GridReward.Columns[1].HeaderText = "Reward Name";
            GridReward.Columns[2].HeaderText = "Reward Type";        
            GridReward.Columns[3].HeaderText = "Per Price";
            GridReward.Columns[4].HeaderText = "Per Point";
            GridReward.Columns[5].HeaderText = "Start Calculate";
            GridReward.Columns[6].HeaderText = "Start Date";
            GridReward.Columns[7].HeaderText = "End Date";
            GridReward.Columns[8].HeaderText = "Status";
            GridReward.Columns[9].HeaderText = "Change Status";
            GridReward.Columns[10].HeaderText = "Edit";
            GridReward.Columns[11].HeaderText = "Set Branch";
            GridReward.Columns[12].HeaderText = "Delete";
        }
    }
    /// <summary>
    /// The option text is concatenated raw after "t1.Deleted = 0", so it must be empty or begin
    /// with "and".
    /// </summary>
    private void showData(string option)
    {
        string rewardselect = "select  RewardName ,CalculatePrice,PerPoint,StartPriceForCalculatePoint,IsPointRoundingUp  \r\n";
        rewardselect = rewardselect + " ,t1.RewardSettingID ,CalculateIncludeServiceCharge  \r\n";
        rewardselect = rewardselect + " ,t4.BaseOnID ,t4.Description ,StartPointTime ,EndPointTime,Activated  \r\n";
        rewardselect = rewardselect + " from rewardpointsetting t1  \r\n";
        rewardselect = rewardselect + " left join rewardpointbaseon t4 on t1.PointBaseOn = t4.BaseOnID  \r\n";
        rewardselect = rewardselect + " where t1.Deleted = 0 " + option;
       

        DataTable dt = objDB.List(rewardselect, objConn);
        // Extra column for the status icon.
        dt.Columns.Add(new DataColumn("PictureURL", typeof(string)));
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // With no end date, or an end date of today or later, Activated picks the cross (0) or
            // check icon. A past end date gives the warning icon whatever Activated is; for
            // example, yesterday with Activated 1 shows warning_24.png.
            if (!Convert.IsDBNull(dt.Rows[i]["EndPointTime"]))
            {
                // DateTime.Parse reads the value's string form in the current culture.
                if (DateTime.Parse(dt.Rows[i]["EndPointTime"].ToString()) >= DateTime.Today)
                {
                    if (dt.Rows[i]["Activated"].ToString() == "0")
                        dt.Rows[i]["PictureURL"] = ResolveUrl("~/images/crossbl.gif");
                    else dt.Rows[i]["PictureURL"] = ResolveUrl("~/images/checkbl.gif");
                }
                else
                {
                    dt.Rows[i]["PictureURL"] = ResolveUrl("~/images/warning_24.png");
                }
            }
            else
            {
                if (dt.Rows[i]["Activated"].ToString() == "0")
                    dt.Rows[i]["PictureURL"] = ResolveUrl("~/images/crossbl.gif");
                else dt.Rows[i]["PictureURL"] = ResolveUrl("~/images/checkbl.gif");
            }
        }

        // The bound table is also kept in session under "dtData".
        Session["dtData"] = dt;
        GridReward.DataSource = dt;
        GridReward.DataBind();
    }
    public void ChengStatusActivate(string keyID)
    {
        int rewardID;
        // A non-numeric KeyID is ignored.
        if (!int.TryParse(keyID, out rewardID)) return;
        int int_lang = Convert.ToInt32(Session["LangID"]);
        string strSql = "select Activated  from rewardpointsetting  \r\n";
        strSql = strSql + " where Deleted = 0 and RewardSettingID = " + rewardID;
        int result = 0;

        DataTable dtTmp = objDB.List(strSql, objConn);
        // Assumes a non-deleted row with this ID exists, because Rows[0] is read without a count
        // check. "0" becomes 1, and any other value becomes 0.
        if (dtTmp.Rows[0]["Activated"].ToString() == "0")
        {
            result = 1;
        }

        // StaffID from session is concatenated into the statement as is.
        strSql = "update rewardpointsetting set Activated = " + result + " ,UpdateDate = Now() ,updateBy = " + Session["StaffID"] + " \r\n";
        strSql = strSql + " where Deleted = 0 and RewardSettingID = " + rewardID;
       

        try
        {   
            objDB.sqlExecute(strSql, objConn);
        }
        catch (Exception ex)
        {
            // The error text is JavaScript-encoded so it can sit inside the single-quoted alert
            // string.
            if (int_lang == 2) script = "alert('ไม่สามารถทำการบันทึกได้" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');";
            else script = "alert('Cannot save data. Error " + HttpUtility.JavaScriptStringEncode(ex.Message) + "');";
        }
    }

    /// <summary>
    /// Soft delete: Deleted = 1 hides the row from showData. With no Deleted check in the WHERE
    /// clause, repeating it only updates the audit columns. Errors are not caught here.
    /// </summary>
    public void ChengStatusDelete(string keyID)
    {
        int rewardID;
        if (!int.TryParse(keyID, out rewardID)) return;
        string strSql = "update rewardpointsetting set Deleted = 1 " +
            " ,UpdateDate = Now() ,updateBy = " + Session["StaffID"] + " \r\n";
        strSql = strSql + " where RewardSettingID = " + rewardID;
        objDB.sqlExecute(strSql, objConn);
    }

    private void getDdlRedeemType()
    {
        int int_lang = Convert.ToInt32(Session["LangID"]);
        DdlFillterData.DataValueField = "RewardID";
        DdlFillterData.DataTextField = "DescriptionType";
        // Data binding runs before the four fixed items are inserted, so they take positions 0 to
        // 3.
        DdlFillterData.DataBind();

        if (int_lang == 2)
        {
            DdlFillterData.Items.Insert(0, "ทุกเงื่อนไข Reward");
            // "-1" matches no branch in DdlFillterData_SelectedIndexChanged, so no condition is
            // added.
            DdlFillterData.Items[0].Value = "-1";
           
            DdlFillterData.Items.Insert(1, "ใช้งาน Reward");
            DdlFillterData.Items[1].Value = "1";
          
            DdlFillterData.Items.Insert(2, "ยกเลิกการใช้งาน Reward");
            DdlFillterData.Items[2].Value = "2";
            
            DdlFillterData.Items.Insert(3, "ช่วงเวลาหมดอายุ Reward");
            DdlFillterData.Items[3].Value = "3";
        }
        else
        {
            DdlFillterData.Items.Insert(0, "All Reward");
            DdlFillterData.Items[0].Value = "-1";

            DdlFillterData.Items.Insert(1, "Enable Reward");
            DdlFillterData.Items[1].Value = "1";

            DdlFillterData.Items.Insert(2, "Disable Reward");
            DdlFillterData.Items[2].Value = "2";

            DdlFillterData.Items.Insert(3, "Expired Reward");
            DdlFillterData.Items[3].Value = "3";
        }
    }



    protected void DdlFillterData_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (DdlFillterData.SelectedItem.Value == "1")//ใช้งาน pointCondition
        {
            optionCmd = "\r\n and t1.Activated = 1";
        }
        else if (DdlFillterData.SelectedItem.Value == "2")//ยกเลิกการใช้งาน  pointCondition
        {

            optionCmd = "\r\n and t1.Activated = 0";
        }
        else if (DdlFillterData.SelectedItem.Value == "3")//ช่วงเวลาหมดอายุ  pointCondition
        {
            // A null EndPointTime is replaced by now(), which is never earlier than today, so rows
            // with no end date are never listed as expired. Dates are compared as two-digit-year
            // strings.
            optionCmd = "\r\n and DATE_FORMAT(ifnull(EndPointTime,now()),'%y-%m-%d') < DATE_FORMAT(now(),'%y-%m-%d')";
        }

        showData(optionCmd);
    }
    protected void GridReward_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        GridReward.PageIndex = e.NewPageIndex;
        // Reuses the filter handler so the selected filter is applied to the new page.
        DdlFillterData_SelectedIndexChanged(sender, e);
    }


    protected void GridReward_RowDataBound(object sender, GridViewRowEventArgs e)
    {
      

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onmouseover", "currentcolor=this.style.backgroundColor;this.style.backgroundColor='#CCCCCC'");
            e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=currentcolor");


            // The cell text must be in dd-MM-yyyy form, or ParseExact throws. It is rewritten with
            // slashes in the invariant culture.
            DateTime startDate = DateTime.ParseExact(e.Row.Cells[6].Text, "dd-MM-yyyy", CultureInfo.CurrentCulture);
            e.Row.Cells[6].Text = startDate.ToString("dd/MM/yyyy", provider);

            // GridView renders an empty cell as "&nbsp;", which means the setting has no end date.
            if (e.Row.Cells[7].Text != "&nbsp;")
            {
                DateTime endDate = DateTime.ParseExact(e.Row.Cells[7].Text, "dd-MM-yyyy", CultureInfo.CurrentCulture);
                e.Row.Cells[7].Text = endDate.ToString("dd/MM/yyyy", provider);

                DateTime currentDate = DateTime.Today;



                // An end date before today turns both date cells bold red; an end date of today or
                // later turns them green.
                if (endDate < currentDate)
                {
                    e.Row.Cells[6].Text = "<span style=\"color:red;font-weight: bold;\">" + e.Row.Cells[6].Text + "</span>";
                    e.Row.Cells[7].Text = "<span style=\"color:red;font-weight: bold;\">" + e.Row.Cells[7].Text + "</span>";
                }
                else
                {
                    e.Row.Cells[6].Text = "<span style=\"color:green;\">" + e.Row.Cells[6].Text + "</span>";
                    e.Row.Cells[7].Text = "<span style=\"color:green;\">" + e.Row.Cells[7].Text + "</span>";
                }


            }
            else
            {
                e.Row.Cells[6].Text = "<span style=\"color:green;\">" + e.Row.Cells[6].Text + "</span>";

                // With no end date, the end cell shows a bold green dash.
                e.Row.Cells[7].Text = "<span style=\"color:green;font-weight: bold;\">-</span>";
            }


        }
    }





    protected void bntAdd_Click(object sender, EventArgs e)
    {
       Response.Redirect("RewardEdit.aspx");
    }

   
    protected override void OnUnload(EventArgs e)
    {
        base.OnUnload(e);
        // Closes the connection opened in Page_Load after the base unload work.
        objConn.Close();
    }
}
