/*
 * Edits the qualification records of one enterprise, which are held in table qyzzqkb. The query
 * string gives Enterprise_ID and an optional InnerNo, the session gives the login name, and
 * Qyzz_DetailBLL is rebuilt in Page_Load on every request, before any click handler runs. The BLL
 * supplies rights, drop-down items, loading, saving and the grid SQL. SetBtnVisible toggles
 * between browse mode, with only BT_New shown and the fields disabled, and edit mode, with Save
 * and Cancel shown and the fields enabled. Save and Cancel end with a script that reloads the page
 * without InnerNo, while verify and delete rebind MyDataGrid in place.
 */
namespace EntPerson.QyAndRy.Page
{
    using EntPerson.QyAndRy.BLL;
    using MQCN.Web.Help;
    using SkySword.Web.UI;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Qyzz_Detail : Page
    {
        protected TextBox _SPARK_MODULECODE;
        protected TextBox _SPARK_QUALI_NUM;
        protected Button BT_Cancel;
        protected Button BT_New;
        protected Button BT_Save;
        protected Button BtnVerify;
        protected CheckBox CheckBox_Verify;
        protected HyperLink HyperLink_Edit;
        protected HyperLink HyperLink2;
        protected Label Label_DealMan;
        protected Label Label_msg;
        protected PowerDataGrid MyDataGrid;
        protected DropDownList NONULLDropDownList_level_id;
        protected DropDownList NONULLDropDownList_MainFlag;
        protected DropDownList NONULLDropDownList_type_id;
        protected Qyzz_DetailBLL objQyzz_DetailBLL;
        protected PlaceHolder PlaceHolderTemp;
        protected TextBox TBenterp_nam;

        public Qyzz_Detail()
        {
        }

        private void BT_Cancel_Click(object sender, EventArgs e)
        {
            SparkFunction2.PutNullToControls(this.PlaceHolderTemp);
            SparkFunction2.SetControlEnable(this.PlaceHolderTemp, false);
            this.SetBtnVisible(true);
            // The reload URL carries no InnerNo, so the page reopens with empty fields. Values are
            // URL-encoded; for example, an EnterpriseID of "A&B" becomes "A%26B".
            base.Response.Write("<script>location='Qyzz_Detail.aspx?QyType=" + HttpUtility.UrlEncode(base.Request["QYTYPE"]) + "&Enterprise_ID=" + HttpUtility.UrlEncode(this.objQyzz_DetailBLL.EnterpriseID) + "';</script>");
        }

        private void BT_New_Click(object sender, EventArgs e)
        {
            SparkFunction2.SetControlEnable(this.PlaceHolderTemp, true);
            SparkFunction2.PutNullToControls(this.PlaceHolderTemp);
            this.SetBtnVisible(false);
        }

        private void BT_Save_Click(object sender, EventArgs e)
        {
            // The string returned by the save goes straight into the response before the check
            // below.
            base.Response.Write(this.objQyzz_DetailBLL.SaveChildControlValues(this.PlaceHolderTemp));
            // Only when CheckNull returns false does the page go back to browse mode and reload.
            // Otherwise the entered values stay in edit mode.
            if (!this.objQyzz_DetailBLL.UserInfo.CheckNull(this.PlaceHolderTemp))
            {
                this.SetBtnVisible(true);
                base.Response.Write("<script>location='Qyzz_Detail.aspx?QyType=" + HttpUtility.UrlEncode(base.Request["QYTYPE"]) + "&Enterprise_ID=" + HttpUtility.UrlEncode(this.objQyzz_DetailBLL.EnterpriseID) + "';</script>");
            }
        }

        private void BtnVerify_Click(object sender, EventArgs e)
        {
            base.Response.Write(this.objQyzz_DetailBLL.VerifyItmStatusByGridCells(this.MyDataGrid));
            // The grid is rebound after verifying so the checkboxes show the stored states.
            SparkFunction2.BindPowerDataGrid(this.objQyzz_DetailBLL.UserInfo.ConnectionStringSCIC50, this.objQyzz_DetailBLL.GetBindSql(), this.MyDataGrid);
        }

        /// <summary>
        /// Missing values become empty strings; an empty InnerNo means Page_Load opens no record in
        /// edit mode.
        /// </summary>
        private Qyzz_DetailBLL GetQyzz_DetailBLLObj()
        {
            string tmpLoginName = SparkFunction2.CheckNullToEmpty(base.Session["LoginName"]);
            string tmpEnterprise_ID = SparkFunction2.CheckNullToEmpty(base.Request.QueryString["Enterprise_ID"]);
            string tmpInnerNo = SparkFunction2.CheckNullToEmpty(base.Request.QueryString["InnerNo"]);
            return new Qyzz_DetailBLL(tmpLoginName, tmpEnterprise_ID, tmpInnerNo);
        }

        private void MyDataGrid_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            // Only rows whose cell 2 text equals the same literal used in the MainFlag filter
            // below go through the count check. Other rows are deleted directly.
            if (e.Item.Cells[2].Text == "\x4e3b\x9879")
            {
                // Single quotes in the enterprise id are doubled so they stay inside the SQL
                // string literal; for example, O'Brien becomes O''Brien. A null EnterpriseID
                // becomes empty.
                string strSql = "SELECT Enterprise_ID FROM qyzzqkb WHERE Enterprise_ID = '" + (this.objQyzz_DetailBLL.EnterpriseID ?? string.Empty).Replace("'", "''") + "' AND MainFlag = '\x4e3b\x9879'";
                DataSet ds = this.objQyzz_DetailBLL.UserInfo.SCICDB.ExeSqlForDataSet(strSql, "Table");
                // Exactly one matching row means the row being deleted is the last one, so an
                // alert is written and the method returns before DeleteClick. With two or more
                // matching rows, or none, the delete goes ahead.
                if (ds.Tables[0].Rows.Count == 1)
                {
                    base.Response.Write("<script>alert(\"\x81f3\x5c11\x6709\x4e00\x4e2a\x4e3b\x9879\xff0c\x4e0d\x80fd\x5220\x9664\xff01\");</script>");
                    return;
                }
            }
            // After the delete, the form is cleared and set to browse mode, and the grid is
            // rebound.
            this.objQyzz_DetailBLL.DeleteClick(e, 0);
            this.SetBtnVisible(true);
            SparkFunction2.PutNullToControls(this.PlaceHolderTemp);
            SparkFunction2.BindPowerDataGrid(this.objQyzz_DetailBLL.UserInfo.ConnectionStringSCIC50, this.objQyzz_DetailBLL.GetBindSql(), this.MyDataGrid);
        }

