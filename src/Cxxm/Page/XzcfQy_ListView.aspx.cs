/*
 * Searches records in xzcfqkb that have no itm_number, joined through penalty_enterp to qyjbqkb
 * for enterp_nam, under the fixed login "GUEST". The BLL is created in Page_Load and disposed in
 * Page_UnLoad on every request. On the first request the PH_Search drop-downs are filled and the
 * search runs. Each search rebuilds the SQL from the two enterprise text boxes and the PH_Search
 * controls, then binds PDGrd_Xzcf.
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
	public partial class XzcfQy_ListView : System.Web.UI.Page
	{
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Xzcf;
		protected System.Web.UI.WebControls.PlaceHolder PH_Search;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_Search;
		protected System.Web.UI.WebControls.DropDownList DDL_cfbm;
		protected System.Web.UI.WebControls.TextBox TB_cfzl;
		protected System.Web.UI.WebControls.TextBox TB_cfrq;
		protected System.Web.UI.WebControls.TextBox TB_itm_number;
		protected System.Web.UI.WebControls.TextBox TB_gcmc;
		protected System.Web.UI.WebControls.TextBox TB_pzwh;
		protected System.Web.UI.WebControls.TextBox Textbox1;
		protected System.Web.UI.WebControls.TextBox Textbox3;
		protected System.Web.UI.WebControls.PlaceHolder PH_IsNotItem;
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator2;
		protected System.Web.UI.WebControls.TextBox TB_enterp_nam;
		protected System.Web.UI.WebControls.TextBox TB_Enterprise_ID;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		#region 业务逻辑声明
		protected XzcfQy_ListViewBLL objXzcfQy_ListViewBLL;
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

		#region 页面事件
		#endregion

		#region 方法
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			object _LoginName="GUEST";

			objXzcfQy_ListViewBLL=new XzcfQy_ListViewBLL(_LoginName);
			
			if(!IsPostBack)
			{
				// The drop-downs are filled before the first search, because the search reads the
				// controls inside PH_Search.
				objXzcfQy_ListViewBLL.LoadDropDownListItems(PH_Search);
				ImgBtn_Search_Click(null,null);
			}
		}
		#endregion

		#region 查询
		private void ImgBtn_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// DISTINCT only drops rows that repeat exactly. A record linked to two enterprises
			// still yields two rows, one per enterp_nam.
			string strQuery="SELECT DISTINCT xzcfqkb.*, qyjbqkb.enterp_nam FROM xzcfqkb, "+
				"penalty_enterp, qyjbqkb WHERE xzcfqkb.penalty_id = penalty_enterp.penalty_id "+
				"AND penalty_enterp.Enterprise_ID = qyjbqkb.Enterprise_ID";
			// Keeps only records without an item number. The filters below are substring matches
			// with quotes doubled, so a'b is written as a''b inside the literal; an empty box adds
			// no condition.
			strQuery+=" AND xzcfqkb.itm_number IS NULL";
			//企业资质编号
			if(TB_Enterprise_ID.Text!="") 
				strQuery+=" AND penalty_enterp.Enterprise_ID LIKE '%"+TB_Enterprise_ID.Text.Replace("'","''")+"%'";
			//企业名称
			if(TB_enterp_nam.Text!="") 
				strQuery+=" AND qyjbqkb.enterp_nam LIKE '%"+TB_enterp_nam.Text.Replace("'","''")+"%'";
			// This clause is appended as returned, right after a condition, so any text it returns
			// has to start with its own AND or OR.
			strQuery+=SparkFunction2.GetSearchClause(PH_Search);
			
			SparkFunction2.BindPowerDataGrid(objXzcfQy_ListViewBLL.ConnectionString,strQuery,PDGrd_Xzcf);


		}
		#endregion
		private void Page_UnLoad(object sender, System.EventArgs e)
		{
			objXzcfQy_ListViewBLL.Dispose();
		}

	}
}
