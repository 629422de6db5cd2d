/*
 * Maintains one person's records in a PowerDataGrid, with an edit form in PlaceHolderTemp. Both go
 * through a Rypjpy_DetailBLL built on each request from the session login and the query-string
 * enterprise, person, prize and type. Page_Load sets buttons by right, switches to edit mode when
 * a prize id is given, and binds from GetBindSql. New, Save and Cancel toggle the form with
 * SetBtnVisible. Save and Cancel then reload the page by script, with no prize_id in the URL.
 * Verify and Gs write the BLL's result and rebind.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MQCN.Web.Help;
using SkySword.Web.UI;
using DBHandler;
using EntPerson.QyAndRy.BLL;

namespace EntPerson.QyAndRy.Page
{
	public class Rypjpy_Detail : System.Web.UI.Page
	{
		#region 控件
		protected DropDownList DropDownList_cred_dept;
		protected System.Web.UI.WebControls.Label status;
		protected TextBox TextBox_cred_dat;
		protected System.Web.UI.WebControls.TextBox TB_NAME;
		protected System.Web.UI.WebControls.TextBox TBenterp_nam;
		protected System.Web.UI.WebControls.TextBox Textbox_cred_detail;
		protected System.Web.UI.WebControls.Button BT_New;
		protected System.Web.UI.WebControls.Button BT_Save;
		protected System.Web.UI.WebControls.Button BT_Cancel;
		protected SkySword.Web.UI.PowerDataGrid MyDataGrid;
		protected System.Web.UI.WebControls.TextBox NONULLTextbox_cred_nam;
		protected System.Web.UI.WebControls.Button BtnVerify;
		protected System.Web.UI.WebControls.Label Label_msg;
		/// <summary>
		/// Created at the start of every Page_Load, before any click or grid handler uses it.
		/// </summary>
		protected EntPerson.QyAndRy.BLL.Rypjpy_DetailBLL objRypjpy_DetailBLL;
		protected System.Web.UI.WebControls.Button Btn_Gs;
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator1;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolderTemp;
		#endregion

		#region 界面动作
		/// <summary>
		/// The BLL processes the grid's checkboxes and returns text written to the response; the
		/// grid is then rebound to show the new states.
		/// </summary>
		private void Btn_Gs_Click(object sender, System.EventArgs e)
		{
			Response.Write(objRypjpy_DetailBLL.GsItmStatusByGridCells(MyDataGrid));
			SparkFunction2.BindPowerDataGrid(objRypjpy_DetailBLL.UserInfo.ConnectionStringSCIC50, objRypjpy_DetailBLL.GetBindSql(), MyDataGrid);
		}

		/// <summary>
		/// Clears and locks the form, then reloads the page. The URL carries no prize_id, so the
		/// reloaded page opens in browse mode.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			SparkFunction2.PutNullToControls(PlaceHolderTemp);
			SparkFunction2.SetControlEnable(PlaceHolderTemp,false);
			SetBtnVisible(true);
			Response.Write("<script>location='Rypjpy_Detail.aspx?RyType="+UrlValue(Request["RYTYPE"])+"&Enterprise_ID="+UrlValue(objRypjpy_DetailBLL.EnterpriseID)+"&Person_ID="+UrlValue(objRypjpy_DetailBLL.PersonID)+"';</script>");
		}

		/// <summary>
		/// Converts null to an empty string and URL-encodes it. Apostrophes are replaced because
		/// UrlEncode leaves them unencoded and the value sits inside a single-quoted script string:
		/// "O'Neil" becomes "O%27Neil".
		/// </summary>
		private static string UrlValue(object value)
		{
			return HttpUtility.UrlEncode(Convert.ToString(value)).Replace("'", "%27");
		}

		/// <summary>
		/// Opens an empty form: fields are enabled and cleared, and Save and Cancel replace New.
		/// </summary>
		private void btnNew_Click(object sender, System.EventArgs e)
		{
			SparkFunction2.SetControlEnable(PlaceHolderTemp,true);
			SparkFunction2.PutNullToControls(PlaceHolderTemp);
			SetBtnVisible(false);
		}
		/// <summary>
		/// Both writes happen before page output. The BLL's message comes first, then the reload
		/// script, which drops prize_id so the next load does not reopen the edit.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			SetBtnVisible(true);
			Response.Write(objRypjpy_DetailBLL.SaveChildControlValues(PlaceHolderTemp));
			Response.Write("<script>location='Rypjpy_Detail.aspx?RyType="+UrlValue(Request["RYTYPE"])+"&Enterprise_ID="+UrlValue(objRypjpy_DetailBLL.EnterpriseID)+"&Person_ID="+UrlValue(objRypjpy_DetailBLL.PersonID)+"';</script>");
		}

		/// <summary>
		/// The same pattern as Btn_Gs_Click, using the BLL's verify operation.
		/// </summary>
		private void BtnVerify_Click(object sender, System.EventArgs e)
		{
			Response.Write(objRypjpy_DetailBLL.VerifyItmStatusByGridCells(MyDataGrid));
			SparkFunction2.BindPowerDataGrid(objRypjpy_DetailBLL.UserInfo.ConnectionStringSCIC50, objRypjpy_DetailBLL.GetBindSql(), MyDataGrid);
		}
		#endregion

		#region 生成对象
		/// <summary>
		/// Query keys are matched without case, so "ryType" also reads a "RyType" parameter.
		/// </summary>
		private EntPerson.QyAndRy.BLL.Rypjpy_DetailBLL GetRypjpy_DetailBLLObj()
		{
			string loginName = SparkFunction2.CheckNullToEmpty(Session["LoginName"]);
			string ryType = SparkFunction2.CheckNullToEmpty(Request.QueryString["ryType"]);
			string personID = SparkFunction2.CheckNullToEmpty(Request.QueryString["Person_ID"]);
			string prizeID = SparkFunction2.CheckNullToEmpty(Request.QueryString["prize_id"]);
			string enterpriseID = SparkFunction2.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]);
			return new Rypjpy_DetailBLL(loginName,enterpriseID,personID,prizeID,ryType);
		}
		#endregion

		#region 表格事件处理
		/// <summary>
		/// After the delete, the page returns to browse mode, clears the form and rebinds, so a
		/// form left open for editing is discarded.
		/// </summary>
		private void MyDataGrid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			objRypjpy_DetailBLL.DeleteClick(e,2);
			//初始化时改回保存修改的按钮
			SetBtnVisible(true);
			//2与模版中的列的位置有关，如果删除出错可以试试该参数的值
			SparkFunction2.PutNullToControls(PlaceHolderTemp);
			SparkFunction2.BindPowerDataGrid(objRypjpy_DetailBLL.UserInfo.ConnectionStringSCIC50, objRypjpy_DetailBLL.GetBindSql(), MyDataGrid);
		}

		/// <summary>
		/// Without verify right both checkboxes are disabled. On a verified row a management user
		/// loses only delete and gets the second checkbox enabled, which overrides the earlier
		/// disabling. Other users lose the second checkbox, delete and edit. Unverified rows keep
		/// the second checkbox disabled and get a delete confirmation.
		/// </summary>
		private void MyDataGrid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			//如果是数据行
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				CheckBox chk = new CheckBox();
				chk = (CheckBox)e.Item.FindControl("_CheckBox_pjpy_bz");
				CheckBox chk2 = new CheckBox();
				chk2 = (CheckBox)e.Item.FindControl("_CheckBox_sfgs_bz");
				LinkButton lbtn = new LinkButton();
				HyperLink lbedit = new HyperLink();
				lbedit = (HyperLink)e.Item.FindControl("HyperLink_Edit");
				lbtn = (LinkButton)e.Item.FindControl("LinkButton_Delete");
				if(!objRypjpy_DetailBLL.HasVerifyRight)
				{
					chk.Enabled = false;
					chk2.Enabled = false;
				}
				if(chk.Checked)//已审核
				{
					if(objRypjpy_DetailBLL.UserInfo.LoginType == "管理用户")
					{
						lbtn.Enabled = false;
						chk2.Enabled = true;
					}
					else
					{
						chk2.Enabled = false;
						lbtn.Enabled = false;
						lbedit.Enabled = false;
					}
				}
				else
				{
					chk2.Enabled = false;
					lbtn.Attributes.Add("onclick","javascript:return confirm('确定删除吗?');");
				}
			}
		}
		#endregion

		#region 页面加载事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Must come first, because every later step and every event handler reads this object.
			objRypjpy_DetailBLL = GetRypjpy_DetailBLLObj();
			//设置数据格右键属性
			objRypjpy_DetailBLL.SetDataGridItemAttribute();
			//初始化下拉
			if(!IsPostBack) objRypjpy_DetailBLL.LoadDropDownListItems(DropDownList_cred_dept);
			if(!IsPostBack)
			{
				SetBtnVisible(true);
				SparkFunction2.SetControlEnable(PlaceHolderTemp,false);

				//如果没有审核的权限，设置审核按扭不可见
				if(!objRypjpy_DetailBLL.HasVerifyRight)
				{
					// Both the verify and Gs buttons depend on verify right.
					BtnVerify.Visible = false;
					Btn_Gs.Visible = false;
				}

				//如果没有添加权限，去掉按扭
				if(!objRypjpy_DetailBLL.HasEditRight)
				{
					// Lacking edit right also hides BtnVerify, even when verify right would show
					// it, and shows Label_msg.
					BT_Save.Visible = false;;
					BtnVerify.Visible = false;
					BT_New.Visible = false;
					BT_Cancel.Visible = false;;
					Label_msg.Visible = true;
				}
					//如果是修改
				else if(objRypjpy_DetailBLL.Prize_ID != "")
				{
					// A prize id means editing an existing record: the form is enabled, filled by
					// the BLL, and switched to Save/Cancel.
					SparkFunction2.SetControlEnable(PlaceHolderTemp,true);
					objRypjpy_DetailBLL.LoadChildControlValues(PlaceHolderTemp);
					SetBtnVisible(false);
				}
				// Names are filled on every first request, including edit mode.
				TBenterp_nam.Text = objRypjpy_DetailBLL.EnterpName;
				TB_NAME.Text = objRypjpy_DetailBLL.PersonName;
				//绑定表格
				SparkFunction2.BindPowerDataGrid(objRypjpy_DetailBLL.UserInfo.ConnectionStringSCIC50, objRypjpy_DetailBLL.GetBindSql(), MyDataGrid);
			}
		}
		#endregion

		#region 设置审核按钮
		/// <summary>
		/// Shows both the verify and Gs buttons exactly when the grid has at least one row.
		/// </summary>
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
		#endregion

		#region 设置界面按钮的可用性
		/// <summary>
		/// true means browse mode: New is shown, Save and Cancel are hidden, and the form is
		/// locked. false is the reverse, for editing.
		/// </summary>
		private void SetBtnVisible(bool abool)
		{
			BT_New.Visible    = abool;
			BT_Save.Visible   = !abool;
			BT_Cancel.Visible = !abool;
			SparkFunction2.SetControlEnable(PlaceHolderTemp,!abool);
		}
		#endregion

		#region Web 自动実现部分
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Designer support - required method - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.MyDataGrid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.MyDataGrid_DeleteCommand);
			this.MyDataGrid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.MyDataGrid_ItemDataBound);
			this.BtnVerify.Click +=new EventHandler(BtnVerify_Click);
			this.Btn_Gs.Click +=new EventHandler(Btn_Gs_Click);
			this.BT_New.Click += new System.EventHandler(this.btnNew_Click);
			this.BT_Save.Click += new System.EventHandler(this.btnSave_Click);
			this.BT_Cancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
