/*
 * Edits one record in a popup, keyed by the Itm_Number and Accident_ID query values and the
 * session's LoginName. The BLL is rebuilt in Page_Load on every request and disposed in
 * Zlsg_Detail_Unload. On the first request the PH_Zlsg drop-downs are filled, stored values are
 * loaded when the BLL reports an edit state, and Gcmc goes into TB_gcmc. Save reloads the opener's
 * Zlsg_ListEdit.aspx and closes the popup only on success; Cancel does the same at once without
 * posting anything.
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
	public class Zlsg_DetailEdit : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.PlaceHolder PH_Zlsg;
		protected System.Web.UI.WebControls.Button Btn_Save;
		protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_sgbt;
		protected System.Web.UI.WebControls.TextBox TB_sgms;
		protected System.Web.UI.WebControls.CheckBox ChB_Verify;
		protected System.Web.UI.WebControls.DropDownList NONULLDROPDOWNLIST_djbm;
		protected System.Web.UI.WebControls.Button Btn_Cancel;
		protected System.Web.UI.WebControls.HyperLink HLnk_Edit;
		protected System.Web.UI.WebControls.LinkButton LnkBtn_Delete;
		protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_sgfsrq;
		protected System.Web.UI.WebControls.TextBox TB_gcmc;
		protected System.Web.UI.WebControls.TextBox TB_sgfsdd;
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator2;

		#region 业务逻辑声明
		protected Zlsg_DetailEditBLL objZlsg_DetailEditBLL;
		private void Btn_Cancel_Click(object sender, System.EventArgs e)
		{
			// URL-encoding keeps the value valid in the query string. JavaScript encoding then
			// keeps it from ending the quoted script literal.
			Response.Write("<script>window.opener.document.location='Zlsg_ListEdit.aspx?Itm_Number="+HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(objZlsg_DetailEditBLL.Itm_Number))+"';window.close();</script>");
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
			this.Unload += new System.EventHandler(this.Zlsg_Detail_Unload);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 方法
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
			string itm_number=SparkFunction2.CheckNullToEmpty(Request.QueryString["Itm_Number"]);
			string _Accident_ID=SparkFunction2.CheckNullToEmpty(Request.QueryString["Accident_ID"]);
			
			object _LoginName=Session["LoginName"];

			objZlsg_DetailEditBLL=new Zlsg_DetailEditBLL(_LoginName,itm_number,_Accident_ID);
			
			if(!IsPostBack)
			{
				// Items are added first, so stored values are loaded into drop-downs that are
				// already filled.
				objZlsg_DetailEditBLL.LoadDropDownListItems(PH_Zlsg);

				if(objZlsg_DetailEditBLL.IsEditState)
					objZlsg_DetailEditBLL.LoadChildControlValues(PH_Zlsg);
				// Set for new and edited records alike, since this line sits outside the
				// edit-state test.
				TB_gcmc.Text=objZlsg_DetailEditBLL.Gcmc;
			}
		}
		#endregion

		#region 更新按钮事件
		private void Btn_Save_Click(object sender, System.EventArgs e)
		{
			string strMessage=objZlsg_DetailEditBLL.PostData(PH_Zlsg); 
			Response.Write(strMessage);
			// This is an exact text match. A different message, even a changed success wording,
			// keeps the popup open.
			if(strMessage=="<script>alert(\"保存成功！\");</script>")
				Response.Write("<script>window.opener.document.location='Zlsg_ListEdit.aspx?Itm_Number="+HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(objZlsg_DetailEditBLL.Itm_Number))+"';window.close();</script>");

		}
		#endregion
		private void Zlsg_Detail_Unload(object sender, System.EventArgs e)
		{
			// Disposes the BLL that Page_Load creates on each request.
			objZlsg_DetailEditBLL.Dispose();
		}

	}
}
