/*
 * Form for adding or editing a project's basic information. Each request builds the BLL from the
 * session login name and Itm_Number. On the first load it fills the dropdowns across the whole
 * form. In add state it presets the issue date to today and derives the permit number from a newly
 * generated item number; otherwise it loads the stored values into the controls. An enterprise
 * user adding a project gets their own enterprise fixed as sgdw. Save posts the whole form plus
 * TB_RecID and writes the returned markup. Four link buttons open person-selection windows scoped
 * to the unit already chosen, or alert when no unit has been chosen yet.
 */
namespace EntPerson.Cxxm.Page
{
    using System;
    using System.Data.OleDb;
    using System.Web;
    using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using MQCN.Web.Help;

    /// <summary>
    /// Cxxm_DetailEdit 的摘要说明。
    /// </summary>
    public partial class Cxxm_DetailEdit : System.Web.UI.Page
    {
        private EntPerson.Cxxm.BLL.Cxxm_DetailEditBLL objCxxm_DetailEditBLL;
        protected System.Web.UI.WebControls.TextBox TB_RecID;
        protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_gcmc, NONULLTEXTBOX_xmjl, NONULLTEXTBOX_sgdw;
        protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_gcdd;
        protected System.Web.UI.WebControls.TextBox TB_symj, TB_zzmj;
        protected System.Web.UI.WebControls.TextBox TB_gyyfmj;
        protected System.Web.UI.WebControls.TextBox TB_jgcc, TB_aqmb, TB_kcdw, TB_kcdwfzr;
        protected System.Web.UI.WebControls.TextBox TB_zlmb;
        protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_zj, NONULLTEXTBOX_htgq;
        protected System.Web.UI.WebControls.TextBox TEXTBOX_jldw, TEXTBOX_jldwfzr;
        protected System.Web.UI.WebControls.TextBox TB_jsdw, TB_jsdwfzr;
        protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_sgdwid;
        protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_xmjlid;
        protected System.Web.UI.WebControls.TextBox TB_kcdwid;
        protected System.Web.UI.WebControls.TextBox TEXTBOX_jldwid;
        protected System.Web.UI.WebControls.TextBox TB_sjdwid, TB_sjfzrid;
        protected System.Web.UI.WebControls.TextBox TB_kcfzrid;
        protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_jgrq, NONULLTEXTBOX_kgrq;
        protected System.Web.UI.WebControls.TextBox TEXTBOX_jlgcsid;
        protected System.Web.UI.WebControls.TextBox TB_sjdw, TB_sjdwfzr;
        protected System.Web.UI.WebControls.TextBox TB_fzrq;
        protected System.Web.UI.WebControls.TextBox TB_jsdwfzrdh;
        protected System.Web.UI.WebControls.TextBox TB_bz;
        protected System.Web.UI.WebControls.TextBox TB_sgxkzbh;
        protected System.Web.UI.WebControls.TextBox TB_jzmj;
        protected System.Web.UI.WebControls.TextBox TB_shbgyfmj;
        protected System.Web.UI.WebControls.DropDownList NONULLDROPDOWNLIST_gclb, NONULLDROPDOWNLIST_tzlb, NONULLDROPDOWNLIST_ssxz;
        protected System.Web.UI.WebControls.Button Btn_Save;
        protected System.Web.UI.WebControls.HyperLink HLnkSgdw, HLnkSjdw, HLnkKcdw, HLnkJldw;
        protected System.Web.UI.WebControls.LinkButton LnkBtnZj, LnkBtnSjfzr, LnkBtnKcfzr, LnkBtnXmjl;
        protected System.Web.UI.HtmlControls.HtmlForm Form_Cxxm_Detail;
        protected System.Web.UI.WebControls.CompareValidator Comparevalidator10;
        protected System.Web.UI.WebControls.CompareValidator Comparevalidator9;
        protected System.Web.UI.WebControls.CompareValidator Comparevalidator2;
        protected System.Web.UI.WebControls.CompareValidator Comparevalidator3;
        protected System.Web.UI.WebControls.CompareValidator Comparevalidator4;
        protected System.Web.UI.WebControls.CompareValidator Comparevalidator5;
        protected System.Web.UI.WebControls.CompareValidator Comparevalidator33;
        protected System.Web.UI.WebControls.CompareValidator Comparevalidator34;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            object LoginName = Session["LoginName"];
            string Itm_Number = SparkFunction2.CheckNullToEmpty(Request.QueryString["Itm_Number"]);
            objCxxm_DetailEditBLL = new EntPerson.Cxxm.BLL.Cxxm_DetailEditBLL(LoginName, Itm_Number);

