/*
 * Lists the records of one item and gates actions by three entries of the BLL's UserRights. If
 * entry 0 is false, Form1 is hidden and Lbl_Msg is shown. Entry 1 shows the add link, the columns
 * at indexes 7 and 8, and row edit/delete. Entry 2 shows the verify button and enables the per-row
 * verify box. The BLL is built from the Itm_Number query value and the session's LoginName on
 * every request and disposed at Unload. The grid is bound on the first request and rebound after
 * each verify save or delete.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DBHandler;
using MQCN.Web.Help;
using SkySword.Web.UI;
using EntPerson.Cxxm.BLL;

namespace EntPerson.Cxxm.Page
{
	public class Xzcf_ListEdit : System.Web.UI.Page
	{
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Xzcf;
		protected System.Web.UI.WebControls.Button Btn_SaveVerify;
		protected System.Web.UI.WebControls.Label Lbl_Msg;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.HyperLink HLnk_AddXzcf;

		#region 业务逻辑声明
		protected Xzcf_ListEditBLL objXzcf_ListEditBLL;
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		#endregion

		#region 页面事件
		//绑定数据
		private void PDGrd_Xzcf_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item) //如果是某一行
			{
				CheckBox ChB_Verify=(CheckBox) e.Item.FindControl("ChB_Verify");
				CheckBox ChB_Sfgs=(CheckBox) e.Item.FindControl("ChB_Sfgs");
				if(objXzcf_ListEditBLL.UserRights[2])
				{
					ChB_Verify.Enabled=true;
					// Checked holds this row's bound value. ChB_Sfgs is enabled only on rows that
					// are already verified.
					if(ChB_Verify.Checked)
						ChB_Sfgs.Enabled=true;
				}
				if(objXzcf_ListEditBLL.UserRights[1])
				{
					HyperLink HLnk_Edit=(HyperLink) e.Item.FindControl("HLnk_Edit");
					LinkButton LnkBtn_Delete=(LinkButton) e.Item.FindControl("LnkBtn_Delete");

					
					// A verified row is locked for users who have entry 1 but not entry 2: edit
					// and delete are both disabled. Otherwise, delete asks for confirmation first.
					if(ChB_Verify.Checked && !objXzcf_ListEditBLL.UserRights[2])
					{
						HLnk_Edit.Enabled=false;
						LnkBtn_Delete.Enabled=false;
					}else
						LnkBtn_Delete.Attributes.Add("onclick","javascript:return confirm('确定删除吗?');");
				}
			}

		}
		private void InitializeComponent()
		{
			this.PDGrd_Xzcf.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.PDGrd_Xzcf_ItemDataBound);
			this.PDGrd_Xzcf.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PDGrd_Xzcf_DeleteCommand);
			this.Btn_SaveVerify.Click += new System.EventHandler(this.Btn_SaveVerify_Click);
			this.Unload += new System.EventHandler(this.Page_Unload);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 方法
		private void Page_Load(object sender, System.EventArgs e)
		{
			//权限控制
			// Put user code to initialize the page here
			string itm_number=SparkFunction2.CheckNullToEmpty(Request.QueryString["Itm_Number"]);
			object _LoginName=Session["LoginName"];

			objXzcf_ListEditBLL=new Xzcf_ListEditBLL(_LoginName,itm_number);
			// Set on every request, postbacks included, from the BLL's Itm_Number.
			HLnk_AddXzcf.NavigateUrl="Xzcf_DetailEdit.aspx?Itm_Number="+objXzcf_ListEditBLL.Itm_Number;

			if(!IsPostBack)
			{
				if(!objXzcf_ListEditBLL.UserRights[0])
				{
					Form1.Visible=false;
					Lbl_Msg.Visible=true;
				}
				//如果有增加功能的权限，则显示“添加”按钮
				if(objXzcf_ListEditBLL.UserRights[1])
				{
					HLnk_AddXzcf.Visible=true;
					// These indexes follow the column order in the markup; inserting a column
					// before them shifts which columns appear.
					PDGrd_Xzcf.Columns[7].Visible=true;
					PDGrd_Xzcf.Columns[8].Visible=true;
				}
				//如果有审核功能的权限，则显示“审核”按钮
				if(objXzcf_ListEditBLL.UserRights[2])
					Btn_SaveVerify.Visible=true;

				SparkFunction2.BindPowerDataGrid(objXzcf_ListEditBLL.ConnectionString,objXzcf_ListEditBLL.GetQueryString(),PDGrd_Xzcf);
			}
		}
		#endregion

		#region 更新审核状态按钮事件
		private void Btn_SaveVerify_Click(object sender, System.EventArgs e)
		{
			// Must run before the rebind below, which replaces the grid rows and their checkbox
			// states.
			objXzcf_ListEditBLL.PostVerifyResult(PDGrd_Xzcf);
			Response.Write("<script>alert(\"更新审核状态操作完成！\");</script>");
			SparkFunction2.BindPowerDataGrid(objXzcf_ListEditBLL.ConnectionString,objXzcf_ListEditBLL.GetQueryString(),PDGrd_Xzcf);
		}
		#endregion
		private void Page_Unload(object sender, System.EventArgs e)
		{
			objXzcf_ListEditBLL.Dispose();
		}

		#region 删除项
		private void PDGrd_Xzcf_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The first cell's text is used as the key, so column 0 must hold Penalty_ID as plain
			// bound text.
			objXzcf_ListEditBLL.DeletePenaltyByPenalty_ID(e.Item.Cells[0].Text);
			SparkFunction2.BindPowerDataGrid(objXzcf_ListEditBLL.ConnectionString,objXzcf_ListEditBLL.GetQueryString(),PDGrd_Xzcf);
		}
		#endregion

	}
}
