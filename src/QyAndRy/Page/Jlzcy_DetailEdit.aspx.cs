/*
 * Edits one member record of a group that belongs to an enterprise record, shown in a pop-up
 * window. Page_Load builds a fresh Jlzcy_DetailEditBLL on every request from the RecID, InnerNo
 * and Enterprise_ID query values and the session login name. On first load only, it fills the
 * dropdowns and, in edit state, the field values. Page_Unload disposes the BLL. Save and Cancel
 * both write script that reloads the opener's Jlzcy_ListEdit.aspx with the same ids and closes the
 * pop-up, and the add link opens a person picker window.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EntPerson.QyAndRy.BLL;
using MQCN.Web.Help;

namespace EntPerson.QyAndRy.Page
{
	/// <summary>
	/// Jlzcy_DetailEdit 的摘要说明。
	/// </summary>
	public class Jlzcy_DetailEdit : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form_Cxxm_Detail;
		protected System.Web.UI.WebControls.DropDownList NONULLDROPDOWNLIST_mana_qualitype;
		protected System.Web.UI.WebControls.TextBox TEXTBOX_jlgcsid;
		protected System.Web.UI.WebControls.DropDownList NONULLDROPDOWNLIST_mana_zw;
		protected System.Web.UI.WebControls.TextBox TEXTBOX_jldwfzr;
		protected System.Web.UI.WebControls.LinkButton LnkBtn_Zj;
		protected System.Web.UI.WebControls.Button Btn_Save;
		protected System.Web.UI.WebControls.Button Btn_Cancel;
		
		/// <summary>
		/// Assigned in Page_Load before any click handler runs in the same request, so the handlers
		/// can rely on it; disposed in Page_Unload at the end of each request.
		/// </summary>
		protected EntPerson.QyAndRy.BLL.Jlzcy_DetailEditBLL objJlzcy_DetailEditBLL;
		protected System.Web.UI.WebControls.PlaceHolder PH_Jlzcy;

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
			this.LnkBtn_Zj.Click += new System.EventHandler(this.LnkBtn_Zj_Click);
			this.Btn_Save.Click += new System.EventHandler(this.Btn_Save_Click);
			this.Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
			this.Unload += new System.EventHandler(this.Page_Unload);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 页面加载事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			string RecID = SparkFunction2.CheckNullToEmpty(Request.QueryString["RecID"]);
            string Jlzcy_ID = SparkFunction2.CheckNullToEmpty(Request.QueryString["InnerNo"]);
			string Enterprise_ID = SparkFunction2.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]);

			object objLoginName = Session["LoginName"];
			
			objJlzcy_DetailEditBLL = new EntPerson.QyAndRy.BLL.Jlzcy_DetailEditBLL(objLoginName, Enterprise_ID, RecID, Jlzcy_ID);

			if(!IsPostBack)
			{
				// Only on first load. On postback the controls keep their posted values, and
				// reloading here would overwrite what the user typed before Btn_Save_Click reads
				// it.
				objJlzcy_DetailEditBLL.LoadDropDownListItems(PH_Jlzcy);
				
				if(objJlzcy_DetailEditBLL.IsEditState)
				{
					objJlzcy_DetailEditBLL.LoadChildControlValues(PH_Jlzcy);
				}
			}
		}
		#endregion

		#region 页面卸载事件
		private void Page_Unload(object sender, System.EventArgs e)
		{
			objJlzcy_DetailEditBLL.Dispose();
		}
		#endregion

		#region 保存按钮事件1
		private void Btn_Save_Click(object sender, System.EventArgs e)
		{
			string BackStr = objJlzcy_DetailEditBLL.PostData(PH_Jlzcy);
			Response.Write(BackStr);
			// The reload-and-close script is written only when PostData returns exactly this alert
			// string. Any other result is written on its own and leaves the pop-up open.
			if (BackStr == "<script>alert(\"保存成功！\");</script>")
			{
				Response.Write("<script>window.opener.document.location='Jlzcy_ListEdit.aspx?RecID="+ScriptUrlValue(objJlzcy_DetailEditBLL.RecID)+"&Enterprise_ID="+ScriptUrlValue(objJlzcy_DetailEditBLL.Enterprise_ID)+"';window.close();</script>");
			}
		}
		#endregion

		/// <summary>
		/// URL-encodes the value for the query string, then escapes that for a single-quoted
		/// JavaScript literal, because the URL sits inside script text. Convert.ToString turns null
		/// into an empty string.
		/// </summary>
		private static string ScriptUrlValue(object value)
		{
			return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Convert.ToString(value)));
		}

		#region 选择添加监理组成员
		private void LnkBtn_Zj_Click(object sender, System.EventArgs e)
		{
			Response.Write ("<script>window.open('../../Cxxm/Page/SelectPerson.aspx?NotVerify=1&RyType=ZCJL&Enterprise_ID=" + ScriptUrlValue(objJlzcy_DetailEditBLL.Enterprise_ID) + "', 'SelectPerson', 'top=50, left=50, width=720, height=500, menubar=no, resizable=no, scrollbars=yes, toolbar=no, location=no');</script>") ;

			
		}
		#endregion
		#region 取消按钮事件

		private void Btn_Cancel_Click(object sender, System.EventArgs e)
		{
			   Response.Write("<script>window.opener.document.location='Jlzcy_ListEdit.aspx?RecID=" + ScriptUrlValue(objJlzcy_DetailEditBLL.RecID) + "&Enterprise_ID=" + ScriptUrlValue(objJlzcy_DetailEditBLL.Enterprise_ID) + "';window.close();</script>");
		}

		#endregion
	}
}
