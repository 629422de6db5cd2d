/*
 * Lists award records that have no itm_number, each joined to the enterprises linked to it through
 * prize_enterp, and filters them by enterprise ID, enterprise name and the search controls in
 * PH_Search. Page_Load builds the business object on every request with the fixed user name GUEST.
 * On first load it fills the search dropdowns and runs the search once, and the image button
 * reruns it on postback. The business object supplies the connection string and is disposed when
 * the page unloads.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MQCN.Web.Help;

namespace EntPerson.Cxxm.Page
{
	/// <summary>
	/// PjpyQy_ListView 的摘要说明。
	/// </summary>
	public partial class PjpyQy_ListView : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator2;
		protected System.Web.UI.WebControls.DropDownList DDL_cred_dept;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_Search;
		protected EntPerson.Cxxm.BLL.PjpyQy_ListViewBLL objPjpyQy_ListViewBLL;
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Pjpy;
		protected System.Web.UI.WebControls.PlaceHolder PH_IsNotItem;
		protected System.Web.UI.WebControls.PlaceHolder PH_Search;
		protected System.Web.UI.WebControls.TextBox TB_cred_dat;
		protected System.Web.UI.WebControls.TextBox TB_cred_nam;
		protected System.Web.UI.WebControls.TextBox TB_enterp_nam;
		protected System.Web.UI.WebControls.TextBox TB_Enterprise_ID;
		protected System.Web.UI.WebControls.TextBox TB_gcmc;
		protected System.Web.UI.WebControls.TextBox TB_itm_number;
		protected System.Web.UI.WebControls.TextBox TB_pzwh;

		/// <summary>
		/// Doubles each apostrophe so the value stays inside the single-quoted SQL literal it is
		/// pasted into, and turns null into an empty string; for example O'Neil becomes O''Neil.
		/// </summary>
		private static String SqlText(String value)
		{
			return value == null ? String.Empty : value.Replace("'", "''");
		}

		private void ImgBtn_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			String SQL = "SELECT DISTINCT pjpyqkb.*, qyjbqkb.enterp_nam FROM pjpyqkb, prize_enterp, qyjbqkb WHERE pjpyqkb.prize_id = prize_enterp.prize_id AND prize_enterp.Enterprise_ID = qyjbqkb.Enterprise_ID";
			// Keeps only records not tied to a project number; Pjpy_ListView lists the records
			// that are tied to one.
			SQL += " AND pjpyqkb.itm_number IS NULL";
			// An empty box adds no condition, and a filled box adds a substring match, so entering
			// 12 also matches an ID such as 0123.
			if ( TB_Enterprise_ID.Text != "" ) SQL += " AND prize_enterp.Enterprise_ID LIKE '%" + SqlText( TB_Enterprise_ID.Text ) + "%'";
			if ( TB_enterp_nam.Text != "" ) SQL += " AND qyjbqkb.enterp_nam LIKE '%" + SqlText( TB_enterp_nam.Text ) + "%'";

			// The clause built from the PH_Search controls is concatenated last, after the fixed
			// and text-box conditions.
			SQL += SparkFunction2.GetSearchClause( PH_Search );
			SparkFunction2.BindPowerDataGrid( objPjpyQy_ListViewBLL.ConnectionString, SQL, PDGrd_Pjpy );
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			String UserName = "GUEST";
			// Built on every request, postbacks included, because both the search handler and
			// Page_UnLoad use it.
			objPjpyQy_ListViewBLL = new EntPerson.Cxxm.BLL.PjpyQy_ListViewBLL( UserName );
			if (!IsPostBack) 
			{
				objPjpyQy_ListViewBLL.LoadDropDownListItems(PH_Search);
				// Called directly with null arguments so the first view shows the unfiltered list;
				// the handler does not read either argument.
				ImgBtn_Search_Click(null,null);
			}
		}

		private void Page_UnLoad(object sender, System.EventArgs e)
		{
			objPjpyQy_ListViewBLL.Dispose();
		}

		#region Web Form 设计器生成的代码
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
			this.ImgBtn_Search.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_Search_Click);
			this.Unload += new System.EventHandler(this.Page_UnLoad);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
