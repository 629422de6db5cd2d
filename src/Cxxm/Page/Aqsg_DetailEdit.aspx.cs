/*
 * Code-behind for a window that edits one accident record, identified by Accident_ID and
 * Itm_Number from the query string, and is opened from another window. Every request builds the
 * BLL from those values and the session login name. The first load fills the dropdowns, loads
 * stored values only in edit state, and shows Gcmc. Save posts the PH_Aqsg controls through
 * PostData and writes the returned script. On the exact success message it reloads the opener's
 * list for the same item and closes itself. Unload disposes the BLL on every request.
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
    /// Aqsg_DetailEdit 的摘要说明。
    /// </summary>
    public partial class Aqsg_DetailEdit : System.Web.UI.Page
    {
        protected EntPerson.Cxxm.BLL.Aqsg_DetailEditBLL objAqsg_DetailEditBLL;
        protected System.Web.UI.WebControls.TextBox TB_gcmc, TB_sgfsdd, TB_sgms;
        protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_sgfsrq, NONULLTEXTBOX_sgbt;
        protected System.Web.UI.WebControls.DropDownList NONULLDROPDOWNLIST_djbm;
        protected System.Web.UI.WebControls.PlaceHolder PH_Aqsg;
        protected System.Web.UI.WebControls.Button Btn_Save, Btn_Cancel;
        protected System.Web.UI.WebControls.CompareValidator Comparevalidator2;

        private void Page_Load(object sender, System.EventArgs e)
        {
            string Itm_Number = SparkFunction2.CheckNullToEmpty(Request.QueryString["Itm_Number"]);
            string Accident_ID = SparkFunction2.CheckNullToEmpty(Request.QueryString["Accident_ID"]);
            object LoginName = Session["LoginName"];
            // The BLL is built on postbacks too, so the button handlers below have a live object.
            // Aqsg_Detail_Unload disposes it at the end of each request.
            objAqsg_DetailEditBLL = new EntPerson.Cxxm.BLL.Aqsg_DetailEditBLL(LoginName, Itm_Number, Accident_ID);

            if (!IsPostBack)
            {
                objAqsg_DetailEditBLL.LoadDropDownListItems(PH_Aqsg);
                if (objAqsg_DetailEditBLL.IsEditState)
                    objAqsg_DetailEditBLL.LoadChildControlValues(PH_Aqsg);

                TB_gcmc.Text = objAqsg_DetailEditBLL.Gcmc;
            }
        }
        
        private void Aqsg_Detail_Unload(object sender, System.EventArgs e)
        {
            objAqsg_DetailEditBLL.Dispose();
        }

        private void Btn_Save_Click(object sender, System.EventArgs e)
        {
            string uiResult = objAqsg_DetailEditBLL.PostData(PH_Aqsg);

            Response.Write(uiResult);
            // This is an exact string match against the success script. If PostData's message text
            // changes in any way, the opener will no longer be refreshed and the window will stay
            // open.
            if (uiResult == @"<script>alert(""保存成功！"");</script>")
                Response.Write("<script>window.opener.document.location='Aqsg_ListEdit.aspx?Itm_Number=" + EncodeUrlParam(objAqsg_DetailEditBLL.Itm_Number) + "';window.close();</script>");
        }

        private void Btn_Cancel_Click(object sender, System.EventArgs e)
        {
            Response.Write("<script>window.opener.document.location='Aqsg_ListEdit.aspx?Itm_Number=" + EncodeUrlParam(objAqsg_DetailEditBLL.Itm_Number) + "';window.close();</script>");
        }

        /// <summary>
        /// HttpUtility.UrlEncode leaves apostrophes as they are, so they are replaced with %27
        /// because the result is placed inside a single-quoted JavaScript string. A null value
        /// gives an empty parameter.
        /// </summary>
        private static string EncodeUrlParam(string value)
        {
            if (value == null)
                return "";
            return HttpUtility.UrlEncode(value).Replace("'", "%27");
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
			this.Btn_Save.Click += new System.EventHandler(this.Btn_Save_Click);
			this.Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
			this.Unload += new System.EventHandler(this.Aqsg_Detail_Unload);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
