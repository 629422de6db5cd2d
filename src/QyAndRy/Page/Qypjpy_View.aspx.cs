/*
 * Display page that builds a QyAndRyUserView from the Enterprise_ID and QyType query values. On
 * first load only, it binds MyDataGrid and MyDataGridXm to the two queries that object supplies,
 * both over ConnectionStringSCIC50. The two label captions are set on every request.
 */
using System;
using EntPerson.QyAndRy.BLL;
using MQCN.Web.Help;
using SkySword.Web.UI;

namespace EntPerson.QyAndRy.Page
{
    public class Qypjpy_View : System.Web.UI.Page
    {
        protected QyAndRyUserView objQyAndRyUserView;

        protected System.Web.UI.WebControls.Label status;
        protected System.Web.UI.WebControls.Label Label1;
        protected PowerDataGrid MyDataGrid;    
        protected PowerDataGrid MyDataGridXm;

        private void Page_Load(object sender, System.EventArgs e)
        {
            Label1.Text = "企业荣耀荣誉:";
            status.Text = "项目评优评奖:";
            string enterprise_Id = SparkFunction2.CheckNullToEmpty(Request.QueryString["Enterprise_ID"]);
            string qyType        = SparkFunction2.CheckNullToEmpty(Request.QueryString["QyType"]);
            objQyAndRyUserView   = new QyAndRyUserView(enterprise_Id, string.Empty,qyType,string.Empty);

            // On postbacks the grids are not rebound and are left as they are.
            if (!Page.IsPostBack)
            {
                SparkFunction2.BindPowerDataGrid(objQyAndRyUserView.ConnectionStringSCIC50, objQyAndRyUserView.GetQypypjSql(), MyDataGrid);
                SparkFunction2.BindPowerDataGrid(objQyAndRyUserView.ConnectionStringSCIC50, objQyAndRyUserView.GetQypypjXmSql(),MyDataGridXm);
            }
        }


        override protected void OnInit(EventArgs e)
        {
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
    }
}
