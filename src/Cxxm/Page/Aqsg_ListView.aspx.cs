/*
 * Public search list of accident records, shown under a fixed GUEST login. When Itm_Number is
 * non-empty (item mode), it hides the general search area and grid columns 1 to 3, then binds the
 * BLL's item query. Otherwise, on the first load it runs the search handler once so an unfiltered
 * list appears. Each search builds a four-table join, adds LIKE filters from the two text boxes
 * and the clause produced from PH_Search's controls, and rebinds the grid with the BLL's
 * connection string.
 */
namespace EntPerson.Cxxm.Page
{
    using System;
    using System.Data.Common;
    using System.Web;
    using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using MQCN.Web.Help;

    /// <summary>
    /// Aqsg_ListView 的摘要说明。
    /// </summary>
    public partial class Aqsg_ListView : System.Web.UI.Page
    {
        protected EntPerson.Cxxm.BLL.Aqsg_ListViewBLL objAqsg_ListViewBLL;
        protected System.Web.UI.WebControls.TextBox TB_itm_number, TB_gcmc, TB_sgbt, TB_sgfsdd;
        protected System.Web.UI.WebControls.TextBox TB_sgfsrq;
        protected System.Web.UI.WebControls.DropDownList DDL_djbm;
        protected System.Web.UI.WebControls.PlaceHolder PH_Search, PH_IsNotItem;
        protected SkySword.Web.UI.PowerDataGrid PDGrd_Aqsg;
        protected System.Web.UI.WebControls.CompareValidator Comparevalidator2;
        protected System.Web.UI.WebControls.ImageButton ImgBtn_Search;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            object LoginName = "GUEST";
            string Itm_Number = SparkFunction2.CheckNullToEmpty(Request.QueryString["Itm_Number"]);
            objAqsg_ListViewBLL = new EntPerson.Cxxm.BLL.Aqsg_ListViewBLL(LoginName, Itm_Number);

            if (!IsPostBack)
            {
                // The dropdowns are filled before the first search, so GetSearchClause reads
                // populated lists.
                objAqsg_ListViewBLL.LoadDropDownListItems(PH_Search);
                // 如果是从项目编码进入此页面
                if (objAqsg_ListViewBLL.IsItem)
                {
                    PH_IsNotItem.Visible = false;
                    PDGrd_Aqsg.Columns[1].Visible = false;
                    PDGrd_Aqsg.Columns[2].Visible = false;
                    PDGrd_Aqsg.Columns[3].Visible = false;

                    SparkFunction2.BindPowerDataGrid(objAqsg_ListViewBLL.ConnectionString, objAqsg_ListViewBLL.GetItemQueryString(), PDGrd_Aqsg);
                }
                // 否则
                else
                    ImgBtn_Search_Click(null, null);                
            }
        }

        private void ImgBtn_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string QueryString;

			// A record appears only when the project's sgdwid matches an enterprise linked to the
			// accident and its xmjlid matches a person linked to it. DISTINCT collapses the
			// repeated rows that appear when an accident has several enterprise or person links.
			QueryString = "SELECT DISTINCT aqsgqkb.*, cxxmjbqkb.gcmc, cxxmjbqkb.jsdw, cxxmjbqkb.jzmj, cxxmjbqkb.sgdw, cxxmjbqkb.xmjl "
						+ "FROM aqsgqkb, cxxmjbqkb, aqaccident_enterp, aqaccident_person "
						+ "WHERE aqsgqkb.itm_number = cxxmjbqkb.itm_number "
						+ "AND aqsgqkb.accident_id = aqaccident_enterp.accident_id "
						+ "AND aqsgqkb.accident_id = aqaccident_person.accident_id "
						+ "AND cxxmjbqkb.sgdwid = aqaccident_enterp.Enterprise_ID "
						+ "AND cxxmjbqkb.xmjlid = aqaccident_person.Person_ID";

            // 排除非项目情况
            QueryString += " AND aqsgqkb.itm_number IS NOT NULL";

            if (TB_itm_number.Text != "")
            {
                // If CheckSafeRequest rejects the text, the request is sent to the safe page and
                // Response.End stops it, so no query runs.
                if (!DataFormat.CheckSafeRequest(TB_itm_number.Text))
                {
                    DataFormat.GotoSafePage(Page);
                    Response.End();
                }

                // This is a substring match: 2005 matches any item number that contains 2005.
                // Quotes are doubled, but % and _ typed by the user still act as LIKE wildcards.
                QueryString += " AND aqsgqkb.itm_number LIKE '%" + TB_itm_number.Text.Replace("'", "''") + "%'";
            }

            if (TB_gcmc.Text != "")
            {
                if (!DataFormat.CheckSafeRequest(TB_gcmc.Text))
                {
                    DataFormat.GotoSafePage(Page);
                    Response.End();
                }

                QueryString += " AND cxxmjbqkb.gcmc LIKE '%" + TB_gcmc.Text.Replace("'", "''") + "%'";
            }

            // Conditions built from the controls inside PH_Search are appended last, after the
            // text-box filters.
            QueryString += SparkFunction2.GetSearchClause(PH_Search);
            SparkFunction2.BindPowerDataGrid(objAqsg_ListViewBLL.ConnectionString, QueryString, PDGrd_Aqsg);
        }

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// 创建设计器支持所需的代码。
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
	}
}
