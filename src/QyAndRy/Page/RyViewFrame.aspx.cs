/*
 * Builds the tab strip for one person's record and picks the content page shown beside it. Every
 * load first resets all six tab hyperlinks to their unselected image and to a link back to this
 * page carrying that tab's code. Only then does it look at the Page query value: the matching tab
 * gets its selected image, and pageUrl gets the content page address. Person_ID, Enterprise_ID and
 * RYTYPE are passed from the incoming query string into every link.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SparkFunction = MQCN.Web.Help.SparkFunction2;

namespace EntPerson.QyAndRy.Page
{
	/// <summary>
	/// RyViewFrame 的摘要说明。
	/// </summary>
	public partial class RyViewFrame : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.HyperLink HL_Ry_CDGC;
		protected System.Web.UI.WebControls.HyperLink HL_Ry_DDQK;
		protected System.Web.UI.WebControls.HyperLink HL_Ry_GLZS;
		protected System.Web.UI.WebControls.HyperLink HL_Ry_JBQK;
		protected System.Web.UI.WebControls.HyperLink HL_Ry_PJPY;
		protected System.Web.UI.WebControls.HyperLink HL_Ry_XZCF;

		/// <summary>
		/// Address of the content page for the selected tab. It stays string.Empty when Page is
		/// absent or is not one of the six codes the switch handles.
		/// </summary>
		public string pageUrl;

		public RyViewFrame()
		{
			pageUrl = string.Empty;
		}

		private void Page_Load(object sender, System.EventArgs e)
		{			
			// Query-string key lookup in ASP.NET ignores case, so the PAGE= parameter written by
			// the tab links is found under "Page". The switch compares values with case, though:
			// "JBQK" matches, but "jbqk" falls to default.
			string strPage = SparkFunction.CheckNullToEmpty(Request.QueryString["Page"]);

			// The reset must come before the switch. If the order were reversed, SetNoColor would
			// overwrite the selected image and every tab would look unselected.
			SetNoColor();
			
			switch (strPage)
			{
				case "JBQK":
					this.HL_Ry_JBQK.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyjbqk_OnClick.gif";
					this.pageUrl = "Ryjbqk_View.aspx?Person_ID=" + Request.QueryString["Person_ID"] + "&PAGE=JBQK&Enterprise_ID=" + Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + Request.QueryString["RYTYPE"];
					break;
				case "GLZS":
					this.HL_Ry_GLZS.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyglzs_OnClick.gif";	
					this.pageUrl = "Ryglzs_View.aspx?Person_ID=" + Request.QueryString["Person_ID"] + "&PAGE=GLZS&Enterprise_ID=" + Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + Request.QueryString["RYTYPE"];
					break;
				case "PJPY":
					this.HL_Ry_PJPY.ImageUrl = "../../images/QyAndRy/QyAndRy_Ryry_OnClick.gif";	
					this.pageUrl = "Rypjpy_View.aspx?Person_ID=" + Request.QueryString["Person_ID"] + "&PAGE=PJPY&Enterprise_ID=" + Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + Request.QueryString["RYTYPE"];
					break;
				case "XZCF":
					this.HL_Ry_XZCF.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyxzcf_OnClick.gif";	
					this.pageUrl = "Ryxzcf_View.aspx?Person_ID=" + Request.QueryString["Person_ID"] + "&PAGE=XZCF&Enterprise_ID=" + Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + Request.QueryString["RYTYPE"];
					break;
				case "CDGC":
					this.HL_Ry_CDGC.ImageUrl = "../../images/QyAndRy/QyAndRy_Qycdgc_OnClick.gif";
					// CDGC content comes from a list page in the Cxxm folder, opened with
					// OperateType=VIEW and PageType=RYCDGC. Only Person_ID is passed to it, not
					// Enterprise_ID or RYTYPE.
					this.pageUrl = "../../Cxxm/Page/Cxxm_ListView.aspx?OperateType=VIEW&PageType=RYCDGC&Person_ID=" + Request.QueryString["Person_ID"];
					break;
				case "DDQK":
					this.HL_Ry_DDQK.ImageUrl = "../../images/QyAndRy/QyAndRy_Ryddqk_OnClick.gif";	
					this.pageUrl = "Ryddrz_View.aspx?Person_ID=" + Request.QueryString["Person_ID"] + "&PAGE=DDQK&Enterprise_ID=" + Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + Request.QueryString["RYTYPE"];
					break;
				// An unknown or empty code highlights no tab and leaves pageUrl empty.
				default:
					break;						
			}
		}

		/// <summary>
		/// Gives each tab its UnClick image and a self-link with its own PAGE code. For example,
		/// Person_ID=7, Enterprise_ID=3 and RYTYPE=A make the GLZS link
		/// RyViewFrame.aspx?Person_ID=7&amp;PAGE=GLZS&amp;Enterprise_ID=3&amp;RYTYPE=A.
		/// </summary>
		private void SetNoColor()
		{
			this.HL_Ry_JBQK.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyjbqk_UnClick.gif";		
			this.HL_Ry_JBQK.NavigateUrl = "RyViewFrame.aspx?Person_ID=" + Request.QueryString["Person_ID"] + "&PAGE=JBQK&Enterprise_ID=" + Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + Request.QueryString["RYTYPE"];
			
			this.HL_Ry_GLZS.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyglzs_UnClick.gif";		
			this.HL_Ry_GLZS.NavigateUrl = "RyViewFrame.aspx?Person_ID=" + Request.QueryString["Person_ID"] + "&PAGE=GLZS&Enterprise_ID=" + Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + Request.QueryString["RYTYPE"];

			this.HL_Ry_PJPY.ImageUrl = "../../images/QyAndRy/QyAndRy_Ryry_UnClick.gif";		
			this.HL_Ry_PJPY.NavigateUrl = "RyViewFrame.aspx?Person_ID=" + Request.QueryString["Person_ID"] + "&PAGE=PJPY&Enterprise_ID=" + Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + Request.QueryString["RYTYPE"];

			this.HL_Ry_XZCF.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyxzcf_UnClick.gif";		
			this.HL_Ry_XZCF.NavigateUrl = "RyViewFrame.aspx?Person_ID=" + Request.QueryString["Person_ID"] + "&PAGE=XZCF&Enterprise_ID=" + Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + Request.QueryString["RYTYPE"];

			this.HL_Ry_CDGC.ImageUrl = "../../images/QyAndRy/QyAndRy_Qycdgc_UnClick.gif";		
			// Only the CDGC link also carries OPERATETYPE=VIEW; Page_Load here does not read that
			// value.
			this.HL_Ry_CDGC.NavigateUrl = "RyViewFrame.aspx?Person_ID=" + Request.QueryString["Person_ID"] + "&PAGE=CDGC&OPERATETYPE=VIEW&Enterprise_ID=" + Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + Request.QueryString["RYTYPE"];

			this.HL_Ry_DDQK.ImageUrl = "../../images/QyAndRy/QyAndRy_Ryddqk_UnClick.gif";		
			this.HL_Ry_DDQK.NavigateUrl = "RyViewFrame.aspx?Person_ID=" + Request.QueryString["Person_ID"] + "&PAGE=DDQK&Enterprise_ID=" + Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + Request.QueryString["RYTYPE"];

		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load to the Load event before base.OnInit runs.
		/// </summary>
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
