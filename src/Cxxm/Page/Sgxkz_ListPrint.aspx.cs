/*
 * Prints a list report from SQL text stored in the session under SGXKZPRINT. The query fills a
 * cxxmqkb table, which is bound to Sgxkz_List.rpt and shown in the viewer. Without that session
 * value the page returns and the viewer gets no source.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MQCN.Web.Help;

namespace EntPerson.Cxxm.Page
{
    using CrystalDecisions.CrystalReports.Engine;

	/// <summary>
	/// Sgxkz_ListPrint 的摘要说明。
	/// </summary>
	public partial class Sgxkz_ListPrint : System.Web.UI.Page
	{
		/// <summary>
		/// Declared as fields, but only Page_Load uses them.
		/// </summary>
		DBOperator conn;
		DataSet ds;
		protected CrystalDecisions.Web.CrystalReportViewer Sgxkz_ListRpt;

		private void Page_Load(object sender, System.EventArgs e)
		{
			String connString = "ConnSCIC";
			String ConnectionString;

			ReportDocument reportDoc;

			// Checked first so that no connection is opened when there is nothing to print.
			if (Session["SGXKZPRINT"] == null) return;
			ConnectionString = SparkFunction2.GetConnectionStringByKey(connString);
			
			conn = DBOperatorFactory.GetDBOperator(ConnectionString);
			conn.Open();

			ds = new DataSet();
			String sql = Session["SGXKZPRINT"].ToString();

			// The rows go into a table named cxxmqkb inside the newly created data set.
			conn.AddTableToDataSet(sql, "cxxmqkb", ds);
			conn.Close();
			
			reportDoc = new ReportDocument();
			reportDoc.Load(@"" + Server.MapPath("../Rpt/Sgxkz_List.rpt") + "");
			reportDoc.SetDataSource(ds);
			Sgxkz_ListRpt.ReportSource = reportDoc;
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
