/*
 * Reads the MODULECODE and OPERATETYPE query values on each request. When OPERATETYPE is 'VIEW',
 * it hides the Save, New and Cancel buttons, so the page offers none of those actions. The check
 * is repeated on postbacks, so button visibility follows the current query string.
 */
namespace EntPerson.QyAndRy.Page {
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
    using MQCN.Web.Help;
	using SkySword.Web.UI;

	public class Qyjxsb_Detail : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.TextBox NONULLTextbox_equipment_name;
        protected System.Web.UI.WebControls.Label status;
        protected System.Web.UI.WebControls.TextBox _SPARK_MODULECODE;
        protected System.Web.UI.WebControls.TextBox TBenterp_nam;
        protected System.Web.UI.WebControls.TextBox _SPARK_QUALI_NUM;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Button btnNew;
        protected System.Web.UI.WebControls.Button btnCancel;
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
        protected SkySword.Web.UI.PowerDataGrid MyDataGrid;
        protected string mCode;
        protected string moduleCode;
        protected System.Web.UI.WebControls.TextBox Textbox_equipment_num;
        protected System.Web.UI.WebControls.TextBox Textbox_equipment_type;
        protected System.Web.UI.WebControls.TextBox Textbox_FormerlyValue;
        protected System.Web.UI.WebControls.TextBox Textbox_Manufacture_date;
        protected System.Web.UI.WebControls.TextBox Textbox_NetValue;
        protected System.Web.UI.WebControls.TextBox Textbox_power;
        protected System.Web.UI.WebControls.TextBox Textbox_product_address;
        protected System.Web.UI.WebControls.HyperLink Hyperlink2;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator2;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator3;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator4;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator5;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator6;
        /// <summary>
        /// OPERATETYPE for this request; only the exact value 'VIEW' changes anything in Page_Load.
        /// </summary>
        protected string optType;
        protected string userName;



		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            mCode = SparkFunction2.CheckNullToEmpty(Request.QueryString["MODULECODE"]).ToString();
            optType = SparkFunction2.CheckNullToEmpty(Request.QueryString["OPERATETYPE"]).ToString();
            // The comparison is case-sensitive, so 'view' or 'View' leaves all three buttons
            // visible.
            if (optType == "VIEW") 
            {
                // Server controls with Visible set to false are not rendered, so on a VIEW request
                // these buttons cannot be clicked from the page.
                btnSave.Visible= false; 
                btnNew.Visible=false;
                btnCancel.Visible=false;
            }

		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent subscribes the Load, Unload, save-click and grid ItemDataBound
		/// handlers during Init, before any of those events can fire.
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
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.MyDataGrid.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.myDataGrid_ItemDataBound);
            this.Unload += new System.EventHandler(this.Page_Unload);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void myDataGrid_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
        }

        private void SetBtnVisible(bool abool)
        {
            this.btnNew.Visible = abool;
            this.btnSave.Visible = !abool;
            this.btnCancel.Visible = !abool;
        }


        private void Page_Unload(object sender, System.EventArgs e)
        {
        }
	}
}
