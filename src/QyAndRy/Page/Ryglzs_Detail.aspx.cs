/*
 * Drives a detail page for one person's certificate records. On every request Page_Load builds a
 * Ryglzs_DetailBLL from the session login and the query string, and every handler works through
 * that object. The page switches between a browse mode and an edit mode through SetBtnVisible,
 * where true means browse. On the first load it applies the verify and edit rights, fills the
 * certificate-name list and binds the grid. Cancel and Save end by writing a script that reloads
 * the page with the current RyType, Enterprise_ID and Person_ID but without InnerNo.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SkySword.Web.UI;
using MQCN.Web.Help;

namespace EntPerson.QyAndRy.Page
{
    /// <summary>
    /// 企业证照 ryglzs_Detail 的摘要说明。
    /// </summary>
    public class Ryglzs_Detail : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Button BT_Cancel;
        protected System.Web.UI.WebControls.Button BT_New;
        protected System.Web.UI.WebControls.Button BT_Save;
        protected System.Web.UI.WebControls.Button BtnVerify;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator2;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator3;
        protected System.Web.UI.WebControls.Image Image1;
        protected System.Web.UI.WebControls.Label Label_Error;
        protected System.Web.UI.WebControls.Label Label_msg;
        protected System.Web.UI.WebControls.LinkButton LinkButtonLook;
        protected System.Web.UI.WebControls.LinkButton LinkButtonSC;
        protected SkySword.Web.UI.PowerDataGrid MyDataGrid;
        protected System.Web.UI.WebControls.DropDownList NONULLDropDownList_zsmc;
        protected EntPerson.QyAndRy.BLL.Ryglzs_DetailBLL objRyglzs_DetailBLL;
        protected System.Web.UI.WebControls.Panel PanelUpLoad;
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolderTemp;
        protected System.Web.UI.WebControls.TextBox TB_NAME;
        protected System.Web.UI.WebControls.TextBox TBenterp_nam;
        protected System.Web.UI.WebControls.TextBox TextBox_status;
        protected System.Web.UI.WebControls.TextBox Textbox_zsbfdw;
        protected System.Web.UI.WebControls.TextBox Textbox_zsbfsj;
        protected System.Web.UI.WebControls.TextBox Textbox_zssm;
        protected System.Web.UI.WebControls.TextBox TextBox_zsyxqsj;
        protected System.Web.UI.WebControls.TextBox TextBox_zsyxzsj;
        protected System.Web.UI.HtmlControls.HtmlInputFile txtUpFile;

        /// <summary>
        /// Calls PutNullToControls and disables the placeholder, returns to browse mode, then
        /// writes a client-side redirect. The redirect drops InnerNo, so the reloaded page does not
        /// open a record for editing. RYTYPE is read through Request's indexer, which also looks
        /// beyond the query string.
        /// </summary>
        private void BT_Cancel_Click(object sender, System.EventArgs e)
        {
            SparkFunction2.PutNullToControls(PlaceHolderTemp);
            SparkFunction2.SetControlEnable(PlaceHolderTemp, false);
            SetBtnVisible(true);
            this.Response.Write("<script>location='Ryglzs_Detail.aspx?RyType=" + ScriptQueryValue(Request["RYTYPE"]) + "&Enterprise_ID=" + ScriptQueryValue(objRyglzs_DetailBLL.EnterpriseID) + "&Person_ID=" + ScriptQueryValue(objRyglzs_DetailBLL.PersonID) + "';</script>");
        }

        /// <summary>
        /// URL-encodes first so the value fits as one query parameter (for example "a b" becomes
        /// "a+b"), then JavaScript-string-encodes so a quote or backslash cannot end the
        /// single-quoted location literal in the redirect script. A null value becomes an empty
        /// string through Convert.ToString.
        /// </summary>
        private static string ScriptQueryValue(object value)
        {
            return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Convert.ToString(value)));
        }

        /// <summary>
        /// Enables the placeholder before PutNullToControls runs on it, then switches to edit mode.
        /// Save and Cancel become visible and New is hidden.
        /// </summary>
        private void BT_New_Click(object sender, System.EventArgs e)
        {
            SparkFunction2.SetControlEnable(PlaceHolderTemp, true);
            SparkFunction2.PutNullToControls(PlaceHolderTemp);
            SetBtnVisible(false);
        }

        /// <summary>
        /// Writes the string returned by SaveChildControlValues ahead of the redirect script, so
        /// any message it returns reaches the browser before the reload.
        /// </summary>
        private void BT_Save_Click(object sender, System.EventArgs e)
        {
            SetBtnVisible(true);
            this.Response.Write(objRyglzs_DetailBLL.SaveChildControlValues(PlaceHolderTemp, txtUpFile));
            this.Response.Write("<script>location='Ryglzs_Detail.aspx?RyType=" + ScriptQueryValue(Request["RYTYPE"]) + "&Enterprise_ID=" + ScriptQueryValue(objRyglzs_DetailBLL.EnterpriseID) + "&Person_ID=" + ScriptQueryValue(objRyglzs_DetailBLL.PersonID) + "';</script>");
        }

        /// <summary>
        /// Writes the verification result, then rebinds the grid from GetBindSql so the rows show
        /// the updated status.
        /// </summary>
        private void BtnVerify_Click(object sender, System.EventArgs e)
        {
            this.Response.Write(objRyglzs_DetailBLL.VerifyItmStatusByGridCells(MyDataGrid));
            SparkFunction2.BindPowerDataGrid(
                objRyglzs_DetailBLL.UserInfo.ConnectionStringSCIC50,
                objRyglzs_DetailBLL.GetBindSql(),
                MyDataGrid);
        }

        /// <summary>
        /// Each session and query-string value goes through CheckNullToEmpty before the
        /// constructor. RYTYPE is not passed here; the redirects read it from the request instead.
        /// </summary>
        private EntPerson.QyAndRy.BLL.Ryglzs_DetailBLL GetRyglzs_DetailBLLObj()
        {
            string strLoginName = SparkFunction2.CheckNullToEmpty( Session["LoginName"] );
            string strInnerNo = SparkFunction2.CheckNullToEmpty(Request.QueryString["InnerNo"]);
            string strQyType = SparkFunction2.CheckNullToEmpty(Request.QueryString["QyType"]);
            string strPerson_ID = SparkFunction2.CheckNullToEmpty(Request.QueryString["Person_ID"]);
            string strEnterprise_ID = SparkFunction2.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]);
            return new EntPerson.QyAndRy.BLL.Ryglzs_DetailBLL(strLoginName, strEnterprise_ID, strPerson_ID, strInnerNo, strQyType);
        }

        /// <summary>
        /// Runs three checks in order and stops at the first that fails: an empty certificate-name
        /// selection, an empty InnerNo, then CheckImageExist. The last two show the same message.
        /// Only if all pass is the image shown at the URL from DownImage.
        /// </summary>
        private void LinkButtonLook_Click(object sender, System.EventArgs e)
        {
            if (NONULLDropDownList_zsmc.SelectedValue == "")
            {
                Label_Error.Visible = true;
                Label_Error.Text = "证书名称不能为空!";
                return;
            }

            if (objRyglzs_DetailBLL.InnerNo == "")
            {
                Label_Error.Visible = true;
                Label_Error.Text = "该证书尚未上传图片!";
                return;
            }

            if ( ! objRyglzs_DetailBLL.CheckImageExist() )
            {
                Label_Error.Visible = true;
                Label_Error.Text = "该证书尚未上传图片!";
                return;
            }

            Image1.Visible = true;
            Image1.ImageUrl = objRyglzs_DetailBLL.DownImage();
        }

        /// <summary>
        /// Page_Load hides the panel on every request before this handler runs, so a click takes
        /// the else branch and shows the panel for that response.
        /// </summary>
        private void LinkButtonSC_Click(object sender, System.EventArgs e)
        {
            if (PanelUpLoad.Visible)
                PanelUpLoad.Visible = false;
            else
                PanelUpLoad.Visible = true;
        }

        /// <summary>
        /// Deletes through the BLL, returns to browse mode and runs PutNullToControls on the form,
        /// then rebinds so the removed row disappears.
        /// </summary>
        private void MyDataGrid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            objRyglzs_DetailBLL.DeleteClick(e, 1);
            SetBtnVisible(true);
            SparkFunction2.PutNullToControls(PlaceHolderTemp);

            SparkFunction2.BindPowerDataGrid(
                objRyglzs_DetailBLL.UserInfo.ConnectionStringSCIC50,
                objRyglzs_DetailBLL.GetBindSql(),
                MyDataGrid);
        }

        /// <summary>
        /// Only Item and AlternatingItem rows are handled. Header and footer rows do not contain
        /// the check box or the edit and delete controls looked up below.
        /// </summary>
        private void MyDataGrid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                System.Web.UI.WebControls.CheckBox lcCheckBox = new System.Web.UI.WebControls.CheckBox();
                Control lcControl = e.Item.FindControl("_CheckBox_glzs_bz");
                lcCheckBox = (CheckBox)lcControl;

                System.Web.UI.WebControls.LinkButton lcLinkButtonDel = new System.Web.UI.WebControls.LinkButton();
                HyperLink lcHyperLink_Edit = new HyperLink();
                Control lcColEdit = e.Item.FindControl("HyperLink_Edit");
                Control lcColDel = e.Item.FindControl("LinkButton_Delete");

                lcHyperLink_Edit = (HyperLink)lcColEdit;
                lcLinkButtonDel = (LinkButton)lcColDel;

                // Without verify rights the row's check box is read-only. When it is checked,
                // delete is disabled for every login type, and any LoginType other than "管理用户"
                // also loses the edit link.
                if (objRyglzs_DetailBLL.HasVerifyRight == false)
                    lcCheckBox.Enabled = false;

                if (lcCheckBox.Checked)
                {
                    if (objRyglzs_DetailBLL.UserInfo.LoginType == "管理用户")
                    {
                        lcLinkButtonDel.Enabled = false;
                    }
                    else
                    {
                        lcLinkButtonDel.Enabled = false;
                        lcHyperLink_Edit.Enabled = false;
                    }
                }
                else
                {
                    // Unchecked rows ask for confirmation. Returning false from confirm cancels
                    // the delete postback.
                    lcLinkButtonDel.Attributes.Add("onclick", "javascript:return confirm('确定删除吗?');");
                }
            }
        }

        /// <summary>
        /// Image1 and PanelUpLoad are hidden on every request, so they stay visible only on the
        /// response where a handler shows them. The BLL is rebuilt before the IsPostBack check
        /// because every postback handler depends on it.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            Image1.Visible = false;
            PanelUpLoad.Visible = false;


            objRyglzs_DetailBLL = GetRyglzs_DetailBLLObj();
            objRyglzs_DetailBLL.SetDataGridItemAttribute();

            if (!IsPostBack)
            {
                objRyglzs_DetailBLL.LoadDropDownListItems(NONULLDropDownList_zsmc);
                SetBtnVisible(true);
                SparkFunction2.SetControlEnable(PlaceHolderTemp, false);
                if (objRyglzs_DetailBLL.HasVerifyRight == false)
                    BtnVerify.Visible = false;

                // Without edit rights all four action buttons are hidden and the notice label is
                // shown. With edit rights and an InnerNo in the query, the record is loaded into
                // the enabled placeholder and the page opens in edit mode.
                if (objRyglzs_DetailBLL.HasEditRight == false)
                {
                    //企业用户和人员用户，查看权限
                    BT_Save.Visible = false;
                    BtnVerify.Visible = false;
                    BT_New.Visible = false;
                    BT_Cancel.Visible = false;
                    Label_msg.Visible = true;
                }
                else
                {
                    if (objRyglzs_DetailBLL.InnerNo != "")
                    {
                        SparkFunction2.SetControlEnable(PlaceHolderTemp, true);
                        objRyglzs_DetailBLL.LoadChildControlValues(PlaceHolderTemp);
                        SetBtnVisible(false);
                    }
                }

                this.TBenterp_nam.Text = objRyglzs_DetailBLL.EnterpName;
                this.TB_NAME.Text = objRyglzs_DetailBLL.PersonName;

                SparkFunction2.BindPowerDataGrid(
                    objRyglzs_DetailBLL.UserInfo.ConnectionStringSCIC50,
                    objRyglzs_DetailBLL.GetBindSql(),
                    MyDataGrid);
            }
        }

        private void SetBtnVerify()
        {
            if (MyDataGrid.Items.Count < 1)
                BtnVerify.Visible = false;
            else
                BtnVerify.Visible = true;
        }

        /// <summary>
        /// true gives browse mode: New is shown; Save and Cancel are hidden; the look and upload
        /// links and the placeholder controls are disabled. false gives the reverse, which is edit
        /// mode.
        /// </summary>
        private void SetBtnVisible(bool abool)
        {
            BT_New.Visible = abool;
            BT_Save.Visible = !abool;
            BT_Cancel.Visible = !abool;
            LinkButtonLook.Enabled = !abool;
            LinkButtonSC.Enabled = !abool;
            SparkFunction2.SetControlEnable(PlaceHolderTemp, !abool);
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches every handler, including Page_Load to Load. Without this
        /// call none of the page's handlers would run.
        /// </summary>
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
            this.MyDataGrid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.MyDataGrid_DeleteCommand);
            this.MyDataGrid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.MyDataGrid_ItemDataBound);
            this.BtnVerify.Click += new System.EventHandler(this.BtnVerify_Click);
            this.LinkButtonLook.Click += new System.EventHandler(this.LinkButtonLook_Click);
            this.LinkButtonSC.Click += new System.EventHandler(this.LinkButtonSC_Click);
            this.BT_New.Click += new System.EventHandler(this.BT_New_Click);
            this.BT_Save.Click += new System.EventHandler(this.BT_Save_Click);
            this.BT_Cancel.Click += new System.EventHandler(this.BT_Cancel_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
