/*
 * A selection popup that lists records through the BLL's view query. Save copies the selected
 * row's cells 5, 6 and 0 into fields of the opener's Form_Cxxm_Detail form and closes the window,
 * and Cancel only closes it.
 */
namespace EntPerson.QyAndRy.Page
{
    using System;
    using System.Data.OleDb;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;


    /// <summary>
    ///		Jlqyxm_ListView 的摘要说明。
    /// </summary>
    public class Jlqyxm_ListView : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Button Btn_Cancel;
        protected System.Web.UI.WebControls.Button Btn_Save;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected EntPerson.QyAndRy.BLL.Jlqyxm_ListEditBLL objJlqyxm_ListEditBLL;
        protected SkySword.Web.UI.PowerDataGrid PDGrd_Jlqyxm;

        #region 事件处理函数
        private void Btn_Cancel_Click(object sender, System.EventArgs e)
        {
            Response.Write("<script>window.close();</script>");
        }

        private void Btn_Save_Click(object sender, System.EventArgs e)
        {
            // With no row selected, no script is written and the window stays open.
            if (this.PDGrd_Jlqyxm.SelectedItem == null)
                return;
            string strJS;
            // Each cell's text is HTML-decoded and then JavaScript-string-encoded, so quotes or
            // backslashes in a value cannot end the script literal.
            strJS = "<script>opener.document.Form_Cxxm_Detail.TEXTBOX_jlgcsid.value='" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlDecode(this.PDGrd_Jlqyxm.SelectedItem.Cells[5].Text));
            strJS += "';opener.document.Form_Cxxm_Detail.TEXTBOX_jldwfzr.value='" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlDecode(this.PDGrd_Jlqyxm.SelectedItem.Cells[6].Text));
            strJS += "';opener.document.Form_Cxxm_Detail.TB_RecID.value='" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlDecode(this.PDGrd_Jlqyxm.SelectedItem.Cells[0].Text));
            strJS += "';window.close();</script>";
            Response.Write(strJS);
        }
        #endregion
        

        /// <summary>
        /// 当页面载入时触发
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            string EnterpriseID = MQCN.Web.Help.SparkFunction2.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]);

            object objLogin = Session["LoginName"];
            // The BLL is created on every request, because Page_Unload disposes it on every
            // request.
            objJlqyxm_ListEditBLL = new EntPerson.QyAndRy.BLL.Jlqyxm_ListEditBLL(objLogin, EnterpriseID);
            // The grid is bound only on the first request. On postback, view state restores the
            // rows and SelectedItem for Save.
            if (!IsPostBack)
                MQCN.Web.Help.SparkFunction2.BindPowerDataGrid(objJlqyxm_ListEditBLL.ConnectionString, objJlqyxm_ListEditBLL.GetViewQueryString(), PDGrd_Jlqyxm);
        }

        /// <summary>
        /// 返回首位，在此进行回收资源
        /// </summary>
        private void Page_Unload(object sender, System.EventArgs e)
        {
            objJlqyxm_ListEditBLL.Dispose();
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
            // 此方法不可使用代码编辑器修改
            this.Btn_Save.Click += new System.EventHandler(this.Btn_Save_Click);
            this.Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
            this.Unload += new System.EventHandler(this.Page_Unload);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
