/*
 * Lists distinct companies that appear as sgdwid on at least one project, filtered by the controls
 * in PH_Search. The first request loads those controls' drop-downs over a connection opened and
 * closed around the call. It then runs the search by calling the click handler directly.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SkySword.Web.UI;
using MQCN.Web.Help;
using System.Configuration;
//***********以下是水晶报表的引用************
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace EntPerson.Cxxm.Page
{
	/// <summary>
	/// Cxxm_QySum 的摘要说明。
	/// </summary>
	public class Cxxm_QySum : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DDL_Qyfl;
		protected System.Web.UI.WebControls.DropDownList DDL_QyType;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_Search;
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Enterp;
		protected System.Web.UI.WebControls.PlaceHolder PH_Search;
		protected System.Web.UI.WebControls.PlaceHolder Placeholder1;
		protected System.Web.UI.WebControls.TextBox TB_detail_add;
		protected System.Web.UI.WebControls.TextBox TB_enterp_nam;
		protected System.Web.UI.WebControls.TextBox TB_Enterprise_ID;

		/// <summary>
		/// DISTINCT keeps a company with several projects down to one row. The search clause is
		/// appended right after the join condition, so it must be empty or begin with a connective
		/// such as AND.
		/// </summary>
		private void ImgBtn_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//有项目记录的企业
			string strQuerySql = "SELECT DISTINCT qyjbqkb.Enterprise_ID, qyjbqkb.enterp_nam "
								+"FROM qyjbqkb, cxxmjbqkb "
								+"WHERE qyjbqkb.Enterprise_ID = cxxmjbqkb.sgdwid";

			//得到查询语句的Where子句部分
			strQuerySql += SparkFunction2.GetSearchClause(PH_Search);
			
			SparkFunction2.BindPowerDataGrid(ConfigurationSettings.AppSettings["ConnSCIC"], strQuerySql, PDGrd_Enterp);
		}

		/// <summary>
		/// The click handler ignores both of its arguments, which is why Page_Load can call it with
		/// nulls.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{			

			//初始化工作
			if (!IsPostBack)
			{
				//加载DropDownList
				DBOperator objDBO = DBOperatorFactory.GetDBOperator(ConfigurationSettings.AppSettings["ConnSCIC"]);
				// The connection is needed only while the drop-downs load, and it is closed
				// straight afterwards.
				objDBO.Open();
				SparkFunction2.LoadDropDownListItems(PH_Search, objDBO);
				objDBO.Close();
							
				//执行查询操作
				this.ImgBtn_Search_Click(null, null);
			}
		}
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
