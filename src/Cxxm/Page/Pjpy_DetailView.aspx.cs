/*
 * Read-only view of one award or penalty record, with the login fixed to "GUEST". The page passes
 * Prize_ID, IsItem and IsRy from the request to Pjpy_DetailViewBLL. On first load, the BLL's
 * IsItem and IsRy properties choose which one of three placeholders is shown: item, person or
 * enterprise. GetViewDR is then called to fill the display.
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
	/// Pjpy_DetailView 的摘要说明。
	/// </summary>
	public class Pjpy_DetailView : System.Web.UI.Page 
	{
		protected System.Web.UI.WebControls.CompareValidator Comparevalidator2;
		protected System.Web.UI.WebControls.DropDownList DDL_cred_dept;
		protected System.Web.UI.WebControls.DropDownList DDL_cred_type;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.ImageButton ImgBtn_Search;
		protected EntPerson.Cxxm.BLL.Pjpy_DetailViewBLL objPjpy_DetailViewBLL;
		protected SkySword.Web.UI.PowerDataGrid PDGrd_Pjpy;
		protected System.Web.UI.WebControls.PlaceHolder PH_Enterp;
		protected System.Web.UI.WebControls.PlaceHolder PH_Item;
		protected System.Web.UI.WebControls.PlaceHolder PH_Person;
		protected System.Web.UI.WebControls.PlaceHolder PH_Search;
		protected System.Web.UI.WebControls.Panel Pnl_View;
		protected System.Web.UI.WebControls.TextBox TB_cred_dat;
		protected System.Web.UI.WebControls.TextBox TB_cred_nam;
		protected System.Web.UI.WebControls.TextBox TB_enterp_nam;
		protected System.Web.UI.WebControls.TextBox TB_Enterprise_ID;
		protected System.Web.UI.WebControls.TextBox TB_gcmc;
		protected System.Web.UI.WebControls.TextBox TB_itm_number;
		protected System.Web.UI.WebControls.TextBox TB_pzwh;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 初始化业务数据操作类
			Object track_login_name = "GUEST";
			string Prize_ID = SparkFunction2.CheckNullToEmpty( Request["Prize_ID"] );
			// IsItem and IsRy are passed on as strings; the BLL decides how they become the
			// boolean properties tested below.
			string IsItem = SparkFunction2.CheckNullToEmpty( Request["IsItem"] );
			string IsRy = SparkFunction2.CheckNullToEmpty( Request["IsRy"] );
			objPjpy_DetailViewBLL = new Pjpy_DetailViewBLL( track_login_name, Prize_ID, IsItem, IsRy );

			// 如为非回送并绑定所有显示控件
			if( !IsPostBack )
			{
				// IsItem is tested before IsRy, so if both are true the item placeholder is shown.
				// If neither is true, the enterprise placeholder is shown. In every branch exactly
				// one of the three placeholders ends up visible.
				if( objPjpy_DetailViewBLL.IsItem )
				{
					PH_Item.Visible = true;
					PH_Enterp.Visible = false;
					PH_Person.Visible = false;
				}
				else if( objPjpy_DetailViewBLL.IsRy )
				{
					PH_Item.Visible = false;
					PH_Enterp.Visible = false;
					PH_Person.Visible = true;
				}
				else
				{
					PH_Item.Visible = false;
					PH_Enterp.Visible = true;
					PH_Person.Visible = false;
				}
				// Called after the visibility choice, and only on first load.
				objPjpy_DetailViewBLL.GetViewDR();
			}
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

		}
		#endregion
	}
}
