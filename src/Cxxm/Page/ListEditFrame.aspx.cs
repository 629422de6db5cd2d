/*
 * Frame page for the edit side of the module. It draws a row of section image links and chooses
 * the URL of the inner frame from the PageType request value. SetUnClick first resets every link
 * to its unselected image and target; the switch then swaps in the selected image for the matching
 * section, so these two steps must stay in this order. Everything runs only on first load.
 * PageType "CXSY" points the frame at the module selection page. Any other value, including empty
 * or unknown ones, builds a Cxxm_ListEdit.aspx URL from the URL-encoded request value, e.g. HTGL
 * gives Cxxm_ListEdit.aspx?PageType=HTGL.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using MQCN.Web.Help;
using EntPerson.Cxxm.BLL;

namespace EntPerson.Cxxm.Page
{
	/// <summary>
	/// ListEditFrame 的摘要说明。
	/// </summary>
	public class ListEditFrame : System.Web.UI.Page
	{
		/// <summary>
		/// Assigned only inside the !IsPostBack block, so on a postback it stays null.
		/// </summary>
		protected string frameUrl;
		protected System.Web.UI.WebControls.HyperLink HLnk_Aqsg;
		protected System.Web.UI.WebControls.HyperLink HLnk_Cxsy;
		protected System.Web.UI.WebControls.HyperLink HLnk_Htgl;
		protected System.Web.UI.WebControls.HyperLink HLnk_Pjpy;
		protected System.Web.UI.WebControls.HyperLink HLnk_Xmdj;
		protected System.Web.UI.WebControls.HyperLink HLnk_Xzcf;
		protected System.Web.UI.WebControls.HyperLink HLnk_Zlsg;
		private CxxmUser objCxxmUser;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 初始化业务数据操作类
			objCxxmUser = new CxxmUser(Session["LoginName"]);

			if( !IsPostBack )
			{
				// 设置页面对应环节的图片链接
				SetUnClick();

				// A missing or unknown PageType falls to the default case and leaves every link
				// showing its unselected image.
				string PageType = SparkFunction2.CheckNullToEmpty(Request["PageType"]);
				switch( PageType )
				{
					case "CXSY":
						HLnk_Cxsy.ImageUrl = "../../Images/Cxxm/Cxxm_Mksy_OnClick.gif";
						break;
					case "XMDJ":
						HLnk_Xmdj.ImageUrl = "../../Images/Cxxm/Cxxm_Xmdj_OnClick.gif";
						break;
					case "PJPY":
						HLnk_Pjpy.ImageUrl = "../../Images/Cxxm/Cxxm_Pjpy_OnClick.gif";
						break;
					case "XZCF":
						HLnk_Xzcf.ImageUrl = "../../Images/Cxxm/Cxxm_Xzcf_OnClick.gif";
						break;
					case "ZLSG":
						HLnk_Zlsg.ImageUrl = "../../Images/Cxxm/Cxxm_Zlsg_OnClick.gif";
						break;
					case "AQSG":
						HLnk_Aqsg.ImageUrl = "../../Images/Cxxm/Cxxm_Aqsg_OnClick.gif";
						break;
					case "HTGL":
						HLnk_Htgl.ImageUrl = "../../Images/Cxxm/Cxxm_Htgl_OnClick.gif";
						break;
					default:
						break;
				}
		
				// 设置显示的页面
				if( PageType == "CXSY" )
					frameUrl = "../../SelectType.aspx?PageType=CXXM";
				else
					frameUrl = "Cxxm_ListEdit.aspx?PageType=" + HttpUtility.UrlEncode( Request["PageType"] );
			}
		}
		
		/// <summary>
		/// 设置页面对应环节的图片链接
		/// </summary>
		private void SetUnClick()
		{
			// Each link gets its unselected image and a target of this same frame page with its
			// own PageType. Clicking a section therefore reloads the frame with that section
			// marked as selected.
			HLnk_Cxsy.ImageUrl = "../../Images/Cxxm/Cxxm_Mksy_UnClick.gif";
			HLnk_Cxsy.NavigateUrl = "ListEditFrame.aspx?PageType=CXSY";

			HLnk_Xmdj.ImageUrl = "../../Images/Cxxm/Cxxm_Xmdj_UnClick.gif";
			HLnk_Xmdj.NavigateUrl = "ListEditFrame.aspx?PageType=XMDJ";

			HLnk_Pjpy.ImageUrl = "../../Images/Cxxm/Cxxm_Pjpy_UnClick.gif";
			HLnk_Pjpy.NavigateUrl = "ListEditFrame.aspx?PageType=PJPY";

			HLnk_Xzcf.ImageUrl = "../../Images/Cxxm/Cxxm_Xzcf_UnClick.gif";
			HLnk_Xzcf.NavigateUrl = "ListEditFrame.aspx?PageType=XZCF";

			HLnk_Zlsg.ImageUrl = "../../Images/Cxxm/Cxxm_Zlsg_UnClick.gif";
			HLnk_Zlsg.NavigateUrl = "ListEditFrame.aspx?PageType=ZLSG";

			HLnk_Aqsg.ImageUrl = "../../Images/Cxxm/Cxxm_Aqsg_UnClick.gif";
			HLnk_Aqsg.NavigateUrl = "ListEditFrame.aspx?PageType=AQSG";

			HLnk_Htgl.ImageUrl = "../../Images/Cxxm/Cxxm_Htgl_UnClick.gif";
			HLnk_Htgl.NavigateUrl = "ListEditFrame.aspx?PageType=HTGL";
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
