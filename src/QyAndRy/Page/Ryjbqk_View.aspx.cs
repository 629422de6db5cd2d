/*
 * Shows one person's basic-information record. Page_Load builds a QyAndRyUserView from the
 * query-string enterprise, person and type. On the first request it resolves the type's display
 * name into RyType, shows the PH_Jlry section for ZCJL, and loads the ryjbqkb row into the public
 * dr field for the markup. Without view right it writes a script that alerts and closes the parent
 * window.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EntPerson.QyAndRy.BLL;
using MQCN.Web.Help;

namespace EntPerson.QyAndRy.Page
{
	/// <summary>
	/// Ryjbqk_View 的摘要说明。
	/// </summary>
	public class Ryjbqk_View : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.PlaceHolder PH_Jlry;
		protected QyAndRyUserView objQyAndRyUserView;

		#region 添加变量
		/// <summary>
		/// Set only on the first request. It is null on postbacks, and also null when a record
		/// exists but the viewer lacks view right.
		/// </summary>
		public DataRow dr;
		#endregion

		#region 控件
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		/// <summary>
		/// Display name from d_rylx for the rydh code, filled only on the first request.
		/// </summary>
		public string RyType;
		#endregion 

		private void Page_Load(object sender, System.EventArgs e)
		{
			
			//取string
			string qyID = SparkFunction2.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]);
			string personID = SparkFunction2.CheckNullToEmpty(Request.QueryString["Person_ID"]);
			string ryType = SparkFunction2.CheckNullToEmpty(Request.QueryString["RyType"]);
			objQyAndRyUserView = new QyAndRyUserView(qyID,personID,string.Empty,ryType);			
			if(!IsPostBack)
			{
				// Single quotes are doubled before the code is placed inside the SQL string
				// literal.
				RyType = objQyAndRyUserView.SCICDB.ExeSqlForString("SELECT rymc FROM d_rylx WHERE rydh = '"+ryType.Replace("'", "''")+"'");
				#region 若为 注册监理工程师  显示岗检证书栏
				if(ryType == "ZCJL")		//注册监理工程师
				{
					PH_Jlry.Visible = true;
				}
				#endregion
				// Person_ID gets the same quote doubling before being embedded in the query.
				string sqlStr = "select * from ryjbqkb where Person_ID = '" + personID.Replace("'", "''") +"'";
				DataSet ds = objQyAndRyUserView.SCICDB.ExeSqlForDataSet(sqlStr, "ryjbqkb");
				// NewRow gives a blank row that is not added to the table, so the markup gets
				// empty values when no record exists.
				if(ds.Tables["ryjbqkb"].Rows.Count == 0)
					dr = ds.Tables["ryjbqkb"].NewRow();
				//如果能查看人员信息就导入原有数据
				if(objQyAndRyUserView.HasViewRight)
				{
					if(ds.Tables["ryjbqkb"].Rows.Count > 0)
						dr = ds.Tables["ryjbqkb"].Rows[0];
				}
				else
					Response.Write("<script>alert(\"您没有权限查看该信息\");parent.window.close();</script>");
			}
		}

		#region Web handlers
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Designer support - required method - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
