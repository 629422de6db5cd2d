/*
 * Shows one record read-only under the fixed login "GUEST", chosen by Penalty_ID. The IsItem and
 * IsRy request values go to the BLL. On the first request its flags decide which one of PH_Item,
 * PH_Person or PH_Enterp is visible, and then GetViewDR is called. No postback handlers are wired,
 * so later requests only rebuild the BLL.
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
	public partial class Xzcf_DetailView : System.Web.UI.Page
	{
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Xzcf;
		protected System.Web.UI.WebControls.PlaceHolder PH_Search;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_Search;
		protected System.Web.UI.WebControls.DropDownList DDL_cred_dept;
		protected System.Web.UI.WebControls.TextBox TB_cred_nam;
		protected System.Web.UI.WebControls.DropDownList DDL_cred_type;
		protected System.Web.UI.WebControls.TextBox TB_cred_dat;
		protected System.Web.UI.WebControls.TextBox TB_gcmc;
		protected System.Web.UI.WebControls.TextBox TB_pzwh;
		protected System.Web.UI.WebControls.TextBox TB_itm_number;
		protected System.Web.UI.WebControls.TextBox TB_enterp_nam;
		protected System.Web.UI.WebControls.TextBox TB_Enterprise_ID;
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator2;
		protected System.Web.UI.WebControls.PlaceHolder PH_Enterp;
		protected System.Web.UI.WebControls.PlaceHolder PH_Item;
		protected System.Web.UI.WebControls.PlaceHolder PH_Person;
		protected System.Web.UI.WebControls.Panel Pnl_View;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		#region 业务逻辑声明
		protected Xzcf_DetailViewBLL objXzcf_DetailViewBLL;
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
			// The Request indexer checks the query string, then form fields, cookies and server
			// variables, so either a link or a post can supply each value.
			string Penalty_ID=SparkFunction2.CheckNullToEmpty(Request["Penalty_ID"]);
			string IsItem=SparkFunction2.CheckNullToEmpty(Request["IsItem"]); //为项目工程进入
			string IsRy=SparkFunction2.CheckNullToEmpty(Request["IsRy"]);  //为人员进入

			objXzcf_DetailViewBLL=new Xzcf_DetailViewBLL(_LoginName,Penalty_ID, IsItem,IsRy);
			
			if(!IsPostBack)
			{

				// IsItem is tested first: if both flags are set, only PH_Item shows.
				if(objXzcf_DetailViewBLL.IsItem)
				{
					PH_Item.Visible=true;
					PH_Enterp.Visible=false;
					PH_Person.Visible=false;
				}else if(objXzcf_DetailViewBLL.IsRy)
				{
					PH_Item.Visible=false;
					PH_Enterp.Visible=false;
					PH_Person.Visible=true;
					
				}
				else
				{
					// With neither flag set, the enterprise view is shown as the default.
					PH_Item.Visible=false;
					PH_Enterp.Visible=true;
					PH_Person.Visible=false;
				}

				// Called after the placeholder choice, on the first request only.
				objXzcf_DetailViewBLL.GetViewDR();
			}
		}

		#endregion
	}
}
