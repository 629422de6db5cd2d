/*
 * Code-behind for a detail page that edits an enterprise's records through a Qyglzs_DetailBLL
 * built from the session and the query string on every request. Page_Load builds that object and
 * applies its rights to the buttons. On first load it also loads the record named by InnerNo into
 * the controls under PlaceHolderTemp and binds MyDataGrid with the BLL's SQL. SetBtnVisible
 * switches the page between a browse state and an edit state. Save and cancel then reload the page
 * with the enterprise id, while delete and verify rebind the grid.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SkySword.Web.UI;
using MQCN.Web.Help;
using EntPerson.QyAndRy.BLL;

namespace EntPerson.QyAndRy.Page
{
	/// <summary>
	/// <para>类全名称     :   Qyglzs_Detail </para>
	/// <para>功能描述     :   Qyglzs_Detail </para>
	/// <para>复杂表达式   :   无 </para>
	/// <para>使用特性     :   无 </para>
	/// <para>线程安全     :   true </para>
	/// <para>修改记录     :   无 </para>
	/// </summary>
	public partial class Qyglzs_Detail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button BT_Cancel;
		protected System.Web.UI.WebControls.Button BT_New;
		protected System.Web.UI.WebControls.Button BT_Save;
		protected SkySword.Web.UI.PowerDataGrid MyDataGrid;
		protected EntPerson.QyAndRy.BLL.Qyglzs_DetailBLL objQyglzs_DetailBLL;
		protected System.Web.UI.HtmlControls.HtmlInputFile txtUpFile;
		protected System.Web.UI.WebControls.Image Image1;
		protected System.Web.UI.WebControls.Button BtnVerify;		
		protected System.Web.UI.WebControls.Panel PanelUpLoad;
		protected System.Web.UI.WebControls.LinkButton LinkButtonSC;
		protected System.Web.UI.WebControls.LinkButton LinkButtonLook;
		protected System.Web.UI.WebControls.Label Label_Error;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolderTemp;
		protected System.Web.UI.WebControls.HyperLink HyperLink_Edit;
		protected System.Web.UI.WebControls.Label Label_msg;
		protected System.Web.UI.WebControls.TextBox TEXTBOX_enterp_nam;
		protected System.Web.UI.WebControls.TextBox TextBox_status;
		protected System.Web.UI.WebControls.DropDownList NONULLDropDownList_zsmc;
		protected System.Web.UI.WebControls.TextBox NONULLTextBox_zsyxqsj;
		protected System.Web.UI.WebControls.TextBox NONULLTextBox_zsyxzsj;
		protected System.Web.UI.WebControls.TextBox TextBox_zsyxqsj;
		protected System.Web.UI.WebControls.TextBox TextBox_zsyxzsj;
		protected System.Web.UI.WebControls.TextBox TextBox_zssm;
		protected System.Web.UI.WebControls.TextBox TextBox_zsbfdw;
		protected System.Web.UI.WebControls.TextBox NONULLTextBox_zsbfsj;
		protected System.Web.UI.WebControls.TextBox TextBox_zsbfsj;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator2;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator3;
		/// <summary>
		/// Builds the BLL from the session login name and the InnerNo and Enterprise_ID query
		/// values; a missing value becomes an empty string, so an absent InnerNo reaches the BLL as
		/// "" and Page_Load treats that as no record selected.
		/// </summary>
		private EntPerson.QyAndRy.BLL.Qyglzs_DetailBLL GetQyglzs_DetailBLLObj()
		{
			string tmpLoginName=SparkFunction2.CheckNullToEmpty(Session["LoginName"]);
			string InnerNo=SparkFunction2.CheckNullToEmpty(Request.QueryString["InnerNo"]);
			string Enterprise_ID=SparkFunction2.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]);			
			return new Qyglzs_DetailBLL(tmpLoginName,Enterprise_ID,InnerNo);
		}
		/// <summary>
		/// URL-encodes the value, then escapes it for a JavaScript string, so it can sit inside the
		/// single-quoted location='...' scripts below; null becomes an empty string through
		/// Convert.ToString.
		/// </summary>
		private static string ScriptUrlValue(object value)
		{
			return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Convert.ToString(value)));
		}		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The image and the upload panel are hidden on every request, postbacks included, so
			// they stay visible only when a handler later in the same request shows them.
			this.Image1.Visible=false;
			this.PanelUpLoad.Visible=false;
			// The BLL is rebuilt on every request because the click and grid handlers, which run
			// after Page_Load, all use objQyglzs_DetailBLL.
			objQyglzs_DetailBLL=this.GetQyglzs_DetailBLLObj();
			objQyglzs_DetailBLL.SetDataGridItemAttribute();

			if(!this.IsPostBack)
			{
				objQyglzs_DetailBLL.LoadDropDownListItems(this.NONULLDropDownList_zsmc);
				SetBtnVisible(true);
				SparkFunction2.SetControlEnable(this.PlaceHolderTemp,false);
				if(!objQyglzs_DetailBLL.HasVerifyRight)
					this.BtnVerify.Visible=false;
				// Without edit right, every editing button is hidden and the message label is
				// shown; the form stays disabled from the calls above, but the enterprise name and
				// grid are still filled.
				if(!objQyglzs_DetailBLL.HasEditRight)
				{
					this.BT_Save.Visible=false;
					this.BtnVerify.Visible=false;
					this.BT_New.Visible=false;
					this.BT_Cancel.Visible=false;
					this.Label_msg.Visible=true;
				}
				else
				{
					// With edit right and a record chosen, its values are loaded into the enabled
					// form and the page enters the edit state, with Save and Cancel shown and New
					// hidden.
					if(objQyglzs_DetailBLL.InnerNo!="")
					{	
						SparkFunction2.SetControlEnable(this.PlaceHolderTemp,true);
						objQyglzs_DetailBLL.LoadChildControlValues(PlaceHolderTemp);
						SetBtnVisible(false);
					}
				}
				this.TEXTBOX_enterp_nam.Text=objQyglzs_DetailBLL.EnterpName;
				// The grid is bound only on first load; on postbacks it keeps its view-state rows
				// unless a handler rebinds it.
				SparkFunction2.BindPowerDataGrid(objQyglzs_DetailBLL.ConnectionString,objQyglzs_DetailBLL.GetBindSql(),MyDataGrid);
			}
		}

		private void BT_Save_Click(object sender, System.EventArgs e)
		{
			// Whatever text the BLL returns from saving is written straight into the response
			// ahead of the page markup.
			Response.Write(objQyglzs_DetailBLL.SaveChildControlValues(this.PlaceHolderTemp,txtUpFile));
			// When CheckNull on the form is false, the page returns to browse state and a script
			// reloads it without InnerNo, carrying QYTYPE from Request, which searches the query
			// string, form, cookies and server variables.
			if(!objQyglzs_DetailBLL.UserInfo.CheckNull(this.PlaceHolderTemp))
			{
				SetBtnVisible(true);
				Response.Write("<script>location='Qyglzs_Detail.aspx?QyType="+ScriptUrlValue(Request["QYTYPE"])+"&Enterprise_ID="+ScriptUrlValue(objQyglzs_DetailBLL.EnterpriseID)+"';</script>");
			}
		}

		#region 用户自定义代码
		/// <summary>
		/// true gives the browse state: New shown, Save and Cancel hidden, both links disabled and
		/// the form disabled; false gives the reverse, as BT_New_Click uses to open a blank form
		/// for input.
		/// </summary>
		private void SetBtnVisible(bool abool)
		{
			this.BT_New.Visible=abool;
			this.BT_Save.Visible=!abool;
			this.BT_Cancel.Visible=!abool;
			this.LinkButtonLook.Enabled=!abool;
			this.LinkButtonSC.Enabled=!abool;
			SparkFunction2.SetControlEnable(this.PlaceHolderTemp,!abool);
		}

		private void BT_New_Click(object sender, System.EventArgs e)
		{
			SparkFunction2.SetControlEnable(this.PlaceHolderTemp,true);
			SparkFunction2.PutNullToControls(this.PlaceHolderTemp);			
			SetBtnVisible(false);
			
		}

		/// <summary>
		/// Clears and disables the form, then reloads the page without InnerNo so the selected
		/// record is dropped on the next request.
		/// </summary>
		private void BT_Cancel_Click(object sender, System.EventArgs e)
		{
			SparkFunction2.PutNullToControls(this.PlaceHolderTemp);
			SparkFunction2.SetControlEnable(this.PlaceHolderTemp,false);
			SetBtnVisible(true);
			Response.Write("<script>location='Qyglzs_Detail.aspx?QyType="+ScriptUrlValue(Request["QYTYPE"])+"&Enterprise_ID="+ScriptUrlValue(objQyglzs_DetailBLL.EnterpriseID)+"';</script>");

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

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.BT_Save.Click += new System.EventHandler(this.BT_Save_Click);
			this.BT_New.Click += new System.EventHandler(this.BT_New_Click);
			this.BT_Cancel.Click += new System.EventHandler(this.BT_Cancel_Click);
			this.MyDataGrid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.MyDataGrid_ItemDataBound);
			this.MyDataGrid.DeleteCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.MyDataGrid_DeleteCommand);
			this.LinkButtonSC.Click += new System.EventHandler(this.LinkButtonSC_Click);
			this.LinkButtonLook.Click += new System.EventHandler(this.LinkButtonLook_Click);
			this.BtnVerify.Click += new System.EventHandler(this.BtnVerify_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion


		/// <summary>
		/// Runs for every grid item; only data rows (Item or AlternatingItem) carry the check box,
		/// edit link and delete link looked up by ID.
		/// </summary>
		private void MyDataGrid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem)
			{
				CheckBox _CheckBox_glzs_bz=new CheckBox();
				_CheckBox_glzs_bz=(CheckBox)e.Item.FindControl("_CheckBox_glzs_bz");
				LinkButton _LinkButton_Delete=new LinkButton();
				HyperLink _HyperLink_Edit=new HyperLink();
				_HyperLink_Edit=(HyperLink)e.Item.FindControl("HyperLink_Edit");
				_LinkButton_Delete=(LinkButton)e.Item.FindControl("LinkButton_Delete");
				// Without verify right the row's check box stays visible but cannot be changed.
				if(!objQyglzs_DetailBLL.HasVerifyRight)
					_CheckBox_glzs_bz.Enabled=false;
				// A checked row always loses its delete link; a user whose LoginType is not "管理用户"
				// also loses the edit link. An unchecked row gets a browser confirm that cancels
				// the delete postback when declined.
				if(_CheckBox_glzs_bz.Checked==true)
				{
					if(objQyglzs_DetailBLL.UserInfo.LoginType=="管理用户")
						_LinkButton_Delete.Enabled=false;
					else
					{
						_LinkButton_Delete.Enabled=false;
						_HyperLink_Edit.Enabled=false;	
					}
				}
				else
				{
					_LinkButton_Delete.Attributes.Add("onclick","javascript:return confirm('确定删除吗?');");
				}
			}
		
		}

		/// <summary>
		/// Passes the event args and a constant 1 to the BLL, then resets to browse state, clears
		/// the form and rebinds so the deleted row disappears.
		/// </summary>
		private void MyDataGrid_DeleteCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			objQyglzs_DetailBLL.DeleteClick(e,1);
			SetBtnVisible(true);
			SparkFunction2.PutNullToControls(this.PlaceHolderTemp);
			SparkFunction2.BindPowerDataGrid(objQyglzs_DetailBLL.ConnectionString,objQyglzs_DetailBLL.GetBindSql(),MyDataGrid);
		
		}

		
		/// <summary>
		/// Shows the verify button only when the grid has at least one row.
		/// </summary>
		private void SetBtnVerify()
		{
			if(this.MyDataGrid.Items.Count<1)
				this.BtnVerify.Visible=false;
			else
				this.BtnVerify.Visible=true;
		}

		private void LinkButtonSC_Click(object sender, System.EventArgs e)
		{
			if(this.PanelUpLoad.Visible==true)
				this.PanelUpLoad.Visible=false;
			else
				this.PanelUpLoad.Visible=true;		
		}
		/// <summary>
		/// Checks in order that a certificate name is selected, that a record is selected by
		/// InnerNo, and that the BLL finds a stored image; the first failed check shows its message
		/// and stops, otherwise Image1 gets the URL from DownImage.
		/// </summary>
		private void LinkButtonLook_Click(object sender, System.EventArgs e)
		{

			if(NONULLDropDownList_zsmc.SelectedValue=="")
			{
				Label_Error.Visible=true;
				Label_Error.Text="证书名称不能为空!";
				return;
			}
			else if(objQyglzs_DetailBLL.InnerNo=="")
			{
				Label_Error.Visible=true;
				Label_Error.Text="尚未上传该证书图片!";
				return;
			}
			else if(!objQyglzs_DetailBLL.CheckImageExist())
			{
				Label_Error.Visible=true;
				Label_Error.Text="尚未上传该证书图片!";
				return;
			}
			else
			{				
				this.Image1.Visible=true;
				this.Image1.ImageUrl=objQyglzs_DetailBLL.DownImage();
			}
		}
		/// <summary>
		/// Writes the BLL's verify result for the grid's rows into the response, then rebinds so
		/// the new states show.
		/// </summary>
		private void BtnVerify_Click(object sender, System.EventArgs e)
		{
			Response.Write(objQyglzs_DetailBLL.VerifyItmStatusByGridCells(MyDataGrid));			
			SparkFunction2.BindPowerDataGrid(objQyglzs_DetailBLL.ConnectionString,objQyglzs_DetailBLL.GetBindSql(),MyDataGrid);
		}
	}
}
