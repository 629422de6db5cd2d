/*
 * Registers a new enterprise. The constructor opens one SCIC database handle, which the other
 * methods share. SaveData checks three control containers and rejects a certificate number that is
 * already stored as a main item. It then updates the existing basic row, inserts a qualification
 * row, and inserts an attachment row when that container is visible. The basic save also renames
 * the matching WebPlat user. Dispose closes the SCIC handle.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MQCN.Web.Help;

namespace EntPerson.QyAndRy.BLL
{
	/// <summary>
	/// Qyjbxx_zcBLL 的摘要说明。
	/// </summary>
	public class Qyjbxx_zcBLL
	{
		#region ====================================构造================================

        
        /// <summary>
        /// Decodes the SCIC connection string from settings, keeps it, and opens a handle with it.
        /// The handle stays open until Dispose is called.
        /// </summary>
        public Qyjbxx_zcBLL(string Enterprise_ID, string QyFl)
        {
            string scic = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
            ConnectionStringSCIC50 = scic;
            SCICDB = DBOperatorFactory.GetDBOperator(scic);

            this.Enterprise_ID = Enterprise_ID;
            this.QyFl = QyFl;

            SCICDB.Open();
        }

        /// <summary>
        /// 关闭数据库连接
        /// </summary>
        public void Dispose()
        {
            SCICDB.Close();
        }
        #endregion =========================================end====================================
        #region ==========================================共性调用函数========================

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles single quotes so they are read as part of a quoted SQL literal. Null is
            // returned as null.
            if (value == null) return null;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// 转义脚本字符串中的特殊字符
        /// </summary>
        private static string EscapeJs(string value)
        {
            if (value == null) return string.Empty;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c < 0x20 || c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 检测资质证书号是否存在
        /// </summary>
        public bool CheckExistZzzsh(string argZzzsh)
        {
            // Only main-item rows count. Any non-empty result means the number is already in use.
            string strSql = "select zzzsh from qyzzqkb where MainFlag = '主项' and zzzsh = '" + EscapeSql(argZzzsh) + "'";
            string strZzzsh = SCICDB.ExeSqlForString(strSql);
            if (strZzzsh.Length > 0) return true;
            return false;
        }

        /// <summary>
        /// DropDownList加载
        /// </summary>
        /// <param name="argDropDownList">DropDownList</param>
        public void LoadDropDownListItems(DropDownList argDropDownList)
        {
            string strSql = string.Empty;
            // The control's ID, in upper case, selects the lookup query. An ID that matches no
            // case leaves the SQL empty, and that empty string is still passed on after the list
            // is cleared.
            switch (argDropDownList.ID.ToUpper())
            {
                case "DROPDOWNLIST_MAINFLAG":
                    strSql = "select distinct name from d_MainSign";
                    break;
                case "NONULLDROPDOWNLIST_TYPE_ID":
                    strSql = "select distinct type_name from d_TypeId ";
                    break;
                case "DROPDOWNLIST_LEVEL_ID":
                    strSql = "select distinct level_name from d_Levelid ";
                    break;
                case "DROPDOWNLIST_VISA_UNIT":
                    strSql = "select distinct chie_admin from d_ChieMana ";
                    break;
            }
            argDropDownList.Items.Clear();
            SparkFunction2.LoadDropDownListItems(strSql, argDropDownList, SCICDB);
        }

        /// <summary>
		/// 保存数据
		/// </summary>
		/// <param name="parentControlJbxx">jbxx容器</param>
		/// <param name="parentContrlQyzz">Qyzz容器</param>
		/// <param name="parentControlWdqy">Wdqy容器</param>
		/// <param name="enterpName">企业名称</param>
		/// <param name="argZzzsh">资质证书号</param>
		/// <returns>保存提示字符串</returns>
		public string SaveData(Control parentControlJbxx,Control parentContrlQyzz,Control parentControlWdqy,string enterpName,string argZzzsh)
		{
			//检查必填项是否为空
			string strPromptMsg = SparkFunction2.CheckNull(parentControlJbxx);
			// Each container is checked in order and the first message found is returned, so
			// nothing is saved while a required field is empty.
			if(strPromptMsg != string.Empty) return strPromptMsg;
			
			strPromptMsg = SparkFunction2.CheckNull(parentContrlQyzz);
			if(strPromptMsg != string.Empty) return strPromptMsg;

			if(parentControlWdqy.Visible)
			{
				strPromptMsg = SparkFunction2.CheckNull(parentControlWdqy);
				if(strPromptMsg != string.Empty) return strPromptMsg;
			}
			// The duplicate check runs before any write, so a rejected number leaves all tables
			// untouched.
			if(CheckExistZzzsh(argZzzsh))
			{
				return "<script>alert('该资质证书号已存在，请核实！');</script>";
			}
				
			//保存数据
			SaveJbxx(parentControlJbxx,enterpName);
			SaveQyzz(parentContrlQyzz);
			if(parentControlWdqy.Visible) SaveWdqyFjxx(parentControlWdqy);
			// enterpName passes through EscapeJs because it is placed inside a quoted alert
			// string.
			return "<script>alert('欢迎您："+EscapeJs(enterpName)+"，您已经注册成功！请登陆进信用管理系统填写您的详细数据...');location='../../../PublicLogin.aspx?LoginCondition=QYCX';</script>";
		}
		
        /// <summary>
        /// 保存qyjbqkb表信息
        /// </summary>
        private void SaveJbxx(Control parentControlJbxx, string enterpName)
        {
			//更新企业信息
			string strSql = "select * from qyjbqkb where Enterprise_ID = '" + EscapeSql(Enterprise_ID) + "' ";
			// The qyjbqkb row for Enterprise_ID must already exist. Control values overwrite its
			// columns, and ParentNode and NodeID are taken from the application settings.
			DataSet MyqyjbqkbDataSet = SCICDB.ExeSqlForDataSet(strSql, "Table");
			DataRow MyqyjbqkbDataRow = MyqyjbqkbDataSet.Tables["Table"].Rows[0];
			SparkFunction2.SaveChildControlValuesToDR(parentControlJbxx, MyqyjbqkbDataRow);
			MyqyjbqkbDataSet.Tables[0].Rows[0]["ParentNode"] = System.Configuration.ConfigurationSettings.AppSettings["ParentNode"];
			MyqyjbqkbDataSet.Tables[0].Rows[0]["NodeID"] = System.Configuration.ConfigurationSettings.AppSettings["NodeID"];
			SCICDB.Update(strSql, "Table", MyqyjbqkbDataSet);

			//更新Userinfo
			string strLoginID = SCICDB.ExeSqlForString("SELECT LoginID FROM qyjbqkb WHERE Enterprise_ID = '" + EscapeSql(Enterprise_ID) + "'");
			// The WebPlat setting is used as-is, without decoding. This handle is opened and
			// closed inside this method.
			string connWebPlat = ConfigurationSettings.AppSettings["ConnWebPlat"];
			DBOperator WebPlatDB = DBOperatorFactory.GetDBOperator(connWebPlat);
			WebPlatDB.Open();
			string sql = "UPDATE UserInfo Set UserRealName = '" + EscapeSql(enterpName) + "' WHERE LoginID = '" + EscapeSql(strLoginID) + "'";
			WebPlatDB.ExeSql(sql);
			WebPlatDB.Close();
		}

        /// <summary>
        /// 保存qyzzqkb表信息
        /// </summary>
        /// <param name="parentControl">资质信息Panel</param>
        public void SaveQyzz(Control parentControl)
        {
			// The condition 1 = 2 returns the table's columns with no rows, which gives a blank
			// row to fill and insert.
			string strSql = "select * from qyzzqkb where 1 = 2";
			DataSet MyqyzzqkbDataSet = SCICDB.ExeSqlForDataSet(strSql, "Table");
			DataRow MyqyzzqkbDataRow = MyqyzzqkbDataSet.Tables["Table"].NewRow();
			SparkFunction2.SaveChildControlValuesToDR(parentControl, MyqyzzqkbDataRow);
			MyqyzzqkbDataRow["Enterprise_ID"] = Enterprise_ID;
			MyqyzzqkbDataRow["MainFlag"] = "主项";
			MyqyzzqkbDataSet.Tables[0].Rows.Add(MyqyzzqkbDataRow);
			// Rows[0] is the row just added, because the table started out empty.
			MyqyzzqkbDataSet.Tables[0].Rows[0]["issue_bz"] = 0;
			SCICDB.Update(strSql, "Table", MyqyzzqkbDataSet);
		}

        /// <summary>
        /// 保存wdqyfjxxb表信息
        /// </summary>
        /// <param name="parentControl">附件信息Panel</param>
        public void SaveWdqyFjxx(Control parentControl)
        {
			// Uses the same blank-schema pattern as SaveQyzz, tying the new attachment row to
			// Enterprise_ID.
			string strSql = "select * from wdqyfjxxb  where 1 = 2";
			DataSet Mywdqyfjxxb_DataSet = SCICDB.ExeSqlForDataSet(strSql, "Table");
			DataRow Mywdqyfjxxb_DataRow = Mywdqyfjxxb_DataSet.Tables["Table"].NewRow();
			SparkFunction2.SaveChildControlValuesToDR(parentControl, Mywdqyfjxxb_DataRow);
			Mywdqyfjxxb_DataRow["Enterprise_ID"] = Enterprise_ID;
			Mywdqyfjxxb_DataSet.Tables[0].Rows.Add(Mywdqyfjxxb_DataRow);
			SCICDB.Update(strSql, "Table", Mywdqyfjxxb_DataSet);
		}
        #endregion ===========================end==============================

        #region ======================================属性操作================================

        public string ConnectionStringSCIC50
		{
			get{ return m_connectionString; }
			set{ m_connectionString = value; }
		}

		public string Enterprise_ID
		{
			get{ return m_enterprise_id; }
			set{ m_enterprise_id = value; }
		}

		public string QyFl
		{
			get{ return m_qyfl; }
			set{ m_qyfl = value; }
		}
        public DBOperator SCICDB
        {
            get
            {
                return m_scic;
            }
            set
            {
                m_scic = value;
            }
        }
        private string m_connectionString;
		private string m_enterprise_id;
		private string m_qyfl;
        protected DBOperator m_scic;        
    
        #endregion ===============================end================================
    }
}
