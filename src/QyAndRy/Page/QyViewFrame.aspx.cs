/*
 * Renders a tab strip of eight image hyperlinks for one enterprise and decides which detail page
 * the frame should show. Page_Load first calls SetNoColor. SetNoColor gives every link its UnClick
 * image and a NavigateUrl that reloads this same page with that link's PAGE code. The switch on
 * the Page query value then swaps one link to its OnClick image and sets pageUrl to the matching
 * view or list page. The incoming Enterprise_ID is copied unchanged into every link and into
 * pageUrl, so all tabs stay on the same enterprise.
 */
namespace EntPerson.QyAndRy.Page {
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using MQCN.Web.Help;
    /// <summary>
	/// QyViewFrame 的摘要说明。
	/// </summary>
    public class QyViewFrame : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.HyperLink HL_Qy_JBQK;
        protected System.Web.UI.WebControls.HyperLink HL_Qy_ZZLB;
        protected System.Web.UI.WebControls.HyperLink HL_Qy_GLZS;
        protected System.Web.UI.WebControls.HyperLink HL_Qy_QYRY;
        protected System.Web.UI.WebControls.HyperLink HL_Qy_XZCF;
        protected System.Web.UI.WebControls.HyperLink HL_Qy_CDGC;
        protected System.Web.UI.WebControls.HyperLink HL_Qy_RYQK;
        protected System.Web.UI.WebControls.HyperLink HL_Qy_ZCRY;
        /// <summary>
        /// Target address for the selected tab. It stays empty when the Page value matches no case,
        /// and then every link keeps its UnClick image.
        /// </summary>
        public string pageUrl = string.Empty;

