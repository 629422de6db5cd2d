/*
 * On every request, reads the rytype and OPERATETYPE query values into ryType and optType. When
 * the operate type is "VIEW", it hides the new, save and cancel buttons so the page cannot start
 * an edit.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SkySword.Web.UI;
using MQCN.Web.Help;
using EntPerson.QyAndRy.BLL;
using SparkFunction = MQCN.Web.Help.SparkFunction2;

namespace EntPerson.QyAndRy.Page
{
	/// <summary>
	/// Ryxyqk_Detail 的摘要说明。
	/// </summary>
	public partial class Ryxyqk_Detail : System.Web.UI.Page
	{
	
		protected System.Web.UI.WebControls.TextBox Textbox_cred_scop;
		protected System.Web.UI.WebControls.TextBox Textbox_Pdnd;
		protected System.Web.UI.WebControls.TextBox Textbox_year_cred;
		protected System.Web.UI.WebControls.TextBox TBenterp_nam;
		protected SkySword.Web.UI.PowerDataGrid MyDataGrid;
		protected System.Web.UI.WebControls.DropDownList DropDownList_cred_level;
		protected System.Web.UI.WebControls.Button btnNew;
		protected System.Web.UI.WebControls.Button btnSave;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.TextBox TB_NAME;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator3;
		protected System.Web.UI.WebControls.Label status;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;

		/// <summary>
		/// Holds the OPERATETYPE query value. The comparison with "VIEW" is case-sensitive, so
		/// "view" leaves the buttons visible.
		/// </summary>
		protected string optType;
		/// <summary>
		/// Holds the rytype query value, read on every request including postbacks.
		/// </summary>
		protected string ryType;

		
		public Ryxyqk_Detail()
		{
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.ryType = SparkFunction.CheckNullToEmpty(Request.QueryString["rytype"]).ToString();			
			this.optType = SparkFunction.CheckNullToEmpty(Request.QueryString["OPERATETYPE"]).ToString();
			// This runs on postbacks as well, so the buttons stay hidden for the whole session on
			// the page.
			if(this.optType == "VIEW")
			{
				this.btnNew.Visible = false;
				this.btnSave.Visible = false;
				this.btnCancel.Visible = false;
			}
		}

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
	}
}
