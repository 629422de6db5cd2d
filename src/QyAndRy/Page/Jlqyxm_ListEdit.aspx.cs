/*
 * Lists records for the enterprise given in the query string, with each control gated by
 * Jlqyxm_ListEditBLL.UserRights. Right [0] allows viewing the page, [1] allows adding, editing and
 * deleting, and [2] allows verifying. The BLL object is built in Page_Load on every request and
 * disposed in Page_Unload. The button, delete and item-bound handlers all use it in between. After
 * saving verification or deleting, the grid is rebound from the BLL's query.
 */
namespace EntPerson.QyAndRy.Page
{
    using System;
    using System.Data.OleDb;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    /// <summary>
    ///		Jlqyxm_ListEdit 的摘要说明。
    /// </summary>
    public class Jlqyxm_ListEdit : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Button Btn_SaveVerify;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.HyperLink HLnk_AddJlqyxm;
        protected System.Web.UI.WebControls.Label Lbl_Msg;
        protected EntPerson.QyAndRy.BLL.Jlqyxm_ListEditBLL objJlqyxm_ListEditBLL;
        protected SkySword.Web.UI.PowerDataGrid PDGrd_Jlqyxm;

        #region 事件处理函数

        /// <summary>
        /// 保存审核状态事件
        /// </summary>
        private void Btn_SaveVerify_Click(object sender, System.EventArgs e)
        {
            // The BLL reads the verify state from the grid rows. The page then writes an alert
            // script and rebinds, so the grid shows the saved state.
            objJlqyxm_ListEditBLL.PostVerifyResult(this.PDGrd_Jlqyxm);
            Response.Write("<script>alert(\"更新审核状态操作完成！\");</script>");
            MQCN.Web.Help.SparkFunction2.BindPowerDataGrid(objJlqyxm_ListEditBLL.ConnectionString, objJlqyxm_ListEditBLL.GetQueryString(), PDGrd_Jlqyxm);
        }
        #endregion

        /// <summary>
        /// 当页面载入时触发
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            string EnterpriseID = MQCN.Web.Help.SparkFunction2.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]);
            object objLogin = Session["LoginName"];
            // The BLL is built before the IsPostBack check because the postback handlers that run
            // after Load also need it.
            objJlqyxm_ListEditBLL = new EntPerson.QyAndRy.BLL.Jlqyxm_ListEditBLL(objLogin, EnterpriseID);
            // The add link carries the BLL's Enterprise_ID rather than the raw query string value.
            HLnk_AddJlqyxm.NavigateUrl = "Jlzcy_ListEdit.aspx?Enterprise_ID=" + objJlqyxm_ListEditBLL.Enterprise_ID;
            if (!IsPostBack)
            {
                // Without right [0], the form is hidden and the message label shown instead. The
                // grid is still bound below.
                if (objJlqyxm_ListEditBLL.UserRights[0] == false)
                {
                    Form1.Visible = false;
                    Lbl_Msg.Visible = true;
                }
                // 添加删除   修改
                if (objJlqyxm_ListEditBLL.UserRights[1])
                {
                    HLnk_AddJlqyxm.Visible = true;
                    // Columns 8 and 9 are shown only with right [1]. These indexes must match the
                    // column order in the grid markup.
                    PDGrd_Jlqyxm.Columns[8].Visible = true;
                    PDGrd_Jlqyxm.Columns[9].Visible = true;
                }
                // 审核
                if (objJlqyxm_ListEditBLL.UserRights[2])
                    Btn_SaveVerify.Visible = true;

                MQCN.Web.Help.SparkFunction2.BindPowerDataGrid(objJlqyxm_ListEditBLL.ConnectionString, objJlqyxm_ListEditBLL.GetQueryString(), PDGrd_Jlqyxm);
            }
        }

        /// <summary>
        /// 回首首位，在此进行回收资源
        /// </summary>
        private void Page_Unload(object sender, System.EventArgs e)
        {
            // The BLL is disposed once the page has rendered.
            objJlqyxm_ListEditBLL.Dispose();
        }

        /// <summary>
        /// 当数据项删除动作触发时
        /// </summary>
        private void PDGrd_Jlqyxm_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // The delete is refused on the server without right [1], even if a delete command
            // reaches the grid.
            if (!objJlqyxm_ListEditBLL.UserRights[1])
                return;

            // 删除真正的数据
            objJlqyxm_ListEditBLL.DeleteJlqyxmByRecID(e.Item.Cells[0].Text);

            // 绑定
            MQCN.Web.Help.SparkFunction2.BindPowerDataGrid(objJlqyxm_ListEditBLL.ConnectionString, objJlqyxm_ListEditBLL.GetQueryString(), PDGrd_Jlqyxm);

        }

        private void PDGrd_Jlqyxm_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Only data rows are handled; header, footer and pager rows have no checkbox to find.
            if (e.Item.ItemType == ListItemType.Item | e.Item.ItemType == ListItemType.AlternatingItem)
            {
                CheckBox ChB_Verify = (CheckBox)e.Item.FindControl("ChB_Verify");
                if (objJlqyxm_ListEditBLL.UserRights[2])
                    ChB_Verify.Enabled = true;
                if (objJlqyxm_ListEditBLL.UserRights[1])
                {
                    HyperLink HLnk_Edit = (HyperLink)e.Item.FindControl("HLnk_Edit");
                    LinkButton LnkBtn_Delete = (LinkButton)e.Item.FindControl("LnkBtn_Delete");
                    // A user with edit rights but not verify rights cannot edit or delete rows
                    // already marked verified. Any other row's delete link asks for confirmation
                    // first.
                    if (ChB_Verify.Checked && objJlqyxm_ListEditBLL.UserRights[2] == false)
                    {
                        HLnk_Edit.Enabled = false;
                        LnkBtn_Delete.Enabled = false;
                    }
                    else
                        LnkBtn_Delete.Attributes.Add("onclick", "javascript:return confirm('确定删除吗?');");
                }
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            // 此方法不可使用代码编辑器修改
            this.PDGrd_Jlqyxm.DeleteCommand += new DataGridCommandEventHandler(this.PDGrd_Jlqyxm_DeleteCommand);
            this.PDGrd_Jlqyxm.ItemDataBound += new DataGridItemEventHandler(this.PDGrd_Jlqyxm_ItemDataBound);
            this.Btn_SaveVerify.Click += new System.EventHandler(this.Btn_SaveVerify_Click);
            this.Unload += new System.EventHandler(this.Page_Unload);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