		/// <summary>
		/// Runs on every request, postbacks included, so the link images and pageUrl are always
		/// rebuilt from the current query string.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
            // Request.QueryString lookups ignore key case, so the PAGE=... links built in
            // SetNoColor are read back here as Page.
            string currBtn = SparkFunction2.CheckNullToEmpty(Request.QueryString["Page"]);
            // Must run before the switch: it resets all eight images and the switch then overrides
            // exactly one. For example, Page=XZCF leaves seven UnClick images and gives HL_Qy_XZCF
            // QyAndRy_Qyxzcf_OnClick.gif.
            SetNoColor();
            switch (currBtn)
            {
                case "JBQK":
                    HL_Qy_JBQK.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyjbqk_OnClick.gif";
                    pageUrl="Qyjbqk_View.aspx?PAGE=JBQK&OPERATETYPE=VIEW&Enterprise_ID=" + Request.QueryString["Enterprise_ID"];
                    break;
                case "ZZLB":
                    HL_Qy_ZZLB.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyzzlb_OnClick.gif";
                    pageUrl =  "Qyzz_View.aspx?PAGE=ZZLB&OPERATETYPE=VIEW&Enterprise_ID=" + Request.QueryString["Enterprise_ID"];
                    break;
                case "GLZS":
                    HL_Qy_GLZS.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyglzs_OnClick.gif";
                    pageUrl ="Qyglzs_View.aspx?PAGE=GLZS&OPERATETYPE=VIEW&Enterprise_ID="+Request.QueryString["Enterprise_ID"];
                    break;
                case "QYRY":
                    HL_Qy_QYRY.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyry_OnClick.gif";
                    pageUrl ="Qypjpy_View.aspx?PAGE=QYRY&OPERATETYPE=VIEW&Enterprise_ID="+Request.QueryString["Enterprise_ID"];
                    break;
                case "XZCF":
                    HL_Qy_XZCF.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyxzcf_OnClick.gif";
                    pageUrl ="Qyxzcf_View.aspx?PAGE=XZCF&OPERATETYPE=VIEW&Enterprise_ID="+Request.QueryString["Enterprise_ID"];
                    break;
                case "CDGC":
                    HL_Qy_CDGC.ImageUrl = "../../images/QyAndRy/QyAndRy_Qycdgc_OnClick.gif";
                    // Unlike the other cases, this target sits in another folder and uses PageType
                    // and OperateType keys instead of PAGE and OPERATETYPE.
                    pageUrl ="../../Cxxm/Page/Cxxm_ListView.aspx?PageType=QYCDGC&OperateType=VIEW&Enterprise_ID="+Request.QueryString["Enterprise_ID"];
                    break;
                case "RYQK":
                    HL_Qy_RYQK.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyryqk_OnClick.gif";
                    // RYQK and ZCRY open the same list page and differ only in PAGE and RYTYPE:
                    // GLJS here, ZCRY in the next case.
                    pageUrl ="Ryjbqk_List.aspx?PAGE=RYQK&OPERATETYPE=VIEW&RYTYPE=GLJS&Enterprise_ID="+Request.QueryString["Enterprise_ID"];
                    break;
                case "ZCRY":
                    HL_Qy_ZCRY.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyzcry_OnClick.gif";
                    pageUrl ="Ryjbqk_List.aspx?PAGE=ZCRY&OPERATETYPE=VIEW&RYTYPE=ZCRY&Enterprise_ID="+Request.QueryString["Enterprise_ID"];
                    break;
            }
		}
        /// <summary>
        /// Puts every tab in its unselected state. Each NavigateUrl reloads this frame with that
        /// tab's PAGE code and the current Enterprise_ID.
        /// </summary>
        private void SetNoColor()
        {
            HL_Qy_JBQK.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyjbqk_UnClick.gif";
            HL_Qy_JBQK.NavigateUrl = "QyViewFrame.aspx?PAGE=JBQK&OPERATETYPE=VIEW&Enterprise_ID="+Request.QueryString["Enterprise_ID"];
            HL_Qy_ZZLB.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyzzlb_UnClick.gif";
            HL_Qy_ZZLB.NavigateUrl = "QyViewFrame.aspx?PAGE=ZZLB&OPERATETYPE=VIEW&Enterprise_ID="+Request.QueryString["Enterprise_ID"];
            HL_Qy_GLZS.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyglzs_UnClick.gif";
            HL_Qy_GLZS.NavigateUrl = "QyViewFrame.aspx?PAGE=GLZS&OPERATETYPE=VIEW&Enterprise_ID="+Request.QueryString["Enterprise_ID"];
            HL_Qy_QYRY.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyry_UnClick.gif";
            HL_Qy_QYRY.NavigateUrl = "QyViewFrame.aspx?PAGE=QYRY&OPERATETYPE=VIEW&Enterprise_ID="+Request.QueryString["Enterprise_ID"];
            HL_Qy_XZCF.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyxzcf_UnClick.gif";
            HL_Qy_XZCF.NavigateUrl = "QyViewFrame.aspx?PAGE=XZCF&OPERATETYPE=VIEW&Enterprise_ID="+Request.QueryString["Enterprise_ID"];
            HL_Qy_CDGC.ImageUrl = "../../images/QyAndRy/QyAndRy_Qycdgc_UnClick.gif";
            HL_Qy_CDGC.NavigateUrl = "QyViewFrame.aspx?PAGE=CDGC&OPERATETYPE=VIEW&Enterprise_ID="+Request.QueryString["Enterprise_ID"];
            HL_Qy_RYQK.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyryqk_UnClick.gif";
            HL_Qy_RYQK.NavigateUrl = "QyViewFrame.aspx?PAGE=RYQK&OPERATETYPE=VIEW&RYTYPE=GLJS&Enterprise_ID="+Request.QueryString["Enterprise_ID"];
            HL_Qy_ZCRY.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyzcry_UnClick.gif";
            HL_Qy_ZCRY.NavigateUrl = "QyViewFrame.aspx?PAGE=ZCRY&RYTYPE=ZCRY&OPERATETYPE=VIEW&Enterprise_ID="+Request.QueryString["Enterprise_ID"];
        }  
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches Page_Load here, during Init, so the handler is subscribed
		/// before the Load phase fires.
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
