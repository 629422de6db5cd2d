/*
 * Lists award records that are tied to a project, joined with project details and with the
 * enterprise and person linked to each award; the project's builder ID and manager ID must match
 * those links. The Itm_Number query-string value goes to the business object. When the business
 * object reports IsItem, the first load shows that project's awards from the object's own query
 * and hides the search area and three grid columns. Otherwise the first load runs the general
 * search, which the image button repeats on postback. Changing the credential type refills the
 * credential-name dropdown.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MQCN.Web.Help;

namespace EntPerson.Cxxm.Page
{
	/// <summary>
	/// Pjpy_ListView 的摘要说明。
	/// </summary>
	public partial class Pjpy_ListView : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator2;
		protected System.Web.UI.WebControls.DropDownList DDL_cred_dept;
		protected System.Web.UI.WebControls.DropDownList DDL_cred_nam;
		protected System.Web.UI.WebControls.DropDownList DDL_cred_type;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_Search;
		protected EntPerson.Cxxm.BLL.Pjpy_ListViewBLL objPjpy_ListViewBLL;
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Pjpy;
		protected System.Web.UI.WebControls.PlaceHolder PH_IsNotItem;
		protected System.Web.UI.WebControls.PlaceHolder PH_Search;
		protected System.Web.UI.WebControls.TextBox TB_cred_dat;
		protected System.Web.UI.WebControls.TextBox TB_gcmc;
		protected System.Web.UI.WebControls.TextBox TB_itm_number;
		protected System.Web.UI.WebControls.TextBox TB_pzwh;

		private static String SqlText(String value)
		{
			return value == null ? String.Empty : value.Replace("'", "''");
		}

		/// <summary>
		/// Clears DDL_cred_nam before the business object fills it for the newly selected type
		/// value.
		/// </summary>
		private void DDL_cred_type_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			DDL_cred_nam.Items.Clear();
			objPjpy_ListViewBLL.DDL_cred_typeSelectedIndexChanged( DDL_cred_nam, DDL_cred_type.SelectedValue );
		}

		private void ImgBtn_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			String SQL = "SELECT DISTINCT pjpyqkb.*, cxxmjbqkb.gcmc, cxxmjbqkb.jsdw, cxxmjbqkb.jzmj, cxxmjbqkb.sgdw, cxxmjbqkb.xmjl FROM pjpyqkb, cxxmjbqkb, prize_enterp, prize_person WHERE pjpyqkb.itm_number = cxxmjbqkb.itm_number AND pjpyqkb.prize_id = prize_enterp.prize_id AND pjpyqkb.prize_id = prize_person.prize_id AND cxxmjbqkb.sgdwid = prize_enterp.Enterprise_ID AND cxxmjbqkb.xmjlid = prize_person.Person_ID";
			SQL += " AND pjpyqkb.itm_number IS NOT NULL";
			if ( TB_itm_number.Text != "" ) 
			{
				// Each filled text box is checked by CheckSafeRequest before it is used. On
				// failure the user is sent to GotoSafePage and Response.End stops the request, so
				// the clause is not appended.
				if ( DataFormat.CheckSafeRequest( TB_itm_number.Text ) == false ) 
				{
					DataFormat.GotoSafePage( this.Page );
					this.Response.End();
				}
				SQL += " AND pjpyqkb.itm_number LIKE '%" + SqlText( TB_itm_number.Text ) + "%'";
			}
			if ( TB_gcmc.Text != "" ) 
			{
				if ( DataFormat.CheckSafeRequest( TB_gcmc.Text ) == false ) 
				{
					DataFormat.GotoSafePage( this.Page );
					this.Response.End();
				}
				SQL += " AND cxxmjbqkb.gcmc LIKE '%" + SqlText( TB_gcmc.Text ) + "%'";
			}
			SQL += SparkFunction2.GetSearchClause( PH_Search );
			SparkFunction2.BindPowerDataGrid( objPjpy_ListViewBLL.ConnectionString, SQL, PDGrd_Pjpy );
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			String UserName = "GUEST";
			// A missing Itm_Number becomes an empty string before it reaches the business object.
			String Itm_Number = SparkFunction2.CheckNullToEmpty(Request.QueryString["Itm_Number"]);
			objPjpy_ListViewBLL = new EntPerson.Cxxm.BLL.Pjpy_ListViewBLL( UserName, Itm_Number );
			if (!IsPostBack) 
			{
				objPjpy_ListViewBLL.LoadDropDownListItems(PH_Search);
				// Columns are hidden by index, so reordering the grid's columns in the markup
				// changes which three disappear.
				if ( objPjpy_ListViewBLL.IsItem ) 
				{
					PH_IsNotItem.Visible = false;
					PDGrd_Pjpy.Columns[1].Visible = false;
					PDGrd_Pjpy.Columns[2].Visible = false;
					PDGrd_Pjpy.Columns[3].Visible = false;
					// Uses the business object's query instead of ImgBtn_Search_Click, so the
					// text-box and PH_Search filters do not apply in this mode.
					SparkFunction2.BindPowerDataGrid( objPjpy_ListViewBLL.ConnectionString, objPjpy_ListViewBLL.GetItemQueryString(), PDGrd_Pjpy );
				}
				else ImgBtn_Search_Click(null,null);
			}
		}

		private void Page_UnLoad(object sender, System.EventArgs e)
		{
			objPjpy_ListViewBLL.Dispose();
		}

		#region Web Form 设计器生成的代码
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
			this.DDL_cred_type.SelectedIndexChanged += new System.EventHandler(this.DDL_cred_type_SelectedIndexChanged);
			this.ImgBtn_Search.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_Search_Click);
			this.Unload += new System.EventHandler(this.Page_UnLoad);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
