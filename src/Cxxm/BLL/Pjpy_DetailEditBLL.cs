/*
 * Creates or edits one pjpyqkb record for a project. An empty prize ID at construction selects
 * create mode, and any other value selects edit mode on that prize_id. In create mode PostData
 * assigns the next prize_id and also writes two prize_enterp rows and two prize_person rows taken
 * from the project's cxxmjbqkb row. In edit mode it only overwrites the existing pjpyqkb row.
 * LoadChildControlValues fills a form from the record, and Dispose closes both connections.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MQCN.Web.Help;

namespace EntPerson.Cxxm.BLL
{
    /// <summary>
    /// Pjpy_DetailEditBLL 的摘要说明
    /// </summary>
    public class Pjpy_DetailEditBLL
    {
        private string m_connectionString;
        private string m_loginType;
        private DBOperator m_scic;
        private CxxmUser objCxxmUser;
        private string m_itm_Number;    //此list传过来的项目编码
        private string m_prize_ID;
        /// <summary>
        /// Set once in the constructor. IsEditState lets a page change it, which switches the
        /// branch PostData takes.
        /// </summary>
        private bool m_isEditState;

        // constructor
        public Pjpy_DetailEditBLL(object argLoginName, string argItm_Number, string argPrize_ID)
        {
            m_isEditState = false;

            objCxxmUser = new CxxmUser(argLoginName);
            m_loginType = objCxxmUser.LoginType;

            this.m_connectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
            this.m_scic = DBOperatorFactory.GetDBOperator(this.m_connectionString);
            this.m_scic.Open();

            m_itm_Number = argItm_Number;
            m_prize_ID = argPrize_ID;

            // Only the exact empty string means create mode. A null argument counts as edit mode,
            // since null != "" is true.
            if (m_prize_ID != "")
            {
                m_isEditState = true;
            }
        }

        public void Dispose()
        {
            this.m_scic.Close();
            this.objCxxmUser.Dispose();
        }

        #region methods
        /// <summary>
        /// Returns MAX(prize_id) + 1 as text. For example, a maximum of 41 yields "42", and an
        /// empty result string starts at "1". Convert.ToInt64 throws if the maximum is not numeric.
        /// </summary>
        private string GetPrize_ID()
        {
            string ID;
            string strSQL = "SELECT MAX(prize_id) FROM pjpyqkb";
            string re = m_scic.ExeSqlForString(strSQL);
            long prize;

            if (re == "")
            {
                prize = 1;
            }
            else
            {
                prize = Convert.ToInt64(re) + 1;
            }
            ID = prize.ToString();
            return ID;
        }

        /// <summary>
        /// 读取信息到表单
        /// </summary>
        /// <param name="parentControl"></param>
        public void LoadChildControlValues(Control parentControl)
        {
            string strSql;
            DataSet ds;

            // Loads the record chosen by m_prize_ID into the form controls.
            strSql = "SELECT * FROM pjpyqkb WHERE prize_id = '" + CxxmUser.EscapeSql(this.m_prize_ID) + "'";
            ds = m_scic.ExeSqlForDataSet(strSql, "PjpyDetail");
            SparkFunction2.LoadChildControlValuesFromDS(parentControl, ds);
        }

        public void LoadDropDownListItems(Control parentControl)
        {
            SparkFunction2.LoadDropDownListItems(parentControl, m_scic);
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="parentControl"></param>
        public string PostData(Control parentControl)
        {
            string m_re;
            string strSQL;
            DataSet ds;
            // A non-empty CheckNull message is returned unchanged, and nothing is written.
            m_re = SparkFunction2.CheckNull(parentControl);
            if (m_re != string.Empty)
            {
                return m_re;
            }
            else
            {
                if (!m_isEditState)
                {
                    // The new ID is computed before any row is built, so the pjpyqkb row and all
                    // four link rows share it.
                    string strPrize_ID = GetPrize_ID();
                    string strSql;
                    string strSql2;
                    string strSql3;
                    DataSet ds2;
                    DataSet ds3;

                    // WHERE 1 = 2 returns no rows but still gives the table its columns, so NewRow
                    // has the pjpyqkb schema.
                    strSQL = "SELECT * FROM pjpyqkb WHERE 1 = 2";
                    ds = m_scic.ExeSqlForDataSet(strSQL, "Table");
                    DataRow dr = ds.Tables["Table"].NewRow();
                    // Form values are copied first, and itm_number, prize_id and both flags are
                    // set afterwards, so the form cannot replace them. A new record therefore
                    // starts with issue_bz and sfgs_bz both 0.
                    SparkFunction2.SaveChildControlValuesToDR(parentControl, dr);
                    dr["itm_number"] = m_itm_Number;
                    dr["prize_id"] = strPrize_ID;
                    dr["issue_bz"] = 0;
                    dr["sfgs_bz"] = 0;
                    ds.Tables["Table"].Rows.Add(dr);

                    strSql = "SELECT sgdwid, xmjlid, jldwid, jlgcsid FROM cxxmjbqkb WHERE itm_number = '" + CxxmUser.EscapeSql(m_itm_Number) + "'";
                    // Rows[0] below needs this project to exist in cxxmjbqkb. With no row the
                    // indexer throws before anything is saved.
                    ds2 = m_scic.ExeSqlForDataSet(strSql, "Cxxm");

                    strSql2 = "SELECT * FROM prize_enterp WHERE 1 = 2";
                    ds3 = m_scic.ExeSqlForDataSet(strSql2, "Table");
                    // Adds one prize_enterp row for sgdwid and one for jldwid.
                    DataRow dr3 = ds3.Tables["Table"].NewRow();
                    dr3["prize_id"] = strPrize_ID;
                    dr3["Enterprise_ID"] = ds2.Tables["Cxxm"].Rows[0]["sgdwid"].ToString();
                    ds3.Tables["Table"].Rows.Add(dr3);
                    dr3 = ds3.Tables["Table"].NewRow();
                    dr3["prize_id"] = strPrize_ID;
                    dr3["Enterprise_ID"] = ds2.Tables["Cxxm"].Rows[0]["jldwid"].ToString();
                    ds3.Tables["Table"].Rows.Add(dr3);

                    strSql3 = "SELECT * FROM prize_person WHERE 1 = 2";
                    DataSet ds4 = m_scic.ExeSqlForDataSet(strSql3, "Table");
                    // Adds one prize_person row for xmjlid and one for jlgcsid.
                    DataRow dr4 = ds4.Tables["Table"].NewRow();
                    dr4["prize_id"] = strPrize_ID;
                    dr4["Person_ID"] = ds2.Tables["Cxxm"].Rows[0]["xmjlid"].ToString();
                    ds4.Tables["Table"].Rows.Add(dr4);
                    dr4 = ds4.Tables["Table"].NewRow();
                    dr4["prize_id"] = strPrize_ID;
                    dr4["Person_ID"] = ds2.Tables["Cxxm"].Rows[0]["jlgcsid"].ToString();
                    ds4.Tables["Table"].Rows.Add(dr4);

                    // Saves in order: pjpyqkb first, then the enterprise links, then the person
                    // links. Each Update gets the same SELECT text that was used to fetch its
                    // table.
                    m_scic.Update(strSQL, "Table", ds);
                    m_scic.Update(strSql2, "Table", ds3);
                    m_scic.Update(strSql3, "Table", ds4);
                }
                else
                {
                    strSQL = "SELECT * FROM pjpyqkb WHERE prize_id = '" + CxxmUser.EscapeSql(m_prize_ID) + "'";
                    ds = m_scic.ExeSqlForDataSet(strSQL, "Table");
                    // Rows[0] needs a pjpyqkb row with this prize_id, so an unknown ID throws
                    // before any update.
                    SparkFunction2.SaveChildControlValuesToDR(parentControl, ds.Tables["Table"].Rows[0]);
                    m_scic.Update(strSQL, "Table", ds);
                }
                //因为要保存数据库后再跳转,而脚本是客户端执行效果的,所以此处不用SysCommon.ScriptAlert(...)调用
                return "<script>alert(\"保存成功！\");</script>";
            }

        }
        #endregion methods


        #region Properties
        public string ConnectionString
        {
            get { return m_connectionString; }
            set { m_connectionString = value; }
        }

        /// <summary>
        /// Exposes the open operator. Replacing it means Dispose closes the new operator rather
        /// than the one opened here.
        /// </summary>
        public DBOperator ConnSCIC
        {
            get { return m_scic; }
            set { m_scic = value; }
        }

        public string LoginType
        {
            get { return m_loginType; }
            set { m_loginType = value; }
        }

        public bool IsEditState
        {
            get { return m_isEditState; }
            set { m_isEditState = value; }
        }
        public string Itm_Number
        {
            get { return m_itm_Number; }
            set { m_itm_Number = value; }
        }
        public string Prize_ID
        {
            get { return m_prize_ID; }
            set { m_prize_ID = value; }
        }
        #endregion
    }
}
