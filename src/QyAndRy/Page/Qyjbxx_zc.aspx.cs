/*
 * Edit form for one enterprise's record, driven by a Qyjbxx_zcBLL built from the Enterprise_ID and
 * QyFl query values. Page_Load creates that object on every request so the button handlers can use
 * it. On first load it also fills the drop-down lists and shows PanelWdqy when QyFl is '外地常驻企业'.
 * BT_Save_Click hands the containers to SaveData and writes the returned text into the response.
 * Page_Unload disposes the object at the end of each request.
 */
namespace EntPerson.QyAndRy.Page {
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using EntPerson.QyAndRy.BLL;
    using System.Data.SqlClient;
	using MQCN.Web.Help;

	public class Qyjbxx_zc : System.Web.UI.Page
	{
        protected Qyjbxx_zcBLL           objQyjbxx_zcBLL;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        protected System.Web.UI.WebControls.Button BT_Save;
        protected System.Web.UI.WebControls.Button BT_Cancel;
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolderJbxx;
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolderQyzz;
        protected System.Web.UI.WebControls.Panel PanelWdqy;

		private void Page_Load(object sender, System.EventArgs e)
		{
            // Created before the IsPostBack checks, so a postback that ends in BT_Save_Click still
            // has the object.
            objQyjbxx_zcBLL = GetQyjbxx_zcBLLObj();
            if (!this.Page.IsPostBack)
                foreach (System.Web.UI.Control c in PlaceHolderQyzz.Controls)
                    if (c is DropDownList) objQyjbxx_zcBLL.LoadDropDownListItems((DropDownList)c);
            if (!this.Page.IsPostBack && objQyjbxx_zcBLL.QyFl == "外地常驻企业")
            {
                 PanelWdqy.Visible = true;
            }
		}

        private void Page_Unload(object sender, System.EventArgs e)
        {
            // Unload follows rendering, so nothing in this page may use objQyjbxx_zcBLL after this
            // call.
            objQyjbxx_zcBLL.Dispose();
        }

        private Qyjbxx_zcBLL GetQyjbxx_zcBLLObj()
        {
            string enterprise_Id = SparkFunction2.CheckNullToEmpty( Request.QueryString["Enterprise_ID"] );
            string qyFl            = SparkFunction2.CheckNullToEmpty( Request.QueryString["QyFl"] );
            return new Qyjbxx_zcBLL(enterprise_Id,qyFl);
        }

        private void BT_Save_Click(object sender, System.EventArgs e)
        {
            // Besides the three containers, SaveData receives the Enterp_Name query value and the
            // NONULLTEXTBOX_zzzsh text as separate arguments.
            string rValue = objQyjbxx_zcBLL.SaveData(this.PlaceHolderJbxx,this.PlaceHolderQyzz,this.PanelWdqy,SparkFunction2.CheckNullToEmpty( Request.QueryString["Enterp_Name"] ),this.NONULLTEXTBOX_zzzsh.Text);
            // Written during event handling, this text goes out ahead of the page's own markup,
            // which renders later.
            Response.Write(rValue);
        }

        private void BT_Cancel_Click(object sender, System.EventArgs e)
        {
            // Only closes the browser window. Nothing is saved, and the page still renders after
            // the script.
            Response.Write("<script>window.close();</script>");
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.BT_Save.Click += new System.EventHandler(this.BT_Save_Click);
			this.BT_Cancel.Click += new System.EventHandler(this.BT_Cancel_Click);
			this.Load += new System.EventHandler(this.Page_Load);
			this.Unload += new System.EventHandler(this.Page_Unload);
		}
		#endregion
        protected System.Web.UI.WebControls.CompareValidator CompareValidator8;
        protected System.Web.UI.WebControls.TextBox NONULLTextbox_address;
        protected System.Web.UI.WebControls.TextBox NONULLTextbox_lxdh;
        protected System.Web.UI.WebControls.TextBox NONULLTextbox_lxr;
        protected System.Web.UI.WebControls.TextBox NONULLTextbox_Qylxr;
        protected System.Web.UI.WebControls.TextBox NONULLTextbox_sqqx; 
        protected System.Web.UI.WebControls.TextBox NONULLTextbox_wtfrdh;
        protected System.Web.UI.WebControls.TextBox NONULLTextbox_wtfrsj;
        protected System.Web.UI.WebControls.TextBox NONULLTextbox_wtfrxm;
        protected System.Web.UI.WebControls.TextBox NONULLTextbox_wtfrzw;
        /// <summary>
        /// Read directly by BT_Save_Click rather than through the containers passed to SaveData.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox NONULLTEXTBOX_zzzsh;
        protected System.Web.UI.WebControls.TextBox TEXTBOX_email_name;
        protected System.Web.UI.WebControls.TextBox Textbox_chie_admin;
        protected System.Web.UI.WebControls.TextBox Textbox_detail_zipcode;
        protected System.Web.UI.WebControls.TextBox Textbox_fax_code;
        protected System.Web.UI.WebControls.TextBox Textbox_faxcode;
        protected System.Web.UI.WebControls.TextBox Textbox_zipcode;
        protected System.Web.UI.WebControls.TextBox Textbox_web_address;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
	}
}
