/*
 * Edit page for the contract details of one item, chosen by the Itm_Number query value and the
 * session LoginName. Every request builds a new Htgl_DetailEditBLL in Page_Load. The event
 * handlers reuse that object and Page_Unload disposes it, so Page_Load must run before any
 * handler. On first load the BLL fills the PH_Htgl controls and returns the verify flag, and the
 * three UserRights flags then decide what is shown and what can be edited. On postback, the save
 * button and the verify checkbox send their values back through the same BLL.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using MQCN.Web.Help;
using DBHandler;
using EntPerson.Cxxm.BLL;

namespace EntPerson.Cxxm.Page 
{
	/// <summary>
	/// Htgl_DetailEdit 的摘要说明。
	/// </summary>
	public class Htgl_DetailEdit : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.Button Btn_Cancel;
		protected System.Web.UI.WebControls.Button Btn_Save;
		protected System.Web.UI.WebControls.CheckBox ChB_Verify;
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator1;
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator2;
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator3;
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator4;
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator5;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label Lbl_Message;
		protected System.Web.UI.WebControls.Label Lbl_Msg;
		protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_sjgq;
		protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_sjjgrq;
		protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_sjkgrq;
		protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_sjwczj;
		/// <summary>
		/// Created fresh on each request in Page_Load and released in Page_Unload, so it holds
		/// nothing across postbacks.
		/// </summary>
		private EntPerson.Cxxm.BLL.Htgl_DetailEditBLL objHtgl_DetailEditBLL;
		protected System.Web.UI.WebControls.PlaceHolder PH_Htgl;
		protected System.Web.UI.WebControls.TextBox TB_gcmc;
		protected System.Web.UI.WebControls.TextBox TB_htssqk;
		protected System.Web.UI.WebControls.TextBox TB_sjwcmj;

		private void Page_Load(object sender, System.EventArgs e)
		{
			string Itm_Number = SparkFunction2.CheckNullToEmpty(Request.QueryString["Itm_Number"]);
			Object login_name = Session["LoginName"];

			// 初始化业务数据操作类
			objHtgl_DetailEditBLL = new Htgl_DetailEditBLL(login_name, Itm_Number);

			// Binding runs only on first load. This keeps the values a user posted in PH_Htgl from
			// being overwritten before Btn_Save_Click reads them.
			if( !IsPostBack )
			{
				// 绑定PlaceHolder中的下拉列表选项
				objHtgl_DetailEditBLL.LoadDropDownListItems( PH_Htgl );

				this.TB_gcmc.Text = objHtgl_DetailEditBLL.Gcmc;			// 取得工程名称

				// 绑定子控件数据表中数据及设置ChB_Verify勾选
				this.ChB_Verify.Checked = objHtgl_DetailEditBLL.LoadChildControlValues( PH_Htgl );

				// 对编辑权限的约束
				if( !objHtgl_DetailEditBLL.UserRights[0] )		// 无任何权限
				{
					Form1.Visible = false;						// 隐藏详细编辑界面
					Lbl_Msg.Visible = true;						// 显示无权限编辑信息
				}
				// These checks are separate ifs, not else-ifs. When UserRights[0] is false the
				// form is hidden, but [1] and [2] still adjust their controls.
				if( objHtgl_DetailEditBLL.UserRights[1] )		// 具有编辑权限
				{
					// Saving needs edit rights plus either an unchecked verify flag or verify
					// rights. For example, a user with only edit rights who opens a record with
					// ChB_Verify checked does not get Btn_Save made visible.
					if( !this.ChB_Verify.Checked || objHtgl_DetailEditBLL.UserRights[2] )		// 无需审核或具有审核权限
					{
						this.Btn_Save.Visible = true;					// 允许保存
						Lbl_Message.Visible = false;					// 隐藏该系统不会授权给本企业管理员状态信息
						SparkFunction2.SetChildControlsReadOnlyPropertyAndBorderStyle( PH_Htgl, false );	// 允许编辑
					}
				}
				if( objHtgl_DetailEditBLL.UserRights[2] )		// 具有审核权限
				{
					this.ChB_Verify.Enabled = true;				// 允许更改核准状态
				}
			}
		}

		/// <summary>
		/// Runs on the postback that follows a change to the checkbox, and sends the new checked
		/// state to the BLL.
		/// </summary>
		private void ChB_Verify_CheckedChanged(object sender, System.EventArgs e)
		{
			objHtgl_DetailEditBLL.PostVerifyResult( this.ChB_Verify.Checked );
		}

		private void Btn_Save_Click(object sender, System.EventArgs e)
		{
			// PostData's return string is written into the response unchanged.
			string result = objHtgl_DetailEditBLL.PostData( PH_Htgl );
			Response.Write( result );
		}

		private void Btn_Cancel_Click(object sender, System.EventArgs e)
		{
			// Returns to the contract list by writing a client-side location script, not by a
			// server redirect.
			Response.Write( "<script>location='Cxxm_ListEdit.aspx?PageType=HTGL';</script>" );
		}

		private void Page_Unload(object sender, System.EventArgs e)
		{
			// Runs at the end of every request, after any event handler, so the BLL created in
			// Page_Load is released on postbacks too.
			objHtgl_DetailEditBLL.Dispose();
		}

		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的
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
			this.ChB_Verify.CheckedChanged += new System.EventHandler(this.ChB_Verify_CheckedChanged);
			this.Btn_Save.Click += new System.EventHandler(this.Btn_Save_Click);
			this.Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
			this.Unload += new System.EventHandler(this.Page_Unload);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
