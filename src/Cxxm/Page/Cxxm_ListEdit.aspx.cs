/*
 * Lists the market's own projects in a grid with query, delete, edit, print and verification, and
 * reshapes the grid by the PageType query value and the user's rights. Page_Load builds the
 * business object on every request from PageType and the session login name. On the first request
 * only, it fills the query drop-downs, sets column visibility and link targets, and binds the
 * grid. Search, delete and save-verify all end in BindPDGrd, which rebuilds the SQL clause from
 * the query controls each time. ItemDataBound then enables or disables per-row controls, and
 * Page_Unload disposes the business object.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MQCN.Web.Help;
using SkySword.Web.UI;
using EntPerson.Cxxm.BLL;
//***********以下是水晶报表的引用************
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace EntPerson.Cxxm.Page
{
	/// <summary>
	/// Cxxm_ListEdit 的摘要说明
	/// 可维护的"市场自有项目列表"，包括查询、删除（登记提交之前）、修改、打印，
	/// 适用于"项目登记"、"评奖评优"、"行政处罚"、"质量事故"、"安全事故"、"合同管理"
	/// </summary>
	public class Cxxm_ListEdit : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox BEGINDATETEXTBOX_fzrq;
		protected System.Web.UI.WebControls.Button Btn_SaveVerify;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator2;
		protected System.Web.UI.WebControls.DropDownList DDL_gclb;
		protected System.Web.UI.WebControls.DropDownList DDL_sfsh;
		protected System.Web.UI.WebControls.DropDownList DDL_ssxz;
		protected System.Web.UI.WebControls.DropDownList DDL_tzlb;
		protected System.Web.UI.WebControls.TextBox ENDDATETEXTBOX_fzrq;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.HyperLink HLnk_AddCxxm;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_Search;
		protected System.Web.UI.WebControls.Label Lbl_Msg;
		protected System.Web.UI.WebControls.LinkButton LnkBtn_QySum;
		protected System.Web.UI.WebControls.LinkButton LnkBtn_XmSum;
		/// <summary>
		/// Rebuilt in every Page_Load because the click and grid handlers that run on postbacks all
		/// call into it. It is disposed in Page_Unload.
		/// </summary>
		private EntPerson.Cxxm.BLL.Cxxm_ListEditBLL objCxxm_ListEditBLL;
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Cxxm;
		protected System.Web.UI.WebControls.PlaceHolder PH_CxxmQuery;
		protected System.Web.UI.WebControls.PlaceHolder PH_Sfsh;
		protected System.Web.UI.WebControls.TextBox TB_gcmc;
		protected System.Web.UI.WebControls.TextBox TB_jldw;
		protected System.Web.UI.WebControls.TextBox TB_jldwfzr;
		protected System.Web.UI.WebControls.TextBox TB_jsdw;
		protected System.Web.UI.WebControls.TextBox TB_sgdw;
		protected System.Web.UI.WebControls.TextBox TB_sgxkzbh;
		protected System.Web.UI.WebControls.TextBox TB_xmjl;
		
		#region 被调用的函数

		/// <summary>
		/// Builds the clause from the controls inside PH_CxxmQuery, adds the verification filter
		/// when it applies, and binds. The issue_bz filter is added only when a value is chosen and
		/// PH_Sfsh is visible, which Page_Load sets only for XMDJ. Single quotes in the value are
		/// doubled. ORDER BY is appended last, so any new filter must go before it. Example: value
		/// "1" gives a clause ending in " AND cxxmjbqkb.issue_bz = '1' ORDER BY sbrq DESC".
		/// </summary>
		private void BindPDGrd()
		{
			string strWhereClause = objCxxm_ListEditBLL.GetQueryString(PH_CxxmQuery);
			if (DDL_sfsh.SelectedValue != string.Empty && PH_Sfsh.Visible)
				strWhereClause += " AND cxxmjbqkb.issue_bz = '" + DDL_sfsh.SelectedValue.Replace("'", "''") + "'";
			strWhereClause += " ORDER BY sbrq DESC";
			//绑定数据网格
			SparkFunction2.BindPowerDataGrid(objCxxm_ListEditBLL.ConnectionString, strWhereClause, PDGrd_Cxxm);
		}

        #endregion

        #region 事件及响应函数

        /// <summary>
        /// Hands the grid to PostVerifyResult, writes an alert script into the response, then
        /// rebinds the grid after the update.
        /// </summary>
        private void Btn_SaveVerify_Click(object sender, System.EventArgs e)
		{
			objCxxm_ListEditBLL.PostVerifyResult(PDGrd_Cxxm);
			//返回前台
			Response.Write("<script>alert(\"更新审核状态操作完成！\");</script>");
			BindPDGrd();
		}

        /// <summary>
        /// Only rebinds. New query values take effect because BindPDGrd reads the query controls on
        /// every call.
        /// </summary>
        private void ImgBtn_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			BindPDGrd();
		}
        #endregion

        #region 窗口加载/初始化/卸载函数

		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the control and page event handlers
		/// are attached before those events fire.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

        private void InitializeComponent()
		{    
			this.ImgBtn_Search.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_Search_Click);
			this.LnkBtn_QySum.Click += new System.EventHandler(this.LnkBtn_QySum_Click);
			this.LnkBtn_XmSum.Click += new System.EventHandler(this.LnkBtn_XmSum_Click);
			this.PDGrd_Cxxm.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PDGrd_Cxxm_DeleteCommand);
			this.PDGrd_Cxxm.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.PDGrd_Cxxm_ItemDataBound);
			this.Btn_SaveVerify.Click += new System.EventHandler(this.Btn_SaveVerify_Click);
			this.Unload += new System.EventHandler(this.Page_Unload);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		/// <summary>
		/// Opens the per-company summary page in a new window through an inline script. No query
		/// values are passed to it.
		/// </summary>
		private void LnkBtn_QySum_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>window.open('Cxxm_QySum.aspx', '', 'top=50, left=50, width=720, height=500, menubar=no, resizable=no, scrollbars=yes, toolbar=no, location=no');</script>");
		}

		private void LnkBtn_XmSum_Click(object sender, System.EventArgs e)
		{
			// GetXmSum must return at least five strings, because indices 0 to 4 are read. They
			// become SumInfo0 to SumInfo4 in the URL, the same five keys Cxxm_XmSum reads back.
			string[] strSumInfo = objCxxm_ListEditBLL.GetXmSum(PH_CxxmQuery);
			string strResponse = "<script>window.open('Cxxm_XmSum.aspx?SumInfo0=" + strSumInfo[0];
			for (int index = 1; index < 5; index++)
				strResponse += "&SumInfo" + index + "=" + strSumInfo[index];
			strResponse += "', '', 'top=50, left=50, width=720, height=500, menubar=no, resizable=no, scrollbars=yes, toolbar=no, location=no');</script>";
			Response.Write(strResponse);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			//从网址的查询字符串中获得操作类型
			string strPageType=SparkFunction2.CheckNullToEmpty(Request.QueryString["PageType"]);

			//*************************
			//# 初始化业务逻辑层对象
			//从会话中获得用户登录名
			object objLoginName = Session["LoginName"];
			// Constructed on postbacks too, because the event handlers need it. Session returns
			// null when LoginName is absent, and that value is passed on as it is.
			objCxxm_ListEditBLL= new EntPerson.Cxxm.BLL.Cxxm_ListEditBLL(objLoginName, strPageType);

			//***********************************
			//# 初始化DropDownList
			if (!IsPostBack)
			{
				//加载DropDownList
				objCxxm_ListEditBLL.LoadDropDownListItems(PH_CxxmQuery);
				
				// UserRights[0] turns column 2 into a link to Cxxm_DetailView, keyed by itm_number
				// and opening in a new window.
				if(objCxxm_ListEditBLL.UserRights[0])
				{
					//显示总览，并且点敲项目名称后，显示该项目的详细数据
					((HyperLinkColumn)PDGrd_Cxxm.Columns[2]).Target = "_blank";
					((HyperLinkColumn)PDGrd_Cxxm.Columns[2]).DataNavigateUrlField = "itm_number";
					((HyperLinkColumn)PDGrd_Cxxm.Columns[2]).DataNavigateUrlFormatString = "Cxxm_DetailView.aspx?Itm_Number={0}";
				}

				//根据操作类型设置窗口外观
				string strRedirectPath = string.Empty;
				string strPageTypeShow = string.Empty;
				// The column numbers follow the grid's declared column order, so reordering
				// columns in the markup means changing them here. XMDJ shows column 8 and hides
				// column 12. With UserRights[1] it also shows the add link and columns 9 to 11,
				// and with UserRights[2] the verify button and both summary links. The other types
				// only choose the header text and target page for column 12, and an unknown type
				// leaves both empty.
				switch (objCxxm_ListEditBLL.PageType)
				{
					case "XMDJ":
						PDGrd_Cxxm.Columns[8].Visible = true;	//显示"是否提交字段"
						PDGrd_Cxxm.Columns[12].Visible = false;	//不显示关联操作列
						if(objCxxm_ListEditBLL.UserRights[1])
						{
							HLnk_AddCxxm.Visible = true;		//显示"增加项目"超链接
							PDGrd_Cxxm.Columns[9].Visible = true;	//显示"编辑"超链接
							PDGrd_Cxxm.Columns[10].Visible = true;	//显示"删除"超链接
							PDGrd_Cxxm.Columns[11].Visible = true;	//显示"打印"超链接
						}
						PH_Sfsh.Visible = true;			//显示"是否审核"下拉列表框
						if(objCxxm_ListEditBLL.UserRights[2])
						{
							Btn_SaveVerify.Visible = true;		//显示"保存审核"按钮
							LnkBtn_QySum.Visible = true;		//显示"各企业统计"按钮
							LnkBtn_XmSum.Visible = true;		//显示"查询项目统计"按钮
						}
						break;
					case "PJPY":
						strPageTypeShow = "评奖评优";
						strRedirectPath = "Pjpy_ListEdit.aspx?Itm_Number={0}";
						break;
					case "XZCF":
						strPageTypeShow = "行政处罚";
						strRedirectPath = "Xzcf_ListEdit.aspx?Itm_Number={0}";
						break;
					case "ZLSG":
						strPageTypeShow = "质量事故";
						strRedirectPath = "Zlsg_ListEdit.aspx?Itm_Number={0}";
						break;
					case "AQSG":
						strPageTypeShow = "安全事故";
						strRedirectPath = "Aqsg_ListEdit.aspx?Itm_Number={0}";
						break;
					case "HTGL":
						strPageTypeShow = "合同管理";
						strRedirectPath = "Htgl_DetailEdit.aspx?Itm_Number={0}";
						break;
					default : break;
				}	

				//如果是企业登陆，则删除"类型"列
				if(objCxxm_ListEditBLL.LoginType == "企业用户")
					PDGrd_Cxxm.Columns[4].Visible = false;

				//如果不是项目登记，则要检验当前用户是否有权限查看，并设置超链接状态
				if(objCxxm_ListEditBLL.PageType != "XMDJ")
				{
					// Without UserRights[0], a non-XMDJ user sees only the message label because
					// the whole form is hidden. The grid is still bound below.
					if(objCxxm_ListEditBLL.UserRights[0] == false)
					{
						Form1.Visible = false;
						Lbl_Msg.Visible = true;
					}
					//设置"评奖评优、行政处罚等"列的标题名及链接的字段和目标页面
					((HyperLinkColumn)PDGrd_Cxxm.Columns[12]).HeaderText = strPageTypeShow;
					((HyperLinkColumn)PDGrd_Cxxm.Columns[12]).Text = strPageTypeShow;
					((HyperLinkColumn)PDGrd_Cxxm.Columns[12]).DataNavigateUrlField = "itm_number";
					((HyperLinkColumn)PDGrd_Cxxm.Columns[12]).DataNavigateUrlFormatString = strRedirectPath;
				}

				//第一次运行时执行查询功能
				BindPDGrd();
			}
		}

		private void Page_Unload(object sender, System.EventArgs e)
		{
			//************************
			//# 对象资源释放
			objCxxm_ListEditBLL.Dispose();
		}
		#endregion

		#region PDGrd_Cxxm 事件处理
		/// <summary>
		/// Cells[0] must hold the item number, so the grid's first column has to stay the key
		/// column. The grid is rebound after the delete so the removed row disappears.
		/// </summary>
		private void PDGrd_Cxxm_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//调用删除函数
			objCxxm_ListEditBLL.DeleteCxxmByItm_Number(e.Item.Cells[0].Text);
			//重新绑定数据
			BindPDGrd();
		}

		private void PDGrd_Cxxm_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{	
			// The second if has no braces, so it and its block form the whole body of the first.
			// Only data rows on XMDJ pages are touched, and header and footer rows are skipped.
			if(objCxxm_ListEditBLL.PageType == "XMDJ")
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{	
				// FindControl expects each row template to contain ChB_Verify, HLnk_Edit,
				// HLnk_Print and LnkBtn_Delete. The checkbox is enabled only with UserRights[2].
				System.Web.UI.WebControls.CheckBox ChB_Verify = (System.Web.UI.WebControls.CheckBox)e.Item.FindControl("ChB_Verify");
				if(objCxxm_ListEditBLL.UserRights[2])
					ChB_Verify.Enabled = true;	//可审核权限
				if(objCxxm_ListEditBLL.UserRights[1])
				{
					HyperLink HLnk_Edit = (HyperLink)e.Item.FindControl("HLnk_Edit");
					HyperLink HLnk_Print = (HyperLink)e.Item.FindControl("HLnk_Print");
					LinkButton LnkBtn_Delete = (LinkButton)e.Item.FindControl("LnkBtn_Delete");
					// A verified row locks edit and delete for a user without UserRights[2]. In
					// every other case, delete gets a browser confirm prompt that the user can
					// cancel.
					if(ChB_Verify.Checked && !objCxxm_ListEditBLL.UserRights[2])
					{
						HLnk_Edit.Enabled = false;
						LnkBtn_Delete.Enabled = false;
					}
					else
						LnkBtn_Delete.Attributes.Add("onclick", "javascript:return confirm('删除该项目将删除所有与该项目相关的数据，确定删除吗?');");

					// Print is only switched on here, never off, for verified rows when the login
					// type is "管理用户". Otherwise its state comes from the grid template.
					if(ChB_Verify.Checked && objCxxm_ListEditBLL.LoginType == "管理用户")
						HLnk_Print.Enabled = true;	//可打印
				}
			}

		}


        #endregion
    }
}
