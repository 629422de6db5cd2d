/*
 * Manages one enterprise's Qypjpy records: MyDataGrid lists them and the PlaceHolderTemp form
 * edits one. Every request builds a Qypjpy_DetailBLL from the session LoginName and the prize_id
 * and Enterprise_ID query values. Each handler goes through that object for rights, loading,
 * saving, deleting and the verify and Btn_Gs actions. SetBtnVisible switches between browse mode
 * and edit mode. The grid handlers rebind afterwards so that MyDataGrid_ItemDataBound reapplies
 * its per-row rules.
 */
namespace EntPerson.QyAndRy.Page {
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using EntPerson.QyAndRy.BLL;
    using MQCN.Web.Help;
	using System.Data.SqlClient;

	public class Qypjpy_Detail : System.Web.UI.Page
	{
        protected Qypjpy_DetailBLL objQypjpy_DetailBLL;
        protected System.Web.UI.WebControls.Label status;
        protected System.Web.UI.WebControls.TextBox TBenterp_nam;
        protected System.Web.UI.WebControls.TextBox NONULLTextbox_cred_nam;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Button btnNew;
        protected System.Web.UI.WebControls.Button btnCancel;
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolderTemp;
        protected System.Web.UI.WebControls.TextBox Textbox_cred_detail;
        protected System.Web.UI.WebControls.TextBox NONULLTextBox_cred_dat;
        protected System.Web.UI.WebControls.DropDownList NONULLDropDownList_cred_dept;
        protected SkySword.Web.UI.PowerDataGrid MyDataGrid;
        protected System.Web.UI.WebControls.Label Label_msg;
        protected System.Web.UI.WebControls.CompareValidator Comparevalidator1;
		protected System.Web.UI.WebControls.Button BtnVerify;
		protected System.Web.UI.WebControls.Button Btn_Gs;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Built on every request, before the IsPostBack check, so the click and grid handlers
            // have it on postbacks.
            objQypjpy_DetailBLL = GetQypjpy_DetailBLLObj();
            objQypjpy_DetailBLL.SetDataGridItemAttribute();
            if (!IsPostBack)
            {
                objQypjpy_DetailBLL.LoadDropDownListItems(NONULLDropDownList_cred_dept);
                SetBtnVisible(true);
                SparkFunction2.SetControlEnable(PlaceHolderTemp, false);
                // Without verify right, BtnVerify and Btn_Gs are hidden. Without edit right, every
                // editing button is hidden as well and Label_msg is shown instead.
                if (!objQypjpy_DetailBLL.HasVerifyRight)
                {
                    BtnVerify.Visible = false;
                    Btn_Gs.Visible =false;
                }
                if (!objQypjpy_DetailBLL.HasEditRight)
                {
                    btnSave.Visible = false;
                    BtnVerify.Visible = false;
                    btnNew.Visible = false;
                    btnCancel.Visible = false;
                    Label_msg.Visible = true;
                }
                else if (objQypjpy_DetailBLL.Prize_ID != "")
                {
                    SparkFunction2.SetControlEnable(PlaceHolderTemp, true); 
                    objQypjpy_DetailBLL.LoadChildControlValues(PlaceHolderTemp);
                    SetBtnVisible(false);
                }
                TBenterp_nam.Text = objQypjpy_DetailBLL.EnterpName;
                // The grid is bound only on first load; later rebinds come from the delete, verify
                // and Btn_Gs handlers.
                SparkFunction2.BindPowerDataGrid(objQypjpy_DetailBLL.UserInfo.ConnectionStringSCIC50, objQypjpy_DetailBLL.GetBindSql(), MyDataGrid);
            }
        }

        private Qypjpy_DetailBLL GetQypjpy_DetailBLLObj()
        {
            string userName      = SparkFunction2.CheckNullToEmpty( Session["LoginName"] );
            string prize_Id      = SparkFunction2.CheckNullToEmpty( Request.QueryString["prize_id"] );
            string enterprise_Id = SparkFunction2.CheckNullToEmpty( Request.QueryString["Enterprise_ID"] );
            return new Qypjpy_DetailBLL(userName,enterprise_Id,prize_Id);
        }

        private void btnNew_Click(object sender, System.EventArgs e)
        {
            SparkFunction2.SetControlEnable(PlaceHolderTemp, true);
            SparkFunction2.PutNullToControls(PlaceHolderTemp);
            SetBtnVisible(false);
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
          Response.Write(objQypjpy_DetailBLL.SaveChildControlValues(PlaceHolderTemp));
          //保存记录结束
          if (!objQypjpy_DetailBLL.UserInfo.CheckNull(PlaceHolderTemp))
          {
             SetBtnVisible(true);
             // The reload URL carries only QyType and Enterprise_ID, so no prize_id remains and
             // Page_Load opens in browse mode. Request["QYTYPE"] searches the query string, form,
             // cookies and server variables, not only the query string.
             Response.Write("<script>location='Qypjpy_Detail.aspx?QyType="+HttpUtility.UrlEncode(Request["QYTYPE"])+"&Enterprise_ID="+HttpUtility.UrlEncode(objQypjpy_DetailBLL.EnterpriseID)+"';</script>");
          }
        }

