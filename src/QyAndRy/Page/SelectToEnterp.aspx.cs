/*
 * Runs in a popup that moves a person to another enterprise. The first load fills the search
 * dropdowns in PH_Search and runs the search. The search lists qyjbqkb rows with issue_bz = 1,
 * filtered by a clause built from PH_Search. Save takes the selected row's second cell as the new
 * Enterprise_ID, updates ryjbqkb and records the move in ryddrzb, then reloads the opener and
 * closes the window.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using SkySword.Web.UI;
using MQCN.Web.Help;
using SparkFunction = MQCN.Web.Help.SparkFunction2;

namespace EntPerson.QyAndRy.Page
{
	/// <summary>
	/// SelectToEnterp 的摘要说明。
	/// </summary>
	public partial class SelectToEnterp : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.TextBox TB_enterp_nam;
		protected System.Web.UI.WebControls.TextBox TB_Enterprise_ID;
		protected System.Web.UI.WebControls.TextBox TB_detail_add;
		protected System.Web.UI.WebControls.DropDownList DDL_QyType;
		protected System.Web.UI.WebControls.DropDownList DDL_Qyfl;
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Enterp;
		protected System.Web.UI.WebControls.Button Btn_Save;
		protected System.Web.UI.WebControls.Button Btn_Cancel;
		protected System.Web.UI.WebControls.PlaceHolder PH_Search;

		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_Search;


		private void Btn_Cancel_Click(object sender, System.EventArgs e)
		{
			this.Response.Write("<script>window.close();</script>");
		}

		private void Btn_Save_Click(object sender, System.EventArgs e)
		{
			// With no row selected, Save returns without writing and the popup stays open.
			if (this.PDGrd_Enterp.SelectedItem == null)
				return;
			//定义数据处理类
			DBOperator mydb;
			//建立数据处理类实例
			mydb = DBOperatorFactory.GetDBOperator(System.Configuration.ConfigurationSettings.AppSettings["ConnSCIC"]);
			//打开数据库连接
			mydb.Open();
			try
			{
				// Single quotes are doubled so each value fits inside a SQL string literal. For
				// example, ab'c becomes ab''c.
				string Enterprise_ID = SparkFunction.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]).Replace("'", "''");
				string Person_ID = SparkFunction.CheckNullToEmpty(Request.QueryString["Person_ID"]).Replace("'", "''");
				string strSql;
				//更新数据
				strSql = "UPDATE ryjbqkb SET Enterprise_ID = '" + this.PDGrd_Enterp.SelectedItem.Cells[1].Text.Replace("'", "''") + "' WHERE Person_ID = '" + Person_ID + "'";
				mydb.ExeSql(strSql);

				//增加流动记录
				strSql = "INSERT INTO ryddrzb (Person_ID, FromEnterpID, ToEnterpID, ddrq) VALUES ('" + 
					Person_ID + 
					"', '" + Enterprise_ID + 
					"', '" + this.PDGrd_Enterp.SelectedItem.Cells[1].Text.Replace("'", "''") + 
					"', '" + DateTime.Today.ToShortDateString() + "')";
				mydb.ExeSql(strSql);
			}
			finally
			{
				mydb.Close();
			}


			string script;
			// Reassigning the opener's location reloads it so it shows the new enterprise, and
			// then the popup closes itself.
			script = "<script>opener.document.location=opener.document.location;window.close();</script>";
			this.Response.Write(script);
		}

		private void ImgBtn_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string sSql;
			sSql = "SELECT * FROM qyjbqkb WHERE issue_bz = 1";
			sSql = sSql + SparkFunction.GetSearchClause(this.PH_Search);
			SparkFunction.BindPowerDataGrid(System.Configuration.ConfigurationSettings.AppSettings["ConnSCIC"], sSql, PDGrd_Enterp);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				//定义数据处理类
				DBOperator MyDB;
				//建立数据处理类实例
				MyDB = DBOperatorFactory.GetDBOperator(System.Configuration.ConfigurationSettings.AppSettings["ConnSCIC"]);
				//打开数据库连接
				MyDB.Open();
				try
				{
					// The dropdowns are filled before the first search, so the search clause can
					// read their initial selections.
					SparkFunction.LoadDropDownListItems(this.PH_Search, MyDB);
				}
				finally
				{
					MyDB.Close();
				}
				// Runs the search directly with null arguments, which the handler never reads, so
				// the grid opens populated.
				ImgBtn_Search_Click(null, null);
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
			this.Btn_Save.Click += new System.EventHandler(this.Btn_Save_Click);
			this.Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
			this.ImgBtn_Search.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_Search_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		
		#endregion
	}
}
