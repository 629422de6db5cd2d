/*
 * Edits one group record for an enterprise and lists its other members in a PowerDataGrid.
 * Page_Load builds a Jlzcy_ListEditBLL on every request from Enterprise_ID, RecID and the session
 * login name, and points the add-member link at Jlzcy_DetailEdit.aspx. On first load it fills the
 * dropdowns. In edit state it also binds the grid and loads field values; otherwise it hides the
 * grid and the link. A grid delete removes a row by its first cell's text and rebinds the grid.
 * Save and Cancel reload the opener's Jlqyxm_ListEdit.aspx and close this window.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MQCN.Web.Help;
using EntPerson.QyAndRy.BLL;
using SkySword.Web.UI;

namespace EntPerson.QyAndRy.Page
{
	/// <summary>
	/// Jlzcy_ListEdit 的摘要说明。
	/// </summary>
	public class Jlzcy_ListEdit : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form_Cxxm_Detail;
		protected System.Web.UI.WebControls.DropDownList DROPDOWNLIST_zjzy;
		protected System.Web.UI.WebControls.TextBox TEXTBOX_jlgcsid;
		protected System.Web.UI.WebControls.TextBox TEXTBOX_jldwfzr;
		protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_gcmc;
		protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_jsdw;
		protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_gdlxdh;
		protected System.Web.UI.WebControls.LinkButton LnkBtn_Zj;
		protected System.Web.UI.WebControls.Button Btn_Save;
		protected System.Web.UI.WebControls.Button Btn_Cancel;
		protected System.Web.UI.WebControls.HyperLink HLnk_AddJlzcy;
		protected System.Web.UI.WebControls.HyperLink HLnk_Edit;
		protected System.Web.UI.WebControls.LinkButton LnkBtn_Delete;
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Jlzcy;
		
		protected EntPerson.QyAndRy.BLL.Jlzcy_ListEditBLL objJlzcy_ListEditBLL;
		protected System.Web.UI.WebControls.PlaceHolder PH_Jlzcy;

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
			this.LnkBtn_Zj.Click += new System.EventHandler(this.LnkBtn_Zj_Click);
			this.PDGrd_Jlzcy.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.PDGrd_Jlzcy_ItemDataBound);
			this.PDGrd_Jlzcy.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.PDGrd_Jlzcy_DeleteCommand);
			this.Btn_Save.Click += new System.EventHandler(this.Btn_Save_Click);
			this.Btn_Cancel.Click  += new System.EventHandler (this.Btn_Cancel_Click);
			this.Unload += new System.EventHandler(this.Page_Unload);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 页面加载事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			string Enterprise_ID = SparkFunction2.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]);
			string RecID = SparkFunction2.CheckNullToEmpty(Request.QueryString["RecID"]);
			object objLoginName = Session["LoginName"];
			
			objJlzcy_ListEditBLL = new EntPerson.QyAndRy.BLL.Jlzcy_ListEditBLL(objLoginName, Enterprise_ID, RecID);
			HLnk_AddJlzcy.NavigateUrl = "Jlzcy_DetailEdit.aspx?Enterprise_ID=" + objJlzcy_ListEditBLL.Enterprise_ID + "&RecID=" + objJlzcy_ListEditBLL.RecID ;
			if(!IsPostBack)
			{
				objJlzcy_ListEditBLL.LoadDropDownListItems(PH_Jlzcy);
				
				if(objJlzcy_ListEditBLL.IsEditState)
				{
					// The grid is filled from GetQueryString over the BLL's connection string
					// before the field values are loaded into the placeholder.
					SparkFunction2.BindPowerDataGrid(objJlzcy_ListEditBLL.ConnectionString,objJlzcy_ListEditBLL.GetQueryString(), PDGrd_Jlzcy);
					
					objJlzcy_ListEditBLL.LoadChildControlValues(PH_Jlzcy);
				}
				else
				{
					// Outside edit state both the member grid and the add-member link are hidden,
					// so members can be added only when the page loads in edit state.
					PDGrd_Jlzcy.Visible = false;
					HLnk_AddJlzcy.Visible = false;
				}
			}
		}
		#endregion

		#region 监理组其他成员删除
		private void PDGrd_Jlzcy_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Cells[0] supplies the key passed to DeleteJlzcyByInnerNo, so the grid's first column
			// must stay that key. Rebinding right after the delete makes the removed row disappear
			// in the same response.
			objJlzcy_ListEditBLL.DeleteJlzcyByInnerNo(e.Item.Cells[0].Text);
			SparkFunction2.BindPowerDataGrid(objJlzcy_ListEditBLL.ConnectionString,objJlzcy_ListEditBLL.GetQueryString(), PDGrd_Jlzcy);
		}
		#endregion
	
		#region 监理组成员删除确认事件
		private void PDGrd_Jlzcy_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Only data rows, plain and alternating, get the confirm handler; header, footer and
			// other row types are skipped.
			if ((e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item))
			{				
				LinkButton lb = (LinkButton)e.Item.FindControl("LnkBtn_Delete");  
				// When the user cancels the confirm, it returns false and the postback is stopped,
				// so DeleteCommand fires only after the user agrees.
				lb.Attributes.Add("onclick", "javascript:return confirm('确定删除吗?');");
			}
		}
		#endregion

		#region 页面卸载事件
		private void Page_Unload(object sender, System.EventArgs e)
		{
			objJlzcy_ListEditBLL.Dispose();
		}
		#endregion

		#region 保存按钮事件
		private void Btn_Save_Click(object sender, System.EventArgs e)
		{
			string BackStr = objJlzcy_ListEditBLL.PostData(PH_Jlzcy);
			Response.Write(BackStr);
			// Either of two exact success strings from PostData triggers the reload of the opener
			// and closes this window. Any other result is written alone and the window stays open.
			if (BackStr == "<script>alert(\"保存成功！\");</script>" ||BackStr=="<script>alert(\"保存成功！请点击编辑添加监理组其他成员！\");</script>")
			{
				Response.Write("<script>window.opener.document.location='Jlqyxm_ListEdit.aspx?Enterprise_ID="+ScriptUrlValue(objJlzcy_ListEditBLL.Enterprise_ID)+"';window.close();</script>");
			}

		}
		#endregion

		/// <summary>
		/// URL-encodes first, then escapes for the single-quoted script literal the value is placed
		/// in. A null value becomes an empty string.
		/// </summary>
		private static string ScriptUrlValue(object value)
		{
			return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Convert.ToString(value)));
		}
	
		#region 选择添加监理组成员
		private void LnkBtn_Zj_Click(object sender, System.EventArgs e)
		{
			Response.Write ("<script>window.open('../../Cxxm/Page/SelectPerson.aspx?NotVerify=1&RyType=ZCJL&Enterprise_ID=" + ScriptUrlValue(objJlzcy_ListEditBLL.Enterprise_ID) + "', 'SelectPerson', 'top=50, left=50, width=720, height=500, menubar=no, resizable=no, scrollbars=yes, toolbar=no, location=no');</script>") ;
		}
		#endregion
		#region 取消按钮事件

		private void Btn_Cancel_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>window.opener.document.location='Jlqyxm_ListEdit.aspx?Enterprise_ID=" + ScriptUrlValue(objJlzcy_ListEditBLL.Enterprise_ID) + "';window.close();</script>");
		}
		#endregion
	}
}
