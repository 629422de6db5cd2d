/*
 * Registration page with two paths, chosen by the user-type dropdown. An enterprise user fills
 * PanelQy and presses Next; any other type fills PanelGLRY and presses Save. Both handlers build a
 * QyAndRyZCBLL from the login name and password and stop with an alert when CheckUserNameBool is
 * false; otherwise they store the panel's values. The enterprise path then redirects to
 * Qyjbxx_zc.aspx, while the other shows an approval-pending alert and closes the window. The BLL
 * exists only after a button handler runs, so Page_Unload checks it for null.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EntPerson.QyAndRy.BLL;


namespace EntPerson.QyAndRy.Page
{
	/// <summary>
	/// QyAndRyZc 的摘要说明。
	/// </summary>
	public partial class QyAndRyZc : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm NewUser;
		protected System.Web.UI.WebControls.DropDownList NONULLDropdownlist_QyType;

		protected System.Web.UI.WebControls.DropDownList NONULLDropdownlist_QyFl;
		protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_enterp_nam;
		protected System.Web.UI.WebControls.TextBox NONULLTextbox_detail_add;
		protected System.Web.UI.WebControls.TextBox NONULLTextbox_qylxdh;
		protected System.Web.UI.WebControls.Button BT_Next;

		protected System.Web.UI.WebControls.DropDownList NoNullDropDownList_userType;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.TextBox NoNullTextBox_loginName;

		protected System.Web.UI.WebControls.TextBox NoNullTextBox_password;
		protected System.Web.UI.WebControls.TextBox NoNullTB_password;
		
		protected System.Web.UI.WebControls.Panel PanelGLRY;
		protected System.Web.UI.WebControls.Panel PanelQy;
		protected System.Web.UI.WebControls.TextBox TextBox_userRealName;
		protected System.Web.UI.WebControls.DropDownList TextBox_userSex;
		protected System.Web.UI.WebControls.TextBox TextBox_OrgName;
		protected System.Web.UI.WebControls.TextBox TextBox_OrgUnitName;
		protected System.Web.UI.WebControls.TextBox TextBox_UserState;
		protected System.Web.UI.WebControls.TextBox TextBox_UserCity;
		protected System.Web.UI.WebControls.TextBox TextBox_UserZipcode;
		protected System.Web.UI.WebControls.TextBox TextBox_UserAddress;
		protected System.Web.UI.WebControls.TextBox TextBox_UserTel;
		protected System.Web.UI.WebControls.TextBox TextBox_UserFax;
		
		
		protected System.Web.UI.WebControls.Button BT_Save;
		/// <summary>
		/// Null on first load and on dropdown postbacks; only BT_Next_Click and BT_Save_Click
		/// assign it.
		/// </summary>
		private EntPerson.QyAndRy.BLL.QyAndRyZCBLL objQyAndRyZCBLL;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator6;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator7;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator8;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator5;
		protected System.Web.UI.WebControls.RegularExpressionValidator Regularexpressionvalidator5;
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
			this.BT_Next.Click += new System.EventHandler(this.BT_Next_Click);
			this.BT_Save.Click += new System.EventHandler(this.BT_Save_Click);
			this.NoNullDropDownList_userType.SelectedIndexChanged += new System.EventHandler(this.NoNullDropDownList_userType_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
			this.Unload += new System.EventHandler(this.Page_Unload);
		}
		#endregion

		#region 页面加载事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				// The first render shows the enterprise path. The manager panel and its Save
				// button start hidden, while PanelQy and BT_Next keep the visibility set in markup
				// until the user type changes.
				PanelGLRY.Visible = false;
				BT_Save.Visible = false;

				// Static call that fills the dropdowns inside PanelQy, so no BLL instance is
				// needed before a button is pressed.
				EntPerson.QyAndRy.BLL.QyAndRyZCBLL.LoadDropDownListItems(PanelQy);
			}
		}

		private void Page_Unload(object sender, System.EventArgs e)
		{
			if(objQyAndRyZCBLL != null)
				objQyAndRyZCBLL.Dispose();
		}
		#endregion

		#region 企业注册下一步事件
		private void BT_Next_Click(object sender, System.EventArgs e)
		{
			// Unlike BT_Save_Click, which passes empty strings, this passes the selected
			// enterprise type and category values.
			objQyAndRyZCBLL = new EntPerson.QyAndRy.BLL.QyAndRyZCBLL(NoNullTextBox_loginName.Text,NoNullTextBox_password.Text,NONULLDropdownlist_QyType.SelectedValue,NONULLDropdownlist_QyFl.SelectedValue);
			
			// When CheckUserNameBool is false, only the alert is written and the page re-renders
			// with the entered data; no panel values are stored.
			if(!objQyAndRyZCBLL.CheckUserNameBool)
			{ 
				Response.Write("<script>alert(\"用户名已经存在!!!!\");</script>");
			}
			else
			{
				objQyAndRyZCBLL.NextButtonValues(PanelQy);
                // Only the enterprise name is URL-encoded; Enterprise_ID and QyFl are appended
                // exactly as the BLL returns them.
                Response.Redirect("Qyjbxx_zc.aspx?Enterprise_ID="+objQyAndRyZCBLL.Enterprise_ID+"&Enterp_Name="+HttpUtility.UrlEncode(NONULLTEXTBOX_enterp_nam.Text) + "&QyFl=" + objQyAndRyZCBLL.QyFl);
			}
		}
		#endregion

		#region 管理人员注册事件
		private void BT_Save_Click(object sender, System.EventArgs e)
		{
			objQyAndRyZCBLL = new EntPerson.QyAndRy.BLL.QyAndRyZCBLL(NoNullTextBox_loginName.Text,NoNullTextBox_password.Text,"","");
			if(!objQyAndRyZCBLL.CheckUserNameBool)
			{ 
				Response.Write("<script>alert(\"用户名已经存在!!!!\");</script>");
			}
			else
			{
			    // Values from PanelGLRY are stored only after the name check passes. The alert
			    // script then closes the registration window.
			    objQyAndRyZCBLL.SaveChildControlValues(PanelGLRY);
				Response.Write("<script>alert(\"用户注册成功，请等待系统管理员审核!!!!\");window.close();</script>");
			}
		}
		#endregion

		#region 用户类型选择事件
		private void NoNullDropDownList_userType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Any value other than this exact string selects the manager path, so a newly added
			// third user type would show PanelGLRY and BT_Save.
			if(NoNullDropDownList_userType.SelectedValue=="企业用户")
			{
				PanelQy.Visible = true;
				PanelGLRY.Visible = false;
				BT_Save.Visible = false;
				BT_Next.Visible = true;
			}
			else
			{
				PanelQy.Visible = false;
				PanelGLRY.Visible = true;
				BT_Save.Visible = true;
				BT_Next.Visible = false;
			}
		}
		#endregion



	}
}
