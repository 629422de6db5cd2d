/*
 * Shows an enterprise's penalty records read-only. It builds a QyAndRyUserView from Enterprise_ID
 * and QyType in the query string and fills two grids on the same connection: MyDataGrid from
 * GetQyxzcfSql and MyDataGridXm from GetQyxzcfXmSql.
 */
namespace EntPerson.QyAndRy.Page
{
    using EntPerson.QyAndRy.BLL;
    using MQCN.Web.Help;
    using SkySword.Web.UI;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public partial class Qyxzcf_View : Page
    {
        protected Label Label1;
        protected PowerDataGrid MyDataGrid;
        protected PowerDataGrid MyDataGridXm;
        protected QyAndRyUserView objQyAndRyUserView;
        protected Label status;

        public Qyxzcf_View()
        {
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // Both captions are set on every request, postbacks included.
            this.Label1.Text = "企业不良行为:";
            this.status.Text = "项目行政处罚:";
            string enterprise_id = SparkFunction2.CheckNullToEmpty(base.Request.QueryString["Enterprise_ID"]);
            string qytype = SparkFunction2.CheckNullToEmpty(base.Request.QueryString["QyType"]);
            this.objQyAndRyUserView = new QyAndRyUserView(enterprise_id, string.Empty, qytype, string.Empty);
            // Both grids are bound only on the first request, not on postbacks.
            if (!base.Page.IsPostBack)
            {
                SparkFunction2.BindPowerDataGrid(this.objQyAndRyUserView.ConnectionStringSCIC50, this.objQyAndRyUserView.GetQyxzcfSql(), this.MyDataGrid);
                SparkFunction2.BindPowerDataGrid(this.objQyAndRyUserView.ConnectionStringSCIC50, this.objQyAndRyUserView.GetQyxzcfXmSql(), this.MyDataGridXm);
            }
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
