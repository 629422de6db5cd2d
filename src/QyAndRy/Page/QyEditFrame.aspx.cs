/*
 * Builds the tab bar and the content address for a frame page that shows one section of an
 * enterprise record. Page_Load reads the login from session into a QyAndRyUser and resets every
 * tab to its unclicked image and a link back to this page. The Page query value then picks one tab
 * to highlight and sets pageUrl, which is public so the markup can read it. The JLRY tab is made
 * visible when QYTYPE is JLQY and the enterprise's Qyfl from qyjbqkb matches the tested string,
 * and the MKSY tab is visible only for enterprise logins.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MQCN.Web.Help;
using EntPerson.QyAndRy.BLL;

namespace EntPerson.QyAndRy.Page
{
	/// <summary>
	/// QyEditFrame 的摘要说明。
	/// </summary>
	public partial class QyEditFrame : System.Web.UI.Page
	{
		
		protected System.Web.UI.WebControls.HyperLink HL_MKSY;
		protected System.Web.UI.WebControls.HyperLink HL_Qy_JBQK;
		protected System.Web.UI.WebControls.HyperLink HL_Qy_ZZLB;
		protected System.Web.UI.WebControls.HyperLink HL_Qy_GLZS;
		protected System.Web.UI.WebControls.HyperLink HL_Qy_QYRY;
		protected System.Web.UI.WebControls.HyperLink HL_Qy_XZCF;
		protected System.Web.UI.WebControls.HyperLink HL_Qy_RYQK;
		protected System.Web.UI.WebControls.HyperLink HL_Qy_ZCRY;
		protected System.Web.UI.WebControls.HyperLink HL_Qy_JLRY;
		EntPerson.QyAndRy.BLL.QyAndRyUser userInfo;
		/// <summary>
		/// Stays empty when the Page value matches none of the cases, including when it is absent.
		/// </summary>
		public string pageUrl = string.Empty;

		/// <summary>
		/// 页面加载
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			
			string LoginName = SparkFunction2.CheckNullToEmpty(this.Session["LoginName"]);

			//---------判断人员加载类型
			string LoginType = SparkFunction2.CheckNullToEmpty(this.Session["LoginType"]).ToUpper();
			// LoginType is upper-cased before being passed in; the later visibility test reads
			// userInfo.LoginType, not this local.
			userInfo = new EntPerson.QyAndRy.BLL.QyAndRyUser(LoginName,LoginType);
			string Qyfl = "";

			// QYgly单项审核
			if (Request.QueryString["QYTYPE"] == "JLQY")
			{
				// Single quotes in the Enterprise_ID query value are doubled before it goes inside
				// the quoted SQL literal, so a'b becomes a''b.
				Qyfl = this.userInfo.SCICDB.ExeSqlForString("SELECT Qyfl FROM qyjbqkb WHERE Enterprise_ID = '"+SparkFunction2.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]).Replace("'", "''")+"'"); 
				// There is no else branch, so when this test fails HL_Qy_JLRY keeps the visibility
				// its markup gives it.
				if (Qyfl == "单项进市企业")
				{
					this.HL_Qy_JLRY.Visible = true;
				}
			}

			// Request.QueryString looks keys up case-insensitively, so the PAGE parameter that the
			// tab links send is read here as Page.
			string pageType = SparkFunction2.CheckNullToEmpty(Request.QueryString["Page"]);
			// The reset must run before the switch, which then overwrites one tab's ImageUrl with
			// its OnClick image. In the reverse order every tab would end up unclicked.
			SetNoColor();
			// For example, Page=ZZLB highlights HL_Qy_ZZLB and sets pageUrl to Qyzz_detail.aspx
			// with the same QYTYPE and Enterprise_ID. The case labels compare exactly, so zzlb
			// matches nothing.
			switch(pageType)
			{
				case "MKSY" :
					HL_MKSY.ImageUrl = "../../images/QyAndRy/QyAndRy_Mksy_OnClick.gif";
					pageUrl = "../../SelectType.aspx?QYTYPE=" + Request.QueryString["QYTYPE"] + "&PAGE=MKSY&PageType=QYRY&Enterprise_ID=" + Request.QueryString["Enterprise_ID"];
					break;
				case "JBQK" :
					HL_Qy_JBQK.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyjbqk_OnClick.gif";
					pageUrl = "Qyjbqk_detail.aspx?QYTYPE="+Request.QueryString["QYTYPE"]+"&PAGE=JBQK&Enterprise_ID=" + Request.QueryString["Enterprise_ID"];
					break;
				case "ZZLB" :
					HL_Qy_ZZLB.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyzzlb_OnClick.gif";
					pageUrl = "Qyzz_detail.aspx?QYTYPE="+Request.QueryString["QYTYPE"]+"&PAGE=ZZLB&Enterprise_ID="+ Request.QueryString["Enterprise_ID"];
					break;
				case "GLZS" :
					HL_Qy_GLZS.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyglzs_OnClick.gif";
					pageUrl = "Qyglzs_detail.aspx?QYTYPE="+Request.QueryString["QYTYPE"]+"&PAGE=GLZS&Enterprise_ID="+ Request.QueryString["Enterprise_ID"];
					break;
				case "QYRY" :
					HL_Qy_QYRY.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyry_OnClick.gif";
					pageUrl = "Qypjpy_detail.aspx?QYTYPE="+Request.QueryString["QYTYPE"]+"&PAGE=QYRY&Enterprise_ID="+ Request.QueryString["Enterprise_ID"];
					break;
				case "XZCF" :
					HL_Qy_XZCF.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyxzcf_OnClick.gif";
					pageUrl = "Qyxzcf_detail.aspx?QYTYPE="+Request.QueryString["QYTYPE"]+"&PAGE=XZCF&Enterprise_ID="+ Request.QueryString["Enterprise_ID"];
					break;
				case "RYQK" :
					HL_Qy_RYQK.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyryqk_OnClick.gif";
					pageUrl = "Ryjbqk_List.aspx?QYTYPE="+Request.QueryString["QYTYPE"]+"&PAGE=RYQK&OPERATETYPE=ADMIN&RYTYPE=GLJS&Enterprise_ID=" + Request.QueryString["Enterprise_ID"];
					break;
				case "ZCRY" :
					HL_Qy_ZCRY.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyzcry_OnClick.gif";
					pageUrl = "Ryjbqk_List.aspx?QYTYPE="+Request.QueryString["QYTYPE"]+"&PAGE=ZCRY&RYTYPE=ZCRY&OPERATETYPE=ADMIN&Enterprise_ID="+ Request.QueryString["Enterprise_ID"];
					break;
				case "JLRY" :
					HL_Qy_JLRY.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyjlry_OnClick.gif";
					// Unlike the other cases, this content URL carries only Enterprise_ID, with no
					// QYTYPE or PAGE.
					pageUrl = "Jlqyxm_ListEdit.aspx?Enterprise_ID=" + Request.QueryString["Enterprise_ID"];
					break;
			}
            // HL_MKSY is set explicitly in both branches, so this overrides any markup visibility,
            // unlike the one-sided test for HL_Qy_JLRY.
            if (userInfo.LoginType == "企业用户")
            {
                HL_MKSY.Visible = true;
            }
            else
            {
                HL_MKSY.Visible = false;
            }
			
		}
		#region 设置图片为UnClick图片
		/// <summary>
		/// 设置图片为UnClick图片
		/// </summary>
		private void SetNoColor()
		{
			// Each tab links back to QyEditFrame.aspx with its own PAGE code, so clicking a tab
			// reloads this frame and the switch in Page_Load picks the content. The RYQK and ZCRY
			// links also carry the RYTYPE and OPERATETYPE values that their content URLs use.
			HL_MKSY.ImageUrl = "../../images/QyAndRy/QyAndRy_Mksy_UnClick.gif";
			HL_MKSY.NavigateUrl = "QyEditFrame.aspx?QYTYPE="+Request.QueryString["QYTYPE"]+"&PAGE=MKSY&PageType=QYRY&Enterprise_ID="+ Request.QueryString["Enterprise_ID"];
			
			HL_Qy_JBQK.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyjbqk_UnClick.gif";
			HL_Qy_JBQK.NavigateUrl = "QyEditFrame.aspx?QYTYPE="+Request.QueryString["QYTYPE"]+"&PAGE=JBQK&Enterprise_ID="+ Request.QueryString["Enterprise_ID"];
			
			HL_Qy_ZZLB.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyzzlb_UnClick.gif";
			HL_Qy_ZZLB.NavigateUrl = "QyEditFrame.aspx?QYTYPE="+Request.QueryString["QYTYPE"]+"&PAGE=ZZLB&Enterprise_ID="+ Request.QueryString["Enterprise_ID"];
			
			HL_Qy_GLZS.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyglzs_UnClick.gif";
			HL_Qy_GLZS.NavigateUrl = "QyEditFrame.aspx?QYTYPE="+Request.QueryString["QYTYPE"]+"&PAGE=GLZS&Enterprise_ID="+ Request.QueryString["Enterprise_ID"];
			
			HL_Qy_QYRY.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyry_UnClick.gif";
			HL_Qy_QYRY.NavigateUrl = "QyEditFrame.aspx?QYTYPE="+Request.QueryString["QYTYPE"]+"&PAGE=QYRY&Enterprise_ID="+ Request.QueryString["Enterprise_ID"];
			
			HL_Qy_XZCF.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyxzcf_UnClick.gif";
			HL_Qy_XZCF.NavigateUrl = "QyEditFrame.aspx?QYTYPE="+Request.QueryString["QYTYPE"]+"&PAGE=XZCF&Enterprise_ID="+ Request.QueryString["Enterprise_ID"];
			
			HL_Qy_RYQK.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyryqk_UnClick.gif";
			HL_Qy_RYQK.NavigateUrl = "QyEditFrame.aspx?QYTYPE="+Request.QueryString["QYTYPE"]+"&PAGE=RYQK&OPERATETYPE=ADMIN&RYTYPE=GLJS&Enterprise_ID=" + Request.QueryString["Enterprise_ID"];
			
			HL_Qy_ZCRY.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyzcry_UnClick.gif";
			HL_Qy_ZCRY.NavigateUrl = "QyEditFrame.aspx?QYTYPE="+Request.QueryString["QYTYPE"]+"&PAGE=ZCRY&RYTYPE=ZCRY&OPERATETYPE=ADMIN&Enterprise_ID="+ Request.QueryString["Enterprise_ID"];

			HL_Qy_JLRY.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyjlry_UnClick.gif";
			HL_Qy_JLRY.NavigateUrl = "QyEditFrame.aspx?QYTYPE="+Request.QueryString["QYTYPE"]+"&PAGE=JLRY&Enterprise_ID="+ Request.QueryString["Enterprise_ID"];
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

	}
}
