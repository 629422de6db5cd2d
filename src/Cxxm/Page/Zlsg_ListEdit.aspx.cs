/*
 * Lists the records for one item number, taken from the query string, in a grid, and lets users
 * delete rows, verify rows and post the verify state. Page_Load builds a new BLL on every request,
 * postbacks included, because the click and grid handlers run after Load and read its
 * three-element rights array. In that array, index 0 is view, 1 is add/edit and 2 is verify, as
 * the checks use them. Page_Unload disposes the BLL. Every action that changes data ends by
 * rebinding the grid with the BLL's query, so the page shows what was stored.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MQCN.Web.Help;
using SkySword.Web.UI;
using EntPerson.Cxxm.BLL;

namespace EntPerson.Cxxm.Page
{
	/// <summary>
	/// 施工质量情况管理页面。
	/// </summary>
	public partial class Zlsg_ListEdit : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button Btn_SaveVerify;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.HyperLink HLnk_AddZlsg;
		protected System.Web.UI.WebControls.Label Lbl_Msg;
		/// <summary>
		/// Recreated in each Page_Load and disposed in Page_Unload, so it lives for one request
		/// only.
		/// </summary>
		protected EntPerson.Cxxm.BLL.Zlsg_ListEditBLL objZlsg_ListEditBLL;
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Zlsg;



		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches the Load and Unload handlers here, before the page reaches
		/// its Load stage; otherwise Page_Load would never run.
		/// </summary>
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
			this.Btn_SaveVerify.Click += new System.EventHandler(this.Btn_SaveVerify_Click);
			this.PDGrd_Zlsg.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PDGrd_Zlsg_DeleteCommand);
			this.PDGrd_Zlsg.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.PDGrd_Zlsg_ItemDataBound);
			this.Unload += new System.EventHandler(this.Page_Unload);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 方法
		/// <summary>
		/// Needs both the view right (0) and the verify right (2); without them it returns
		/// silently, with no message. The alert script is written straight into the response before
		/// the page markup. The grid is then rebound so the checkboxes show the stored state.
		/// </summary>
		private void Btn_SaveVerify_Click(object sender, System.EventArgs e) 
		{
			//没有查看或审核的权限
			if(!objZlsg_ListEditBLL.UserRights[0] || !objZlsg_ListEditBLL.UserRights[2])
				return;

			//更新、发送审核状态
			objZlsg_ListEditBLL.PostVerifyResult(PDGrd_Zlsg);

			//信息、消息框
			Response.Write("<script>alert(\"更新审核状态操作完成！\");</script>");
			
			//重新绑定DataGrid
			SparkFunction2.BindPowerDataGrid(objZlsg_ListEditBLL.ConnectionString,objZlsg_ListEditBLL.GetQueryString(),PDGrd_Zlsg);
		}

		/// <summary>
		/// The session login name may be null if it was never set; it is handed to the BLL
		/// unchanged.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//////////////////////////////////
			//取得SessionID、LoginName和URL参数
			//////////////////////////////////
			object argLoginName = Session["LoginName"];
			string argItm_Number = SparkFunction2.CheckNullToEmpty(Request.QueryString["Itm_Number"]);

			//实例化BLL
			objZlsg_ListEditBLL = new EntPerson.Cxxm.BLL.Zlsg_ListEditBLL(argLoginName,argItm_Number);


			////////////////////////////////////////////
			//设置“增加隐患”超链接控件的NavigateUrl属性
			////////////////////////////////////////////
			HLnk_AddZlsg.NavigateUrl = "Zlsg_DetailEdit.aspx?Itm_Number=" + objZlsg_ListEditBLL.Itm_Number;


			////////////////////////////////////////
			//如果第一次打开这个页面：
			//显示/隐藏超链接标记和审核状态检查
			//绑定PDGrd_Zlsg
			////////////////////////////////////////
			if(!IsPostBack)
			{
				//没有查看的权限
				if(!objZlsg_ListEditBLL.UserRights[0])
				{
					// Only the form is hidden. The right checks and the grid binding below still
					// run for a user without view rights.
					Form1.Visible = false;
					Lbl_Msg.Visible = true;
				}

				//有隐患添加的权限
				if(objZlsg_ListEditBLL.UserRights[1])
				{
					HLnk_AddZlsg.Visible = true;
					// Grid columns are addressed by position, so reordering columns in the page
					// markup means updating indexes 7 and 8 here.
					PDGrd_Zlsg.Columns[7].Visible = true;
					PDGrd_Zlsg.Columns[8].Visible = true;
				}
				// Showing the button is cosmetic; Btn_SaveVerify_Click checks the rights again on
				// postback.
				if(objZlsg_ListEditBLL.UserRights[2])
					Btn_SaveVerify.Visible = true;

				//数据绑定
				SparkFunction2.BindPowerDataGrid(objZlsg_ListEditBLL.ConnectionString,objZlsg_ListEditBLL.GetQueryString(),PDGrd_Zlsg);
			}
		}

		private void Page_Unload(object sender, System.EventArgs e)
		{
			// Releases what the BLL holds after the page has rendered; every request reaches this,
			// because Page_Load always creates the BLL.
			objZlsg_ListEditBLL.Dispose();
		}

		/// <summary>
		/// Deleting requires view (0) and add (1) rights. A row whose verify box is checked
		/// additionally needs the verify right (2). The record key is read from the text of the
		/// row's first cell, so that column must hold the ID.
		/// </summary>
		private void PDGrd_Zlsg_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			//没有查看或隐患添加的权限
			if(!objZlsg_ListEditBLL.UserRights[0] || !objZlsg_ListEditBLL.UserRights[1])
				return;

			//已审核的记录只有具有审核权限的用户可以删除
			CheckBox objChB_Verify = (CheckBox)e.Item.FindControl("ChB_Verify");
			// The checkbox state comes from the posted row, not from the database; a null checkbox
			// skips this extra check.
			if(objChB_Verify != null && objChB_Verify.Checked && !objZlsg_ListEditBLL.UserRights[2])
				return;

			//删除指定的项目
			objZlsg_ListEditBLL.DeleteAccidentByAccident_ID(e.Item.Cells[0].Text);

			//数据重新绑定
			SparkFunction2.BindPowerDataGrid(objZlsg_ListEditBLL.ConnectionString,objZlsg_ListEditBLL.GetQueryString(),PDGrd_Zlsg);
		}

		private void PDGrd_Zlsg_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and pager rows lack these controls; limiting to data rows keeps
			// FindControl from returning null before the casts are used.
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				//发现控件
				CheckBox objChB_Verify = (CheckBox)e.Item.FindControl("ChB_Verify") ;
				CheckBox objChB_Sfgs = (CheckBox)e.Item.FindControl("ChB_Sfgs");
				
				//设置DataGrid控件
				if(objZlsg_ListEditBLL.UserRights[2])
				{
					// With the verify right, the verify box is always enabled, and the reporting
					// box is enabled only when the row is already verified. For example, a
					// verified row gets both boxes enabled and an unverified row gets only the
					// verify box.
					objChB_Verify.Enabled = true;

					//设置上报状态控件（报审后即可以上报）
					if(objChB_Verify.Checked)
						objChB_Sfgs.Enabled = true;
				}

				//设置修改、删除的属性
				if(objZlsg_ListEditBLL.UserRights[1])
				{
					HyperLink objHLnk_Edit = (HyperLink)e.Item.FindControl("HLnk_Edit");
					LinkButton objLnkBtn_Delete = (LinkButton)e.Item.FindControl("LnkBtn_Delete");
					// A verified row locks edit and delete for editors without the verify right.
					// Otherwise the delete link gets a client confirm, including on verified rows
					// for users who hold the verify right.
					if(objChB_Verify.Checked && !objZlsg_ListEditBLL.UserRights[2])
					{
						objHLnk_Edit.Enabled = false;
						objLnkBtn_Delete.Enabled = false;
					}
					else
						objLnkBtn_Delete.Attributes.Add("onclick","javascript:return confirm('确定删除吗?');");
				}
			}
		}
		#endregion
	}
}
