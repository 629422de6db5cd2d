/*
 * Editable list of the accident records for one item. Each request builds the BLL from Itm_Number
 * and the session login name. Three UserRights flags shape the page. Index 0 false hides the form
 * and shows Lbl_Msg. Index 1 reveals the add link, grid columns 7 and 8, and the edit and delete
 * controls in each row. Index 2 reveals the verify button and the checkboxes. The grid is bound
 * with the BLL's connection string and query, and it is rebound after saving verify states and
 * after each delete so it shows the stored state. Unload disposes the BLL.
 */
namespace EntPerson.Cxxm.Page
{
    using System;
    using System.Data.Common;
    using System.Web;
    using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using MQCN.Web.Help;

    /// <summary>
    /// Aqsg_ListEdit 的摘要说明。
    /// </summary>
    public partial class Aqsg_ListEdit : System.Web.UI.Page
    {
        protected EntPerson.Cxxm.BLL.Aqsg_ListEditBLL objAqsg_ListEditBLL;
        protected System.Web.UI.WebControls.Button Btn_SaveVerify;
        protected SkySword.Web.UI.PowerDataGrid PDGrd_Aqsg;
        protected System.Web.UI.WebControls.HyperLink HLnk_AddAqsg;
        protected System.Web.UI.WebControls.Label Lbl_Msg;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            string Itm_Number = SparkFunction2.CheckNullToEmpty(Request.QueryString["Itm_Number"]);
            object LoginName = Session["LoginName"];
            objAqsg_ListEditBLL = new EntPerson.Cxxm.BLL.Aqsg_ListEditBLL(LoginName, Itm_Number);
            HLnk_AddAqsg.NavigateUrl = "Aqsg_DetailEdit.aspx?Itm_Number=" + objAqsg_ListEditBLL.Itm_Number;

            if (!IsPostBack)
            {
                // Only the form is hidden here. The grid is still bound further down whatever the
                // rights are.
                if (!objAqsg_ListEditBLL.UserRights[0])
                {
                    Form1.Visible = false;
                    Lbl_Msg.Visible = true;
                }

                if (objAqsg_ListEditBLL.UserRights[1])
                {
                    HLnk_AddAqsg.Visible = true;
                    PDGrd_Aqsg.Columns[7].Visible = true;
                    PDGrd_Aqsg.Columns[8].Visible = true;
                }

                if (objAqsg_ListEditBLL.UserRights[2])
                    Btn_SaveVerify.Visible = true;
                
                SparkFunction2.BindPowerDataGrid(objAqsg_ListEditBLL.ConnectionString, objAqsg_ListEditBLL.GetQueryString(), PDGrd_Aqsg);
            }
        }

        private void Btn_SaveVerify_Click(object sender, System.EventArgs e)
        {
            objAqsg_ListEditBLL.PostVerifyResult(PDGrd_Aqsg);

            // The alert is written whatever PostVerifyResult did. The rebind that follows shows
            // what was actually stored.
            Response.Write(@"<script>alert(""更新审核状态操作完成！"");</script>");
            SparkFunction2.BindPowerDataGrid(objAqsg_ListEditBLL.ConnectionString, objAqsg_ListEditBLL.GetQueryString(), PDGrd_Aqsg);

        }

        private void PDGrd_Aqsg_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Only data rows contain the checkboxes and links. Header, footer and other row types
            // would make FindControl return null.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                CheckBox ChB_Verify = (CheckBox)e.Item.FindControl("ChB_Verify");
                CheckBox ChB_Sfgs = (CheckBox)e.Item.FindControl("ChB_Sfgs");

                if (objAqsg_ListEditBLL.UserRights[2])
                {
                    ChB_Verify.Enabled = true;

                    // The second checkbox becomes editable only on rows that are already verified,
                    // and only for users holding right 2.
                    if (ChB_Verify.Checked)
                        ChB_Sfgs.Enabled = true;
                }

                if (objAqsg_ListEditBLL.UserRights[1])
                {
                    HyperLink HLnk_Edit = (HyperLink)e.Item.FindControl("HLnk_Edit");
                    LinkButton LnkBtn_Delete = (LinkButton)e.Item.FindControl("LnkBtn_Delete");
                    // For example, if right 1 is true, right 2 is false and the row is verified,
                    // both edit and delete are disabled. In every other case, users with right 1
                    // get a browser confirm before the delete posts back.
                    if (ChB_Verify.Checked && (!objAqsg_ListEditBLL.UserRights[2]))
                    {
                        HLnk_Edit.Enabled = false;
                        LnkBtn_Delete.Enabled = false;
                    }
                    else
                        LnkBtn_Delete.Attributes.Add("onclick", "javascript:return confirm('确定删除吗?');");
                }
            }
        }

        private void Page_Unload(object sender, System.EventArgs e)
        {
            objAqsg_ListEditBLL.Dispose();
        }

        private void PDGrd_Aqsg_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // The key is read from the text of the first cell, so column 0 must render the
            // Accident_ID as plain cell text.
            objAqsg_ListEditBLL.DeleteAccidentByAccident_ID(e.Item.Cells[0].Text);

            SparkFunction2.BindPowerDataGrid(objAqsg_ListEditBLL.ConnectionString, objAqsg_ListEditBLL.GetQueryString(), PDGrd_Aqsg);
        }

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// 创建设计器支持所需的代码。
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
			this.Btn_SaveVerify.Click += new System.EventHandler(this.Btn_SaveVerify_Click);
			this.PDGrd_Aqsg.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.PDGrd_Aqsg_ItemDataBound);
			this.PDGrd_Aqsg.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PDGrd_Aqsg_DeleteCommand);
			this.Unload += new System.EventHandler(this.Page_Unload);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
