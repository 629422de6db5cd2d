/*
 * Shows one person's honour records read-only in two grids. Page_Load sets both captions on every
 * request and builds a QyAndRyUserView from the query-string person, enterprise and type. On the
 * first request it binds MyDataGrid with GetRypypjSql and MyDataGridXm with GetRypypjXmSql, both
 * on ConnectionStringSCIC50. InitializeComponent attaches no handlers.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using MQCN.Web.Help;
using SkySword.Web.UI;
using EntPerson.QyAndRy.BLL;

namespace EntPerson.QyAndRy.Page
{
	public class Rypjpy_View : System.Web.UI.Page
	{
		#region 控件
		protected SkySword.Web.UI.PowerDataGrid MyDataGrid;
		protected System.Web.UI.WebControls.Label status;
		protected EntPerson.QyAndRy.BLL.QyAndRyUserView objQyAndRyUserView;
		protected SkySword.Web.UI.PowerDataGrid MyDataGridXm;
		protected System.Web.UI.WebControls.Label Label1;
		#endregion

		#region 变量
		private string sqlStr;
		#endregion

		#region 构造体
		public Rypjpy_View()
		{
			sqlStr = string.Empty;
		}
		#endregion

		#region 页面加载事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Captions are assigned on every request rather than only on the first.
			Label1.Text = "人员荣耀荣誉:";
			status.Text = "项目评优评奖:";
			//取string
			string personID = SparkFunction2.CheckNullToEmpty(Request.QueryString["Person_ID"]);
			string qyID = SparkFunction2.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]);
			string ryType = SparkFunction2.CheckNullToEmpty(Request.QueryString["RyType"]);
			// The arguments are enterprise, person, an empty string and type, in that order.
			objQyAndRyUserView = new QyAndRyUserView(qyID,personID,string.Empty,ryType);						
			// Grids are bound only once; on postbacks they rely on their own view state.
			if(!Page.IsPostBack)
			{
				//绑定表格
				SparkFunction2.BindPowerDataGrid(objQyAndRyUserView.ConnectionStringSCIC50, objQyAndRyUserView.GetRypypjSql(), MyDataGrid);
				SparkFunction2.BindPowerDataGrid(objQyAndRyUserView.ConnectionStringSCIC50, objQyAndRyUserView.GetRypypjXmSql(), MyDataGridXm);
			}
		}
		#endregion

		#region Web 自动实现部分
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

		}
		#endregion
	}
}