        private void MyDataGrid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Only data rows carry these controls; header, footer and pager rows are skipped.
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                CheckBox ckb = new CheckBox();
                Control tmpControl = e.Item.FindControl("_CheckBox_qyzz_bz");
                ckb = (CheckBox) tmpControl;
                LinkButton btnDel = new LinkButton();
                HyperLink hlkEdit = new HyperLink();
                Control tmpControlForHlkEdit = e.Item.FindControl("HyperLink_Edit");
                Control tmpControlForBtnDelOrView = e.Item.FindControl("LinkButton_Delete");
                hlkEdit = (HyperLink) tmpControlForHlkEdit;
                btnDel = (LinkButton) tmpControlForBtnDelOrView;
                // Without verify right, the verify checkbox is disabled so the row's state cannot
                // be changed from the grid.
                if (!this.objQyzz_DetailBLL.HasVerifyRight)
                {
                    ckb.Enabled = false;
                }
                // A checked row always loses its delete button. For the login type matching the
                // literal the edit link stays enabled, and for every other login type it is
                // disabled too.
                if (ckb.Checked)
                {
                    if (this.objQyzz_DetailBLL.UserInfo.LoginType == "\x7ba1\x7406\x7528\x6237")
                    {
                        btnDel.Enabled = false;
                    }
                    else
                    {
                        btnDel.Enabled = false;
                        hlkEdit.Enabled = false;
                    }
                }
                else
                {
                    // Unchecked rows get a browser confirm before the delete postback.
                    btnDel.Attributes.Add("onclick", "javascript:return confirm('\x786e\x5b9a\x5220\x9664\x5417?');");
                }
            }
        }

        private void Page_Load(object sender, EventArgs e)
        {
            this.objQyzz_DetailBLL = this.GetQyzz_DetailBLLObj();
            this.objQyzz_DetailBLL.SetDataGridItemAttribute();
            // Everything below runs on the first request only; postbacks only rebuild the BLL and
            // the grid item attributes.
            if (!base.IsPostBack)
            {
                this.SetBtnVisible(true);
                SparkFunction2.SetControlEnable(this.PlaceHolderTemp, false);
                if (!this.objQyzz_DetailBLL.HasVerifyRight)
                {
                    this.BtnVerify.Visible = false;
                }
                // No edit right hides every editing button, shows Label_msg and skips the InnerNo
                // branch.
                if (!this.objQyzz_DetailBLL.HasEditRight)
                {
                    this.BT_Save.Visible = false;
                    this.BtnVerify.Visible = false;
                    this.BT_New.Visible = false;
                    this.BT_Cancel.Visible = false;
                    this.Label_msg.Visible = true;
                }
                else if (this.objQyzz_DetailBLL.InnerNo != "")
                {
                    SparkFunction2.SetControlEnable(this.PlaceHolderTemp, true);
                    this.objQyzz_DetailBLL.LoadChildControlValues(this.PlaceHolderTemp);
                    this.SetBtnVisible(false);
                }
                this.TBenterp_nam.Text = this.objQyzz_DetailBLL.EnterpName;
                this.objQyzz_DetailBLL.LoadDropDownListItems(this.NONULLDropDownList_MainFlag);
                this.objQyzz_DetailBLL.LoadDropDownListItems(this.NONULLDropDownList_type_id);
                this.objQyzz_DetailBLL.LoadDropDownListItems(this.NONULLDropDownList_level_id);
                // This runs after the three drop-downs have their items, and it runs whether or
                // not InnerNo is set or edit right exists. When InnerNo is set, it is the second
                // load of the same record.
                this.objQyzz_DetailBLL.LoadChildControlValues(this.PlaceHolderTemp);
                SparkFunction2.BindPowerDataGrid(this.objQyzz_DetailBLL.UserInfo.ConnectionStringSCIC50, this.objQyzz_DetailBLL.GetBindSql(), this.MyDataGrid);
            }
        }

        /// <summary>
        /// With Items.Count at 0 the verify button is hidden; with 1 or more rows it is shown.
        /// </summary>
        private void SetBtnVerify()
        {
            if (this.MyDataGrid.Items.Count < 1)
            {
                this.BtnVerify.Visible = false;
            }
            else
            {
                this.BtnVerify.Visible = true;
            }
        }

        /// <summary>
        /// true gives browse mode, with New shown and the fields disabled. false gives edit mode,
        /// with Save and Cancel shown and the fields enabled.
        /// </summary>
        private void SetBtnVisible(bool abool)
        {
            this.BT_New.Visible = abool;
            this.BT_Save.Visible = !abool;
            this.BT_Cancel.Visible = !abool;
            SparkFunction2.SetControlEnable(this.PlaceHolderTemp, !abool);
        }

        /// <summary>
        /// The handlers are attached before base.OnInit, so they are wired before Load fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.MyDataGrid.DeleteCommand += new DataGridCommandEventHandler(this.MyDataGrid_DeleteCommand);
            this.MyDataGrid.ItemDataBound += new DataGridItemEventHandler(this.MyDataGrid_ItemDataBound);
            this.BtnVerify.Click += new EventHandler(this.BtnVerify_Click);
            this.BT_New.Click += new EventHandler(this.BT_New_Click);
            this.BT_Save.Click += new EventHandler(this.BT_Save_Click);
            this.BT_Cancel.Click += new EventHandler(this.BT_Cancel_Click);
            this.Load += new EventHandler(this.Page_Load);
        }
    }
}
