/*
 * Code-behind for editing one enterprise's basic information through a Qyjbqk_DetailBLL built on
 * every request from the session login name and the Enterprise_ID query value. On first load it
 * fills the drop-downs and loads values into PlaceHolder_BDQY, PanelWdqy and PH_Qyzz, disabling
 * the first two when the user lacks edit right. PanelWdqy shows only for the category "外地常驻企业",
 * judged from the stored category on load and from the drop-down when it changes. Saving passes
 * both drop-down selections and the three containers to the BLL and writes its result into the
 * response.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SkySword.Web.UI;
using MQCN.Web.Help;
using EntPerson.QyAndRy.BLL;

namespace EntPerson.QyAndRy.Page
{
	/// <summary>
	/// <para>类全名称     :   Qyjbqk_Detail </para>
	/// <para>功能描述     :   Qyjbqk_Detail </para>
	/// <para>复杂表达式   :   无 </para>
	/// <para>使用特性     :   无 </para>
	/// <para>线程安全     :   true </para>
	/// <para>修改记录     :   无 </para>
	/// </summary>
	public class Qyjbqk_Detail : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Button Button2;		
		protected System.Web.UI.WebControls.DropDownList NONULLDropdownlist_QyType;
		protected System.Web.UI.WebControls.DropDownList NONULLDropdownlist_QyFl;		
		private EntPerson.QyAndRy.BLL.Qyjbqk_DetailBLL objQyjbqk_DetailBLL;		
		protected System.Web.UI.WebControls.TextBox NONULLTextbox_address;
		protected System.Web.UI.WebControls.TextBox TextBox_cjywfw;
		protected System.Web.UI.WebControls.TextBox Textbox_detail_zipcode;
		protected System.Web.UI.WebControls.TextBox NONULLTextBox_detail_add;
		protected System.Web.UI.WebControls.TextBox Textbox_web_address;
		protected System.Web.UI.WebControls.TextBox TEXTBOX_email_name;
		protected System.Web.UI.WebControls.TextBox NONULLTextBox_wtfrdh;
		protected System.Web.UI.WebControls.TextBox NONULLTextbox_wtfrzw;
		protected System.Web.UI.WebControls.TextBox NONULLTextbox_wtfrxm;
		protected System.Web.UI.WebControls.TextBox Textbox_wtfrsj;
		protected System.Web.UI.WebControls.TextBox NONULLTextBox_lxdh;
		protected System.Web.UI.WebControls.TextBox NONULLTextBox_lxr;
		protected System.Web.UI.WebControls.TextBox Textbox_zipcode;
		protected System.Web.UI.WebControls.TextBox Textbox_fax_code;
		protected System.Web.UI.WebControls.TextBox NONULLTextBox_enterp_nam;
		protected System.Web.UI.WebControls.TextBox NONULLTextBox_chie_admin;
		protected System.Web.UI.WebControls.TextBox NONULLTextBox_qylxdh;
		protected System.Web.UI.WebControls.TextBox NONULLTextBox_Qylxr;
		protected System.Web.UI.WebControls.TextBox NONULLTextBox_zzzsh;
		protected System.Web.UI.WebControls.TextBox NONULLTextBox_sqqx;
		protected System.Web.UI.WebControls.Label Label_msg;
		protected System.Web.UI.WebControls.PlaceHolder PlaceHolder_BDQY;
		protected System.Web.UI.WebControls.TextBox Textbox_faxcode;		
		protected System.Web.UI.WebControls.CompareValidator CompareValidator8;
		protected System.Web.UI.WebControls.TextBox TB_bz;					
		protected System.Web.UI.WebControls.Panel PanelWdqy;
		protected System.Web.UI.WebControls.PlaceHolder Placeholder1;
		protected System.Web.UI.WebControls.PlaceHolder PH_Qyzz;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator5;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;	

	
		/// <summary>
		/// Missing session or query values become empty strings before the BLL is built.
		/// </summary>
		private EntPerson.QyAndRy.BLL.Qyjbqk_DetailBLL GetQyjbqk_DetailBLLObj()
		{
			string tmpLoginName=SparkFunction2.CheckNullToEmpty(Session["LoginName"]);
			string Enterprise_ID=SparkFunction2.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]);						
			return new Qyjbqk_DetailBLL(tmpLoginName,Enterprise_ID);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Rebuilt on every request because Button1_Click uses it on postbacks.
			objQyjbqk_DetailBLL=this.GetQyjbqk_DetailBLLObj();
			if(!this.IsPostBack)
			{			
				PanelWdqy.Visible=false;
				// On first load the panel follows the category stored for the enterprise;
				// afterwards the drop-down handler decides.
				if(objQyjbqk_DetailBLL.QyFl=="外地常驻企业")
					PanelWdqy.Visible=true;
				// Without edit right, the message shows, both buttons hide and two of the
				// containers are disabled, while values are still loaded below for viewing;
				// PH_Qyzz is not disabled here.
				if(!objQyjbqk_DetailBLL.HasEditRight)
				{	
					this.Label_msg.Visible=true;
					this.Button1.Visible=false;
					this.Button2.Visible=false;					
					SparkFunction2.SetControlEnable(this.PlaceHolder_BDQY,false);
					SparkFunction2.SetControlEnable(this.PanelWdqy,false);
				}
				objQyjbqk_DetailBLL.LoadDropDownListItems(this.PlaceHolder_BDQY);
				objQyjbqk_DetailBLL.LoadChildControlValues(this.PlaceHolder_BDQY,this.PanelWdqy,this.PH_Qyzz);					
			}
		}
		private void Button1_Click(object sender, System.EventArgs e)
		{	
			// The type and category selections are passed apart from the containers, and the
			// returned string is written unchanged into the response.
			Response.Write(objQyjbqk_DetailBLL.SaveChildControlValues(NONULLDropdownlist_QyType.SelectedValue,NONULLDropdownlist_QyFl.SelectedValue,this.PlaceHolder_BDQY,this.PanelWdqy,this.PH_Qyzz));
		}
		
		private void Button2_Click(object sender, System.EventArgs e)
		{
			// Closes the parent window by script instead of navigating.
			Response.Write("<script>parent.window.close();</script>");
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.Button2.Click += new System.EventHandler(this.Button2_Click);
			this.NONULLDropdownlist_QyFl.SelectedIndexChanged += new System.EventHandler(this.NONULLDropdownlist_QyFl_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Shows PanelWdqy only when the selected category equals the literal exactly; any other
		/// value hides it.
		/// </summary>
		private void NONULLDropdownlist_QyFl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.NONULLDropdownlist_QyFl.SelectedValue=="外地常驻企业")
				PanelWdqy.Visible=true;
			else
				PanelWdqy.Visible=false;
		}
	}
}
