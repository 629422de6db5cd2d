/*
 * Edits one record in a popup, keyed by the Itm_Number and Penalty_ID query values and the
 * session's LoginName. The BLL is rebuilt in Page_Load on every request and disposed in
 * Page_Unload. On the first request the drop-downs in PH_Xzcf are filled, stored values are loaded
 * when the BLL reports an edit state, and Gcmc goes into TB_gcmc. Save and Cancel both reload the
 * opener's Xzcf_ListEdit.aspx and close the popup; Save does so only on success.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DBHandler;
using MQCN.Web.Help;
using EntPerson.Cxxm.BLL;

namespace EntPerson.Cxxm.Page
{
	public class Xzcf_DetailEdit : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.PlaceHolder PH_Xzcf;
		protected System.Web.UI.WebControls.Button Btn_Save;
		protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_cfzl;
		protected System.Web.UI.WebControls.TextBox TB_cfqk;
		protected System.Web.UI.WebControls.DropDownList NONULLDROPDOWNLIST_cfbm;
		protected System.Web.UI.WebControls.Button Btn_Cancel;
		protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_cfrq;
		protected System.Web.UI.WebControls.TextBox TB_gcmc;
		protected System.Web.UI.WebControls.TextBox TB_pzwh;
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator2;

		#region 业务逻辑声明
		protected Xzcf_DetailEditBLL objXzcf_DetailEditBLL;
		private void Btn_Cancel_Click(object sender, System.EventArgs e)
		{
			// Itm_Number is URL-encoded for the query string, then JavaScript-encoded because the
			// URL sits inside a quoted script literal. For example, a b becomes a+b before the
			// script encoding is applied.
			Response.Write("<script>window.opener.document.location='Xzcf_ListEdit.aspx?Itm_Number="+HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(objXzcf_DetailEditBLL.Itm_Number))+"';window.close();</script>");
		}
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
			this.Btn_Save.Click += new System.EventHandler(this.Btn_Save_Click);
			this.Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
			this.Unload += new System.EventHandler(this.Page_Unload);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 方法
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			string itm_number=SparkFunction2.CheckNullToEmpty(Request.QueryString["Itm_Number"]);
			string _Penalty_ID=SparkFunction2.CheckNullToEmpty(Request.QueryString["Penalty_ID"]);
			object _LoginName=Session["LoginName"];

			objXzcf_DetailEditBLL=new Xzcf_DetailEditBLL(_LoginName,itm_number,_Penalty_ID);
			
			if(!IsPostBack)
			{
				// Items are added before any stored values are loaded into the same placeholder.
				objXzcf_DetailEditBLL.LoadDropDownListItems(PH_Xzcf);

				if(objXzcf_DetailEditBLL.IsEditState)
					objXzcf_DetailEditBLL.LoadChildControlValues(PH_Xzcf);
				// Set for both new and edited records, since this line sits outside the edit-state
				// test.
				TB_gcmc.Text=objXzcf_DetailEditBLL.Gcmc;
			}
		}
		#endregion

		#region 更新按钮事件
		private void Btn_Save_Click(object sender, System.EventArgs e)
		{
			string strMessage=objXzcf_DetailEditBLL.PostData(PH_Xzcf); 
			Response.Write(strMessage);
			// This is an exact match on the BLL's success text. Any other message, or any change
			// to that wording, leaves the popup open with only the message shown.
			if(strMessage=="<script>alert(\"保存成功！\");</script>")
				Response.Write("<script>window.opener.document.location='Xzcf_ListEdit.aspx?Itm_Number="+HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(objXzcf_DetailEditBLL.Itm_Number))+"';window.close();</script>");
		}
		#endregion
		private void Page_Unload(object sender, System.EventArgs e)
		{
			objXzcf_DetailEditBLL.Dispose();
		}

	}
}
