/*
 * Lists records in PDGrd_Sgxkz and lets the user print the current result. Page_Load builds the
 * BLL from the session's LoginName on every request and, on the first request only, runs the
 * search. The search gets a query from the BLL, built from the PH_SgxkzQuery controls and
 * DDL_xmzt, stores it in ViewState and binds the grid. The print button copies that stored query
 * into Session and opens Sgxkz_ListPrint.aspx in a popup.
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
	public class Sgxkz_ListView : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DDL_xmzt;
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Sgxkz;
		protected System.Web.UI.WebControls.Label Label_pageType;
		protected System.Web.UI.WebControls.PlaceHolder PH_SgxkzQuery;
		protected System.Web.UI.WebControls.TextBox TB_itm_number;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_Search;
		protected System.Web.UI.WebControls.TextBox TB_gcmc;
		protected System.Web.UI.WebControls.TextBox TB_jldwfzr;
		protected System.Web.UI.WebControls.TextBox TB_sgdw;
		protected System.Web.UI.WebControls.TextBox TB_jldw;
		protected System.Web.UI.WebControls.TextBox TB_xmjl;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		#region 业务逻辑声明
		Sgxkz_ListViewBLL objSgxkz_ListViewBLL;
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
		#endregion

		#region 页面事件

		private void InitializeComponent()
		{
			this.ImgBtn_Search.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_Search_Click);
			this.ImageButton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButton1_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 方法
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			object _LoginName=Session["LoginName"];
			// The BLL is rebuilt on each request because page fields do not survive a postback;
			// both click handlers run after Load and use this instance.
			objSgxkz_ListViewBLL=new Sgxkz_ListViewBLL(_LoginName);
			
			
			if(!IsPostBack)
			{
				// Called directly with null arguments so the first view already shows results; the
				// handler never reads sender or e.
				ImgBtn_Search_Click(null,null);
			}
		}
		#endregion

		#region 查询事件
		private void ImgBtn_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//拼条件语句
			string _QueryString=objSgxkz_ListViewBLL.GetQueryString(PH_SgxkzQuery,DDL_xmzt.SelectedValue);
			// ImageButton1_Click reads this key. Each search replaces the stored query, so
			// printing follows the latest search.
			ViewState.Add("_SPARK_QUERYSTRING",_QueryString);
			SparkFunction2.BindPowerDataGrid(objSgxkz_ListViewBLL.ConnectionString,_QueryString,PDGrd_Sgxkz);
		}
		#endregion
		private void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			string data=Convert.ToString(ViewState["_SPARK_QUERYSTRING"]);
			Session.Add("SGXKZPRINT",data);
			// The fixed window name makes repeated clicks reuse the same popup instead of opening
			// new ones.
			Response.Write("<script>javascript:window.open('Sgxkz_ListPrint.aspx','PopupAqPjPrint','toolbar=yes,directories=yes,status=yes,menubar=yes,scrollbars=yes,resizable=yes,channelmode=yes,width=770,height=770,top=0,left=0');</script>");
		}
	}
}
