/*
 * Shows a read-only project list whose query depends on PageType, Enterprise_ID and Person_ID from
 * the query string plus the session login name. Page_Load creates the business object on every
 * request. On the first request it also loads the query drop-downs, hides the query area for
 * QYCDGC and RYCDGC, and binds the grid. The search button repeats the same bind with the current
 * query controls and DDL_xmzt. As each data row binds, four penalty-related cells are filled from
 * GetCxInfo.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MQCN.Web.Help;
using SkySword.Web.UI;
using EntPerson.Cxxm.BLL;
//***********以下是水晶报表的引用************
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace EntPerson.Cxxm.Page
{
	/// <summary>
	/// Cxxm_ListView 的摘要说明。
	/// </summary>
	public class Cxxm_ListView : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DropDownList DDL_gclb;
		protected System.Web.UI.WebControls.DropDownList DDL_ssxz;
		protected System.Web.UI.WebControls.DropDownList DDL_tzlb;
		protected System.Web.UI.WebControls.DropDownList DDL_xmzt;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_Search;
		private EntPerson.Cxxm.BLL.Cxxm_ListViewBLL objCxxm_ListViewBLL;
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Cxxm;
		protected System.Web.UI.WebControls.PlaceHolder PH_CxxmQuery;
		protected System.Web.UI.WebControls.TextBox TB_gcmc;
		protected System.Web.UI.WebControls.TextBox TB_jldw;
		protected System.Web.UI.WebControls.TextBox TB_jldwfzr;
		protected System.Web.UI.WebControls.TextBox TB_sgdw;
		protected System.Web.UI.WebControls.TextBox TB_sgxkzbh;
		protected System.Web.UI.WebControls.TextBox TB_xmjl;

		#region 事件处理部分
		
		/// <summary>
		/// Makes the same call as the first-load bind, so both read the current query controls and
		/// DDL_xmzt value.
		/// </summary>
		private void ImgBtn_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			//检索
			SparkFunction2.BindPowerDataGrid(objCxxm_ListViewBLL.ConnectionString, objCxxm_ListViewBLL.GetQueryString(PH_CxxmQuery, DDL_xmzt.SelectedValue), PDGrd_Cxxm);
		}

		#endregion
		#region Web 窗体设计器生成的代码


		/// <summary>
		/// Runs on postbacks too, so the search handler and ItemDataBound always have a business
		/// object.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{	
			//从地址栏的查询语句取值
			//操作方式
			string strPageType = SparkFunction2.CheckNullToEmpty(Request.QueryString["PageType"]);
			//企业ID
			string strEnterprise_ID = SparkFunction2.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]);
			//人员ID
			string strPerson_ID = SparkFunction2.CheckNullToEmpty(Request.QueryString["Person_ID"]);
			//从SESSION中取用户名
			object objLoginName = Session["LoginName"];

			//初始化
			objCxxm_ListViewBLL= new EntPerson.Cxxm.BLL.Cxxm_ListViewBLL(objLoginName, strPageType, strEnterprise_ID, strPerson_ID);

			//如果首次运行
			if (!IsPostBack)
			{
				//加载DropDownList
				objCxxm_ListViewBLL.LoadDropDownListItems(PH_CxxmQuery);
				//对"企业参与工程"和"个人参与工程"，隐藏下拉列表框
				if(objCxxm_ListViewBLL.PageType == "QYCDGC" || objCxxm_ListViewBLL.PageType == "RYCDGC")
					PH_CxxmQuery.Visible = false;
				//绑定数据网格
				SparkFunction2.BindPowerDataGrid(objCxxm_ListViewBLL.ConnectionString, objCxxm_ListViewBLL.GetQueryString(PH_CxxmQuery, DDL_xmzt.SelectedValue), PDGrd_Cxxm);
			}			

		}

		private void PDGrd_Cxxm_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Skips header and footer rows. Cells[0] holds the key sent to GetCxInfo, whose result
			// must have at least four entries for cells 7 to 10. This makes one business call per
			// displayed row.
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				string[] strCxInfo = objCxxm_ListViewBLL.GetCxInfo(e.Item.Cells[0].Text);
				//处罚信息
				e.Item.Cells[7].Text = strCxInfo[0];
				//处罚文号
				e.Item.Cells[8].Text = strCxInfo[1];
				//安全降低资质
				e.Item.Cells[9].Text = strCxInfo[2];
				//安全处罚
				e.Item.Cells[10].Text = strCxInfo[3];
			}
		}

		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
			this.ImgBtn_Search.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_Search_Click);
			this.PDGrd_Cxxm.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.PDGrd_Cxxm_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

	}
}