            if (!IsPostBack)
            {
                objCxxm_DetailEditBLL.LoadDropDownListItems(Form_Cxxm_Detail);

                if (objCxxm_DetailEditBLL.IsAddState)
                {
                    // DateTime.Today.ToString() uses the server's current culture and includes a
                    // midnight time part, for example a date followed by 0:00:00.
                    TB_fzrq.Text = DateTime.Today.ToString();
                    string uiTemp = objCxxm_DetailEditBLL.GetItm_Number();
                    // The permit number joins characters 0 to 5 with characters 10 to 19 of the
                    // generated number. For example, ABCDEFGHIJKLMNOPQRST becomes
                    // ABCDEFKLMNOPQRST. A number shorter than 20 characters throws
                    // ArgumentOutOfRangeException.
                    TB_sgxkzbh.Text = uiTemp.Substring(0, 6) + uiTemp.Substring(10, 10);
                }
                else
                    objCxxm_DetailEditBLL.LoadChildControlValues(Form_Cxxm_Detail);

                // Applies only to enterprise users in add state. Element 0 of the returned array
                // is the enterprise ID and element 1 is its name. Disabling HLnkSgdw stops the
                // user from picking a different unit.
                if (objCxxm_DetailEditBLL.LoginType == "企业用户" && objCxxm_DetailEditBLL.IsAddState)
                {
                    string[] uiTempRecord = objCxxm_DetailEditBLL.GetEnterpInfo();
                    NONULLTEXTBOX_sgdwid.Text = uiTempRecord[0];
                    NONULLTEXTBOX_sgdw.Text = uiTempRecord[1];
                    HLnkSgdw.Enabled = false;
                }
            }
        }
        
        private void Page_Unload(object sender, System.EventArgs e)
        {
            objCxxm_DetailEditBLL.Dispose();
        }

        private void Btn_Save_Click(object sender, System.EventArgs e)
        {
            // The BLL's result is written straight into the response, so it has to be markup or
            // script that the browser can run, such as an alert.
            Response.Write(objCxxm_DetailEditBLL.PostData(Form_Cxxm_Detail, TB_RecID.Text));
        }

        private void LnkBtnZj_Click(object sender, System.EventArgs e)
        {
            // The braceless nesting binds the first else to the inner if and the second else to
            // the outer if. An empty jldwid shows the alert. An enterprise whose category is
            // 单项进市企业 opens Jlqyxm_ListView. Any other enterprise opens SelectPerson with
            // RyType=ZCJL.
            if (TEXTBOX_jldwid.Text != "")
                if (objCxxm_DetailEditBLL.GetQyfl(TEXTBOX_jldwid.Text) == "单项进市企业")
                    Response.Write("<script>window.open('../../QyAndRy/Page/Jlqyxm_ListView.aspx?Enterprise_ID=" + EncodeUrlParam(TEXTBOX_jldwid.Text) + "', 'Jlqyxm_ListView', '');</script>");
                else
                    Response.Write("<script>window.open('SelectPerson.aspx?RyType=ZCJL&Enterprise_ID=" + EncodeUrlParam(TEXTBOX_jldwid.Text) + "', 'SelectPerson', 'top=50, left=50, width=720, height=500, menubar=no, resizable=no, scrollbars=yes, toolbar=no, location=no');</script>");
            else
                Response.Write("<script>alert('请先选择监理单位！');</script>");
        }

        private void LnkBtnSjfzr_Click(object sender, System.EventArgs e)
        {
            // Same pattern using the design unit ID and RyType=ZCJZ. Because the window name
            // SelectPerson is shared, repeated clicks reuse one browser window.
            if (TB_sjdwid.Text != "")
                Response.Write("<script>window.open('SelectPerson.aspx?RyType=ZCJZ&Enterprise_ID=" + EncodeUrlParam(TB_sjdwid.Text) + "', 'SelectPerson', 'top=50, left=50, width=720, height=500, menubar=no, resizable=no, scrollbars=yes, toolbar=no, location=no');</script>");
            else
                Response.Write("<script>alert('请先选择设计单位！');</script>");
        }

        private void LnkBtnKcfzr_Click(object sender, System.EventArgs e)
        {
            // Same pattern using the survey unit ID and RyType=ZCJG.
            if (TB_kcdwid.Text != "")
                Response.Write("<script>window.open('SelectPerson.aspx?RyType=ZCJG&Enterprise_ID=" + EncodeUrlParam(TB_kcdwid.Text) + "', 'SelectPerson', 'top=50, left=50, width=720, height=500, menubar=no, resizable=no, scrollbars=yes, toolbar=no, location=no');</script>");
            else
                Response.Write("<script>alert('请先选择勘察单位！');</script>");
        }

        private void LnkBtnXmjl_Click(object sender, System.EventArgs e)
        {
            // Same pattern using the construction unit ID and RyType=XMJL. For enterprise users in
            // add state, this ID was preset on the first load.
            if (NONULLTEXTBOX_sgdwid.Text != "")
                Response.Write("<script>window.open('SelectPerson.aspx?RyType=XMJL&Enterprise_ID=" + EncodeUrlParam(NONULLTEXTBOX_sgdwid.Text) + "', 'SelectPerson', 'top=50, left=50, width=720, height=500, menubar=no, resizable=no, scrollbars=yes, toolbar=no, location=no');</script>");
            else
                Response.Write("<script>alert('请先选择施工单位！');</script>");
        }

        /// <summary>
        /// Apostrophes are encoded as %27 because UrlEncode leaves them as they are and the result
        /// sits inside single-quoted JavaScript strings. A null value becomes an empty string.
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
			this.LnkBtnZj.Click += new System.EventHandler(this.LnkBtnZj_Click);
			this.LnkBtnSjfzr.Click += new System.EventHandler(this.LnkBtnSjfzr_Click);
			this.LnkBtnKcfzr.Click += new System.EventHandler(this.LnkBtnKcfzr_Click);
			this.LnkBtnXmjl.Click += new System.EventHandler(this.LnkBtnXmjl_Click);
			this.Unload += new System.EventHandler(this.Page_Unload);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
    }
}
