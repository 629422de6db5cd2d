/*
 * Loads, saves and verifies the single htglqkb record of one project. The constructor resolves the
 * user, opens the ConnSCIC operator, computes the user's HTGL rights and reads the project's gcmc,
 * all before any page code runs. LoadChildControlValues fills form controls from the record and
 * reports its issue_bz. PostData writes the form back and inserts the row when none exists, and
 * PostVerifyResult sets issue_bz directly. Both connections stay open until Dispose.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MQCN.Web.Help;

namespace EntPerson.Cxxm.BLL
{
    /// <summary>
    /// Htgl_DetailEditBLL 的摘要说明
    /// </summary>
    public class Htgl_DetailEditBLL
    {
        private string m_gcmc;
        private string m_itm_Number;
        private string m_loginType;
        private DBOperator m_scic;
        private CxxmUser objCxxmUser;
        private bool[] userRights;

        public Htgl_DetailEditBLL(object argLoginName, string argItm_Number)
        {
            objCxxmUser = new CxxmUser(argLoginName);
            m_loginType = objCxxmUser.LoginType;

            string strConnection = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
            m_scic = DBOperatorFactory.GetDBOperator(strConnection);
            m_scic.Open();
            m_itm_Number = argItm_Number;

            // Rights are fixed at construction. UserRights returns them as {view, edit, verify},
            // as computed by GetUserRights.
            userRights = objCxxmUser.GetUserRights("HTGL");

            string strSql = "SELECT gcmc FROM cxxmjbqkb WHERE itm_number = '" + CxxmUser.EscapeSql(m_itm_Number) + "'";
            // gcmc is read once here. A later change to cxxmjbqkb is not reflected until a new
            // instance is built.
            m_gcmc = m_scic.ExeSqlForString(strSql);

        }

        public void Dispose()
        {
            objCxxmUser.Dispose();
            m_scic.Close();
        }
        /// <summary>
        /// 加载详细信息
        /// </summary>
        /// <param name="parentControl"></param>
        /// <returns>返回issue_bz</returns>
        public bool LoadChildControlValues(Control parentControl)
        {
            string strSql;
            DataSet ds;

            strSql = "SELECT * FROM htglqkb WHERE itm_number = '" + CxxmUser.EscapeSql(this.m_itm_Number) + "'";
            ds = m_scic.ExeSqlForDataSet(strSql, "HtglDetail");
            // Controls are filled from the DataSet even when it holds no row.
            SparkFunction2.LoadChildControlValuesFromDS(parentControl, ds);

            // Returns true only when a row exists and its stored issue_bz converts to true. A
            // missing row or a false flag gives false.
            if (ds.Tables["HtglDetail"].Rows.Count > 0)
            {
                if (Convert.ToBoolean(ds.Tables["HtglDetail"].Rows[0]["issue_bz"]) == true)
                {
                    return true;
                }
            }

            return false;
        }

        public void LoadDropDownListItems(Control parentControl)
        {
            SparkFunction2.LoadDropDownListItems(parentControl, m_scic);
        }

        public string PostData(Control parentControl)
        {
            string m_re;
            DataSet ds;
            // A non-empty message from CheckNull is handed back to the caller, and nothing is
            // saved.
            m_re = SparkFunction2.CheckNull(parentControl);
            if (m_re != string.Empty)
            {
                return m_re;
            }
            else
            {
                string strSQL = "SELECT * FROM htglqkb WHERE itm_number = '" + CxxmUser.EscapeSql(m_itm_Number) + "'";
                ds = m_scic.ExeSqlForDataSet(strSQL, "Table");
                // With no row, a new one is built from the form, and itm_number is set after the
                // form copy so the form cannot replace it. Otherwise the first existing row is
                // overwritten in place.
                if (ds.Tables["Table"].Rows.Count == 0)
                {
                    DataRow dr = ds.Tables["Table"].NewRow();
                    SparkFunction2.SaveChildControlValuesToDR(parentControl, dr);
                    dr["itm_number"] = m_itm_Number;
                    ds.Tables["Table"].Rows.Add(dr);
                }
                else
                {
                    SparkFunction2.SaveChildControlValuesToDR(parentControl, ds.Tables["Table"].Rows[0]);
                }
                // Update is given the same SELECT text and table name that the fetch used.
                m_scic.Update(strSQL, "Table", ds);
                //因为要保存数据库后再跳转,而脚本是客户端执行效果的,所以此处不用SysCommon.ScriptAlert(...)调用
                return "<script>alert(\"保存成功！\");</script>";
            }
        }

        public void PostVerifyResult(bool argVerified)
        {
            string strSql;

            // Convert.ToInt32 turns true into 1 and false into 0. The statement updates every
            // htglqkb row with this itm_number.
            strSql = "UPDATE htglqkb SET issue_bz = " + Convert.ToInt32(argVerified) + " WHERE itm_number = '" + CxxmUser.EscapeSql(m_itm_Number) + "'";
            m_scic.ExeSql(strSql);
        }

        public string Gcmc
        {
            get { return m_gcmc; }
            set { m_gcmc = value; }
        }

        public string LoginType
        {
            get { return m_loginType; }
            set { m_loginType = value; }
        }
        public bool[] UserRights
        {
            get { return userRights; }
            set { userRights = value; }
        }

    }
}
