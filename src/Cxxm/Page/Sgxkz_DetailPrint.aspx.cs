/*
 * Shows one project's cxxmjbqkb record in the Sgxkz_Detail.rpt Crystal report. The Itm_Number
 * query-string value selects the row. The data set is filled and the connection closed before the
 * report is loaded, bound to the data and handed to the viewer.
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
	/// Sgxkz_DetailPrint 的摘要说明。
	/// </summary>
	public partial class Sgxkz_DetailPrint : System.Web.UI.Page
	{
		protected CrystalDecisions.Web.CrystalReportViewer Sgxkz_DetailRpt;

		private void Page_Load(object sender, System.EventArgs e)
		{
			ReportDocument reportDoc;
			String ConnectionString;
            MQCN.Web.Help.DBOperator DBCXXM;
			System.Data.DataSet ds;
			String SQL;
			String Itm_Number = Request.QueryString["Itm_Number"];

			ConnectionString = SparkFunction2.GetConnectionStringByKey("ConnSCIC");
			
			DBCXXM = DBOperatorFactory.GetDBOperator(ConnectionString);
			DBCXXM.Open();

			// A missing Itm_Number becomes an empty ID, which leaves the report with an empty
			// table. Apostrophes are doubled so the value stays inside the literal.
			SQL = "SELECT * FROM cxxmjbqkb WHERE itm_number = '" + ( Itm_Number == null ? String.Empty : Itm_Number.Replace( "'", "''" ) ) + "'";

			// The table is named cxxmjbqkb in the data set that the report receives.
			ds = DBCXXM.ExeSqlForDataSet( SQL, "cxxmjbqkb" );
			DBCXXM.Close();

			reportDoc = new ReportDocument();
			// The path is resolved relative to this page, so the report file must sit in an Rpt
			// folder beside the Page folder.
			reportDoc.Load(@"" + Server.MapPath("../Rpt/Sgxkz_Detail.rpt") + "");
			reportDoc.SetDataSource(ds);
			Sgxkz_DetailRpt.ReportSource = reportDoc;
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
