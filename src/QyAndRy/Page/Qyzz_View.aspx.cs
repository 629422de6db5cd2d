/*
 * Shows qualification records read-only. On the first request it lists every qyzzqkb row of the
 * enterprise in MyDataGrid, and it loads the row matching InnerNo into dr. PanelView is shown only
 * when InnerNo is given. QyAndRyUserView, built from the query string, supplies the enterprise id,
 * the connection string and the database helper used for both queries.
 */
namespace EntPerson.QyAndRy.Page
{
    using EntPerson.QyAndRy.BLL;
    using MQCN.Web.Help;
    using SkySword.Web.UI;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public partial class Qyzz_View : Page
    {
        /// <summary>
        /// This field is assigned only on the first request; on postbacks it stays null.
        /// </summary>
        public DataRow dr;
        protected PowerDataGrid MyDataGrid;
        protected QyAndRyUserView objQyAndRyUserView;
        protected Panel PanelView;
        protected PlaceHolder PlaceHolderTemp;
        protected Label status;
        private DataSet tempDataSet;

        public Qyzz_View()
        {
        }

        private void Page_Load(object sender, EventArgs e)
        {
            string enterprise_id = SparkFunction2.CheckNullToEmpty(base.Request.QueryString["Enterprise_ID"]);
            string qytype = SparkFunction2.CheckNullToEmpty(base.Request.QueryString["QyType"]);
            string innerNo = SparkFunction2.CheckNullToEmpty(base.Request.QueryString["InnerNo"]);
            this.objQyAndRyUserView = new QyAndRyUserView(enterprise_id, string.Empty, qytype, string.Empty);
            // Single quotes in the enterprise id are doubled so they stay inside the SQL string
            // literal, and a null id becomes empty.
            string strSql = "select * from qyzzqkb where Enterprise_ID = '" + (this.objQyAndRyUserView.EnterpriseID ?? string.Empty).Replace("'", "''") + "'";
            if (!base.Page.IsPostBack)
            {
                this.PanelView.Visible = false;
                SparkFunction2.BindPowerDataGrid(this.objQyAndRyUserView.ConnectionStringSCIC50, strSql, this.MyDataGrid);
                // The query reuses strSql with InnerNo quoted the same way; an empty InnerNo is
                // compared as an empty string.
                strSql = "select * from qyzzqkb where InnerNO = '" + innerNo.Replace("'", "''") + "'";
                this.tempDataSet = this.objQyAndRyUserView.SCICDB.ExeSqlForDataSet(strSql, "qyzzqkb");
                // When no row matches, a new row holding the table's default values is added. This
                // guarantees that Rows[0] below exists even for an empty or unknown InnerNo.
                if (this.tempDataSet.Tables["qyzzqkb"].Rows.Count <= 0)
                {
                    this.tempDataSet.Tables["qyzzqkb"].Rows.Add(this.tempDataSet.Tables["qyzzqkb"].NewRow());
                }
                this.dr = this.tempDataSet.Tables["qyzzqkb"].Rows[0];
                // For an empty InnerNo, dr still holds the blank row but the panel stays hidden.
                if (innerNo != "")
                    this.PanelView.Visible = true;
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
