/*
 * Shows the enterprises linked to one record, each with its type name from d_qylx. The PageType
 * request value picks the link table (award, penalty, quality accident or safety accident) and the
 * request key that holds the record ID. The resulting query is bound to PDGrd_ReferQy on every
 * load. The connection string is read from the ConnSCIC app setting and decoded first.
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
	/// ReferQy_List 的摘要说明。
	/// </summary>
	public partial class ReferQy_List : System.Web.UI.Page
	{
		protected SkySword.Web.UI.PowerDataGrid PDGrd_ReferQy;

		/// <summary>
		/// Doubles apostrophes so the request value stays inside the quoted literal. A missing
		/// value becomes empty, so the query matches only an empty ID.
		/// </summary>
		private static String SqlText(String value)
		{
			return value == null ? String.Empty : value.Replace("'", "''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			String PageType = SparkFunction2.CheckNullToEmpty(Request["PageType"]);
			String SQL = string.Empty, ConnectionString = SparkFunction2.DecodeConnectionString( System.Configuration.ConfigurationSettings.AppSettings["ConnSCIC"] );

			// A missing or unknown PageType matches no case, and SQL is still empty when it is
			// bound.
			switch( PageType )
			{
				case "PJPY":
					SQL = "SELECT d_qylx.qymc, qyjbqkb.Enterprise_ID, qyjbqkb.enterp_nam FROM d_qylx, qyjbqkb, prize_enterp WHERE d_qylx.qydh = qyjbqkb.QyType AND qyjbqkb.Enterprise_ID = prize_enterp.Enterprise_ID AND prize_enterp.prize_id = '" + SqlText( Request["Prize_ID"] ) + "'";
					break;
				case "XZCF":
					SQL = "SELECT d_qylx.qymc, qyjbqkb.Enterprise_ID, qyjbqkb.enterp_nam FROM d_qylx, qyjbqkb, penalty_enterp WHERE d_qylx.qydh = qyjbqkb.QyType AND qyjbqkb.Enterprise_ID = penalty_enterp.Enterprise_ID AND penalty_enterp.penalty_id = '" + SqlText( Request["Penalty_ID"] ) + "'";
					break;
				case "ZLSG":
					// ZLSG and AQSG both read the Accident_ID key but join different link tables.
					SQL = "SELECT d_qylx.qymc, qyjbqkb.Enterprise_ID, qyjbqkb.enterp_nam FROM d_qylx, qyjbqkb, zlaccident_enterp WHERE d_qylx.qydh = qyjbqkb.QyType AND qyjbqkb.Enterprise_ID = zlaccident_enterp.Enterprise_ID AND zlaccident_enterp.accident_id = '" + SqlText( Request["Accident_ID"] ) + "'";
					break;
				case "AQSG":
					SQL = "SELECT d_qylx.qymc, qyjbqkb.Enterprise_ID, qyjbqkb.enterp_nam FROM d_qylx, qyjbqkb, aqaccident_enterp WHERE d_qylx.qydh = qyjbqkb.QyType AND qyjbqkb.Enterprise_ID = aqaccident_enterp.Enterprise_ID AND aqaccident_enterp.accident_id = '" + SqlText( Request["Accident_ID"] ) + "'";
					break;
			}
			
			SparkFunction2.BindPowerDataGrid( ConnectionString, SQL, PDGrd_ReferQy );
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
