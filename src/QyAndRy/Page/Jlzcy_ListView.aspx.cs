/*
 * Shows the same group record and member list that Jlzcy_ListEdit edits, read-only, and uses the
 * same Jlzcy_ListEditBLL. On first load it fills the dropdowns and disables every control in the
 * placeholder. In edit state it then binds the member grid and fills the fields; otherwise the
 * grid is hidden. The BLL is created in Page_Load on each request and disposed in Page_Unload.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MQCN.Web.Help;
using SkySword.Web.UI;
using EntPerson.QyAndRy.BLL;

namespace EntPerson.QyAndRy.Page
{
	/// <summary>
	/// Jlzcy_ListView 的摘要说明。
	/// </summary>
	public class Jlzcy_ListView : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.DropDownList NONULLDROPDOWNLIST_zjzy;
		protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_jlgcsid;
		protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_jldwfzr;
		protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_gcmc;
		protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_jsdw;
		protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_gdlxdh;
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
			
			if(!IsPostBack)
			{
				objJlzcy_ListEditBLL.LoadDropDownListItems(PH_Jlzcy);
				// Controls are disabled only on first load, and this page wires no save or click
				// handlers, so the placeholder works purely as a display.
				SparkFunction2.SetControlEnable(PH_Jlzcy, false);
				
				if(objJlzcy_ListEditBLL.IsEditState)
				{
					SparkFunction2.BindPowerDataGrid(objJlzcy_ListEditBLL.ConnectionString,objJlzcy_ListEditBLL.GetQueryString(), PDGrd_Jlzcy);
					
					objJlzcy_ListEditBLL.LoadChildControlValues(PH_Jlzcy);
				}
				else
				{
					PDGrd_Jlzcy.Visible = false;
				}
			}
		}
		#endregion


		#region 页面卸载事件
		/// <summary>
		/// Runs at the end of every request, matching the per-request creation in Page_Load.
		/// </summary>
		private void Page_Unload(object sender, System.EventArgs e)
		{
			objJlzcy_ListEditBLL.Dispose();
		}
		#endregion
	}
}
