/*
 * Read-only list of quality records, always opened under the fixed "GUEST" login rather than a
 * session user. On first load, drop-downs are filled and the BLL decides between a single-item
 * view and the search view. The single-item view hides the search area and columns 1–3 and binds
 * the BLL's item query. The search view calls the search handler directly with empty criteria. The
 * search handler builds a four-table join, appends LIKE filters from two text boxes and any clause
 * derived from the PH_Search controls, and then binds the grid.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MQCN.Web.Help;
using SkySword.Web.UI;
using EntPerson.Cxxm.BLL;

namespace EntPerson.Cxxm.Page
{
	/// <summary>
	///	质量事故列表查看页面。
	/// </summary>
	public partial class Zlsg_ListView : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator2;
		protected System.Web.UI.WebControls.DropDownList DDL_djbm;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_Search;
		protected EntPerson.Cxxm.BLL.Zlsg_ListViewBLL objZlsg_ListViewBLL;
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Aqsg;
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Zlsg;
		protected System.Web.UI.WebControls.PlaceHolder PH_IsNotItem;
		protected System.Web.UI.WebControls.PlaceHolder PH_Search;
		protected System.Web.UI.WebControls.TextBox TB_enterp_nam;
		protected System.Web.UI.WebControls.TextBox TB_Enterprise_ID;
		protected System.Web.UI.WebControls.TextBox TB_gcmc;
		protected System.Web.UI.WebControls.TextBox TB_itm_number;
		protected System.Web.UI.WebControls.TextBox TB_sgbt;
		protected System.Web.UI.WebControls.TextBox TB_sgfsdd;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.TextBox TB_sgfsrq;



		#region Web Form Designer generated code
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 方法
		/// <summary>
		/// Page_Load calls this with null sender and args; the body never reads them.
		/// </summary>
		private void ImgBtn_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e) 
		{
			///////////
			//查询条件
			///////////
			string queryString = "SELECT DISTINCT zlsgqkb.*, cxxmjbqkb.gcmc, cxxmjbqkb.jsdw, cxxmjbqkb.jzmj, cxxmjbqkb.sgdw," + 
								" cxxmjbqkb.xmjl FROM zlsgqkb, cxxmjbqkb, zlaccident_enterp, zlaccident_person WHERE " + 
								"zlsgqkb.itm_number = cxxmjbqkb.itm_number AND zlsgqkb.accident_id = zlaccident_enterp.accident_id " +
								"AND zlsgqkb.accident_id = zlaccident_person.accident_id AND cxxmjbqkb.sgdwid = " +
								"zlaccident_enterp.Enterprise_ID AND cxxmjbqkb.xmjlid = zlaccident_person.Person_ID";
			queryString += " AND zlsgqkb.itm_number IS NOT NULL";


			//添加PH_Search内控件的值
			if(TB_itm_number.Text != "")
			{
				// Input that fails the check sends the user to the safe page, and Response.End
				// stops the request so the filter is never appended.
				if(!DataFormat.CheckSafeRequest(TB_itm_number.Text))
				{
					DataFormat.GotoSafePage(this.Page);
					Response.End();
				}
				// Single quotes are doubled before splicing. For example, AB'C becomes LIKE
				// '%AB''C%'.
				queryString = queryString + " AND zlsgqkb.itm_number LIKE '%" + TB_itm_number.Text.Replace("'", "''") + "%'";
			}
			if(TB_gcmc.Text != "")
			{
				if(!DataFormat.CheckSafeRequest(TB_gcmc.Text))
				{
					DataFormat.GotoSafePage(this.Page);
					Response.End();
				}
				queryString = queryString + " AND cxxmjbqkb.gcmc LIKE '%" + TB_gcmc.Text.Replace("'", "''") + "%'";
			}
			// Appended after the fixed conditions, so whatever it returns must continue the WHERE
			// clause.
			queryString += SparkFunction2.GetSearchClause(PH_Search);

			//////////
			//数据绑定
			//////////
			SparkFunction2.BindPowerDataGrid(objZlsg_ListViewBLL.ConnectionString,queryString,PDGrd_Zlsg);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			//////////////////////////////////
			//取得SessionID、LoginName和URL参数
			//////////////////////////////////
			object argLoginName = "GUEST";
			// The item number decides, through the BLL, whether the single-item view is used.
			string argItm_Number = SparkFunction2.CheckNullToEmpty(Request.QueryString["Itm_Number"]);

			//实例化BLL
			objZlsg_ListViewBLL = new EntPerson.Cxxm.BLL.Zlsg_ListViewBLL(argLoginName,argItm_Number);


			//////////////////////////////
			//如果第一次打开这个页面则绑定数据
			//////////////////////////////
			if(!IsPostBack)
			{
				// Filled only on first load; on postback the lists keep their items through view
				// state.
				objZlsg_ListViewBLL.LoadDropDownListItems(PH_Search);

				//根据是否查看单个项目进行视图的显示
				if(objZlsg_ListViewBLL.IsItem)
				{
					PH_IsNotItem.Visible = false;
					// Positional column indexes, tied to the column order in the page markup.
					PDGrd_Zlsg.Columns[1].Visible = false;
					PDGrd_Zlsg.Columns[2].Visible = false;
					PDGrd_Zlsg.Columns[3].Visible = false;
					SparkFunction2.BindPowerDataGrid(objZlsg_ListViewBLL.ConnectionString,objZlsg_ListViewBLL.GetItemQueryString(),PDGrd_Zlsg);
				}
				else
					ImgBtn_Search_Click(null,null);
			}
		}
		#endregion
	}
}
