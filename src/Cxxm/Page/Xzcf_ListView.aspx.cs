/*
 * Searches records that have an item number, under the fixed login "GUEST". When the BLL reports
 * IsItem for the Itm_Number query value, the first request hides PH_IsNotItem and grid columns 1
 * to 3 and binds the BLL's item query; otherwise it runs the search. The search joins xzcfqkb to
 * cxxmjbqkb and both link tables, screens two text boxes with DataFormat.CheckSafeRequest, adds
 * their filters and the PH_Search clause, and binds PDGrd_Xzcf. The BLL is disposed in
 * Page_UnLoad.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DBHandler;
using MQCN.Web.Help;
using SkySword.Web.UI;
using EntPerson.Cxxm.BLL;

namespace EntPerson.Cxxm.Page
{
	public partial class Xzcf_ListView : System.Web.UI.Page
	{
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Xzcf;
		protected System.Web.UI.WebControls.PlaceHolder PH_Search;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_Search;
		protected System.Web.UI.WebControls.DropDownList DDL_cfbm;
		protected System.Web.UI.WebControls.TextBox TB_cfzl;
		protected System.Web.UI.WebControls.TextBox TB_cfrq;
		protected System.Web.UI.WebControls.TextBox TB_itm_number;
		protected System.Web.UI.WebControls.TextBox TB_gcmc;
		protected System.Web.UI.WebControls.TextBox TB_pzwh;
		protected System.Web.UI.WebControls.TextBox Textbox1;
		protected System.Web.UI.WebControls.TextBox Textbox3;
		protected System.Web.UI.WebControls.PlaceHolder PH_IsNotItem;
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator2;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		#region 业务逻辑声明
		protected Xzcf_ListViewBLL objXzcf_ListViewBLL;
		#endregion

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
			this.Unload += new System.EventHandler(this.Page_UnLoad);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 页面事件
		#endregion

		#region 方法
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			object _LoginName="GUEST";
			string itm_number=SparkFunction2.CheckNullToEmpty(Request.QueryString["Itm_Number"]);

			objXzcf_ListViewBLL=new Xzcf_ListViewBLL(_LoginName,itm_number);
			
			if(!IsPostBack)
			{
				// The search drop-downs are filled on the first request in both modes.
				objXzcf_ListViewBLL.LoadDropDownListItems(PH_Search);
				if(objXzcf_ListViewBLL.IsItem)
				{
					PH_IsNotItem.Visible=false;
					// Columns are hidden by index, so this follows the markup's column order.
					PDGrd_Xzcf.Columns[1].Visible=false;
					PDGrd_Xzcf.Columns[2].Visible=false;
					PDGrd_Xzcf.Columns[3].Visible=false;
					SparkFunction2.BindPowerDataGrid(objXzcf_ListViewBLL.ConnectionString,objXzcf_ListViewBLL.GetItemQueryString(),PDGrd_Xzcf);
				}else
					ImgBtn_Search_Click(null,null);
			}
		}
		#endregion

		#region 查询
		private void ImgBtn_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Both links must match. For example, a record with a penalty_enterp row for the
			// sgdwid but no penalty_person row for the xmjlid is left out.
			string strQuery="SELECT DISTINCT xzcfqkb.*, cxxmjbqkb.gcmc, cxxmjbqkb.jsdw, "+
				"cxxmjbqkb.jzmj, cxxmjbqkb.sgdw, cxxmjbqkb.xmjl FROM xzcfqkb, cxxmjbqkb, "+
				"penalty_enterp, penalty_person WHERE xzcfqkb.itm_number = "+
				"cxxmjbqkb.itm_number AND xzcfqkb.penalty_id = penalty_enterp.penalty_id "+
				"AND xzcfqkb.penalty_id = penalty_person.penalty_id AND "+
				"cxxmjbqkb.sgdwid = penalty_enterp.Enterprise_ID AND "+
				"cxxmjbqkb.xmjlid = penalty_person.Person_ID";

			strQuery+=" AND xzcfqkb.itm_number IS NOT NULL";
			//项目编号
			if(TB_itm_number.Text!="")
			{
				// A rejected value sends the user to the safe page, and Response.End stops the
				// request before any query runs.
				if(!DataFormat.CheckSafeRequest(TB_itm_number.Text))
				{
					DataFormat.GotoSafePage(this.Page);
					Response.End();
				}
				// Substring match with quotes doubled, so a'b is written as a''b inside the
				// literal.
				strQuery+=" AND xzcfqkb.itm_number LIKE '%"+TB_itm_number.Text.Replace("'","''")+"%'";
			}
			//工程名称
			if(TB_gcmc.Text!="")
			{
				if(!DataFormat.CheckSafeRequest(TB_gcmc.Text))
				{
					DataFormat.GotoSafePage(this.Page);
					Response.End();
				}
				strQuery+=" AND cxxmjbqkb.gcmc LIKE '%"+TB_gcmc.Text.Replace("'","''")+"%'";
			}
			
			// Appended last, right after a condition, so any text it returns needs its own leading
			// AND or OR.
			strQuery+=SparkFunction2.GetSearchClause(PH_Search);

			SparkFunction2.BindPowerDataGrid(objXzcf_ListViewBLL.ConnectionString,strQuery,PDGrd_Xzcf);
		}
		#endregion
		private void Page_UnLoad(object sender, System.EventArgs e)
		{
			objXzcf_ListViewBLL.Dispose();
		}

	}
}
