/*
 * Edits the administrative penalty records of one enterprise. The query string gives the
 * enterprise and an optional penalty id, the session gives the login name, and Qyxzcf_DetailBLL,
 * built anew on every request in Page_Load, supplies rights, data, saving and the grid SQL. Load
 * fires before postback click handlers, so every handler can rely on objQyxzcf_DetailBLL being
 * set. SetBtnVisible switches between browse mode, with only New shown and the fields disabled,
 * and edit mode, with Save and Cancel shown and the fields enabled. Save and Cancel end with a
 * script that reloads the page, while the grid actions rebind MyDataGrid in place.
 */
namespace EntPerson.QyAndRy.Page
{
    using EntPerson.QyAndRy.BLL;
    using MQCN.Web.Help;
    using SkySword.Web.UI;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public partial class Qyxzcf_Detail : Page
    {
        protected Button btnCancel;
        protected Button btnNew;
        protected Button btnSave;
        protected Button Btn_Gs;
        protected Button BtnVerify;
        protected CompareValidator Comparevalidator1;
        protected DropDownList NONULLDropDownList_cfbm;
        protected TextBox NONULLTextBox_cfzl;
        protected PowerDataGrid MyDataGrid;
        protected PlaceHolder PlaceHolderTemp;
        protected Label status;
        protected TextBox TBenterp_nam;
        protected TextBox TextBox_cfqk;
        protected TextBox TextBox_cfrq;
        protected Label Label_msg;
        protected Qyxzcf_DetailBLL objQyxzcf_DetailBLL;

        private void Page_Load(object sender, EventArgs e)
        {
            this.objQyxzcf_DetailBLL = this.GetQyxzcf_DetailBLLObj();
            this.objQyxzcf_DetailBLL.SetDataGridItemAttribute();
            // The setup below runs only on the first request; on postbacks only the BLL object and
            // the grid item attributes are set up again.
            if (!base.IsPostBack)
            {
                this.objQyxzcf_DetailBLL.LoadDropDownListItems(this.NONULLDropDownList_cfbm);
                this.SetBtnVisible(true);
                // Without verify right, both the verify button and Btn_Gs are hidden.
                if (!this.objQyxzcf_DetailBLL.HasVerifyRight)
                {
                    this.BtnVerify.Visible = false;
                    this.Btn_Gs.Visible = false;
                }
                // With no edit right, every editing button is hidden and Label_msg is shown, and
                // the else branch is skipped, so a given penalty_id is not loaded.
                if (!this.objQyxzcf_DetailBLL.HasEditRight)
                {
                    this.btnSave.Visible = false;
                    this.BtnVerify.Visible = false;
                    this.btnNew.Visible = false;
                    this.btnCancel.Visible = false;
                    this.Label_msg.Visible = true;
                }
                else if (this.objQyxzcf_DetailBLL.Penalty_id != "")
                {
                    this.objQyxzcf_DetailBLL.LoadChildControlValues(this.PlaceHolderTemp);
                    this.SetBtnVisible(false);
                }
                this.TBenterp_nam.Text = this.objQyxzcf_DetailBLL.EnterpName;
                this.BindGrid();
            }
        }

        /// <summary>
        /// Missing session or query values become empty strings, so the BLL never receives null
        /// from here.
        /// </summary>
        private Qyxzcf_DetailBLL GetQyxzcf_DetailBLLObj()
        {
            string userName = SparkFunction2.CheckNullToEmpty(base.Session["LoginName"]);
            string penalty_id = SparkFunction2.CheckNullToEmpty(base.Request.QueryString["penalty_id"]);
            string enterprise_id = SparkFunction2.CheckNullToEmpty(base.Request.QueryString["Enterprise_ID"]);
            return new Qyxzcf_DetailBLL(userName, enterprise_id, penalty_id);
        }

        private void BindGrid()
        {
            SparkFunction2.BindPowerDataGrid(this.objQyxzcf_DetailBLL.UserInfo.ConnectionStringSCIC50, this.objQyxzcf_DetailBLL.GetBindSql(), this.MyDataGrid);
        }

        /// <summary>
        /// The reload URL carries no penalty_id, so the reloaded page opens with no record
        /// selected. Request["QYTYPE"] searches the query string, form, cookies and server
        /// variables. UrlEncode escapes the values; for example, an EnterpriseID of "A&amp;B"
        /// becomes "A%26B".
        /// </summary>
        private void Reload()
        {
            base.Response.Write("<script>location='Qyxzcf_Detail.aspx?QyType=" + HttpUtility.UrlEncode(base.Request["QYTYPE"]) + "&Enterprise_ID=" + HttpUtility.UrlEncode(this.objQyxzcf_DetailBLL.EnterpriseID) + "';</script>");
        }

        private void SetBtnVisible(bool abool)
        {
            this.btnNew.Visible = abool;
            this.btnSave.Visible = !abool;
            this.btnCancel.Visible = !abool;
            SparkFunction2.SetControlEnable(this.PlaceHolderTemp, !abool);
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            SparkFunction2.PutNullToControls(this.PlaceHolderTemp);
            this.SetBtnVisible(false);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The string returned by the save is written straight into the response before the
            // check below.
            base.Response.Write(this.objQyxzcf_DetailBLL.SaveChildControlValues(this.PlaceHolderTemp));
            // The page returns to browse mode and reloads only when CheckNull returns false.
            // Otherwise it stays in edit mode with the entered values.
            if (!this.objQyxzcf_DetailBLL.UserInfo.CheckNull(this.PlaceHolderTemp))
            {
                this.SetBtnVisible(true);
                this.Reload();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            SparkFunction2.PutNullToControls(this.PlaceHolderTemp);
            this.SetBtnVisible(true);
            this.Reload();
        }

        /// <summary>
        /// After the delete, the form is cleared and put back into browse mode, and the grid is
        /// rebound so the removed row disappears.
        /// </summary>
        private void MyDataGrid_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
            this.objQyxzcf_DetailBLL.DeleteClick(e, 2);
            this.SetBtnVisible(true);
            SparkFunction2.PutNullToControls(this.PlaceHolderTemp);
            this.BindGrid();
        }

        private void MyDataGrid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager rows lack these controls, so only data rows are handled.
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                CheckBox ckbVerify = (CheckBox) e.Item.FindControl("_CheckBox_xzcf_bz");
                CheckBox ckbGs = (CheckBox) e.Item.FindControl("_CheckBox_sfgs_bz");
                HyperLink hlkEdit = (HyperLink) e.Item.FindControl("HyperLink_Edit");
                LinkButton btnDel = (LinkButton) e.Item.FindControl("LinkButton_Delete");
                if (!this.objQyxzcf_DetailBLL.HasVerifyRight)
                {
                    ckbVerify.Enabled = false;
                    ckbGs.Enabled = false;
                }
                // A verified row can no longer be deleted. The login-type check below runs after
                // the rights check, so for the matching login type it re-enables ckbGs even when
                // verify right is missing.
                if (ckbVerify.Checked)
                {
                    btnDel.Enabled = false;
                    if (this.objQyxzcf_DetailBLL.UserInfo.LoginType == "管理用户")
                    {
                        ckbGs.Enabled = true;
                    }
                    else
                    {
                        ckbGs.Enabled = false;
                        hlkEdit.Enabled = false;
                    }
                }
                else
                {
                    // Unverified rows get a browser confirm before the delete postback; answering
                    // cancel makes the handler return false and stops the postback.
                    ckbGs.Enabled = false;
                    btnDel.Attributes.Add("onclick", "javascript:return confirm('确定删除吗?');");
                }
            }
        }

        private void Btn_Gs_Click(object sender, EventArgs e)
        {
            // The BLL reads the checkbox states from the grid cells, and the grid is rebound
            // afterwards so it shows the stored states.
            base.Response.Write(this.objQyxzcf_DetailBLL.GsItmStatusByGridCells(this.MyDataGrid));
            this.BindGrid();
        }

        private void BtnVerify_Click(object sender, EventArgs e)
        {
            // This follows the same pattern as Btn_Gs_Click: the BLL reads the verify checkboxes
            // from the grid, and the grid is rebound afterwards.
            base.Response.Write(this.objQyxzcf_DetailBLL.VerifyItmStatusByGridCells(this.MyDataGrid));
            this.BindGrid();
        }

        /// <summary>
        /// The handlers are attached before base.OnInit, so they are wired before Load fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.MyDataGrid.DeleteCommand += new DataGridCommandEventHandler(this.MyDataGrid_DeleteCommand);
            this.MyDataGrid.ItemDataBound += new DataGridItemEventHandler(this.MyDataGrid_ItemDataBound);
            this.Btn_Gs.Click += new System.EventHandler(this.Btn_Gs_Click);
            this.BtnVerify.Click += new System.EventHandler(this.BtnVerify_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
