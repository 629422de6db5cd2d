/*
 * Backs the project list page. It builds the list's SELECT text, fetches four per-project summary
 * values, and fills drop-down lists. The constructor looks up the user through CxxmUser and stores
 * the page type plus the enterprise or person ID that narrow the list. It then opens a DBOperator
 * on the ConnSCIC setting, and that operator and the CxxmUser connection stay open until Dispose.
 * GetQueryString only builds text and runs no query itself.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MQCN.Web.Help;
using SkySword.Web.UI;

namespace EntPerson.Cxxm.BLL
{
    /// <summary>
    /// Cxxm_ListViewBLL 的摘要说明
    /// </summary>
    public class Cxxm_ListViewBLL
    {
        private string m_loginName;
        private string m_connectionString;
        private string m_loginID;
        private string m_loginType;
        private DBOperator m_scic;
        private CxxmUser objCxxmUser;
        private string m_pageType;
        /// <summary>
        /// Only read when m_pageType is QYCDGC. Its characters at positions 6 to 9 choose which
        /// owner column the list is filtered on.
        /// </summary>
        private string m_enterprise_ID;
        /// <summary>
        /// Only read when m_pageType is RYCDGC, in the same way as m_enterprise_ID.
        /// </summary>
        private string m_person_ID;

        // constructor
        public Cxxm_ListViewBLL(object argLoginName, string argPageType, string argEnterprise_ID, string argPerson_ID)
        {
            objCxxmUser = new CxxmUser(argLoginName);
            m_loginType = objCxxmUser.LoginType;
            m_loginID = objCxxmUser.LoginID;

            m_pageType = argPageType;
            m_enterprise_ID = argEnterprise_ID;
            m_person_ID = argPerson_ID;

            // Unlike CxxmUser, this class decodes the ConnSCIC value without first passing it
            // through CheckNullToEmpty.
            this.m_connectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
            this.m_scic = DBOperatorFactory.GetDBOperator(this.m_connectionString);
            this.m_scic.Open();
        }

        public void Dispose()
        {
            this.objCxxmUser.Dispose();
            this.m_scic.Close();
        }

        /// <summary>
        /// 获取项目的评奖、处罚、质量事故、安全事故信息
        /// </summary>
        /// <param name="argItm_Number"></param>
        /// <returns>cred_nam, cfzl, 质量事故sgbt, 安全事故sgbt</returns>
        public string[] GetCxInfo(string argItm_Number)
        {
            // Each slot holds the first matching row's column, or the literal 否 when that table
            // has no row for the project. The order is pjpyqkb.cred_nam, xzcfqkb.cfzl,
            // zlsgqkb.sgbt, aqsgqkb.sgbt.
            string[] re = new string[4];
            string strSQL;
            DataSet ds;

            strSQL = "SELECT cred_nam FROM pjpyqkb WHERE itm_number = '" + CxxmUser.EscapeSql(argItm_Number) + "'";
            ds = m_scic.ExeSqlForDataSet(strSQL, "Table");
            if (ds.Tables["Table"].Rows.Count == 0)
            {
                re[0] = "否";
            }
            else
            {
                // When a project has several rows in a table, only the first one's value is
                // returned.
                re[0] = ds.Tables["Table"].Rows[0]["cred_nam"].ToString();
            }

            strSQL = "SELECT cfzl FROM xzcfqkb WHERE itm_number = '" + CxxmUser.EscapeSql(argItm_Number) + "'";
            ds = m_scic.ExeSqlForDataSet(strSQL, "Table");
            if (ds.Tables["Table"].Rows.Count == 0)
            {
                re[1] = "否";
            }
            else
            {
                re[1] = ds.Tables["Table"].Rows[0]["cfzl"].ToString();
            }

            strSQL = "SELECT sgbt FROM zlsgqkb WHERE itm_number = '" + CxxmUser.EscapeSql(argItm_Number) + "'";
            ds = m_scic.ExeSqlForDataSet(strSQL, "Table");
            if (ds.Tables["Table"].Rows.Count == 0)
            {
                re[2] = "否";
            }
            else
            {
                re[2] = ds.Tables["Table"].Rows[0]["sgbt"].ToString();
            }

            strSQL = "SELECT sgbt FROM aqsgqkb WHERE itm_number = '" + CxxmUser.EscapeSql(argItm_Number) + "'";
            ds = m_scic.ExeSqlForDataSet(strSQL, "Table");
            if (ds.Tables["Table"].Rows.Count == 0)
            {
                re[3] = "否";
            }
            else
            {
                re[3] = ds.Tables["Table"].Rows[0]["sgbt"].ToString();
            }

            return re;
        }

        /// <summary>
        /// 得到此列表的列表查询语句子句
        /// </summary>
        /// <returns></returns>
        public string GetQueryString(Control parentControl, string argXmzt)
        {
            string re;
            // xmzt is computed per row: '在建' while sjjgrq is null and '竣工' once it is set. The
            // argXmzt filter further down tests the same sjjgrq column, so the two stay
            // consistent.
            re = "SELECT cxxmjbqkb.itm_number, CASE WHEN sjjgrq IS NULL THEN '在建' ELSE '竣工' END AS xmzt, gcmc, jsdw, htgq, sjgq, zj, sjwczj FROM cxxmjbqkb, htglqkb WHERE cxxmjbqkb.itm_number = htglqkb.itm_number";

            // Equals throws if m_pageType is null, while the RYCDGC test below uses == and does
            // not. Any page type other than these two adds no owner filter.
            if (m_pageType.Equals("QYCDGC"))
            {
                // Substring reads the four characters at positions 6 to 9, so the ID must be at
                // least 10 characters long or Substring throws. For example, an ID with JLQY there
                // filters on jldwid. A code that matches no case adds no filter, so the list is
                // not narrowed by owner.
                switch (m_enterprise_ID.Substring(6, 4))
                {
                    case "FJQY":      //按企业查看入口
                        re += " AND sgdwid = '" + CxxmUser.EscapeSql(m_enterprise_ID) + "'";
                        break;

                    case "SZQY":
                        re += " AND sgdwid = '" + CxxmUser.EscapeSql(m_enterprise_ID) + "'";
                        break;

                    case "JLQY":
                        re += " AND jldwid = '" + CxxmUser.EscapeSql(m_enterprise_ID) + "'";
                        break;

                    case "KCQY":
                        re += " AND kcdwid = '" + CxxmUser.EscapeSql(m_enterprise_ID) + "'";
                        break;

                    case "SJQY":
                        re += " AND sjdwid = '" + CxxmUser.EscapeSql(m_enterprise_ID) + "'";
                        break;
                }
            }
            else
            {
                if (m_pageType == "RYCDGC")
                {
                    // Uses the same four-character code position on the person ID. XMJL and ZPJL
                    // share the xmjlid filter.
                    switch (m_person_ID.Substring(6, 4))
                    {
                        case ("XMJL"):      //项目经理
                        case ("ZPJL"):      //自聘项目经理
                            re += " AND xmjlid = '" + CxxmUser.EscapeSql(m_person_ID) + "'";
                            break;

                        case ("ZCJL"):     //监理工程师
                            re += " AND jlgcsid = '" + CxxmUser.EscapeSql(m_person_ID) + "'";
                            break;

                        case ("ZCJG"):     //勘察工程师
                            re += " AND kcfzrid = '" + CxxmUser.EscapeSql(m_person_ID) + "'";
                            break;

                        case ("ZCJZ"):      //设计注册建筑师,注册结构工程师
                            re += " AND sjfzrid = '" + CxxmUser.EscapeSql(m_person_ID) + "'";
                            break;
                    }
                }
            }
            // Only rows with issue_bz = 1 are listed, whatever the page type.
            re += " AND cxxmjbqkb.issue_bz = 1";
            // Any argXmzt value other than the two literals, including null or empty, keeps both
            // states of sjjgrq in the list.
            if (argXmzt == "在建")
            {
                re += " AND sjjgrq IS NULL";
            }
            else if (argXmzt == "竣工")
            {
                re += " AND sjjgrq IS NOT NULL";
            }
            // The search clause is appended verbatim to the WHERE chain. Whatever GetSearchClause
            // returns must therefore read as a continuation such as an AND clause, and it must
            // come before ORDER BY.
            re += SparkFunction2.GetSearchClause(parentControl);

            // DESC puts the highest itm_number first.
            re += " ORDER BY cxxmjbqkb.itm_number DESC";
            return re;
        }

        /// <summary>
        /// Reads through m_scic, so call this before Dispose.
        /// </summary>
        public void LoadDropDownListItems(Control parentControl)
        {
            SparkFunction2.LoadDropDownListItems(parentControl, m_scic);
        }

        /// <summary>
        /// Setting this after construction does not reconnect m_scic, which was opened from the
        /// value decoded in the constructor.
        /// </summary>
        public string ConnectionString
        {
            get { return m_connectionString; }
            set { m_connectionString = value; }
        }
        public string LoginID
        {
            get { return m_loginID; }
            set { m_loginID = value; }
        }
        public string LoginName
        {
            get { return m_loginName; }
            set { m_loginName = value; }
        }
        public string LoginType
        {
            get { return m_loginType; }
            set { m_loginType = value; }
        }
        public string PageType
        {
            get { return m_pageType; }
            set { m_pageType = value; }
        }
    }
}