        /// <summary>
        /// Discards the edit: clears and disables the form, then reloads the page without prize_id,
        /// as a successful save does.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            //清空数据 
            SparkFunction2.PutNullToControls(PlaceHolderTemp);
            SparkFunction2.SetControlEnable(PlaceHolderTemp, false);
            SetBtnVisible(true);
            Response.Write("<script>location='Qypjpy_Detail.aspx?QyType="+HttpUtility.UrlEncode(Request["QYTYPE"])+"&Enterprise_ID="+HttpUtility.UrlEncode(objQypjpy_DetailBLL.EnterpriseID)+"';</script>");
		}

		private void MyDataGrid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // After DeleteClick, the form returns to browse mode and is cleared. The grid is then
            // rebound so it shows the current rows.
            objQypjpy_DetailBLL.DeleteClick(e, 2);
            SetBtnVisible(true);
			SparkFunction2.PutNullToControls(this.PlaceHolderTemp);
            SparkFunction2.BindPowerDataGrid(objQypjpy_DetailBLL.UserInfo.ConnectionStringSCIC50, objQypjpy_DetailBLL.GetBindSql(), MyDataGrid);
        }

        private void MyDataGrid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Only data rows are handled, so header, footer and pager items are skipped. Controls
            // are found by their template IDs.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                CheckBox _chec_pjpy_bz = new CheckBox();//默认选项
                _chec_pjpy_bz = (CheckBox)e.Item.FindControl("_CheckBox_pjpy_bz");

                CheckBox _chec_sfgs_bz = new CheckBox();//公示选项
                _chec_sfgs_bz = (CheckBox)e.Item.FindControl("_CheckBox_sfgs_bz");

                LinkButton DeleteButton = new LinkButton();//删除按钮
                HyperLink EditButton = new HyperLink();//编辑按钮
                EditButton = (HyperLink)e.Item.FindControl("HyperLink_Edit");
                DeleteButton = (LinkButton)e.Item.FindControl("LinkButton_Delete");

                // The rules apply in order: first both checkboxes are disabled for users without
                // verify right, then the state of _CheckBox_pjpy_bz decides the rest.
                if(!objQypjpy_DetailBLL.HasVerifyRight)
                {
                    _chec_pjpy_bz.Enabled = false;
                    _chec_sfgs_bz.Enabled = false;
                }
                if(_chec_pjpy_bz.Checked)
                {
                    // For a checked _CheckBox_pjpy_bz, a LoginType of '管理用户' keeps Edit but
                    // disables Delete. It also re-enables _CheckBox_sfgs_bz, even after the
                    // verify-right check disabled it. Any other login type disables Delete, Edit
                    // and that checkbox.
                    if(objQypjpy_DetailBLL.UserInfo.LoginType  ==  "管理用户")
                    {
                         DeleteButton.Enabled = false;
                         _chec_sfgs_bz.Enabled = true;                 
                    }
                    else
                    {
                        _chec_sfgs_bz.Enabled = false;
                        DeleteButton.Enabled = false;
                        EditButton.Enabled = false;
                    }
                }
                else  
                {
                    // In an unchecked row, _CheckBox_sfgs_bz is disabled and Delete asks for a
                    // browser confirmation; answering no cancels the postback.
                    _chec_sfgs_bz.Enabled = false;
                    DeleteButton.Attributes.Add("onclick","javascript:return confirm('确定删除吗?');");
                }
            }
        }

        private void Btn_Gs_Click(object sender, System.EventArgs e)
        {
            // The whole grid goes to the BLL and its result text is written out. Rebinding then
            // reapplies the row rules to the refreshed data.
            Response.Write(objQypjpy_DetailBLL.GsItmStatusByGridCells(MyDataGrid));
            SparkFunction2.BindPowerDataGrid(objQypjpy_DetailBLL.UserInfo.ConnectionStringSCIC50, objQypjpy_DetailBLL.GetBindSql(), MyDataGrid);
        }

        private void BtnVerify_Click(object sender, System.EventArgs e)
        {
            Response.Write(objQypjpy_DetailBLL.VerifyItmStatusByGridCells(MyDataGrid));
            SparkFunction2.BindPowerDataGrid(objQypjpy_DetailBLL.UserInfo.ConnectionStringSCIC50, objQypjpy_DetailBLL.GetBindSql(), MyDataGrid);
		}

		private void SetBtnVerify()
        {
            if(MyDataGrid.Items.Count < 1)
            {
                BtnVerify.Visible = false;
                Btn_Gs.Visible = false;
            }
            else
            {
                BtnVerify.Visible = true;
                Btn_Gs.Visible = true;
            }
        }
		
		/// <summary>
		/// true gives browse mode: New visible, Save and Cancel hidden, form disabled. false gives
		/// edit mode, the exact reverse.
		/// </summary>
		private void SetBtnVisible(bool abool)
		{
			btnNew.Visible =abool;
			btnSave.Visible = !abool;
			btnCancel.Visible = !abool;
            SparkFunction2.SetControlEnable(this.PlaceHolderTemp,!abool);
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
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.MyDataGrid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.MyDataGrid_DeleteCommand);
			this.MyDataGrid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.MyDataGrid_ItemDataBound);
			this.Btn_Gs.Click += new System.EventHandler(this.Btn_Gs_Click);
			this.BtnVerify.Click += new System.EventHandler(this.BtnVerify_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	

  	}
}
