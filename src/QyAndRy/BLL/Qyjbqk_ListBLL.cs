/*
 * Builds the list-page queries and runs the list actions for enterprise records. Each constructor
 * creates a QyAndRyUser and opens its SCIC and WebPlat database handles, and every later method
 * works through those handles via UserInfo. GetPrimaryQuery picks the SQL by login type. Admin and
 * guest logins get an IN list of Qyfl values taken from the user's role rights in WebPlat.
 * DeleteClick removes an enterprise, its people and their linked rows across many SCIC tables,
 * then its WebPlat login records. Dispose hands cleanup to the user object.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using MQCN.Web.Help;
using SkySword.Web.UI;

namespace EntPerson.QyAndRy.BLL
{
	/// <summary>
	/// Qyjbqk_ListBLL 的业务逻辑
	/// </summary>
	public class Qyjbqk_ListBLL
	{
        #region =========================================构造==========================================

		/// <summary>
		/// Takes the enterprise type code from the user object. OperateType must be assigned before
		/// GetOperateType runs, because that method reads the backing field directly.
		/// </summary>
		public Qyjbqk_ListBLL(string loginNameStr, string operateTypeStr)
        {
            OperateType = operateTypeStr;
            // Normalizes the operate type so the stored value is either ADMIN or VIEW. A null
            // operate type would throw here, because Equals is called on it.
            GetOperateType();

            UserInfo = new QyAndRyUser(loginNameStr, operateTypeStr);
            QyLxURL = UserInfo.QyType;
            // ConnectionString is only stored. The queries in this class all go through UserInfo's
            // two database handles instead.
            ConnectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);

            // Both handles are opened here and stay open for the life of this object. Dispose
            // passes cleanup to the user object.
            UserInfo.SCICDB.Open();
            UserInfo.WebPlatDB.Open();
        }

        /// <summary>
        /// Works like the first constructor, except that the type code comes from the caller
        /// instead of the user object.
        /// </summary>
        public Qyjbqk_ListBLL(string loginNameStr, string operateTypeStr, string qylxUrlStr)
        {
            OperateType = operateTypeStr;
            GetOperateType();

            UserInfo = new QyAndRyUser(loginNameStr, operateTypeStr);
            QyLxURL = qylxUrlStr;
            ConnectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);

            UserInfo.SCICDB.Open();
            UserInfo.WebPlatDB.Open();
        }
        #endregion =======================================end==========================================

        #region ==========================================共性函数======================================

        /// <summary>
        /// Builds the admin list query in two steps. First it reads from WebPlat the distinct Qyfl
        /// values for which any of the user's roles has a view, edit or verify right on the current
        /// type code. Then it turns those values into an IN list over qyjbqkb. For example, rows A
        /// and B give "... QyType ='X'and Qyfl in('A','B')".
        /// </summary>
        private string AdminQuery()
        {
            string strSql = "select distinct Qyfl from QyRy_RoleRights where RoleID in"
                          + "(select RoleID from UserRoles where LoginID = '" + UserInfo.LoginID
                          + "') and (Right_View = 1 or Right_Edit = 1 or Right_Verify = 1) and QyType ='" + EscapeSql(QyLxURL)
                          + "'";
            DataSet objDs = new DataSet();
            objDs = userInfo.WebPlatDB.ExeSqlForDataSet(strSql, "Qyfl");

            string strSql1 = string.Empty;
            if (objDs.Tables["Qyfl"].Rows.Count > 0)
            {
                strSql1 = "select * from qyjbqkb where QyType ='" + EscapeSql(QyLxURL) + "'and Qyfl in(";
                for (int i = 0; i < objDs.Tables["Qyfl"].Rows.Count; i++)
                {
                    // The last value closes the list with a parenthesis instead of a comma, so a
                    // single row gives in('A').
                    if (i == objDs.Tables["Qyfl"].Rows.Count - 1)
                    {
                        strSql1 = strSql1 + "'" + objDs.Tables["Qyfl"].Rows[i][0].ToString() + "')";
                    }
                    else
                    {
                        strSql1 = strSql1 + "'" + objDs.Tables["Qyfl"].Rows[i][0].ToString() + "',";
                    }
                }
                return strSql1;
            }
            else
            {
                // The condition 1=2 is never true, so when the user has no matching rights the
                // grid gets qyjbqkb's columns with no rows, instead of every enterprise.
                return "select * from qyjbqkb where 1=2";

            }
        }

        /// <summary>
        /// 删除点击事件
        /// </summary>
        /// <param name="argEnterpriseID">企业ID</param>
        public void DeleteClick(string argEnterpriseID)
        {
            // The ID is escaped once here. That escaped form is used in every statement below and
            // in the IndexOf marker checks.
            argEnterpriseID = EscapeSql(argEnterpriseID);

            //取出所有人员及各个企业进行删除
            string strSql = "SELECT Person_ID FROM ryjbqkb WHERE Enterprise_ID = '" + argEnterpriseID + "'";

            DataSet MyPerson_DataSet = UserInfo.SCICDB.ExeSqlForDataSet(strSql, "Table");
            for (int i = 0; i < MyPerson_DataSet.Tables[0].Rows.Count; i++)
            {
                // All six person tables are cleared in one batch statement, before any project
                // link that points at the person is cleared.
                strSql = "DELETE FROM ryjbqkb WHERE Person_ID = '"
                         + MyPerson_DataSet.Tables[0].Rows[i][0].ToString()
                         + "';DELETE FROM ryglzsb WHERE Person_ID = '"
                         + MyPerson_DataSet.Tables[0].Rows[i][0].ToString()
                         + "';DELETE FROM prize_person WHERE Person_ID = '"
                         + MyPerson_DataSet.Tables[0].Rows[i][0].ToString()
                         + "';DELETE FROM penalty_person WHERE Person_ID = '"
                         + MyPerson_DataSet.Tables[0].Rows[i][0].ToString()
                         + "';DELETE FROM zlaccident_person WHERE Person_ID = '"
                         + MyPerson_DataSet.Tables[0].Rows[i][0].ToString()
                         + "';DELETE FROM aqaccident_person WHERE Person_ID = '"
                         + MyPerson_DataSet.Tables[0].Rows[i][0].ToString()
                         + "'";
                UserInfo.SCICDB.ExeSql(strSql);

                // A marker inside the person ID picks which set of columns in cxxmjbqkb to clear.
                // Because the check is IndexOf > 0, the marker must appear after the first
                // character. For example, an ID containing XMJL clears the xmjl columns wherever
                // xmjlid matches. An ID with none of the four markers reaches continue and skips
                // the update.
                if (MyPerson_DataSet.Tables[0].Rows[i][0].ToString().IndexOf("XMJL") > 0)
                {
                    strSql = "UPDATE cxxmjbqkb SET xmjlid = NULL, xmjl = NULL, xmjlzzzsh = NULL, xmjldh = NULL WHERE xmjlid = '" 
                        + MyPerson_DataSet.Tables[0].Rows[i][0].ToString() + "'";
                }
                else if (MyPerson_DataSet.Tables[0].Rows[i][0].ToString().IndexOf("ZCJL") > 0)
                {
                    strSql = "UPDATE cxxmjbqkb SET jlgcsid = NULL, jldwfzr = NULL, jldwfzrdh = NULL WHERE jlgcsid = '" 
                        + MyPerson_DataSet.Tables[0].Rows[i][0].ToString() + "'";
                }
                else if (MyPerson_DataSet.Tables[0].Rows[i][0].ToString().IndexOf("ZCJG") > 0)
                {
                    strSql = "UPDATE cxxmjbqkb SET kcfzrid = NULL, kcdwfzr = NULL, kcdwfzrdh = NULL WHERE kcfzrid = '" 
                        + MyPerson_DataSet.Tables[0].Rows[i][0].ToString() + "'";
                }
                else
                {
                    if (MyPerson_DataSet.Tables[0].Rows[i][0].ToString().IndexOf("ZCJZ") > 0)
                    {
                        strSql = "UPDATE cxxmjbqkb SET sjfzrid = NULL, sjdwfzr = NULL, sjdwfzrdh = NULL WHERE sjfzrid = '" 
                            + MyPerson_DataSet.Tables[0].Rows[i][0].ToString() + "'";

                    }
                    else
                    {
                        continue;
                    }
                }

                UserInfo.SCICDB.ExeSql(strSql);
            }

            //取出loginID
            strSql = "SELECT LoginID FROM qyjbqkb WHERE Enterprise_ID = '" + argEnterpriseID + "'";
            // This is read before the enterprise row is deleted below, because qyjbqkb holds the
            // LoginID that is needed later to remove the WebPlat records.
            string strLoginID = UserInfo.SCICDB.ExeSqlForString(strSql);

            //在三库中删除企业所有信息
            strSql = "DELETE FROM qyjbqkb WHERE Enterprise_ID = '" + argEnterpriseID
                     + "';DELETE FROM wdqyfjxxb WHERE Enterprise_ID = '" + argEnterpriseID
                     + "';DELETE FROM qyzzqkb WHERE Enterprise_ID = '" + argEnterpriseID
                     + "';DELETE FROM qyglzsb WHERE Enterprise_ID = '" + argEnterpriseID
                     + "';DELETE FROM prize_enterp WHERE Enterprise_ID = '" + argEnterpriseID
                     + "';DELETE FROM penalty_enterp WHERE Enterprise_ID = '" + argEnterpriseID
                     + "';DELETE FROM zlaccident_enterp WHERE Enterprise_ID = '" + argEnterpriseID
                     + "';DELETE FROM aqaccident_enterp WHERE Enterprise_ID = '" + argEnterpriseID + "'";

            UserInfo.SCICDB.ExeSql(strSql);

            //在cxxmjbqkb、jlqyxmb中删除与此企业有关的信息
            strSql = string.Empty;
            // The same marker scheme is applied to the enterprise ID. The first matching marker
            // decides which unit columns in cxxmjbqkb are set to NULL. If no marker matches,
            // strSql stays empty and the update is skipped.
            if (argEnterpriseID.IndexOf("FJQY") > 0)
            {
                strSql = "UPDATE cxxmjbqkb SET sgdwid = NULL, sgdw = NULL, sgdwzzdj = NULL, sgdwdz = NULL, sgdwyb = NULL WHERE sgdwid = '" + argEnterpriseID + "'";
            }
            else if (argEnterpriseID.IndexOf("JLQY") > 0)
            {
                strSql = "UPDATE cxxmjbqkb SET jldwid = NULL, jldw = NULL WHERE jldwid = '" + argEnterpriseID + "'";
            }
            else if (argEnterpriseID.IndexOf("KCQY") > 0)
            {
                strSql = "UPDATE cxxmjbqkb SET kcdwid = NULL, kcdw = NULL WHERE kcdwid = '" + argEnterpriseID + "'";
            }
            else if (argEnterpriseID.IndexOf("SJQY") > 0)
            {
                strSql = "UPDATE cxxmjbqkb SET sjdwid = NULL, sjdw = NULL WHERE sjdwid = '" + argEnterpriseID + "'";
            }

            //解除企业与项目之间的关联
            if (strSql != string.Empty) UserInfo.SCICDB.ExeSql(strSql);

            //如果是监理企业
            if (argEnterpriseID.IndexOf("JLQY") > 0)
            {
                // For JLQY enterprises, the jlzcyb child rows are deleted first, one statement per
                // RecID, and only then are their parent jlqyxmb rows deleted.
                strSql = "SELECT RecID FROM jlqyxmb WHERE Enterprise_ID = '" + argEnterpriseID + "'";
                DataSet MyJlryXmid_DataSet = UserInfo.SCICDB.ExeSqlForDataSet(strSql, "Table");
                for (int i = 0; i < MyJlryXmid_DataSet.Tables[0].Rows.Count; i++)
                {
                    strSql = "DELETE FROM jlzcyb WHERE RecID = " + MyJlryXmid_DataSet.Tables[0].Rows[i][0].ToString();
                    UserInfo.SCICDB.ExeSql(strSql);
                }
                strSql = "DELETE FROM jlqyxmb WHERE Enterprise_ID = '" + argEnterpriseID + "'";
                UserInfo.SCICDB.ExeSql(strSql);
            }

            //删除WebPlat
            if (strLoginID != string.Empty)
            {
                // This runs only when the earlier lookup returned a LoginID. It removes both the
                // user record and its role links from WebPlat.
                strSql = "DELETE FROM UserInfo WHERE LoginID = " + strLoginID + ";DELETE FROM UserRoles WHERE LoginID = " + strLoginID;
                UserInfo.WebPlatDB.ExeSql(strSql);
            }
        }

        public void Dispose()
        {
            userInfo.Dispose();
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so that a quote in the value is read as part of the SQL
            // literal. For example, O'Neil becomes O''Neil. Null is returned as null.
            if (value == null) return null;
            return value.Replace("'", "''");
        }
        
        //根据LoginID得到EnterpriseID
        public string GetEnterprise_ID()
        {
            // Looks up the enterprise whose LoginID matches the current user's LoginID.
            string strSql = "select Enterprise_ID from qyjbqkb where LoginID = '" + UserInfo.LoginID + "'";
            return UserInfo.SCICDB.ExeSqlForString(strSql);
        }

        private void GetOperateType()
        {
            //目前仅支持管理员的编辑查看权限各异
            if (!m_operateType.Equals("ADMIN")) m_operateType = "VIEW";
        }

        // 主查询语句
        public string GetPrimaryQuery()
        {
            // Admin logins get the role-filtered query, and enterprise logins get every qyjbqkb
            // row. Any other login type falls through to GuestQuery.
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
        /// Builds the same role-filtered query as AdminQuery, based on the rights of whatever
        /// LoginID the user object holds. With no matching rights it also returns the 1=2 query.
        /// </summary>
        private string GuestQuery()
        {
            string strSql = "select distinct Qyfl from QyRy_RoleRights where RoleID in"
                          + "(select RoleID from UserRoles where LoginID = '" + userInfo.LoginID
                          + "') and ( Right_View = 1 or Right_Edit =1 or Right_Verify=1 ) and QyType ='" + EscapeSql(QyLxURL)
                          + "'";
            DataSet objDs = new DataSet();
            objDs = userInfo.WebPlatDB.ExeSqlForDataSet(strSql, "Qyfl");

            string strSql1 = string.Empty;
            if (objDs.Tables["Qyfl"].Rows.Count > 0)
            {
                strSql1 = "select * from qyjbqkb where QyType ='" + EscapeSql(QyLxURL) + "'and Qyfl in(";
                for (int i = 0; i < objDs.Tables["Qyfl"].Rows.Count; i++)
                {
                    if (i == objDs.Tables["Qyfl"].Rows.Count - 1)
                    {
                        strSql1 = strSql1 + "'" + objDs.Tables["Qyfl"].Rows[i][0].ToString() + "')";
                    }
                    else
                    {
                        strSql1 = strSql1 + "'" + objDs.Tables["Qyfl"].Rows[i][0].ToString() + "',";
                    }
                }
                return strSql1;
            }
            else
            {
                return "select * from qyjbqkb where 1=2";
            }
        }

        /// <summary>
        /// 验证用户代码
        /// </summary>
        public bool IsLoginTypeValidate()
        {
            // Only the two login types that GetPrimaryQuery names explicitly count as valid, so
            // the guest path is never treated as valid here.
            if (UserInfo.LoginType.Equals("管理用户") || UserInfo.LoginType.Equals("企业用户")) return true;
            return false;
        }

        public void LoadDropDownListItems(Control parentControl)
        {
            // Fills the drop-down lists under parentControl using the shared SCIC handle.
            SparkFunction2.LoadDropDownListItems(parentControl, UserInfo.SCICDB);
        }


        /// <summary>
        /// Maps the current type code to its display name. A code that matches none of the twelve
        /// cases returns an empty string.
        /// </summary>
        public string qyTypeName()
        {
            const string SZQY = "SZQY";
			const string FJQY = "FJQY";
			const string JLQY = "JLQY";
			const string KCQY = "KCQY";
			const string SJQY = "SJQY";
			const string ZJZX = "ZJZX";
			const string ZBDL = "ZBDL";
			const string JCJG = "JCJG";
			const string FCQY = "FCQY";
			const string YLLH = "YLLH";
			const string GLJS = "GLJS";
			const string ZCRY = "ZCRY";
            string qyName = string.Empty ; 
           
            switch (QyLxURL)
            {
                case SZQY :
                    qyName = "市政施工企业";
                    break;
                case FJQY :
                    qyName   = "建筑施工企业";
                    break;
                case JLQY :
                    qyName   = "监理企业";
                    break;
                case KCQY :
                    qyName   = "勘察企业";
                    break;
                case SJQY :
                    qyName   = "设计企业";
                    break;
                case ZJZX :
                    qyName  = "造价咨询企业";
                    break;
                case ZBDL :
                    qyName = "招标代理机构";
                    break ;
                case JCJG :
                    qyName = "检测机构";
                    break ;
                case FCQY :
                    qyName = "房地产企业";
                    break ;
                case YLLH :
                    qyName = "园林绿化企业";
                    break ;
                case GLJS :
                    qyName = "人员情况";
                    break;
				case ZCRY :
					qyName = "注册人员";
					break;
			}	
            return qyName ;
        }

        /// <summary>
        /// 设置datagrid属性
        /// </summary>
        public void SetDataGridItemAttribute(DataGridItemEventArgs e, int enterpIDNum, int qyflNum)
        {
            // Looks up the verify right that the user's roles have for the Qyfl shown in the given
            // cell of this grid row, under the current type code, and stores the result in
            // HasVerifyRight for the caller to read afterwards.
            string strSql, strRightVerify;
            strSql = "SELECT right_verify FROM QyRy_RoleRights WHERE RoleId IN (SELECT RoleId FROM UserRoles WHERE loginID = '" 
                   + UserInfo.LoginID + "') AND Qyfl = '" + EscapeSql(e.Item.Cells[qyflNum].Text) + "' AND qyType = '" + EscapeSql(QyLxURL) + "'";
            strRightVerify = UserInfo.WebPlatDB.ExeSqlForString(strSql);
            // Only the exact text True sets the flag. Any other result, including an empty one,
            // clears it.
            if(strRightVerify=="True")
                HasVerifyRight = true;
            else
                HasVerifyRight=false;
        }
        #endregion =====================================end=================================

        #region ==========================================单功能区==========================================

		/// <summary>
		/// 验证企业审核项目
		/// </summary>
		/// <param name="MyDataGrid"></param>
		/// <returns></returns>
		public string VerifyItmStatusByGridCells(PowerDataGrid MyDataGrid)
		{
			// For each grid row, compares the _CheckBox_Qysh state with the stored issue_bz value
			// of the enterprise whose ID is in cell 1, and writes only the rows that differ.
			// Returns an alert script when it finishes, or an empty string for an empty grid.
			string strSql=string.Empty;
			DataSet objDS = new DataSet();
			int rowNum = MyDataGrid.Items.Count;
			if(rowNum <= 0) return string.Empty;

			for(int i = 0; i < rowNum; i++)
			{
				CheckBox _CheckBox_Qysh_CheckBox = (CheckBox)MyDataGrid.Items[i].FindControl("_CheckBox_Qysh");
				bool isChecked = _CheckBox_Qysh_CheckBox.Checked;

				string strEnterpriseID = EscapeSql(MyDataGrid.Items[i].Cells[1].Text);
				strSql = "select issue_bz from qyjbqkb where Enterprise_ID='"+strEnterpriseID+"'";
				objDS = userInfo.SCICDB.ExeSqlForDataSet(strSql,"qyjbqkb");

				// The comparison is between text forms. A row counts as changed whenever the
				// stored issue_bz text differs from the True or False that the checkbox gives.
				if(objDS.Tables["qyjbqkb"].Rows[0]["issue_bz"].ToString()!=isChecked.ToString())
				{//修改过
					if(isChecked)
					{
						// Checking a row records the current user and time as checker. Unchecking
						// it clears both fields and sets the flag back to 0.
						strSql = " update qyjbqkb set issue_bz = 1,check_man = '"+UserInfo.LoginID+"',check_date = '" + System.DateTime.Now+ "'"
							   + " where Enterprise_ID='"+ strEnterpriseID + "';";
					}
					else
					{
						strSql = " update  qyjbqkb set issue_bz = 0,check_man = NULL,check_date = NULL"
							   + " where Enterprise_ID='"+ strEnterpriseID + "';";
					}
					UserInfo.SCICDB.ExeSql(strSql);
				}
			}
			return "<script>alert(\"更新审核状态操作完成！\");</script>";
		}
		#endregion ==========================end=====================================

		#region ==========================================属性操作=====================================

		public string ConnectionString
		{
			get{ return m_connectionString; }
			set{ m_connectionString = value; }
		}

		public bool HasEditRight
		{
			get{ return m_hasEditRight; }
			set{ m_hasEditRight = value; }
		}

		public bool HasVerifyRight
		{
			get{ return m_hasVerifyRight; }
			set{ m_hasVerifyRight = value; }
		}

		public bool HasViewRight
		{
			get{ return m_hasViewRight; }
			set{ m_hasViewRight = value; }
		}

		public string OperateType
		{
			get{ return m_operateType; }
			set{ m_operateType = value; }
		}

		/// <summary>
		/// This type code filters every list query and rights lookup in this class, and it drives
		/// qyTypeName.
		/// </summary>
		public string QyLxURL
		{
			get{ return m_qylxURl; }
			set{ m_qylxURl = value; }
		}

	    public string SgqyType
		{
			get{ return m_sgqyType; }
			set{ m_sgqyType = value; }
		}

		/// <summary>
		/// Holds the login data and both database handles. Some methods use the backing field
		/// userInfo directly rather than this property.
		/// </summary>
		public QyAndRyUser UserInfo
		{
			get{ return userInfo; }
			set{ userInfo = value; }
		}
        private string m_connectionString;
		private bool m_hasEditRight;
		private bool m_hasVerifyRight;
		private bool m_hasViewRight;
		private string m_operateType;
        private string m_qylxURl;
		private string m_sgqyType;
		private QyAndRyUser userInfo;
		#endregion ================end=========================================


	}
}
