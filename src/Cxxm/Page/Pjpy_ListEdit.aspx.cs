/*
 * Lists an item's award and penalty records in PDGrd_Pjpy so they can be edited. Each request
 * builds a Pjpy_ListEditBLL from the session login and Itm_Number, and Page_Unload disposes it. On
 * first load the UserRights flags decide whether the form, the add link, the edit and delete
 * columns and the verify-save button are shown. ItemDataBound repeats the rights checks for each
 * row. Saving verify states and deleting a row both rebind the grid from GetQueryString afterward,
 * so the list shows the change.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using MQCN.Web.Help;
using EntPerson.Cxxm.BLL;

namespace EntPerson.Cxxm.Page 
{
	/// <summary>
	/// Pjpy_ListEdit 的摘要说明。
	/// </summary>
	public class Pjpy_ListEdit : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.Button Btn_SaveVerify;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.HyperLink HLnk_AddPjpy;
		protected System.Web.UI.WebControls.Label Lbl_Msg;
		protected EntPerson.Cxxm.BLL.Pjpy_ListEditBLL objPjpy_ListEditBLL;
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Pjpy;

		private void Page_Load(object sender, System.EventArgs e)
		{
			string Itm_Number = SparkFunction2.CheckNullToEmpty(Request.QueryString["Itm_Number"]);
			Object login_name = Session["LoginName"];

			// 初始化业务数据操作类
			objPjpy_ListEditBLL = new Pjpy_ListEditBLL(login_name, Itm_Number);

			// 设置新增超链的URL
			this.HLnk_AddPjpy.NavigateUrl = "Pjpy_DetailEdit.aspx?Itm_Number=" + objPjpy_ListEditBLL.Itm_Number;
			
			if( !IsPostBack )
			{
				// 对编辑权限的约束
				if( !objPjpy_ListEditBLL.UserRights[0] )			// 无任何权限
				{
					Form1.Visible = false;							// 隐藏列表编辑界面
					Lbl_Msg.Visible = true;							// 显示无权限编辑信息
				}
				if( objPjpy_ListEditBLL.UserRights[1] )				// 具有编辑权限
				{
					HLnk_AddPjpy.Visible = true;					// 允许新增
					// Columns 8 and 9 are chosen by position, so adding or moving grid columns
					// changes which columns these rights reveal.
					PDGrd_Pjpy.Columns[8].Visible = true;			// 允许编辑
					PDGrd_Pjpy.Columns[9].Visible = true;			// 允许删除
				}
				if( objPjpy_ListEditBLL.UserRights[2] )				// 具有审核权限
				{
					Btn_SaveVerify.Visible = true;					// 允许保存审核
				}

				// 动态设置标题并绑定DataGrid
				SparkFunction2.BindPowerDataGrid( objPjpy_ListEditBLL.ConnectionString,
					objPjpy_ListEditBLL.GetQueryString(), PDGrd_Pjpy );
			}
		}

		/// <summary>
		/// Runs for each bound row; the ItemType test skips headers, footers and other row types.
		/// The controls are found by ID and cast straight away, so each data row's template must
		/// contain them.
		/// </summary>
		private void PDGrd_Pjpy_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if( e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item )
			{
				CheckBox ChB_Verify = (CheckBox) e.Item.FindControl("ChB_Verify");
				CheckBox ChB_Sfgs = (CheckBox) e.Item.FindControl("ChB_Sfgs");
				if( objPjpy_ListEditBLL.UserRights[2] )				// 具有审核权限
				{
					ChB_Verify.Enabled = true;						// 允许更改核准状态
					// ChB_Sfgs is enabled only on rows that are already verified, and only for
					// users with verify rights.
					if( ChB_Verify.Checked )						// 如果已审核过
						ChB_Sfgs.Enabled = true;					// 允许更改是否复审状态
				}
				if( objPjpy_ListEditBLL.UserRights[1] )				// 具有编辑权限
				{
					// 对编辑或删除链接按钮控制
					HyperLink HLnk_Edit = (HyperLink) e.Item.FindControl("HLnk_Edit");
					LinkButton LnkBtn_Delete = (LinkButton) e.Item.FindControl("LnkBtn_Delete");
					// A verified row is locked for users who have edit rights but no verify
					// rights. For example, with UserRights[1] true and [2] false, a checked row
					// has both links disabled. A user with verify rights keeps both links and gets
					// the delete confirmation instead.
					if( ChB_Verify.Checked && !objPjpy_ListEditBLL.UserRights[2] )
					{
						HLnk_Edit.Enabled = false;						// 拒绝编辑但允许查看
						LnkBtn_Delete.Enabled = false;					// 拒绝删除但允许查看
					}
					else
					{
						// The onclick returns the result of confirm, so choosing Cancel stops the
						// postback and DeleteCommand never runs.
						LnkBtn_Delete.Attributes.Add("onclick","javascript:return confirm('确定删除吗?');");	
					}
				}	
			}
		}

		private void Btn_SaveVerify_Click(object sender, System.EventArgs e)
		{
			// Receives the grid as it was posted, so it must run before the rebind below replaces
			// those rows.
			objPjpy_ListEditBLL.PostVerifyResult( PDGrd_Pjpy );
			Response.Write( "<script>alert(\"更新审核状态操作完成！\");</script>" );

			// 动态设置标题并绑定DataGrid
			SparkFunction2.BindPowerDataGrid( objPjpy_ListEditBLL.ConnectionString,
				objPjpy_ListEditBLL.GetQueryString(), PDGrd_Pjpy );
		}

		private void PDGrd_Pjpy_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The text of the row's first cell is passed as the Prize_ID, so that column must stay
			// first in the grid.
			objPjpy_ListEditBLL.DeletePrizeByPrize_ID( e.Item.Cells[0].Text );

			// 动态设置标题并绑定DataGrid
			SparkFunction2.BindPowerDataGrid( objPjpy_ListEditBLL.ConnectionString,
				objPjpy_ListEditBLL.GetQueryString(), PDGrd_Pjpy );
		}

		private void Page_Unload(object sender, System.EventArgs e)
		{
			// Runs at the end of every request, after any grid or button handler, and releases the
			// BLL.
			objPjpy_ListEditBLL.Dispose();
		}

		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的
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
		
			this.Load += new System.EventHandler(this.Page_Load);
			this.PDGrd_Pjpy.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PDGrd_Pjpy_DeleteCommand);
			this.PDGrd_Pjpy.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.PDGrd_Pjpy_ItemDataBound);
			this.Btn_SaveVerify.Click += new System.EventHandler(this.Btn_SaveVerify_Click);
			this.Unload += new System.EventHandler(this.Page_Unload);
		}
		#endregion
	}
}
