/*
 * Reads MODULECODE and OPERATETYPE from the query string on every request. It hides the Save, New
 * and Cancel buttons when OPERATETYPE is exactly 'VIEW'. Page_Load is the only handler attached,
 * in InitializeComponent during Init.
 */
namespace EntPerson.QyAndRy.Page {
	using System;
	using System.Web.UI.WebControls;
	using EntPerson.QyAndRy.BLL;
    using MQCN.Web.Help;
	using SkySword.Web.UI;
    using System.Data.SqlClient;
    
	public class Qynjqk_Detail : System.Web.UI.Page
	{
        protected System.Web.UI.WebControls.TextBox TBenterp_nam;
        protected System.Web.UI.WebControls.Label status;
        protected System.Web.UI.WebControls.TextBox _SPARK_MODULECODE;
        protected System.Web.UI.WebControls.DropDownList DropDownList_yeache_uni;
        protected System.Web.UI.WebControls.TextBox _SPARK_QUALI_NUM;
        protected System.Web.UI.WebControls.TextBox Textbox_yeache_dat;
        protected System.Web.UI.WebControls.TextBox Textbox_entp_exam;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Button btnNew;
        protected System.Web.UI.WebControls.Button btnCancel;
        protected System.Web.UI.WebControls.DropDownList NONULLDropDownList_exam_type;
        protected System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
        protected SkySword.Web.UI.PowerDataGrid MyDataGrid;
        protected string mCode;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator2;
        protected string optType;



		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            mCode = SparkFunction2.CheckNullToEmpty(Request.QueryString["MODULECODE"]).ToString();
            optType = SparkFunction2.CheckNullToEmpty(Request.QueryString["OPERATETYPE"]).ToString();
            // Case-sensitive match: any other value, or none, leaves the three buttons as the
            // markup declares them.
            if (optType == "VIEW") 
            {
                // Hidden server buttons are not rendered, so a VIEW request cannot post back
                // through them.
                btnSave.Visible= false; 
                btnNew.Visible=false;
                btnCancel.Visible=false;
            }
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion


  	}
}
