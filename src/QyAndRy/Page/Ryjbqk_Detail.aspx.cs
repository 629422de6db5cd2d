/*
 * Edits a person's basic information. A Ryjbqk_DetailBLL is built on every request from the
 * session login and the Enterprise_ID, Person_ID and RYTYPE query values. On the first load the
 * page applies edit rights, fills the type, title and post lists, and runs RyTypeChanged for the
 * query's type before loading the stored values into PlaceHolder1. RyTypeChanged is run again
 * whenever the type list changes, rebuilding the specialty and grade lists for that type. Save
 * passes the placeholder, the type list and the ID-card number to the BLL and writes back its
 * result.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MQCN.Web.Help;
using SkySword.Web.UI;

namespace EntPerson.QyAndRy.Page
{
    /// <summary>
    /// 企业人员基本情况 ryjbqk_detail 的摘要说明。
    /// </summary>
    public class Ryjbqk_Detail : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Button BtnCancel;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.DropDownList DropDownList_zc;
        protected System.Web.UI.WebControls.DropDownList Dropdownlist_zw;
        protected System.Web.UI.WebControls.Label Label_msg;
        protected System.Web.UI.WebControls.DropDownList NONULLDropdownlist_qualigrade;
        protected System.Web.UI.WebControls.DropDownList NONULLDropDownList_ryType;
        protected System.Web.UI.WebControls.DropDownList NONULLDropdownlist_zy;
        protected System.Web.UI.WebControls.TextBox NONULLTextBox_name;
        protected System.Web.UI.WebControls.TextBox NONULLTextbox_numb;
        protected System.Web.UI.WebControls.TextBox NONULLTextBox_sfzh;
        protected EntPerson.QyAndRy.BLL.Ryjbqk_DetailBLL objRyjbqk_DetailBLL;
        protected System.Web.UI.WebControls.PlaceHolder PH_Jlry;
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.TextBox TB_SZDW;
        protected System.Web.UI.WebControls.TextBox TB_yjkh;
        protected System.Web.UI.WebControls.TextBox Textbox_mobile;
        protected System.Web.UI.WebControls.TextBox TextBox_tel;
        protected System.Web.UI.WebControls.TextBox TextBox_xl;
        /// <summary>
        /// Closes the parent window instead of clearing the form.
        /// </summary>
        private void BtnCancel_Click(object sender, System.EventArgs e)
        {
            this.Response.Write("<script>parent.window.close();</script>");
        }

        /// <summary>
        /// Writes whatever string SaveChildControlValues returns straight into the response.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            this.Response.Write(objRyjbqk_DetailBLL.SaveChildControlValues(PlaceHolder1, NONULLDropDownList_ryType, this.NONULLTextBox_sfzh.Text));
        }

        /// <summary>
        /// The BLL takes RYTYPE from the query string, while the type the user picks is passed
        /// separately to SaveChildControlValues.
        /// </summary>
        private EntPerson.QyAndRy.BLL.Ryjbqk_DetailBLL GetRyjbqk_DetailBLLObj()
        {
            string strLoginName = SparkFunction2.CheckNullToEmpty(Session["LoginName"]);
            string strEnterprise_ID = SparkFunction2.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]);
            string strPerson_ID = SparkFunction2.CheckNullToEmpty(Request.QueryString["Person_ID"]);
            string strRyType = SparkFunction2.CheckNullToEmpty(Request.QueryString["RYTYPE"]);
            return new EntPerson.QyAndRy.BLL.Ryjbqk_DetailBLL(strLoginName, strEnterprise_ID, strPerson_ID, strRyType);
        }

        private void NONULLDropDownList_ryType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            RyTypeChanged(NONULLDropDownList_ryType.SelectedValue);
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            objRyjbqk_DetailBLL = GetRyjbqk_DetailBLLObj();
            if (!this.IsPostBack)
            {
                TB_SZDW.Text = objRyjbqk_DetailBLL.EnterpName;
                // Without edit rights the form is still filled below but its controls are
                // disabled, and Save and Cancel are hidden.
                if (objRyjbqk_DetailBLL.HasEditRight == false)
                {
                    Label_msg.Visible = true;
                    btnSave.Visible = false;
                    BtnCancel.Visible = false;
                    SparkFunction2.SetControlEnable(this.PlaceHolder1, false);
                }
                
                objRyjbqk_DetailBLL.LoadDropDownListItems(NONULLDropDownList_ryType);
                objRyjbqk_DetailBLL.LoadDropDownListItems(DropDownList_zc);
                objRyjbqk_DetailBLL.LoadDropDownListItems(Dropdownlist_zw);
                // RyTypeChanged resets the number box and the list selections, so it runs before
                // LoadChildControlValues; run afterwards, it would replace the loaded values with
                // its defaults.
                RyTypeChanged(SparkFunction2.CheckNullToEmpty(Request.QueryString["RYTYPE"]));
                objRyjbqk_DetailBLL.LoadChildControlValues(this.PlaceHolder1);
            }
        }

        /// <summary>
        /// Both lists are cleared and then refilled by type. "ZCJL" loads d_JlryZzlb and d_JlryZzdj
        /// and shows PH_Jlry. "GLRY" and "JSRY" get a single "无" item. Any other value, an empty
        /// one included, loads d_SetupPr and d_ProjManaGrad.
        /// </summary>
        private void RyTypeChanged(string argRyType)
        {
            string strSql = string.Empty;

            NONULLDropdownlist_zy.Items.Clear();
            NONULLDropdownlist_qualigrade.Items.Clear();

            if (argRyType == "ZCJL")
            {
                strSql = "SELECT zzlb_name FROM d_JlryZzlb ORDER BY zzlb_no";
                SparkFunction2.LoadDropDownListItems(strSql, NONULLDropdownlist_zy, objRyjbqk_DetailBLL.UserInfo.SCICDB);
                strSql = "SELECT zzdj_name FROM d_JlryZzdj ORDER BY zzdj_no";
                SparkFunction2.LoadDropDownListItems(strSql, NONULLDropdownlist_qualigrade, objRyjbqk_DetailBLL.UserInfo.SCICDB);
                this.PH_Jlry.Visible = true;
            }
            else
            {
                // Trace for "JSRY": no list is loaded here and PH_Jlry is hidden, so both lists
                // are still empty when the "无" items are added below.
                if (!(argRyType == "GLRY" || argRyType == "JSRY"))
                {
                    //如果不是其他管理人员和技术人员
                    strSql = "SELECT fenbu_na FROM d_SetupPr ORDER BY fenbu_no";
                    SparkFunction2.LoadDropDownListItems(strSql, NONULLDropdownlist_zy, objRyjbqk_DetailBLL.UserInfo.SCICDB);
                    strSql = "SELECT mana_grade FROM d_ProjManaGrad ORDER BY mana_no";
                    SparkFunction2.LoadDropDownListItems(strSql, NONULLDropdownlist_qualigrade, objRyjbqk_DetailBLL.UserInfo.SCICDB);

                }

                this.PH_Jlry.Visible = false;
            }

            // For these two types the number is fixed to "无" and made read-only, and index 0
            // selects the only "无" item. For all other types the number box is cleared and made
            // editable, and the selections are set to an empty value.
            if (argRyType == "GLRY" || argRyType == "JSRY")
            {
                this.NONULLTextbox_numb.ReadOnly = true;
                this.NONULLTextbox_numb.Text = "无";

                this.NONULLDropdownlist_zy.Items.Add(new ListItem("无"));
                this.NONULLDropdownlist_zy.SelectedIndex = 0;

                this.NONULLDropdownlist_qualigrade.Items.Add(new ListItem("无"));
                this.NONULLDropdownlist_qualigrade.SelectedIndex = 0;
            }
            else
            {
                this.NONULLTextbox_numb.ReadOnly = false;
                this.NONULLTextbox_numb.Text = "";
                this.NONULLDropdownlist_zy.SelectedValue = "";
                this.NONULLDropdownlist_qualigrade.SelectedValue = "";
            }        
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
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
            this.NONULLDropDownList_ryType.SelectedIndexChanged += new System.EventHandler(this.NONULLDropDownList_ryType_SelectedIndexChanged);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
