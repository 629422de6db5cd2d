namespace EntPerson.QyAndRy.Page
{
    using EntPerson.QyAndRy.BLL;
    using MQCN.Web.Help;
    using SkySword.Web.UI;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public partial class Qyxzcf_Detail : Page
    {
        protected Button btnCancel;
        protected Button btnNew;
        protected Button btnSave;
        protected Button Btn_Gs;
        protected Button BtnVerify;
        protected CompareValidator Comparevalidator1;
        protected DropDownList NONULLDropDownList_cfbm;
        protected TextBox NONULLTextBox_cfzl;
        protected PowerDataGrid MyDataGrid;
        protected PlaceHolder PlaceHolderTemp;
        protected Label status;
        protected TextBox TBenterp_nam;
        protected TextBox TextBox_cfqk;
        protected TextBox TextBox_cfrq;
        protected Label Label_msg;

        private void Page_Load(object sender, EventArgs e)
        {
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
