/*
 * Frames the tabs of a person's records. SetNoColor first gives all five tab links their
 * unselected image and points each back to this frame with its own PAGE value. Page_Load then
 * gives the tab named by the Page query value its selected image and sets pageUrl to the matching
 * detail page. Person_ID, Enterprise_ID and RYTYPE are copied from the incoming query string into
 * every link and into pageUrl, so they carry over from tab to tab.
 */
namespace EntPerson.QyAndRy.Page
{
    using MQCN.Web.Help;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public partial class RyEditFrame : Page
    {
        protected HyperLink HL_Ry_DDQK;
        protected HyperLink HL_Ry_GLZS;
        protected HyperLink HL_Ry_JBQK;
        protected HyperLink HL_Ry_PJPY;
        protected HyperLink HL_Ry_XZCF;
        /// <summary>
        /// pageUrl starts empty and stays empty when Page is missing or matches none of the five
        /// cases.
        /// </summary>
        public string pageUrl;

        public RyEditFrame()
        {
            this.pageUrl = string.Empty;
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // ASP.NET query-string keys are case-insensitive, so the PAGE parameter written into
            // the tab links is read here as Page.
            string strPage = SparkFunction2.CheckNullToEmpty(base.Request.QueryString["Page"]);
            // This must run before the switch, so the selected tab's image replaces the unselected
            // one instead of being overwritten by it.
            this.SetNoColor();
            // The switch compares strings case-sensitively: "jbqk" matches no case, which leaves
            // every tab unselected and pageUrl empty.
            switch (strPage)
            {
                case "JBQK":
                    this.HL_Ry_JBQK.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyjbqk_OnClick.gif";
                    // For example, Person_ID=7, Enterprise_ID=3 and RYTYPE=A give
                    // "Ryjbqk_detail.aspx?Person_ID=7&PAGE=JBQK&Enterprise_ID=3&RYTYPE=A". A
                    // missing value concatenates as empty, as in "Person_ID=&PAGE=JBQK".
                    this.pageUrl = "Ryjbqk_detail.aspx?Person_ID=" + base.Request.QueryString["Person_ID"] + "&PAGE=JBQK&Enterprise_ID=" + base.Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + base.Request.QueryString["RYTYPE"];
                    break;
                case "GLZS":
                    this.HL_Ry_GLZS.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyglzs_OnClick.gif";
                    this.pageUrl = "Ryglzs_detail.aspx?Person_ID=" + base.Request.QueryString["Person_ID"] + "&PAGE=GLZS&Enterprise_ID=" + base.Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + base.Request.QueryString["RYTYPE"];
                    break;
                case "PJPY":
                    this.HL_Ry_PJPY.ImageUrl = "../../images/QyAndRy/QyAndRy_Ryry_OnClick.gif";
                    this.pageUrl = "Rypjpy_detail.aspx?Person_ID=" + base.Request.QueryString["Person_ID"] + "&PAGE=PJPY&Enterprise_ID=" + base.Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + base.Request.QueryString["RYTYPE"];
                    break;
                case "XZCF":
                    this.HL_Ry_XZCF.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyxzcf_OnClick.gif";
                    this.pageUrl = "Ryxzcf_detail.aspx?Person_ID=" + base.Request.QueryString["Person_ID"] + "&PAGE=XZCF&Enterprise_ID=" + base.Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + base.Request.QueryString["RYTYPE"];
                    break;
                // This tab opens the view page Ryddrz_View instead of a detail page.
                case "DDQK":
                    this.HL_Ry_DDQK.ImageUrl = "../../images/QyAndRy/QyAndRy_Ryddqk_OnClick.gif";
                    this.pageUrl = "Ryddrz_View.aspx?Person_ID=" + base.Request.QueryString["Person_ID"] + "&PAGE=DDQK&Enterprise_ID=" + base.Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + base.Request.QueryString["RYTYPE"];
                    break;
            }
        }

        /// <summary>
        /// The tab links and images are rebuilt on every request, so the selected state never
        /// carries over from an earlier request.
        /// </summary>
        private void SetNoColor()
        {
            this.HL_Ry_JBQK.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyjbqk_UnClick.gif";
            this.HL_Ry_JBQK.NavigateUrl = "RyEditFrame.aspx?Person_ID=" + base.Request.QueryString["Person_ID"] + "&PAGE=JBQK&Enterprise_ID=" + base.Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + base.Request.QueryString["RYTYPE"];
            this.HL_Ry_GLZS.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyglzs_UnClick.gif";
            this.HL_Ry_GLZS.NavigateUrl = "RyEditFrame.aspx?Person_ID=" + base.Request.QueryString["Person_ID"] + "&PAGE=GLZS&Enterprise_ID=" + base.Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + base.Request.QueryString["RYTYPE"];
            this.HL_Ry_PJPY.ImageUrl = "../../images/QyAndRy/QyAndRy_Ryry_UnClick.gif";
            this.HL_Ry_PJPY.NavigateUrl = "RyEditFrame.aspx?Person_ID=" + base.Request.QueryString["Person_ID"] + "&PAGE=PJPY&Enterprise_ID=" + base.Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + base.Request.QueryString["RYTYPE"];
            this.HL_Ry_XZCF.ImageUrl = "../../images/QyAndRy/QyAndRy_Qyxzcf_UnClick.gif";
            this.HL_Ry_XZCF.NavigateUrl = "RyEditFrame.aspx?Person_ID=" + base.Request.QueryString["Person_ID"] + "&PAGE=XZCF&Enterprise_ID=" + base.Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + base.Request.QueryString["RYTYPE"];
            this.HL_Ry_DDQK.ImageUrl = "../../images/QyAndRy/QyAndRy_Ryddqk_UnClick.gif";
            this.HL_Ry_DDQK.NavigateUrl = "RyEditFrame.aspx?Person_ID=" + base.Request.QueryString["Person_ID"] + "&PAGE=DDQK&Enterprise_ID=" + base.Request.QueryString["Enterprise_ID"] + "&RYTYPE=" + base.Request.QueryString["RYTYPE"];
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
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
    }
}
