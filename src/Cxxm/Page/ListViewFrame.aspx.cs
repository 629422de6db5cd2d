/*
 * Frame page for the public view of one item. It shows the same section link row as the edit frame
 * minus the module home link, and every link carries the current Itm_Number. The page does its
 * work on every request, postback or not. SetUnClick sets up all links first; the switch then
 * marks the chosen section and points frameUrl at that section's view page for the item.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using MQCN.Web.Help;

namespace EntPerson.Cxxm.Page
{
	/// <summary>
	/// ListViewFrame 的摘要说明。
	/// </summary>
	public class ListViewFrame : System.Web.UI.Page
	{
		/// <summary>
		/// Stays null when PageType matches none of the cases, so no inner page is chosen.
		/// </summary>
		protected string frameUrl;
		protected System.Web.UI.WebControls.HyperLink HLnk_Aqsg;
		protected System.Web.UI.WebControls.HyperLink HLnk_Htgl;
		protected System.Web.UI.WebControls.HyperLink HLnk_Pjpy;
		protected System.Web.UI.WebControls.HyperLink HLnk_Xmdj;
		protected System.Web.UI.WebControls.HyperLink HLnk_Xzcf;
		protected System.Web.UI.WebControls.HyperLink HLnk_Zlsg;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 设置页面对应环节的图片链接
			SetUnClick();
			
			// PageType may come from any request collection, while Itm_Number is always read from
			// the query string.
			string PageType = SparkFunction2.CheckNullToEmpty(Request["PageType"]);
			switch( PageType )
			{
				case "XMDJ":
					HLnk_Xmdj.ImageUrl = "../../Images/Cxxm/Cxxm_Xmdj_OnClick.gif";
					// The item number is URL-encoded, so a value containing "&" becomes "%26" and
					// stays a single parameter.
					frameUrl = "Cxxm_DetailView.aspx?Itm_Number=" + HttpUtility.UrlEncode( Request.QueryString["Itm_Number"] );
					break;
				case "PJPY":
					HLnk_Pjpy.ImageUrl = "../../Images/Cxxm/Cxxm_Pjpy_OnClick.gif";
					frameUrl = "Pjpy_ListView.aspx?Itm_Number=" + HttpUtility.UrlEncode( Request.QueryString["Itm_Number"] );
					break;
				case "XZCF":
					HLnk_Xzcf.ImageUrl = "../../Images/Cxxm/Cxxm_Xzcf_OnClick.gif";
					frameUrl = "Xzcf_ListView.aspx?Itm_Number=" + HttpUtility.UrlEncode( Request.QueryString["Itm_Number"] );
					break;
				case "ZLSG":
					HLnk_Zlsg.ImageUrl = "../../Images/Cxxm/Cxxm_Zlsg_OnClick.gif";
					frameUrl = "Zlsg_ListView.aspx?Itm_Number=" + HttpUtility.UrlEncode( Request.QueryString["Itm_Number"] );
					break;
				case "AQSG":
					HLnk_Aqsg.ImageUrl = "../../Images/Cxxm/Cxxm_Aqsg_OnClick.gif";
					frameUrl = "Aqsg_ListView.aspx?Itm_Number=" + HttpUtility.UrlEncode( Request.QueryString["Itm_Number"] );
					break;
				// HTGL and XMDJ open detail pages; the other sections open list views for the
				// item.
				case "HTGL":
					HLnk_Htgl.ImageUrl = "../../Images/Cxxm/Cxxm_Htgl_OnClick.gif";
					frameUrl = "Htgl_DetailView.aspx?Itm_Number=" + HttpUtility.UrlEncode( Request.QueryString["Itm_Number"] );
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Each link points back to ListViewFrame.aspx with its own PageType and the current
		/// Itm_Number, so switching sections keeps the same item.
		/// </summary>
		private void SetUnClick()
		{
			HLnk_Xmdj.ImageUrl = "../../Images/Cxxm/Cxxm_Xmdj_UnClick.gif";
			HLnk_Xmdj.NavigateUrl = "ListViewFrame.aspx?PageType=XMDJ&Itm_Number=" + Request.QueryString["Itm_Number"];

			HLnk_Pjpy.ImageUrl = "../../Images/Cxxm/Cxxm_Pjpy_UnClick.gif";
			HLnk_Pjpy.NavigateUrl = "ListViewFrame.aspx?PageType=PJPY&Itm_Number=" + Request.QueryString["Itm_Number"];

			HLnk_Xzcf.ImageUrl = "../../Images/Cxxm/Cxxm_Xzcf_UnClick.gif";
			HLnk_Xzcf.NavigateUrl = "ListViewFrame.aspx?PageType=XZCF&Itm_Number=" + Request.QueryString["Itm_Number"];

			HLnk_Zlsg.ImageUrl = "../../Images/Cxxm/Cxxm_Zlsg_UnClick.gif";
			HLnk_Zlsg.NavigateUrl = "ListViewFrame.aspx?PageType=ZLSG&Itm_Number=" + Request.QueryString["Itm_Number"];

			HLnk_Aqsg.ImageUrl = "../../Images/Cxxm/Cxxm_Aqsg_UnClick.gif";
			HLnk_Aqsg.NavigateUrl = "ListViewFrame.aspx?PageType=AQSG&Itm_Number=" + Request.QueryString["Itm_Number"];

			HLnk_Htgl.ImageUrl = "../../Images/Cxxm/Cxxm_Htgl_UnClick.gif";
			HLnk_Htgl.NavigateUrl = "ListViewFrame.aspx?PageType=HTGL&Itm_Number=" + Request.QueryString["Itm_Number"];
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
		
		}
		#endregion
	}
}
