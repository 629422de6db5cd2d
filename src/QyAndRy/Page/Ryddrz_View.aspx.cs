/*
 * Lists a person's transfers between enterprises. On the first request, if QyAndRyUserView grants
 * view right, it binds MyDataGrid to the ryddrzb rows for the given Person_ID together with the
 * source and target enterprise names. Otherwise LblMsg gets a fixed message.
 */
namespace EntPerson.QyAndRy.Page
{
    using EntPerson.QyAndRy.BLL;
    using MQCN.Web.Help;
    using SkySword.Web.UI;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public partial class Ryddrz_View : Page
    {
        protected Label LblMsg;
        protected PowerDataGrid MyDataGrid;
        protected QyAndRyUserView objQyAndRyUserView;

        private void Page_Load(object sender, EventArgs e)
        {
            string enterprise_id = SparkFunction2.CheckNullToEmpty(base.Request.QueryString["Enterprise_ID"]);
            string person_id = SparkFunction2.CheckNullToEmpty(base.Request.QueryString["Person_ID"]);
            // The key is read case-insensitively, so the RYTYPE parameter sent in RyEditFrame's
            // links is found here.
            string rytype = SparkFunction2.CheckNullToEmpty(base.Request.QueryString["RyType"]);
            this.objQyAndRyUserView = new QyAndRyUserView(enterprise_id, person_id, string.Empty, rytype);
            if (!base.Page.IsPostBack)
            {
                if (this.objQyAndRyUserView.HasViewRight)
                {
                    // qyjbqkb is joined twice under two aliases, once on FromEnterpID and once on
                    // ToEnterpID. Because this is an inner join, a transfer whose source or target
                    // enterprise has no qyjbqkb row is left out. Quotes in Person_ID are doubled
                    // inside the SQL literal.
                    string strSql = "SELECT qyjbqkb1.enterp_nam AS FromEnterpName, qyjbqkb2.enterp_nam AS ToEnterpName, ryddrzb.ddrq FROM qyjbqkb AS qyjbqkb1, qyjbqkb AS qyjbqkb2, ryddrzb WHERE qyjbqkb1.Enterprise_ID = ryddrzb.FromEnterpID AND qyjbqkb2.Enterprise_ID = ryddrzb.ToEnterpID AND ryddrzb.Person_ID = '" + person_id.Replace("'", "''") + "'";
                    SparkFunction2.BindPowerDataGrid(this.objQyAndRyUserView.ConnectionStringSCIC50, strSql, this.MyDataGrid);
                }
                else
                {
                    this.LblMsg.Text = "你无权查看该信息！";
                }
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
