/*
 * Lists personnel basic-information records in a PowerDataGrid. The query and rights come from a
 * Ryjbqk_ListBLL built on every request from the session login and the query string. On the first
 * request Page_Load sets column and button visibility by operate type, stores the query in
 * ViewState under "_SPARK_QUERYSTRING" and binds the grid. Search replaces that stored query.
 * Delete and verify rebind from it, so the grid keeps the last filter across postbacks.
 * SetBtnVerify shows the verify button only when rows exist and an ADMIN-mode management user is
 * logged in.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using MQCN.Web.Help;
using SkySword.Web.UI;
using EntPerson.QyAndRy.BLL;
using DBHandler;


namespace EntPerson.QyAndRy.Page
{
		/// <summary>
		/// 人员基本情况列表
		/// </summary>
	public class Ryjbqk_List : System.Web.UI.Page
	{
		# region "控件"
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolderSearch;
		protected System.Web.UI.WebControls.PlaceHolder PH_Sfsh;
		#endregion

		#region 窗体已经变成控件变量
		protected SkySword.Web.UI.PowerDataGrid MyDataGrid;
		/// <summary>
		/// Rebuilt in every Page_Load, which runs before the click and grid events, so every
		/// handler below can rely on it being set.
		/// </summary>
		protected EntPerson.QyAndRy.BLL.Ryjbqk_ListBLL objRyjbqk_ListBLL;
		protected System.Web.UI.WebControls.Label Label_ryType;
		protected System.Web.UI.WebControls.Button BtnVerify;
		protected System.Web.UI.WebControls.ImageButton IBSearch;
		protected System.Web.UI.WebControls.TextBox TextBox_numb;
		protected System.Web.UI.WebControls.TextBox TB_enterp_nam;
		protected System.Web.UI.WebControls.DropDownList DropDownList_Issue_bz;
		protected System.Web.UI.WebControls.TextBox TextBox_name;
		protected System.Web.UI.WebControls.TextBox TextBox_sfzh;
		protected System.Web.UI.WebControls.TextBox TB_Zy;
		protected System.Web.UI.WebControls.TextBox TB_qualigrade;
		#endregion

		#region 变量区
		protected System.Web.UI.WebControls.HyperLink HL_ADDMAN;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		/// <summary>
		/// Base query from the BLL, recomputed on each request; only the ViewState copy survives
		/// postbacks.
		/// </summary>
		private string sqlStr;
		/// <summary>
		/// Filled as a side effect of GetRyjbqk_ListBLLObj; Page_Load reads it for the ADMIN check
		/// only after that call.
		/// </summary>
		private string loginName;
		#endregion


		#region 构造函数
		public Ryjbqk_List()
		{
			sqlStr = string.Empty;
		}
		#endregion

		#region 生成对象
		/// <summary>
		/// Each value passes through CheckNullToEmpty before reaching the BLL constructor, and the
		/// login name is also kept in loginName for Page_Load.
		/// </summary>
		private EntPerson.QyAndRy.BLL.Ryjbqk_ListBLL GetRyjbqk_ListBLLObj()
		{
			loginName = SparkFunction2.CheckNullToEmpty(Session["LoginName"]);
			string ryType = SparkFunction2.CheckNullToEmpty(Request.QueryString["RyType"]);
			string qytype = SparkFunction2.CheckNullToEmpty(Request.QueryString["QyType"]);
			string operateType = SparkFunction2.CheckNullToEmpty(Request.QueryString["OperateType"]);
			string enterpriseID = SparkFunction2.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]);
			return new Ryjbqk_ListBLL(loginName,operateType,ryType,qytype,enterpriseID);
		}
		#endregion


		#region 页面加载事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Set on every request from the raw query values; QueryString lookup ignores case, so
			// "QYTYPE" also matches a "QyType" parameter.
			HL_ADDMAN.NavigateUrl = "RyEditFrame.aspx?QYTYPE="+Request.QueryString["QYTYPE"]+"&PAGE=JBQK&Enterprise_ID=" + Request.QueryString["Enterprise_ID"];
				objRyjbqk_ListBLL = GetRyjbqk_ListBLLObj();
				Label_ryType.Text = objRyjbqk_ListBLL.GetRyTypeName();
				sqlStr = objRyjbqk_ListBLL.GetPrimaryQuery();
				// The visibility settings below are made only on the first request and are not
				// reapplied on postbacks.
				if(!Page.IsPostBack)
				{
					//初始化为不可见，当用户为admin等且有审核权限才可见
					MyDataGrid.Columns[1].Visible = false;
					MyDataGrid.Columns[9].Visible = false;
					MyDataGrid.Columns[10].Visible = false;
					MyDataGrid.Columns[13].Visible = false;
					BtnVerify.Visible = false;
					// Adding people needs a specific enterprise and a mode other than VIEW.
					if(objRyjbqk_ListBLL.Enterprise_ID == "" || objRyjbqk_ListBLL.OperateType == "VIEW")
						HL_ADDMAN.Visible = false;
					// When the list is for a single enterprise, column 2 is hidden.
					if(objRyjbqk_ListBLL.Enterprise_ID != string.Empty)
						MyDataGrid.Columns[2].Visible = false;
					// ADMIN with a logged-in user reveals columns 1, 9, 10 and 13 and the verify
					// button, and limits the initial list to issue_bz = 0.
					if(objRyjbqk_ListBLL.OperateType == "ADMIN" && loginName != "")
					{
						MyDataGrid.Columns[1].Visible = true;
						MyDataGrid.Columns[9].Visible = true;
						MyDataGrid.Columns[10].Visible = true;
						MyDataGrid.Columns[13].Visible = true;
						BtnVerify.Visible = true;
						// The clause is appended before the query is saved to ViewState, so delete
						// and verify keep it. A search starts again from the fresh base query and
						// uses the dropdown instead.
						sqlStr += " AND ryjbqkb.issue_bz = 0";
					}
					else if(objRyjbqk_ListBLL.OperateType == "VIEW")
					{
						// VIEW also hides the PH_Sfsh placeholder.
						MyDataGrid.Columns[1].Visible = false;
						MyDataGrid.Columns[9].Visible = false;
						MyDataGrid.Columns[10].Visible = false;
						MyDataGrid.Columns[13].Visible = false;
						BtnVerify.Visible = false;
						PH_Sfsh.Visible = false;
					}
					// Saved before binding, because the delete and verify handlers rebind from
					// this value.
					ViewState.Add("_SPARK_QUERYSTRING", sqlStr);
					SparkFunction2.BindPowerDataGrid(objRyjbqk_ListBLL.UserInfo.ConnectionStringSCIC50, sqlStr, MyDataGrid);

					// Column 1 is visible only after the ADMIN branch, so other modes keep
					// BtnVerify hidden as set above.
					if(MyDataGrid.Columns[1].Visible)//能显示是否审核的时候
						SetBtnVerify();
				}
		}
		#endregion

		#region 表格删除响应
		/// <summary>
		/// The BLL performs the delete with argument 0. The grid is then rebound from the saved
		/// query so the current filter stays. The verify button is rechecked because the grid may
		/// now be empty.
		/// </summary>
		private void MyDataGrid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
				objRyjbqk_ListBLL.DeleteClick(e,0);
				//重新绑定
				string strSQL = Convert.ToString(ViewState["_SPARK_QUERYSTRING"]);
				SparkFunction2.BindPowerDataGrid(objRyjbqk_ListBLL.UserInfo.ConnectionStringSCIC50,strSQL,MyDataGrid);

				SetBtnVerify();
		}
		#endregion


		#region 搜索按钮事件处理
		/// <summary>
		/// Builds base query plus the clause from PlaceHolderSearch. For example, in ADMIN mode
		/// with the dropdown at "1", the query becomes sqlStr + clause + " AND ryjbqkb.issue_bz =
		/// 1". Any other dropdown value adds no issue_bz filter.
		/// </summary>
		private void IBSearch_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
				//添加检索条件
				string strSQL =  sqlStr +  SparkFunction2.GetSearchClause(PlaceHolderSearch);
				// The else-if belongs to the inner if, so the dropdown is ignored outside ADMIN
				// mode.
				if(objRyjbqk_ListBLL.OperateType == "ADMIN")
					if(DropDownList_Issue_bz.SelectedValue == "0")
						strSQL += " AND ryjbqkb.issue_bz = 0";
					else if(DropDownList_Issue_bz.SelectedValue == "1")
						strSQL += " AND ryjbqkb.issue_bz = 1";
				this.ViewState.Add("_SPARK_QUERYSTRING", strSQL);
				SparkFunction2.BindPowerDataGrid(objRyjbqk_ListBLL.UserInfo.ConnectionStringSCIC50, strSQL, MyDataGrid);

				SetBtnVerify();
		}
		#endregion

		#region 审核按钮事件处理
		/// <summary>
		/// Writes the BLL's verify result straight into the response, then rebinds from the saved
		/// query.
		/// </summary>
		private void BtnVerify_Click(object sender, System.EventArgs e)
		{
			Response.Write(objRyjbqk_ListBLL.VerifyItmStatusByGridCells(MyDataGrid));

			string strSQL = Convert.ToString(ViewState["_SPARK_QUERYSTRING"]);
			SparkFunction2.BindPowerDataGrid(objRyjbqk_ListBLL.UserInfo.ConnectionStringSCIC50, strSQL, MyDataGrid);
		}
		#endregion

		#region 表格数据捆绑事件
		/// <summary>
		/// The BLL sets attributes on every item, including headers, with argument 12. On data rows
		/// the review checkbox is disabled without verify right. Rows already checked lose their
		/// delete link, and the others get a confirm prompt before deleting.
		/// </summary>
		private void MyDataGrid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//初始化内部的数据
			objRyjbqk_ListBLL.SetDataGridItemAttribute(e, 12);

			//如果是数据行
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				CheckBox chk = new CheckBox();
				chk = (CheckBox)e.Item.FindControl("_CheckBox_rysh");
				LinkButton lbtn = new LinkButton();
				lbtn = (LinkButton)e.Item.FindControl("LinkButton_Delete");
				if(!objRyjbqk_ListBLL.HasVerifyRight)
					chk.Enabled = false;
				if(chk.Checked)
					lbtn.Enabled = false;
				else
					lbtn.Attributes.Add("onclick","javascript:return confirm('确定删除吗?');");
			}
		}
		#endregion

		#region 设置审核按钮
		/// <summary>
		/// An empty grid always hides the button, whatever the user's rights.
		/// </summary>
		private void SetBtnVerify()
		{
			if(MyDataGrid.Items.Count < 1)
				BtnVerify.Visible = false;
			else if(objRyjbqk_ListBLL.OperateType == "ADMIN" && objRyjbqk_ListBLL.UserInfo.LoginType == "管理用户")
				BtnVerify.Visible = true; 
			else 
				BtnVerify.Visible = false;
		}
		#endregion

		#region Web handlers
		/// <summary>
		/// Handlers are attached before base.OnInit, so Load and the control events are wired
		/// before they can fire.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Designer support - required method - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.MyDataGrid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.MyDataGrid_DeleteCommand);
			this.MyDataGrid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.MyDataGrid_ItemDataBound);
			this.BtnVerify.Click += new System.EventHandler(this.BtnVerify_Click);
			this.IBSearch.Click += new System.Web.UI.ImageClickEventHandler(this.IBSearch_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
