/*
 * Lists every project whose sgdwid equals the Enterprise_ID query value, bound once on the first
 * request.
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

namespace EntPerson.Cxxm.Page
{
	/// <summary>
	/// Cxxm_QySumView 的摘要说明。
	/// </summary>
	public partial class Cxxm_QySumView : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Cxxm;

		/// <summary>
		/// Not attached to any control event. Page_Load calls it directly with null arguments.
		/// </summary>
		private void ImgBtn_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string strEnterprise_ID = SparkFunction2.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]);
			// Single quotes in the ID are doubled. The raw value passes through CheckNullToEmpty
			// before it is placed in the query.
			string strQuerySql = "SELECT * FROM cxxmjbqkb WHERE sgdwid = '" + strEnterprise_ID.Replace("'", "''") + "'";
			//绑定数据网格
			SparkFunction2.BindPowerDataGrid(ConfigurationSettings.AppSettings["ConnSCIC"], strQuerySql, PDGrd_Cxxm);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
				//执行查询操作
				this.ImgBtn_Search_Click(null, null);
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

	}
}
