/*
 * Reads a module code and an operation type from the query string on every request, and for the
 * VIEW operation hides the New, Save and Cancel buttons. The New button clears the controls inside
 * PlaceHolder1, enables them and switches the buttons to their editing layout through
 * SetBtnVisible.
 */
namespace EntPerson.QyAndRy.Page
{
    using MQCN.Web.Help;
    using SkySword.Web.UI;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Qyxy_Detail : Page
    {
        protected TextBox _SPARK_MODULECODE;
        protected TextBox _SPARK_QUALI_NUM;
        protected Button btnCancel;
        protected Button btnNew;
        protected Button btnSave;
        protected CompareValidator CompareValidator3;
        protected DropDownList DropDownList_cred_level;
        protected string mCode;
        protected string moduleCode;
        protected PowerDataGrid MyDataGrid;
        protected string optType;
        protected PlaceHolder PlaceHolder1;
        protected Label status;
        protected TextBox TBenterp_nam;
        protected TextBox Textbox_cred_scop;
        protected TextBox Textbox_Pdnd;
        protected TextBox Textbox_year_cred;
        protected string userName;

        private void btnCancel_Click(object sender, EventArgs e)
        {
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            SparkFunction2.PutNullToControls(PlaceHolder1);
            SparkFunction2.SetControlEnable(PlaceHolder1, true);
            SetBtnVisible(false);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
        }

        private void myDataGrid_DeleteCommand(object source, DataGridCommandEventArgs e)
        {
        }

        private void myDataGrid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            SparkFunction2.SetItemAttribute(e, 6);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // CheckNullToEmpty turns a missing MODULECODE into an empty string, so mCode is never
            // null after this line.
            this.mCode = SparkFunction2.CheckNullToEmpty(base.Request.QueryString["MODULECODE"]).ToString();
            this.optType = SparkFunction2.CheckNullToEmpty(base.Request.QueryString["OPERATETYPE"]).ToString();
            // This is an exact, case-sensitive match: "view" or a missing OPERATETYPE leaves every
            // button visible. It runs on postbacks too, so in VIEW mode the buttons stay hidden
            // across requests.
            if (this.optType == "VIEW")
            {
                this.btnSave.Visible = false;
                this.btnNew.Visible = false;
                this.btnCancel.Visible = false;

            }
           
        }

        private void Page_Unload(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// true shows only New, and false shows Save and Cancel and hides New. This version does
        /// not change whether the fields are enabled, so btnNew_Click enables them itself.
        /// </summary>
        private void SetBtnVisible(bool abool)
        {
            this.btnNew.Visible = abool;
            this.btnSave.Visible = !abool;
            this.btnCancel.Visible = !abool;
        }
        /// <summary>
        /// The handlers are attached before base.OnInit, so they are in place before the Load event
        /// fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            
            this.btnNew.Click += btnNew_Click;
            this.btnSave.Click += btnSave_Click;
            this.btnCancel.Click += btnCancel_Click;
            this.MyDataGrid.DeleteCommand += new DataGridCommandEventHandler(this.myDataGrid_DeleteCommand);
            this.MyDataGrid.ItemDataBound += new DataGridItemEventHandler(this.myDataGrid_ItemDataBound);
            this.Unload += new EventHandler(this.Page_Unload);
            this.Load += new EventHandler(this.Page_Load);
        }
    }
}
