/*
 * A pop-up that lets the user pick an enterprise and writes its ID and name back into fields of
 * the opener window's Form_Cxxm_Detail form. The QyType query-string value decides both which
 * enterprises the search lists and which pair of opener fields receives the choice. On first load
 * it opens a database connection only to fill the PH_Search dropdowns, then runs the search. The
 * Save and Cancel buttons reply with a script that closes the window.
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
	/// SelectEnterp 的摘要说明。
	/// </summary>
	public class SelectEnterp : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button Btn_Cancel;
		protected System.Web.UI.WebControls.Button Btn_Save;
		protected System.Web.UI.WebControls.DropDownList DDL_Qyfl;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_Search;
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Enterp;
		protected System.Web.UI.WebControls.PlaceHolder PH_Search;
		protected System.Web.UI.WebControls.TextBox TB_detail_add;
		protected System.Web.UI.WebControls.TextBox TB_enterp_nam;
		protected System.Web.UI.WebControls.TextBox TB_Enterprise_ID;

		private static String ScriptText(String value)
		{
			return HttpUtility.JavaScriptStringEncode( HttpUtility.HtmlDecode( value ) );
		}

		private void Btn_Cancel_Click(object sender, System.EventArgs e)
		{
			Response.Write("<script>window.close();</script>");
		}

		private void Btn_Save_Click(object sender, System.EventArgs e)
		{
			// With no row selected nothing is written, so the pop-up stays open.
			if ( PDGrd_Enterp.SelectedItem == null ) return;
			String Script = "<script>";
			// Cell 1 of the selected row is used as the ID and cell 2 as the name. An unrecognised
			// QyType writes no field, but the script still closes the window.
			switch( SparkFunction2.CheckNullToEmpty( Request.QueryString["QyType"] ) )
			{
				// SGQY and FJQY share this case; SZQY writes the same two fields in its own case.
				case "SGQY":
				case "FJQY":
					Script += "opener.document.Form_Cxxm_Detail.NONULLTEXTBOX_sgdwid.value='" + ScriptText( PDGrd_Enterp.SelectedItem.Cells[1].Text ) + "';opener.document.Form_Cxxm_Detail.NONULLTEXTBOX_sgdw.value='" + ScriptText( PDGrd_Enterp.SelectedItem.Cells[2].Text ) + "';";
					break;
				case "SZQY":
					Script += "opener.document.Form_Cxxm_Detail.NONULLTEXTBOX_sgdwid.value='" + ScriptText( PDGrd_Enterp.SelectedItem.Cells[1].Text ) + "';opener.document.Form_Cxxm_Detail.NONULLTEXTBOX_sgdw.value='" + ScriptText( PDGrd_Enterp.SelectedItem.Cells[2].Text ) + "';";
					break;
				case "JLQY":
					Script += "opener.document.Form_Cxxm_Detail.TEXTBOX_jldwid.value='" + ScriptText( PDGrd_Enterp.SelectedItem.Cells[1].Text ) + "';opener.document.Form_Cxxm_Detail.TEXTBOX_jldw.value='" + ScriptText( PDGrd_Enterp.SelectedItem.Cells[2].Text ) + "';";
					break;
				case "KCQY":
					Script += "opener.document.Form_Cxxm_Detail.TB_kcdwid.value='" + ScriptText( PDGrd_Enterp.SelectedItem.Cells[1].Text ) + "';opener.document.Form_Cxxm_Detail.TB_kcdw.value='" + ScriptText( PDGrd_Enterp.SelectedItem.Cells[2].Text ) + "';";
					break;
				case "SJQY":
					Script += "opener.document.Form_Cxxm_Detail.TB_sjdwid.value='" + ScriptText( PDGrd_Enterp.SelectedItem.Cells[1].Text ) + "';opener.document.Form_Cxxm_Detail.TB_sjdw.value='" + ScriptText( PDGrd_Enterp.SelectedItem.Cells[2].Text ) + "';";
					break;
			}
			Script += "window.close();</script>";
			Response.Write(Script);
		}

		private void ImgBtn_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			String SQL = String.Empty;
			String QyType = SparkFunction2.CheckNullToEmpty( Request.QueryString["QyType"] );
			// SGQY lists FJQY and SZQY enterprises rather than SGQY ones, and every other value
			// lists enterprises of exactly that type. Both branches require issue_bz = 1.
			if ( QyType == "SGQY" ) SQL = "SELECT * FROM qyjbqkb WHERE (QyType = 'FJQY' OR QyType = 'SZQY') AND issue_bz = 1";
			else SQL = "SELECT * FROM qyjbqkb WHERE QyType = '" + ( QyType == null ? String.Empty : QyType.Replace( "'", "''" ) ) + "' AND issue_bz = 1";

			SQL += SparkFunction2.GetSearchClause( PH_Search );
			SparkFunction2.BindPowerDataGrid( System.Configuration.ConfigurationSettings.AppSettings["ConnSCIC"], SQL, PDGrd_Enterp );
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			if ( !IsPostBack ) 
			{
				// This connection serves only the dropdown load and is closed before the search,
				// which passes the setting to BindPowerDataGrid itself.
				DBOperator DBCXXM = DBOperatorFactory.GetDBOperator( System.Configuration.ConfigurationSettings.AppSettings["ConnSCIC"] );
				DBCXXM.Open();
				SparkFunction2.LoadDropDownListItems( PH_Search, DBCXXM );
				DBCXXM.Close();
				ImgBtn_Search_Click(null,null);
			}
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
			Btn_Save.Click += new System.EventHandler(this.Btn_Save_Click);
			Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
			ImgBtn_Search.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_Search_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
