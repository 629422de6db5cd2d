/*
 * Builds the SQL text for a person grid and carries out the grid's delete, verification and
 * per-row rights checks. The constructor normalizes the operate type, stores the person-type and
 * enterprise-type URL values and the enterprise id, builds a QyAndRyUser and opens its two
 * databases; the query methods rely on UserInfo and those open connections. GetPrimaryQuery picks
 * the admin, enterprise or guest query by UserInfo.LoginType. Those builders share the person-type
 * fragments derived from RyLxURL and the role-rights lookup in WebPlatDB. SetDataGridItemAttribute
 * and VerifyItmStatusByGridCells work row by row on a grid: the first writes the shared
 * HasVerifyRight flag, and the second updates issue_bz in SCICDB.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

using MQCN.Web.Help;

namespace EntPerson.QyAndRy.BLL
{
    /// <summary>
    ///	Ryjbqk_ListBLL 的摘要说明。
    /// </summary>
    public class Ryjbqk_ListBLL
    {
        private System.Collections.Hashtable m_belongAreasHashtable;
        private string m_enterpriseID;
        private bool m_hasEditRight;
        private bool m_hasVerifyRight;
        private bool m_hasViewRight;
        /// <summary>
        /// Holds exactly "ADMIN" or "VIEW" once the constructor has run GetOperateType; AdminQuery
        /// builds a query only for "ADMIN".
        /// </summary>
        private string m_operateType;
        private string m_qylxURl;
        private string m_rylxURl;
        private QyAndRyUser userInfo;  //登陆用户信息

        public Ryjbqk_ListBLL(string loginNameStr, string operateTypeStr, string rylxUrlStr, string qylxUrlStr, string enterpriseid)
        {
            m_belongAreasHashtable = new System.Collections.Hashtable();
            // Must be assigned before GetOperateType, which calls Equals on this value, so
            // operateTypeStr may not be null.
            OperateType = operateTypeStr;

            GetOperateType();

            Enterprise_ID = enterpriseid;

            RyLxURL = rylxUrlStr;
            QyLxURL = qylxUrlStr;

            // QyAndRyUser gets the raw operateTypeStr rather than the normalized OperateType; the
            // LoginType and LoginID read by the query builders come from this object.
            UserInfo = new QyAndRyUser(loginNameStr, operateTypeStr);

            // Both connections are opened here because person and enterprise tables are queried
            // through SCICDB and role rights (QyRy_RoleRights, UserRoles) through WebPlatDB.
            UserInfo.SCICDB.Open();
            UserInfo.WebPlatDB.Open();
        }

        /// <summary>
        /// 功能:用于转义拼入SQL语句的字符串值
        /// </summary>
        private static string SqlEscape(string value)
        {
            // Doubles each single quote so the value stays one literal inside the quotes the
            // caller adds; for example O'Neil becomes O''Neil. A null value is returned as null,
            // which string concatenation renders as nothing, giving ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 功能:用于返回当系统管理员登陆该页面的查询条件
        /// </summary>
        /// <returns></returns>
        private string AdminQuery()
        {
            string query = string.Empty;
            string sql = string.Empty;
            string rylxTemp = RyLxURL;
            DataSet ds = new DataSet();

            // Two admin cases: with no enterprise-type URL, list persons of every enterprise class
            // the user's roles may edit or verify; with one, list persons of the single
            // Enterprise_ID. A null QyLxURL fails == "" and so takes the second branch.
            if (QyLxURL == "" && OperateType == "ADMIN")
            {
                // Each returned row is one (QyType, qyFl) pair granted to any of the user's roles
                // with edit or verify right; a pair granted by several roles just repeats an OR
                // term.
                sql = "select  QyType ,qyFl from QyRy_RoleRights where RoleID in(select RoleID from UserRoles where LoginID = '" + SqlEscape(UserInfo.LoginID) + "') and (Right_Edit = 1 or Right_Verify = 1)";
                ds = userInfo.WebPlatDB.ExeSqlForDataSet(sql, "QyType");

                if (ds.Tables["QyType"].Rows.Count > 0)
                {
                    // The head ends inside an open in( subquery and an open (qytype = group, which
                    // the loop closes. The GuestRyType fragment ends in "and " so it splices in
                    // front of the join condition.
                    query = "select ryjbqkb.*,d_rylx.rymc, qyjbqkb.enterp_nam from qyjbqkb, ryjbqkb,d_rylx where qyjbqkb.Enterprise_ID = ryjbqkb.Enterprise_ID AND " + GuestRyType() + " ryjbqkb.ryType = d_rylx.rydh and  ryjbqkb.enterprise_id in(select enterprise_id from qyjbqkb where (qytype =";
                    for (int i = 0; i < ds.Tables["QyType"].Rows.Count; i++)
                    {
                        // Worked example with rows (A, X) and (B, Y): the loop appends 'A' and
                        // qyFl='X') or (qytype ='B' and qyFl='Y')), and the final double
                        // parenthesis closes both the group and the in( list.
                        if (i == ds.Tables["QyType"].Rows.Count - 1)
                        {
                            query = query + "'" + SqlEscape(ds.Tables["QyType"].Rows[i][0].ToString()) + "' and qyFl='" + SqlEscape(ds.Tables["QyType"].Rows[i][1].ToString()) + "'))";
                        }
                        else
                        {
                            query = query + "'" + SqlEscape(ds.Tables["QyType"].Rows[i][0].ToString()) + "' and qyFl='" + SqlEscape(ds.Tables["QyType"].Rows[i][1].ToString()) + "') or (qytype =";
                        }
                    }
                    return query;
                }
                else
                {
                    // No granted pairs: the 1 = 2 condition makes the query match no rows.
                    return "select ryjbqkb.*, qyjbqkb.enterp_nam from qyjbqkb, ryjbqkb where qyjbqkb.Enterprise_ID = ryjbqkb.Enterprise_ID AND 1 = 2";
                }
            }
            else if (QyLxURL != "" && OperateType == "ADMIN")
            {
                // Same three-way split as GuestRyType: GLJS selects GLRY or JSRY, ZCRY selects
                // every type except those two, and any other code must match ryType exactly.
                switch (RyLxURL)
                {
                    case "GLJS":
                        rylxTemp = "(ryjbqkb.ryType ='GLRY'or ryjbqkb.ryType ='JSRY') and ";
                        break;
                    case "ZCRY":
                        rylxTemp = "(ryjbqkb.ryType <>'GLRY' and  ryjbqkb.ryType <>'JSRY') and ";
                        break;
                    default:
                        rylxTemp = "ryjbqkb.ryType='" + SqlEscape(RyLxURL) + "'and ";
                        break;
                }
                // Only the enterprise in Enterprise_ID is listed; the role-rights table is not
                // consulted on this branch.
                return "select ryjbqkb.*,d_rylx.rymc, qyjbqkb.enterp_nam from qyjbqkb, ryjbqkb,d_rylx where qyjbqkb.Enterprise_ID = ryjbqkb.Enterprise_ID AND ryjbqkb.enterprise_id = '" + SqlEscape(Enterprise_ID) + "'and  " + rylxTemp + " ryjbqkb.ryType = d_rylx.rydh";
            }
            // Reached when OperateType is not "ADMIN"; the empty string is returned as the query.
            return query;
        }

        /// <summary>
        /// 当管理员点击DataGrid的删除按钮时要执行的方法
        /// </summary>
        public void DeleteClick(DataGridCommandEventArgs e, int i)
        {
            // i is the column of the clicked row that holds Person_ID; every ryjbqkb row with that
            // id is deleted.
            string sql = " delete from ryjbqkb where Person_ID ='" + SqlEscape(e.Item.Cells[i].Text) + "'";

            //执行删除该Item的语句
            UserInfo.SCICDB.ExeSql(sql);
        }

        /// <summary>
        /// 用于得到当前用户对数据的操作类型
        /// 对数据有编辑(ADMIN)及浏览(VIEW)两种操作类型
        /// </summary>
        private void GetOperateType()
        {
            // Any value other than exactly "ADMIN" becomes "VIEW", so later checks compare against
            // just these two values.
            if (!m_operateType.Equals("ADMIN")) m_operateType = "VIEW";
        }

        /// <summary>
        /// 功能:用于返回该页面dataGrid控件的查询语句
        /// </summary>
        /// <returns></returns>
        public string GetPrimaryQuery()
        {
            // Login type chooses the builder: "管理用户" goes to AdminQuery, "企业用户" to QyQuery, and
            // any other value, including null, to GuestQuery.
            if (UserInfo.LoginType == "管理用户")
            {
                return AdminQuery();
            }
            else
                if (UserInfo.LoginType == "企业用户")
                {
                    return QyQuery();
                }
                else
                {
                    return GuestQuery(); ;
                }
        }

        /// <summary>
        /// 功能:用于返回人员类型的名称
        /// </summary>
        /// <returns></returns>
        public string GetRyTypeName()
        {
            string result = string.Empty;
            string rytype = string.Empty;
            rytype = RyLxURL;

            // Names are returned only for the admin login type; for other login types, or a code
            // not listed below, the result stays empty.
            if (UserInfo.LoginType == "管理用户")
            {
                switch (rytype)
                {
                    case "XMJL":
                        result = "项目经理";
                        break;
                    case "ZCJZ":
                        result = "注册建筑师";
                        break;
                    case "ZCJL":
                        result = "监理从业人员";
                        break;
                    case "ZCJG":
                        result = "注册结构师";
                        break;
                    case "ZCZJ":
                        result = "注册造价师";
                        break;
                    case "DLRY":
                        result = "招标代理专业人员";
                        break;
                    case "ZPJL":
                        result = "自聘项目经理";
                        break;
                    case "JSRY":
                        result = "技术人员";
                        break;
                    case "GLRY":
                        result = "管理人员";
                        break;
                    case "GLJS":
                        result = "管理技术人员";
                        break;
                    case "ZCRY":
                        result = "注册人员";
                        break;

                }
            }
            return result;
        }

        /// <summary>
        /// 功能:用于返回当外部用户登陆该页面的查询条件
        /// </summary>
        /// <returns></returns>
        private string GuestQuery()
        {
            string sql = string.Empty;
            string query = string.Empty;
            // Unlike AdminQuery, view right also counts here, and the enterprise-type URL plays no
            // part.
            string rylx = GuestRyType();
            DataSet ds = new DataSet();

            sql = "select  QyType,qyFl from QyRy_RoleRights where RoleID in(select RoleID from UserRoles where LoginID = '" + SqlEscape(UserInfo.LoginID) + "') and (Right_View =1 or Right_Edit = 1 or Right_Verify = 1)";
            ds = userInfo.WebPlatDB.ExeSqlForDataSet(sql, "QyType");
            if (ds.Tables["QyType"].Rows.Count > 0)
            { 
                query = "select ryjbqkb.*, d_rylx.rymc, qyjbqkb.enterp_nam from qyjbqkb, ryjbqkb,d_rylx where qyjbqkb.Enterprise_ID = ryjbqkb.Enterprise_ID AND " + rylx + " ryjbqkb.ryType = d_rylx.rydh and  ryjbqkb.enterprise_id in(select enterprise_id from qyjbqkb where (qytype =";
                for (int i = 0; i < ds.Tables["QyType"].Rows.Count; i++)
                {
                    if (i == ds.Tables["QyType"].Rows.Count - 1)
                    {
                        query = query + "'" + SqlEscape(ds.Tables["QyType"].Rows[i][0].ToString()) + "' and qyFl='" + SqlEscape(ds.Tables["QyType"].Rows[i][1].ToString()) + "'))";
                    }
                    else
                    {
                        query = query + "'" + SqlEscape(ds.Tables["QyType"].Rows[i][0].ToString()) + "' and qyFl='" + SqlEscape(ds.Tables["QyType"].Rows[i][1].ToString()) + "') or (qytype =";
                    }
                }

                // The filter is appended after the closed in( list, so it narrows the granted
                // enterprises to one. A null Enterprise_ID is not equal to "" and adds a filter on
                // ''.
                if (Enterprise_ID != "") query = query + " and ryjbqkb.Enterprise_ID = '" + SqlEscape(Enterprise_ID) + "'";

                return query;
            }
            else
            {
                // No granted pairs gives a query that matches no rows.
                return "select ryjbqkb.*, qyjbqkb.enterp_nam from qyjbqkb, ryjbqkb where qyjbqkb.Enterprise_ID = ryjbqkb.Enterprise_ID AND 1 = 2";
            }
        }

        string GuestRyType()
        {
            // Returns a condition ending in "and " for splicing in front of the next condition;
            // AdminQuery's first branch and GuestQuery both use it.
            switch (RyLxURL)
            {
                case "GLJS":
                    return "(ryjbqkb.ryType ='GLRY'or ryjbqkb.ryType ='JSRY') and ";
                case "ZCRY":
                    return "(ryjbqkb.ryType <>'GLRY' and  ryjbqkb.ryType <>'JSRY') and ";
                default:
                    return "ryjbqkb.ryType='" + SqlEscape(RyLxURL) + "'and ";
            }
        }

        /// <summary>
        /// 功能:用于加载下拉框控件
        /// </summary>
        /// <param name="argDropDownList">要加载的下拉框</param>
        public void LoadDropDownListItems(DropDownList argDropDownList)
        {
            string query = string.Empty;
            // The control ID is compared upper-cased, so its case does not matter; an unmatched ID
            // leaves query empty and still passes it on.
            switch (argDropDownList.ID.ToUpper())
            {
                case "DROPDOWNLIST_QUALIGRADE":
                    query = "select distinct mana_grade from d_ProjManaGrad";
                    break;
                case "DROPDOWNLIST_ZY":
                    query = "select distinct embark_name from d_EmbarkSubj";
                    break;
            }
            SparkFunction2.LoadDropDownListItems(query, argDropDownList, UserInfo.SCICDB);
        }

        /// <summary>
        /// 功能:用于返回当企业用户登陆该页面的查询条件
        /// </summary>
        /// <returns></returns>
        private string QyQuery()
        {
            string sql = string.Empty;
            string enterprise_id = string.Empty;
            string rylx = string.Empty;

            // The enterprise comes from the qyjbqkb row whose LoginId is the logged-in user; the
            // Enterprise_ID property is not used in this query.
            sql = "select Enterprise_id from qyjbqkb where LoginId = '" + SqlEscape(UserInfo.LoginID) + "'";
            enterprise_id = UserInfo.SCICDB.ExeSqlForString(sql);

            switch (RyLxURL)
            {
                case "GLJS":
                    rylx = "(ryjbqkb.ryType ='GLRY'or ryjbqkb.ryType ='JSRY') and ";
                    break;
                case "ZCRY":
                    rylx = "(ryjbqkb.ryType <>'GLRY' and  ryjbqkb.ryType <>'JSRY') and ";
                    break;
                default:
                    // This default fragment names RyType without the ryjbqkb prefix, unlike the
                    // other builders.
                    rylx = "RyType = '" + SqlEscape(RyLxURL) + "' and ";
                    break;
            }

            return "select ryjbqkb.*,d_rylx.rymc, qyjbqkb.enterp_nam from ryjbqkb, d_rylx, qyjbqkb  where qyjbqkb.Enterprise_ID = ryjbqkb.Enterprise_ID AND (ryjbqkb.ryType = d_rylx.rydh) and  " + rylx + " ryjbqkb.Enterprise_id = '" + SqlEscape(enterprise_id) + "'";
        }

        public void SetDataGridItemAttribute(DataGridItemEventArgs e, int ItemNum)
        {
            // ItemNum is the column of the row that holds the enterprise id. qyFl and QyType are
            // read with two separate queries and then used as the key into the user's role rights.
            string sql_zz = "select qyFl from qyjbqkb where enterprise_ID = '" + SqlEscape(e.Item.Cells[ItemNum].Text) + "'";
            string qyfl_zz = UserInfo.SCICDB.ExeSqlForString(sql_zz);
            sql_zz = "select QyType from qyjbqkb where enterprise_ID = '" + SqlEscape(e.Item.Cells[ItemNum].Text) + "'";
            string qytype_zz = UserInfo.SCICDB.ExeSqlForString(sql_zz);
            sql_zz = "select right_verify from QyRy_RoleRights where RoleId in (select RoleId from UserRoles where loginID = '" + SqlEscape(UserInfo.LoginID) + "') and qyfl ='" + SqlEscape(qyfl_zz) + "' and qyType = '" + SqlEscape(qytype_zz) + "'";

            string hasVerifyRight_vp = UserInfo.WebPlatDB.ExeSqlForString(sql_zz);
            // Only the exact string "True" grants the right; no matching row or any other text
            // clears it. HasVerifyRight is one shared flag, so it reflects only the last call's
            // row and must be read before the next row is processed.
            if (hasVerifyRight_vp == "True") HasVerifyRight = true; else HasVerifyRight = false;

        }

        // 函数功能：根据DataGrid中单元格中的数据更新项目的审核状态
        public string VerifyItmStatusByGridCells(SkySword.Web.UI.PowerDataGrid MyDataGrid)
        {
            string sql = string.Empty;
            DataSet ds = new DataSet();

            int itmCount = MyDataGrid.Items.Count;
            // An empty grid returns an empty string, so the caller gets no alert script.
            if (itmCount <= 0)
            {
                return string.Empty;
            }

            for (int i = 0; i < itmCount; i++)
            {
                // Each row must contain the _CheckBox_rysh control, because the cast result is
                // used directly; Person_ID is read from cell 0.
                CheckBox cb = (CheckBox)MyDataGrid.Items[i].FindControl("_CheckBox_rysh");
                bool check_bz = cb.Checked;
                string person_id = MyDataGrid.Items[i].Cells[0].Text;
                sql = "select issue_bz from ryjbqkb where Person_ID='" + SqlEscape(person_id) + "';";
                ds = userInfo.SCICDB.ExeSqlForDataSet(sql, "ryjbqkb");
                // Persons no longer present in ryjbqkb are skipped.
                if (ds.Tables["ryjbqkb"].Rows.Count == 0) continue;

                // The stored flag is compared as text with bool.ToString(), that is "True" or
                // "False"; an update runs only when the two differ, so unchanged rows cause no
                // write.
                if (ds.Tables["ryjbqkb"].Rows[0]["issue_bz"].ToString() != check_bz.ToString())
                {
                    if (check_bz)
                    {
                        // Checking records the verifier's LoginID and the current time, which is
                        // put into the SQL as text in the current culture's date format.
                        sql = " update ryjbqkb set issue_bz = 1,check_man = '" + SqlEscape(userInfo.LoginID) + "',check_date = '" + DateTime.Now + "' where Person_ID='" + SqlEscape(person_id) + "';";
                    }
                    else
                    {
                        // Unchecking clears the verifier and date as well as the flag.
                        sql = " update  ryjbqkb set issue_bz = 0,check_man = NULL,check_date = NULL where Person_ID='" + SqlEscape(person_id) + "';";
                    }

                    userInfo.SCICDB.ExeSql(sql);
                }

            }

            // The returned string is a script block that shows a completion alert when written
            // into the page.
            return "<script>alert(\"更新审核状态操作完成！\");</script>";
        }

        #region Properties

        /// <summary>
        /// 存储企业所属的行政区划代码数组
        /// </summary>
        public System.Collections.Hashtable BelongAreasHashtable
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

        /// <summary>
        /// 企业的编号
        /// </summary>
        public string Enterprise_ID
        {
            get
            {
                // Used by AdminQuery's enterprise branch and as an optional filter in GuestQuery;
                // QyQuery looks up its own enterprise id instead.
                return m_enterpriseID;
            }
            set
            {
                m_enterpriseID = value;
            }
        }

        /// <summary>
        ///当前用户是否有编辑人员的权限
        /// </summary>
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

        /// <summary>
        ///返回当前用户是否有审核人员的权限
        /// </summary>
        public bool HasVerifyRight
        {
            get { return this.m_hasVerifyRight; }
            set { this.m_hasVerifyRight = value; }
        }
        /// <summary>
        ///当前用户是否有浏览人员的权限
        /// </summary>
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

        /// <summary>
        /// 从QueryString传递进来的表示用户操作类型的变量值：Admin(编辑)或View(浏览)
        /// </summary>
        public string OperateType
        {
            get
            {
                return m_operateType;
            }
            set
            {
                // Stores any value; only the constructor normalizes it to ADMIN or VIEW.
                m_operateType = value;
            }
        }

        /// <summary>
        /// 企业类型的URL
        /// </summary>
        public string QyLxURL
        {
            get
            {
                // Whether this is empty picks the AdminQuery branch.
                return m_qylxURl;
            }
            set
            {
                m_qylxURl = value;
            }
        }

        /// <summary>
        /// 人员类型的URL
        /// </summary>
        public string RyLxURL
        {
            get
            {
                // Person-type code that GuestRyType, AdminQuery and QyQuery turn into a ryType
                // condition and that GetRyTypeName maps to a display name.
                return m_rylxURl;
            }
            set
            {
                m_rylxURl = value;
            }
        }

        /// <summary>
        /// 登陆用户的信息
        /// </summary>
        public QyAndRyUser UserInfo
        {
            get
            {
                return userInfo;
            }
            set
            {
                userInfo = value;
            }
        }


        #endregion
    }
}
