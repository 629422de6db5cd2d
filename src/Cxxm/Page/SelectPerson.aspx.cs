/*
 * A pop-up that lists people of one type within one enterprise and writes the chosen person's ID
 * and name into fields of the opener's Form_Cxxm_Detail form. RyType and Enterprise_ID from the
 * query string shape the search, NotVerify=1 removes the issue_bz filter, and PH_Search adds
 * further conditions. The first load runs the search and Imagebutton1 reruns it. Save and Cancel
 * reply with a script that closes the window.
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
	/// SelectPerson 的摘要说明。
	/// </summary>
	public class SelectPerson : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button Btn_Cancel;
		protected System.Web.UI.WebControls.Button Btn_Save;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.ImageButton Imagebutton1;
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Person;
		protected System.Web.UI.WebControls.PlaceHolder PH_Search;
		protected System.Web.UI.WebControls.TextBox TB_name;
		protected System.Web.UI.WebControls.TextBox TB_numb;
		protected System.Web.UI.WebControls.TextBox TB_sfzh;

		/// <summary>
		/// Doubles apostrophes so query-string values stay inside the quoted SQL literals; null
		/// becomes empty.
		/// </summary>
		private static String SqlText(String value)
		{
			return value == null ? String.Empty : value.Replace("'", "''");
		}

		/// <summary>
		/// HTML-decodes the cell text and then escapes it for a single-quoted JavaScript string, so
		/// an apostrophe in a name does not end the string.
		/// </summary>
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
			// Returns without any script when no row is selected, leaving the window open.
			if ( PDGrd_Person.SelectedItem == null ) return;
			String Script = "<script>";
			// Cell 1 is written as the ID and cell 2 as the name. An unrecognised RyType fills
			// nothing but still closes the window.
			switch( SparkFunction2.CheckNullToEmpty( Request.QueryString["RyType"] ) )
			{
				case "XMJL":
					Script += "opener.document.Form_Cxxm_Detail.NONULLTEXTBOX_xmjlid.value='" + ScriptText( PDGrd_Person.SelectedItem.Cells[1].Text ) + "';opener.document.Form_Cxxm_Detail.NONULLTEXTBOX_xmjl.value='" + ScriptText( PDGrd_Person.SelectedItem.Cells[2].Text ) + "';";
					break;
				case "ZCJL":
					if ( SparkFunction2.CheckNullToEmpty( Request.QueryString["NotVerify"] ) != "1" ) Script += "opener.document.Form_Cxxm_Detail.TEXTBOX_jlgcsid.value='" + ScriptText( PDGrd_Person.SelectedItem.Cells[1].Text ) + "';opener.document.Form_Cxxm_Detail.TEXTBOX_jldwfzr.value='" + ScriptText( PDGrd_Person.SelectedItem.Cells[2].Text ) + "';";
					else Script += "opener.document.Form_Cxxm_Detail.TEXTBOX_jlgcsid.value='" + ScriptText( PDGrd_Person.SelectedItem.Cells[1].Text ) + "';opener.document.Form_Cxxm_Detail.TEXTBOX_jldwfzr.value='" + ScriptText( PDGrd_Person.SelectedItem.Cells[2].Text ) + "';";
					break;
				case "ZCJG":
					Script += "opener.document.Form_Cxxm_Detail.TB_kcfzrid.value='" + ScriptText( PDGrd_Person.SelectedItem.Cells[1].Text ) + "';opener.document.Form_Cxxm_Detail.TB_kcdwfzr.value='" + ScriptText( PDGrd_Person.SelectedItem.Cells[2].Text ) + "';";
					break;
				case "ZCJZ":
					Script += "opener.document.Form_Cxxm_Detail.TB_sjfzrid.value='" + ScriptText( PDGrd_Person.SelectedItem.Cells[1].Text ) + "';opener.document.Form_Cxxm_Detail.TB_sjdwfzr.value='" + ScriptText( PDGrd_Person.SelectedItem.Cells[2].Text ) + "';";
					break;
			}
			Script += "window.close();</script>";
			Response.Write(Script);
		}

		private void ImgBtn_Search_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// Opens a parenthesis and a quote that the following lines close. For XMJL the result
			// reads (RyType = 'XMJL' OR RyType = 'ZPJL') AND Enterprise_ID = '…'; for ZCJL it
			// reads (RyType = 'ZCJL') AND Enterprise_ID = '…'.
			String SQL = "SELECT * FROM ryjbqkb WHERE (RyType = '" + SqlText( SparkFunction2.CheckNullToEmpty( Request.QueryString["RyType"] ) );
			if ( SparkFunction2.CheckNullToEmpty( Request.QueryString["RyType"] ) == "XMJL" ) SQL += "' OR RyType = 'ZPJL";
			SQL += "') AND Enterprise_ID = '" + SqlText( SparkFunction2.CheckNullToEmpty( Request.QueryString["Enterprise_ID"] ) ) + "'";
			// Unless NotVerify is exactly 1, only rows with issue_bz = 1 are listed.
			if ( SparkFunction2.CheckNullToEmpty( Request.QueryString["NotVerify"] ) != "1" ) SQL += " AND issue_bz = 1";
			SQL += SparkFunction2.GetSearchClause( PH_Search );

			SparkFunction2.BindPowerDataGrid( SparkFunction2.DecodeConnectionString( System.Configuration.ConfigurationSettings.AppSettings["ConnSCIC"] ), SQL, PDGrd_Person );
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Postbacks skip this, so Imagebutton1 and the grid's own postbacks do not trigger an
			// automatic rebind here.
			if ( !IsPostBack ) ImgBtn_Search_Click(null,null);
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
			this.Imagebutton1.Click += new System.Web.UI.ImageClickEventHandler(this.ImgBtn_Search_Click);
			this.Btn_Save.Click += new System.EventHandler(this.Btn_Save_Click);
			this.Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
