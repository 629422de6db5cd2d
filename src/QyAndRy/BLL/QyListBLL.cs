/*
 * Builds the row-selection SQL for the enterprise list in table qyjbqkb according to who is logged
 * in, and carries out the list page's delete and verification actions. Each constructor normalizes
 * the operate type, creates a QyAndRyUser that holds the SCICDB and WebPlatDB connections, and
 * opens both of them. Every query afterwards runs through those two handles, and Dispose passes
 * the user object to its own Dispose. GetPrimaryQuery picks the administrator, enterprise or guest
 * query by LoginType. The administrator and guest paths look up in WebPlatDB the BelongArea values
 * that the user's roles may see and turn them into an IN list. Text from the user object, the grid
 * cells and the stored areas is passed through SqlEscape before it is placed in SQL.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

using System.Configuration;
using System.Collections;
using System.Web.UI;

using MQCN.Web.Help;
using SkySword.Web.UI;
 

namespace EntPerson.QyAndRy.BLL
{
	/// <summary>
	/// 企业基本情况库 的摘要说明。
	/// </summary>
	public class QyListBLL
    {
        /// <summary>
        /// Scratch table keyed and valued by BelongArea, filled while AdminQuery or GuestQuery
        /// build their IN list.
        /// </summary>
        private Hashtable m_belongAreasHashtable;
        private string m_connectionString;
        private bool m_hasEditRight;
        private bool m_hasVerifyRight;
        private bool m_hasViewRight;
        /// <summary>
        /// Holds either "ADMIN" or "VIEW" after construction, because GetOperateType turns every
        /// other value into "VIEW".
        /// </summary>
        private string m_operateType;
        /// <summary>
        /// Enterprise type code, such as "SZQY" or "19A". It filters the administrator and guest
        /// queries on QyType, and qyTypeName maps it to a display name.
        /// </summary>
        private string m_qylxURl;
        private QyAndRyUser userInfo;

        /// <summary>
        /// Takes the enterprise type from the user's own QyType. operateTypeStr must not be null,
        /// because GetOperateType calls Equals on it.
        /// </summary>
        public QyListBLL(string loginNameStr, string operateTypeStr)
        {
            m_belongAreasHashtable = new Hashtable();
            // OperateType must be assigned before GetOperateType runs, because that method reads
            // the value and may overwrite it.
            OperateType = operateTypeStr;
            GetOperateType();
            userInfo = new QyAndRyUser(loginNameStr, operateTypeStr);
            QyLxURL = UserInfo.QyType;
            // Decodes the ConnSCIC app setting into ConnectionString for callers that read it.
            ConnectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);

            userInfo.SCICDB.Open();
            userInfo.WebPlatDB.Open();
        }



        /// <summary>
        /// Same as the other constructor, except that the enterprise type comes from qylxUrlStr
        /// instead of the user's QyType.
        /// </summary>
        public QyListBLL(string loginNameStr, string operateTypeStr, string qylxUrlStr)
        {
            m_belongAreasHashtable = new Hashtable();
            OperateType = operateTypeStr;
            GetOperateType();
            userInfo = new QyAndRyUser(loginNameStr, operateTypeStr);
            QyLxURL = qylxUrlStr;
            ConnectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);

            userInfo.SCICDB.Open();
            userInfo.WebPlatDB.Open();
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal; for example
        /// a'b becomes a''b. A null value stays null.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Query for administrators. It collects the BelongArea of every role row for this login
        /// that grants edit or verify right for the current QyLxURL, then restricts qyjbqkb to
        /// those areas.
        /// </summary>
        private string AdminQuery()
        {
            string sql = "select BelongArea from QyRy_RoleRights where RoleID in(select RoleID from UserRoles where LoginID = '" +
                             SqlEscape(UserInfo.LoginID) + "') and (Right_Edit = 1 or Right_Verify = 1) and QyType ='" + SqlEscape(QyLxURL) + "'";
            DataSet ds = new DataSet();
            ds = userInfo.WebPlatDB.ExeSqlForDataSet(sql, "tableArea");
            string retStr = string.Empty;

            // With areas A and B the result ends in BelongArea in('A','B'). Each row adds a quoted
            // value and a comma, and the last row closes the list with a parenthesis instead of
            // the comma.
            if (ds.Tables["tableArea"].Rows.Count > 0)
            {
                retStr = "select * from qyjbqkb where QyType ='" + SqlEscape(QyLxURL) + "'and BelongArea in(";
                
                for (int i = 0; i < ds.Tables["tableArea"].Rows.Count; i++)
                {
                    m_belongAreasHashtable[ds.Tables["tableArea"].Rows[i][0].ToString()] = ds.Tables["tableArea"].Rows[i][0].ToString();
                    if (i == (ds.Tables["tableArea"].Rows.Count - 1))
                    {
                        retStr = retStr + "'" + SqlEscape(ds.Tables["tableArea"].Rows[i][0].ToString()) + "')";
                    }
                    else
                    {
                        retStr = retStr + "'" + SqlEscape(ds.Tables["tableArea"].Rows[i][0].ToString()) + "',";
                    }
                }
            }
            else
            {
                // When no role rows match, the query uses in(''), which matches only rows whose
                // BelongArea is an empty string.
                retStr = "select * from qyjbqkb where QyType ='" + SqlEscape(QyLxURL) + "'and BelongArea in('')";
            }
            m_belongAreasHashtable.Clear();
            return retStr;
        }

        /// <summary>
        /// Deletes the qyjbqkb row whose Enterprise_ID is the text of cell i in the clicked grid
        /// row; the caller chooses which column holds the key.
        /// </summary>
        public void DeleteClick(DataGridCommandEventArgs e, int i)
        {
            string sql = " delete from qyjbqkb where Enterprise_ID ='"
                + SqlEscape(e.Item.Cells[i].Text) + "'";

            UserInfo.SCICDB.ExeSql(sql);


        }

        public void Dispose()
        {
            userInfo.Dispose();
        }

        /// <summary>
        /// Returns the Enterprise_ID registered to the logged-in LoginID, as the text returned by
        /// ExeSqlForString.
        /// </summary>
        public string GetEnterprise_ID()
        {
            string sql = "select Enterprise_ID from qyjbqkb where LoginID = '" + SqlEscape(UserInfo.LoginID) + "'";
            return UserInfo.SCICDB.ExeSqlForString(sql);
        }

        /// <summary>
        /// Keeps "ADMIN" only when it is written exactly that way, because the comparison is
        /// case-sensitive; any other value becomes "VIEW".
        /// </summary>
        private void GetOperateType()
        {
            if (!m_operateType.Equals("ADMIN"))
            {
                m_operateType = "VIEW";
            }
        }

        /// <summary>
        /// Chooses the list query by LoginType. Administrators get AdminQuery, enterprise users get
        /// every qyjbqkb row with no type filter, and any other login type falls through to
        /// GuestQuery.
        /// </summary>
        public string GetPrimaryQuery()
        {
            if (UserInfo.LoginType == "管理用户")
            {
                return AdminQuery();
            }
            else if (UserInfo.LoginType == "企业用户")
            {
                return "select * from qyjbqkb ";
            }
            else
            {
                return GuestQuery();
            }
        }

        /// <summary>
        /// Same shape as AdminQuery, but the areas come from role rows with Right_View = 1 instead
        /// of edit or verify right.
        /// </summary>
        private string GuestQuery()
        {
            string sql = "select BelongArea from QyRy_RoleRights where RoleID in(select RoleID from UserRoles where LoginID = '" +
                      SqlEscape(userInfo.LoginID) + "') and Right_View = 1 and QyType ='" + SqlEscape(QyLxURL) + "'";
            DataSet ds = new DataSet();
            ds = userInfo.WebPlatDB.ExeSqlForDataSet(sql, "tableArea");
            string retStr = string.Empty;

            if (ds.Tables["tableArea"].Rows.Count > 0)
            {
                retStr = "select * from qyjbqkb where QyType ='" + SqlEscape(QyLxURL) + "'and BelongArea in(";
                for (int i = 0; i < ds.Tables["tableArea"].Rows.Count; i++)
                {
                    m_belongAreasHashtable[ds.Tables["tableArea"].Rows[i][0].ToString()] = ds.Tables["tableArea"].Rows[i][0].ToString();
                    if (i == (ds.Tables["tableArea"].Rows.Count - 1))
                    {
                        retStr = retStr + "'" + SqlEscape(ds.Tables["tableArea"].Rows[i][0].ToString()) + "')";
                    }
                    else
                    {
                        retStr = retStr + "'" + SqlEscape(ds.Tables["tableArea"].Rows[i][0].ToString()) + "',";
                    }
                }
            }
            else
            {
                retStr = "select * from qyjbqkb where QyType ='" + SqlEscape(QyLxURL) + "'and BelongArea in('')";
            }
            m_belongAreasHashtable.Clear();
            return retStr;

        }

        /// <summary>
        /// Returns true only for the administrator and enterprise login types; every other login
        /// type, including those served by GuestQuery, returns false.
        /// </summary>
        public bool IsLoginTypeValidate()
        {
            if ((UserInfo.LoginType == "管理用户") || (UserInfo.LoginType == "企业用户"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps the QyLxURL code to its Chinese display name. An unknown code, or null, returns an
        /// empty string.
        /// </summary>
        public string qyTypeName()
        {
            switch (QyLxURL)
            {
                case "SZQY":
                    return "市政施工企业";
                case "FJQY":
                    return "房建施工企业";
                case "JLQY":
                    return "监理企业";
                case "KCQY":
                    return "勘察企业";
                case "SJQY":
                    return "设计企业";
                case "ZJZX":
                    return "造价咨询企业";
                case "ZBDL":
                    return "招投标代理机构";
                case "JCJG":
                    return "检测机构";
                case "FCQY":
                    return "房地产企业";
                case "YLLH":
                    return "园林绿化企业";
                case "GLQY":
                    return "工程勘察零星业务待备案企业";
                case "QTQY":
                    return "拆房迁移清理企业";

                case "24A":
                    return "管廊企业";

                case "06A":
                    return "供热企业";


                case "00A":
                    return "燃气企业";

                case "04A":
                    return "供水企业";

                case "19A":
                    return "建筑施工企业";
            }
            return string.Empty;


        }

        /// <summary>
        /// Per-row check for the grid, where cell ItemNum must hold the row's BelongArea.
        /// HasVerifyRight becomes true only when the text returned for right_verify is "True", and
        /// each call overwrites the value set for the previous row.
        /// </summary>
        public void SetDataGridItemAttribute(DataGridItemEventArgs e, int ItemNum)
        {
            string sql = "select right_verify from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '" +
                             SqlEscape(UserInfo.LoginID) + "') and BelongArea ='" + SqlEscape(e.Item.Cells[ItemNum].Text) + "' and qyType = '" + SqlEscape(QyLxURL) + "'";

            string strTemp = UserInfo.WebPlatDB.ExeSqlForString(sql);
            if (strTemp == "True")
            {
                HasVerifyRight = true;
            }
            else
            {
                HasVerifyRight = false;
            }

        }

        /// <summary>
        /// Writes the verification checkbox of every grid row back to qyjbqkb. Cell 1 must hold the
        /// Enterprise_ID, and each row must contain a CheckBox with the ID _CheckBox_Qysh.
        /// </summary>
        public string VerifyItmStatusByGridCells(PowerDataGrid MyDataGrid)
        {
            string sql = string.Empty;
            DataSet ds=new DataSet();

            int iRowCount = MyDataGrid.Items.Count;
            // An empty grid runs no queries and returns an empty string instead of the alert
            // script.
            if (iRowCount <= 0)
            {
                return string.Empty;
            }

            for (int i = 0; i < iRowCount; i++)
            {
                CheckBox _CheckBox = (CheckBox)MyDataGrid.Items[i].FindControl("_CheckBox_Qysh");
                bool _Checked = _CheckBox.Checked;
                string _CheckBoxValue = MyDataGrid.Items[i].Cells[1].Text;

                //更新审核状态
                sql = "select issue_bz from qyjbqkb where Enterprise_ID='" + SqlEscape(_CheckBoxValue) + "';";                    
                ds = userInfo.SCICDB.ExeSqlForDataSet(sql, "qyjbqkb");

                // Only changed rows are written: the stored issue_bz text is compared with the
                // checkbox's "True" or "False", and Rows[0] requires the Enterprise_ID to exist.
                // For example, a checked box on a row whose stored text is "False" sets issue_bz
                // to 1, check_man to this LoginID and check_date to the current time. An unchecked
                // box on a changed row sets issue_bz to 0 and clears check_man and check_date.
                if (ds.Tables["qyjbqkb"].Rows[0]["issue_bz"].ToString() != _Checked.ToString())
                {


                    if (_Checked)
                    {
                        // check_date is written as the default text of DateTime.Now, so its format
                        // follows the server's current culture.
                        sql= " update qyjbqkb set issue_bz = 1,check_man = '" + SqlEscape(UserInfo.LoginID) + "',check_date = '" + System.DateTime.Now + "' where Enterprise_ID='" + SqlEscape(_CheckBoxValue) + "';";
                    }
                    else
                    {
                        sql = " update  qyjbqkb set issue_bz = 0,check_man = NULL,check_date = NULL where Enterprise_ID='" + SqlEscape(_CheckBoxValue) + "';";
                    }
                    UserInfo.SCICDB.ExeSql(sql);
                }
            }
            // The caller receives a script block that shows a completion alert when it is written
            // to the page.
            return "<script>alert(\"更新审核状态操作完成！\");</script>";
        }

        public Hashtable BelongAreasHashtable
        {
            get
            {
                return m_belongAreasHashtable;
            }
            set
            {
                m_belongAreasHashtable = value;
            }
        }

        public string ConnectionString
        {
            get
            {
                return m_connectionString;
            }
            set
            {
                m_connectionString = value;
            }
        }

        public bool HasEditRight
        {
            get
            {
                return m_hasEditRight;
            }
            set
            {
                m_hasEditRight = value;
            }
        }

        public bool HasVerifyRight
        {
            get
            {
                return m_hasVerifyRight;
            }
            set
            {
                m_hasVerifyRight = value;
            }
        }

        public bool HasViewRight
        {
            get
            {
                return m_hasViewRight;
            }
            set
            {
                m_hasViewRight = value;
            }
        }

        public string OperateType
        {
            get
            {
                return m_operateType;
            }
            set
            {
                m_operateType = value;
            }
        }

        public string QyLxURL
        {
            get
            {
                return m_qylxURl;
            }
            set
            {
                m_qylxURl = value;
            }
        }

        /// <summary>
        /// Read-only property: this instance creates the user object, and with it the two
        /// connections, in its constructor.
        /// </summary>
        public QyAndRyUser UserInfo
        {
            get
            {
                return userInfo;
            }
        }
    }
}
