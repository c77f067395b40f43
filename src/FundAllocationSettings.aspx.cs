/*
 * Shows a user's product priority order in a grid, lets the user reorder it with up and down
 * buttons, and saves the new order. On the first request the page checks a chain of session
 * values; if any check fails it hides the submit button and skips loading the grid, otherwise it
 * loads the order through a stored procedure. The loaded DataTable is kept in Session under
 * "PriorityTable", and that stored table is the state shared across postbacks. Row commands swap
 * rows inside it and rebind, and submit turns its current row order into one code string for
 * another stored procedure.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using GenericDBManipulation;
using FT;
using FT.GenericBL;
using FT.iNetNet;

public partial class PaymentGateway_FundAllocationSettings : FT.PaymentGateway.BasePage
{
    /// <summary>
    /// These fields are filled by GetDealerCodeDetails only on the first request. A new page
    /// instance serves each postback, so they are empty then, and the later handlers read Session
    /// directly instead.
    /// </summary>
    private string strProduct = "";
    private string strDealerID = "";
    private string strGroupID = "";          
    private string strDealerCode = "";        
    private string strGroupCode = "";        
    private string strManagerIP = "";      
    private string strKey = "";
    protected string strCSS = string.Empty;
    protected bool IsMobileRequest;
    protected bool IsTabletRequest;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Device flags and the grid stylesheet are set on every load, postbacks included, so they
        // are available however the page was reached.
        IsMobileRequest = FT.Utility.IsMobileDevice();
        IsTabletRequest = FT.Utility.IsTabletDevice();
        strCSS = FT.Utility.IncludeCSS("Grid");
        // Refreshed on every load because gvFASettings_RowCommand reads this hidden value as the
        // popup title.
        hidErrMsgTitle.Value = base.ErrorMessageTitle;
        if (!Page.IsPostBack)
        {
            // An empty string means a session check failed. Returning here leaves the failure
            // message in lblText, because the clearing line below is skipped.
            if (GetDealerCodeDetails() == "")
            {
                btnSubmit.Visible = false;
                return;
            }
            BindGrid();
        }
        // Clears any earlier message on each successful load. Click handlers run after Page_Load,
        // so a message set by btnSubmit_Click still shows.
        lblText.InnerText = "";
    }

    private string GetDealerCodeDetails()
    {
        // Holds "Success" until a check fails; a failed check sets it to empty. Each later block
        // runs only while it is non-empty, so only the first missing value is logged and shown.
        string loginFlag = "Success";
        try
        {
            if (Session["Product"] != null && Session["Product"].ToString().Length > 0)
            {
                strProduct = Session["Product"].ToString().Trim();
                LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", "Product passed is : " + this.strProduct, "PG");

                if (Session["UserID"] != null && Convert.ToString(Session["UserID"]).Length > 0)
                    strDealerID = Convert.ToString(Session["UserID"]);
                else
                {
                    LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", "UserId is not passed", "PG");
                    lblText.InnerHtml = "UserId is not passed";
                    loginFlag = string.Empty;
                }
                if (loginFlag.Length > 0)
                {
                    if (Session["GroupId"] != null && Session["GroupId"].ToString().Length > 0)
                        strGroupID = Session["GroupId"].ToString().Trim();
                    else
                    {
                        LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", "GroupId is not passed", "PG");
                        lblText.InnerHtml = "GroupId is not passed";
                        loginFlag = string.Empty;
                    }
                }
                if (loginFlag.Length > 0)
                {
                    // Needs strDealerID and strGroupID already set, because the expected key is
                    // computed from them with GetSessionId(dealer, group, 0). A missing key and a
                    // mismatched key produce different messages.
                    if (Session["SessionID"] == null)
                    {
                        LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", "Key is not passed", "PG");
                        lblText.InnerHtml = "Key is not passed";
                        loginFlag = string.Empty;
                    }
                    else if (!Session["SessionID"].ToString().Trim().Equals(FT.iNetNet.CommonMethods.GetSessionId(strDealerID, strGroupID, 0).ToString().Trim()))
                    {
                        LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", "Invalid Key passed", "PG");
                        lblText.InnerHtml = "Invalid Key passed";
                        loginFlag = string.Empty;
                    }
                    else
                        strKey = Session["SessionID"].ToString().Trim();
                }
                if (loginFlag.Length > 0)
                {
                    if (Session["DealerCode"] != null && Session["DealerCode"].ToString().Length > 0)
                        strDealerCode = Session["DealerCode"].ToString().Trim();
                    else
                    {
                        LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", "Dealer Code is not passed", "PG");
                        lblText.InnerHtml = "Dealer Code is not passed";
                        loginFlag = string.Empty;
                    }
                }
                if (loginFlag.Length > 0)
                {
                    if (Session["GroupCode"] != null && Session["GroupCode"].ToString().Length > 0)
                        strGroupCode = Session["GroupCode"].ToString().Trim();
                    else
                    {
                        LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", "Group Code is not passed", "PG");
                        lblText.InnerHtml = "Group Code is not passed";
                        loginFlag = string.Empty;
                    }
                }
                if (loginFlag.Length > 0)
                {
                    if (Session["ManagerId"] != null && Session["ManagerId"].ToString().Length > 0)
                        strManagerIP = Session["ManagerId"].ToString().Trim();
                    else
                    {
                        LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", "Manager IP is not passed", "PG");
                        lblText.InnerHtml = "Manager IP is not passed";
                        loginFlag = string.Empty;
                    }
                }
            }
            else
            {
                LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", "Product is not passed", "PG");
                lblText.InnerHtml = "Product is not passed";
                loginFlag = string.Empty;
            }
        }
        catch (Exception ex)
        {
            // Any exception while reading the session also counts as failure, so Page_Load hides
            // the submit button.
            LogWriter.WriteLog("FundAllocation.aspx", "GetDealerCodeDetails", ex.ToString(), "PG");
            loginFlag = string.Empty;

        }
        return loginFlag;
    }

    private static string SqlQuote(string value)
    {
        // Doubles each single quote so the value stays inside its quoted SQL literal; for example,
        // O'Neil becomes O''Neil. A null value becomes an empty string.
        return value == null ? "" : value.Replace("'", "''");
    }

    private void BindGrid()
    {
        try
        {
            string strSQL = "";
            int TotalCount = 0;
            string strException = "";
            DataFetcher dfFetcher = new DataFetcher(GenericConfigManager.PG_CONN_STRING);

            // Passes UserID, the literal 'Y' and GroupId to the stored procedure. This runs only
            // after GetDealerCodeDetails has confirmed that both session values are present.
            strSQL = "Exec stp_GetPGPrioritySettings '" + SqlQuote(Convert.ToString(Session["UserID"])) + "', 'Y', '" + SqlQuote(Session["GroupId"].ToString()) + "'";
            DataTable dt = dfFetcher.ExecuteTable(strSQL, ref TotalCount, ref strException, 0);
            dfFetcher.CloseConnection();
            gvFASettings.DataSource = dt;
            gvFASettings.DataBind();
            // The same DataTable that was bound is stored, so the grid's row indexes match this
            // table's row indexes in later postbacks.
            Session.Add("PriorityTable", dt);
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocationSettings.aspx", "BindGrid", ex.ToString(), "PG");
        }
    }

    private void SwitchRows(DataTable dt, int i, int j)
    {
        try
        {
            // Swaps the two rows' contents through ItemArray rather than moving the DataRow
            // objects, so each row keeps its position in the collection. For example, swapping
            // rows 2 and 1 makes the grid show them in exchanged order. An invalid index throws
            // before any assignment and is only logged.
            object[] temp = dt.Rows[i].ItemArray;
            object[] temp1 = dt.Rows[j].ItemArray;
            dt.Rows[i].ItemArray = temp1;
            dt.Rows[j].ItemArray = temp;
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocationSettings.aspx", "SwitchRows", ex.ToString(), "PG");
        }
    }

    protected void gvFASettings_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            int RowNoClicked;
            DataTable dt = new DataTable();
            switch (e.CommandName.Trim())
            {
                case "SelectUp":
                    {
                        // The argument is the grid row index written by gvFASettings_RowCreated.
                        // It addresses the stored table directly, and the swap changes that
                        // Session object in place.
                        RowNoClicked = Convert.ToInt32(e.CommandArgument.ToString());
                        dt = (DataTable)Session["PriorityTable"];
                        // The first row cannot move up. The popup is registered and the method
                        // returns before rebinding, so the grid and the stored order stay as they
                        // were.
                        if (RowNoClicked == 0)
                        {
                            Type cstype = this.GetType();
                            Page.ClientScript.RegisterClientScriptBlock(cstype, "ProfileUp", "<script language='javascript'>showModalPopup('" + hidErrMsgTitle.Value + "', 'Product cannot be moved up from the current position', null);</script>");
                            return;
                        }
                        SwitchRows(dt, RowNoClicked, RowNoClicked - 1);
                        break;
                    }
                case "SelectDown":
                    {
                        RowNoClicked = Convert.ToInt32(e.CommandArgument.ToString());
                        dt = (DataTable)Session["PriorityTable"];
                        // Same guard as for moving up, applied to the last row. For example, with
                        // 4 rows, index 3 is refused.
                        if (RowNoClicked == (dt.Rows.Count - 1))
                        {
                            Type cstype = this.GetType();
                            Page.ClientScript.RegisterClientScriptBlock(cstype, "ProfileDown", "<script language='javascript'>showModalPopup('" + hidErrMsgTitle.Value + "', 'Product cannot be moved down from the current position', null);</script>");
                            return;
                        }
                        SwitchRows(dt, RowNoClicked, RowNoClicked + 1);
                        break;
                    }
            }
            // Rebinding shows the swapped order, and storing the table again keeps Session
            // pointing at the reordered table for the next command or submit.
            gvFASettings.DataSource = dt;
            gvFASettings.DataBind();
            Session.Add("PriorityTable", dt);
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocationSettings.aspx", "gvFASettings_RowCommand", ex.ToString(), "PG");
        }
    }
    protected void gvFASettings_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton imgButtonUp = (ImageButton)e.Row.Cells[1].FindControl("imgMoveUp");
                // RowCreated also fires when rows are rebuilt from view state on postback. Setting
                // the index here means each up and down button reports its own row when clicked.
                // Both buttons are looked up in the second cell.
                imgButtonUp.CommandArgument = e.Row.RowIndex.ToString();
                ImageButton imgButtonDn = (ImageButton)e.Row.Cells[1].FindControl("imgMoveDown");
                imgButtonDn.CommandArgument = e.Row.RowIndex.ToString();
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("FundAllocationSettings.aspx", "gvFASettings_RowCreated", ex.ToString(), "PG");
        }
    }
    protected void gvFASettings_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        switch (e.Row.RowType)
        {
            case DataControlRowType.Header:
                for (int iCol = 0; iCol < e.Row.Cells.Count; iCol++)
                {
                    // Only header cells are touched. Each header text is replaced with its
                    // culture-specific name, and data rows are left as bound.
                    e.Row.Cells[iCol].Text = ResourceManager.GetCultureSpecificNames(e.Row.Cells[iCol].Text);
                }
                break;
        }
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        try
        {
            string strSQL = "";
            int TotalCount = 0;
            string strException = "";
            DataFetcher dfFetcher = new DataFetcher(GenericConfigManager.PG_CONN_STRING);
           
            string productCode = "";
            DataTable priorityTable = (DataTable)Session["PriorityTable"];
            // Builds the saved order by appending each row's nProductCode in its current row
            // order, with code "100" written as "1". For example, rows with codes 2, 100 and 3
            // give "213". If the session table is missing, this throws and the catch below shows
            // the error message.
            for (int count = 0; count < priorityTable.Rows.Count; count++)
            {
                if (priorityTable.Rows[count]["nProductCode"].ToString() == "100")
                {
                    productCode = productCode + "1";
                }
                else
                {
                    productCode = productCode + priorityTable.Rows[count]["nProductCode"].ToString();
                }
            }

            strSQL = " Exec stp_InsertPGPrioritySettings '" + SqlQuote(Convert.ToString(Session["UserID"])) + "', '" + SqlQuote(Convert.ToString(Session["GroupId"])) + "', '" + SqlQuote(productCode) + "'";
            // The procedure's TotalCount and strException are filled through ref parameters. They
            // decide which message is shown below.
            dfFetcher.ExecuteScalar(strSQL, ref TotalCount, ref strException);
            dfFetcher.CloseConnection();

            // TotalCount is the success signal here: zero is shown as saved, and any other value
            // is shown as an error with the error text logged.
            if (TotalCount == 0)
                lblText.InnerHtml = "<font color='green'>Priority Settings updated successfully</font>";
            else
            {
                lblText.InnerHtml = "<font color='red'>Error occurred, while updating Priority Settings</font>";
                LogWriter.WriteLog("FundAllocationSettings.aspx", "btnSubmit_Click", strException, "PG");
            }
        }
        catch (Exception ex)
        {
            // Any exception, including a lost session table, produces the same red message as a
            // failed update, and its details are logged.
            lblText.InnerHtml = "<font color='red'>Error occurred, while updating Priority Settings</font>";
            LogWriter.WriteLog("FundAllocationSettings.aspx", "btnSubmit_Click", ex.ToString(), "PG");
        }
    }
}
