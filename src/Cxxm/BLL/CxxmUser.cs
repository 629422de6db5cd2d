/*
 * Loads the signed-in user's ID and type from the database named by the ConnWebPlat setting, and
 * works out which view, edit and verify rights that user has for a given information type. The
 * constructor opens its DBOperator and then runs the user lookup at once, so the connection stays
 * open until Dispose closes it, and GetUserRights reuses it. Each page-level class in this
 * namespace builds one instance, copies LoginType and often LoginID from it, and calls its Dispose
 * from its own Dispose. EscapeSql is shared by those classes for quoting values into SQL text.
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


namespace EntPerson.Cxxm.BLL
{
    /// <summary>
    /// CxxmUser 的摘要说明
    /// </summary>
    public class CxxmUser
    {
        private string m_loginName;
        private string m_loginID;
        private string m_loginType;
        private DBOperator m_webPlat;
        public CxxmUser(object objLoginName)
        {
            // 获取用户代码，类型
            if (objLoginName == null)
                m_loginName = "GUEST";
            else
                m_loginName = (string)objLoginName;

            // The setting passes through CheckNullToEmpty and DecodeConnectionString before it
            // becomes the operator's connection string. Open must run before GetUserInfo below,
            // because that method queries through the same operator.
            string strTemp = System.Configuration.ConfigurationSettings.AppSettings["ConnWebPlat"];
            strTemp = MQCN.Web.Help.SparkFunction2.CheckNullToEmpty(strTemp);
            strTemp = MQCN.Web.Help.SparkFunction2.DecodeConnectionString(strTemp);
            m_webPlat = DBOperatorFactory.GetDBOperator(strTemp);
            m_webPlat.Open();

            GetUserInfo();
        }

        public void Dispose()
        {
            m_webPlat.Close();
        }

        public void GetGuestRights()
        {

        }

        /// <summary>
        /// Doubles each single quote, so a'b becomes a''b and the value stays inside one quoted SQL
        /// literal. Null comes back as null.
        /// </summary>
        internal static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        // function
        private void GetUserInfo()
        {
            // 获取用户ID，用户类型
            string strSQL = "SELECT LoginID, UserType FROM UserInfo WHERE LoginName = '" + EscapeSql(m_loginName) + "'";
            // When no UserInfo row matches, m_loginID and m_loginType stay null. When several rows
            // match, only the first is read.
            DataSet ds = m_webPlat.ExeSqlForDataSet(strSQL, "UserInfo");
            if (ds.Tables["UserInfo"].Rows.Count > 0)
            {
                m_loginID = ds.Tables["UserInfo"].Rows[0]["LoginID"].ToString();
                m_loginType = ds.Tables["UserInfo"].Rows[0]["UserType"].ToString();
            }
        }

        public bool[] GetUserRights(string cxxmInfoType)
        {
            // Index 0 is view, 1 is edit and 2 is verify. All three start false.
            bool[] re = new bool[3];

            //从WebPlat查询此用户组对于此信息的权限
            if (this.m_loginType == "管理用户")
            {
                string strSql = "SELECT * FROM Cxxm_RoleRights WHERE RoleID IN (SELECT RoleID FROM UserRoles WHERE LoginID = " + m_loginID + ") AND CxxmInfoType = '" + EscapeSql(cxxmInfoType) + "'";
                DataSet ds = m_webPlat.ExeSqlForDataSet(strSql, "Table");
                // Rights from every matching role are OR-ed together. For example, a role granting
                // only view plus a role granting only edit gives {true, true, false}.
                for (int i = 0; i < ds.Tables["Table"].Rows.Count; i++)
                {
                    if (Convert.ToBoolean(ds.Tables["Table"].Rows[i]["Right_View"]))
                    {
                        re[0] = true;
                    }
                    if (Convert.ToBoolean(ds.Tables["Table"].Rows[i]["Right_Edit"]))
                    {
                        re[1] = true;
                    }
                    if (Convert.ToBoolean(ds.Tables["Table"].Rows[i]["Right_Verify"]))
                    {
                        re[2] = true;
                    }
                }
                return re;
            }
            else
            {
                // Any other type, including the null left when no UserInfo row was found, gets
                // {true, false, false}.
                re[0] = true;       //个人用户只能查看信息
                return re;
            }
        }

        // property
        public string LoginName
        {
            get { return m_loginName; }
            set { m_loginName = value; }
        }
        public string LoginID
        {
            get { return m_loginID; }
            set { m_loginID = value; }
        }
        public string LoginType
        {
            get { return m_loginType; }
            set { m_loginType = value; }
        }
    }
}
