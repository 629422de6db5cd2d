/*
 * Read-only view of one accident record for a fixed GUEST login. It takes Accident_ID and IsItem
 * from the request and passes them to the BLL. On the first load it shows exactly one of two
 * placeholders, PH_Item or PH_Enterp, according to the BLL's IsItem, and then calls GetViewDR.
 * Postbacks skip both steps.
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
    /// Aqsg_DetailView 的摘要说明。
    /// </summary>
    public partial class Aqsg_DetailView : System.Web.UI.Page
    {
        protected EntPerson.Cxxm.BLL.Aqsg_DetailViewBLL objAqsg_DetailViewBLL;
        protected System.Web.UI.WebControls.TextBox TB_enterp_nam, TB_cred_dat, TB_cred_nam, TB_pzwh;
        protected System.Web.UI.WebControls.TextBox TB_gcmc, TB_itm_number, TB_Enterprise_ID;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Panel Pnl_View;
        protected System.Web.UI.WebControls.DropDownList DDL_cred_type, DDL_cred_dept;
        protected System.Web.UI.WebControls.PlaceHolder PH_Search, PH_Item, PH_Enterp;
        protected System.Web.UI.WebControls.CompareValidator Comparevalidator2;
        protected System.Web.UI.WebControls.ImageButton ImgBtn_Search;
        protected SkySword.Web.UI.PowerDataGrid PDGrd_Aqsg;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // A constant login name is used, so this page does not depend on a session login.
            object LoginName = "GUEST";
            // Request[...] looks in the query string, then the form, cookies and server variables,
            // so either a link or a posted form can supply these values.
            string Accident_ID = SparkFunction2.CheckNullToEmpty(Request["Accident_ID"]);
            string IsItem = SparkFunction2.CheckNullToEmpty(Request["IsItem"]);
            objAqsg_DetailViewBLL = new EntPerson.Cxxm.BLL.Aqsg_DetailViewBLL(LoginName, Accident_ID, IsItem);

            if (!IsPostBack)
            {
                // The two placeholders are set opposite to each other, so only the item section or
                // the enterprise section is rendered.
                if (objAqsg_DetailViewBLL.IsItem)
                {
                    PH_Item.Visible = true;
                    PH_Enterp.Visible = false;
                }
                else
                {
                    PH_Item.Visible = false;
                    PH_Enterp.Visible = true;
                }

                objAqsg_DetailViewBLL.GetViewDR();
            }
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
