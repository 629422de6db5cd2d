/*
 * Edit form for one award or penalty record of an item. It runs in a child window, since it writes
 * scripts that act on window.opener. The Itm_Number and Prize_ID query values choose the item and
 * the record. A new Pjpy_DetailEditBLL is built in each Page_Load, used by the handlers and
 * disposed in Page_Unload. On first load the page fills the drop-down lists and the project name;
 * in edit state it also refills the cred_nam list for the stored cred_type before loading the
 * saved values. Save and Cancel both end by reloading the opener's list page and closing this
 * window.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using MQCN.Web.Help;
using DBHandler;
using EntPerson.Cxxm.BLL;

namespace EntPerson.Cxxm.Page 
{
	/// <summary>
	/// Pjpy_DetailEdit 的摘要说明。
	/// </summary>
	public class Pjpy_DetailEdit : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.Button Btn_Cancel;
		protected System.Web.UI.WebControls.Button Btn_Save;
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator2;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.DropDownList NONULLDROPDOWNLIST_cred_dept;
		protected System.Web.UI.WebControls.DropDownList NONULLDROPDOWNLIST_cred_nam;
		protected System.Web.UI.WebControls.DropDownList NONULLDROPDOWNLIST_cred_type;
		protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_cred_dat;
		protected EntPerson.Cxxm.BLL.Pjpy_DetailEditBLL objPjpy_DetailEditBLL;
		protected System.Web.UI.WebControls.PlaceHolder PH_Pjpy;
		protected System.Web.UI.WebControls.TextBox TB_cred_detail;
		protected System.Web.UI.WebControls.TextBox TB_gcmc;
		protected System.Web.UI.WebControls.TextBox TB_pzwh;

		private void Page_Load(object sender, System.EventArgs e)
		{
			string Itm_Number = SparkFunction2.CheckNullToEmpty(Request.QueryString["Itm_Number"]);
			string Prize_ID = SparkFunction2.CheckNullToEmpty(Request.QueryString["Prize_ID"]);
			Object login_name = Session["LoginName"];

			// 初始化业务数据操作类
			objPjpy_DetailEditBLL = new Pjpy_DetailEditBLL( login_name, Itm_Number, Prize_ID);

			if( !IsPostBack )
			{
				// 绑定PlaceHolder中的下拉列表选项
				objPjpy_DetailEditBLL.LoadDropDownListItems( PH_Pjpy );

				// 取得工程名称并绑定
				string queryString = "SELECT gcmc FROM cxxmjbqkb WHERE itm_number = '" + SqlEscape( objPjpy_DetailEditBLL.Itm_Number ) + "'";
				// The item number is quoted through SqlEscape before it goes into the literal. For
				// example, O'Neil becomes O''Neil.
				this.TB_gcmc.Text = objPjpy_DetailEditBLL.ConnSCIC.ExeSqlForString( queryString );	
							
				if( objPjpy_DetailEditBLL.IsEditState )			// 如果是编辑模式
				{
					// 获得奖惩类型并加奖惩项目下拉列表进行绑定
					queryString = "SELECT cred_type FROM pjpyqkb WHERE prize_id = '" + SqlEscape( objPjpy_DetailEditBLL.Prize_ID ) + "'";
					// Reads the record's stored type so the name list can be refilled for it. This
					// puts the matching names in the list before LoadChildControlValues restores
					// the saved values.
					string cred_type = objPjpy_DetailEditBLL.ConnSCIC.ExeSqlForString( queryString );
					Cred_TypeChanged( cred_type );

					// 绑定子控件数据表中数据
					objPjpy_DetailEditBLL.LoadChildControlValues( PH_Pjpy );
				}
			}
		}

		private void Btn_Save_Click(object sender, System.EventArgs e)
		{
			string result = objPjpy_DetailEditBLL.PostData( PH_Pjpy );
			// Only a result exactly equal to the success alert string reloads the opener and
			// closes the window. Any other result, such as a different alert, leaves the form
			// open.
			Response.Write( result );
			// 如果是保存成功则转到业务列表界面
			if( result == "<script>alert(\"保存成功！\");</script>" )
				Response.Write( "<script>window.opener.document.location='Pjpy_ListEdit.aspx?Itm_Number="
					+ HttpUtility.UrlEncode( objPjpy_DetailEditBLL.Itm_Number ) + "';window.close();</script>" );
		}

		/// <summary>
		/// Clears the name list first so names from an earlier type do not remain. It then fills
		/// the list with the cred_nam rows of d_CredItem for the given type; an empty type queries
		/// for cred_type = ''.
		/// </summary>
		private void Cred_TypeChanged( string argCred_Type )
		{
			NONULLDROPDOWNLIST_cred_nam.Items.Clear();
			string queryString = "SELECT cred_nam FROM d_CredItem WHERE cred_type = '" + SqlEscape( argCred_Type ) + "'";
			SparkFunction2.LoadDropDownListItems( queryString, NONULLDROPDOWNLIST_cred_nam,
				objPjpy_DetailEditBLL.ConnSCIC );
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlEscape( string value )
		{
			// Null becomes an empty string, and each single quote is doubled, which is how a SQL
			// string literal escapes it. For example, a'b becomes a''b.
			return value == null ? string.Empty : value.Replace( "'", "''" );
		}

		private void NONULLDROPDOWNLIST_cred_type_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Fires on the postback after the type list changes, and refills the names for the
			// newly selected type.
			Cred_TypeChanged( NONULLDROPDOWNLIST_cred_type.SelectedValue );
		}

		private void Btn_Cancel_Click(object sender, System.EventArgs e)
		{
			// Writes the same opener reload and window close as a successful save, without saving
			// anything.
			Response.Write( "<script>window.opener.document.location='Pjpy_ListEdit.aspx?Itm_Number="
				+ HttpUtility.UrlEncode( objPjpy_DetailEditBLL.Itm_Number ) + "';window.close();</script>" );
		}

		private void Page_Unload(object sender, System.EventArgs e)
		{
			// Runs at the end of every request, so the BLL built in Page_Load is released after
			// any handler has used it.
			objPjpy_DetailEditBLL.Dispose();
		}

		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的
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

			this.Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
			this.Btn_Save.Click += new System.EventHandler(this.Btn_Save_Click);
			this.NONULLDROPDOWNLIST_cred_type.SelectedIndexChanged += new System.EventHandler(this.NONULLDROPDOWNLIST_cred_type_SelectedIndexChanged);
			this.Unload += new System.EventHandler(this.Page_Unload);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
