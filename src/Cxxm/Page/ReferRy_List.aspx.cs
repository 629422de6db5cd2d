/*
 * Shows the people linked to one record, each with their type name from d_rylx and the name of the
 * enterprise they belong to. The PageType request value chooses the link table (award, penalty,
 * quality accident or safety accident) and the request key that holds the record ID. The query is
 * built and bound to PDGrd_ReferRy on every load. The connection string comes from the ConnSCIC
 * app setting and is decoded before use.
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
	/// ReferRy_List 的摘要说明。
	/// </summary>
	public partial class ReferRy_List : System.Web.UI.Page
	{
		protected SkySword.Web.UI.PowerDataGrid PDGrd_ReferRy;

		/// <summary>
		/// Doubles each apostrophe so the request value stays within the quoted literal, and turns
		/// null into an empty string.
		/// </summary>
		private static String SqlText(String value)
		{
			return value == null ? String.Empty : value.Replace("'", "''");
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			String PageType = SparkFunction2.CheckNullToEmpty(Request["PageType"]);
			String SQL = string.Empty, ConnectionString = SparkFunction2.DecodeConnectionString( System.Configuration.ConfigurationSettings.AppSettings["ConnSCIC"] );

			// If PageType is missing or matches no case, SQL stays empty when it is passed to the
			// grid.
			switch( PageType )
			{
				case "PJPY":
					// Each case reaches the enterprise through ryjbqkb.Enterprise_ID with an inner
					// join, so a person with no matching qyjbqkb row is not listed.
					SQL = "SELECT d_rylx.rymc, ryjbqkb.name, qyjbqkb.enterp_nam FROM d_rylx, qyjbqkb, ryjbqkb, prize_person WHERE d_rylx.rydh = ryjbqkb.RyType AND ryjbqkb.Person_ID = prize_person.Person_ID AND qyjbqkb.Enterprise_ID = ryjbqkb.Enterprise_ID AND prize_person.prize_id = '" + SqlText( Request["Prize_ID"] ) + "'";
					break;
				case "XZCF":
					SQL = "SELECT d_rylx.rymc, ryjbqkb.name, qyjbqkb.enterp_nam FROM d_rylx, qyjbqkb, ryjbqkb, penalty_person WHERE d_rylx.rydh = ryjbqkb.RyType AND ryjbqkb.Person_ID = penalty_person.Person_ID AND qyjbqkb.Enterprise_ID = ryjbqkb.Enterprise_ID AND penalty_person.penalty_id = '" + SqlText( Request["Penalty_ID"] ) + "'";
					break;
				case "ZLSG":
					SQL = "SELECT d_rylx.rymc, ryjbqkb.name, qyjbqkb.enterp_nam FROM d_rylx, qyjbqkb, ryjbqkb, zlaccident_person WHERE d_rylx.rydh = ryjbqkb.RyType AND ryjbqkb.Person_ID = zlaccident_person.Person_ID AND qyjbqkb.Enterprise_ID = ryjbqkb.Enterprise_ID AND zlaccident_person.accident_id = '" + SqlText( Request["Accident_ID"] ) + "'";
					break;
				case "AQSG":
					SQL = "SELECT d_rylx.rymc, ryjbqkb.name, qyjbqkb.enterp_nam FROM d_rylx, qyjbqkb, ryjbqkb, aqaccident_person WHERE d_rylx.rydh = ryjbqkb.RyType AND ryjbqkb.Person_ID = aqaccident_person.Person_ID AND qyjbqkb.Enterprise_ID = ryjbqkb.Enterprise_ID AND aqaccident_person.accident_id = '" + SqlText( Request["Accident_ID"] ) + "'";
					break;
			}
			
			SparkFunction2.BindPowerDataGrid( ConnectionString, SQL, PDGrd_ReferRy );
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
