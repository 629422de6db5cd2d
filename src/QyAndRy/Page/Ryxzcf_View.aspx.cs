/*
 * Shows two read-only grids for one person. On every request it sets the two caption labels and
 * builds a QyAndRyUserView from the Enterprise_ID, Person_ID and RyType query values. It binds
 * MyDataGrid from GetRyxzcfSql and MyDataGridXm from GetRyxzcfXmSql, using the connection string
 * that object exposes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MQCN.Web.Help;
using SkySword.Web.UI;
using EntPerson.QyAndRy.BLL;
using SparkFunction = MQCN.Web.Help.SparkFunction2;


namespace EntPerson.QyAndRy.Page
{
	/// <summary>
	/// Ryxzcf_View 的摘要说明。
	/// </summary>
	public partial class Ryxzcf_View : System.Web.UI.Page
	{
		protected SkySword.Web.UI.PowerDataGrid MyDataGrid;
		protected SkySword.Web.UI.PowerDataGrid MyDataGridXm;
		protected System.Web.UI.WebControls.Label status;
		protected System.Web.UI.WebControls.Label Label1;

		protected EntPerson.QyAndRy.BLL.QyAndRyUserView objQyAndRyUserView;

		public Ryxzcf_View()
		{
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.Label1.Text = "人员不良行为:";
			this.status.Text = "项目行政处罚:";
			
			string enterpriseID = SparkFunction.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]);
			string personID = SparkFunction.CheckNullToEmpty(Request.QueryString["Person_ID"]);
			string rytype = SparkFunction.CheckNullToEmpty(Request.QueryString["RyType"]);
			// The third constructor argument is always string.Empty on this page.
			this.objQyAndRyUserView = new EntPerson.QyAndRy.BLL.QyAndRyUserView(enterpriseID,personID,string.Empty,rytype);

			// Queries run only on the first request. A postback does not query the two grids
			// again.
			if(this.Page.IsPostBack == false)
			{
				//将MyDataGrid绑定
                SparkFunction.BindPowerDataGrid(this.objQyAndRyUserView.ConnectionStringSCIC50, this.objQyAndRyUserView.GetRyxzcfSql(),this.MyDataGrid);
                SparkFunction.BindPowerDataGrid(this.objQyAndRyUserView.ConnectionStringSCIC50, this.objQyAndRyUserView.GetRyxzcfXmSql(),this.MyDataGridXm);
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		
		#endregion
	}
}
