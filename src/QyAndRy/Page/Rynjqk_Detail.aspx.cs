/*
 * Reads the rytype and OPERATETYPE query values into protected fields that the markup can use.
 * When the mode is VIEW, it hides the new, save and cancel buttons; other modes leave the buttons
 * as the markup declares them. InitializeComponent attaches no handlers here.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MQCN.Web.Help;
using SkySword.Web.UI;
using EntPerson.QyAndRy.BLL;

namespace EntPerson.QyAndRy.Page
{
	public class Rynjqk_Detail : System.Web.UI.Page
	{
		#region 控件
		protected DropDownList DropDownList_yeache_uni;
		protected TextBox TextBox_mana_numb;
		protected System.Web.UI.WebControls.Label status;
		protected System.Web.UI.WebControls.Button btnCancel;
		protected System.Web.UI.WebControls.Button btnNew;
		protected System.Web.UI.WebControls.Button btnSave;
		protected SkySword.Web.UI.PowerDataGrid MyDataGrid;
		protected System.Web.UI.WebControls.TextBox TB_NAME;
		protected System.Web.UI.WebControls.TextBox TBenterp_nam;
		protected System.Web.UI.WebControls.TextBox TextBox_mana_idca;
		protected System.Web.UI.WebControls.TextBox Textbox_deal_man;
		protected System.Web.UI.WebControls.TextBox Textbox_entp_exam;
		protected System.Web.UI.WebControls.TextBox Textbox_mana_exam;
		protected System.Web.UI.WebControls.TextBox Textbox_njnd;
		protected System.Web.UI.WebControls.TextBox Textbox_modi_date;
		protected System.Web.UI.WebControls.TextBox Textbox_yeache_uni;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		#endregion

		#region 控件变量
		/// <summary>
		/// Protected so the page markup, which derives from this class, can read it.
		/// </summary>
		protected string ryType;
		protected string optType;
		#endregion

		#region 页面加载事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			//获取连接参数
			ryType =SparkFunction2.CheckNullToEmpty(Request.QueryString["rytype"]).ToString();
			optType =SparkFunction2.CheckNullToEmpty(Request.QueryString["OPERATETYPE"]).ToString();
			//如果为浏览则屏蔽按钮权限
			if(optType =="VIEW")
			{
				btnNew.Visible = false;
				btnSave.Visible = false;
				btnCancel.Visible = false;
			}
		}
		#endregion

		#region Web 自动实现部分
		/// <summary>
		/// Runs InitializeComponent before base.OnInit so any wiring added there exists before
		/// Load.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Designer support - required method - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion
	}
}
