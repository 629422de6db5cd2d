/*
 * Adds or edits one construction-project record in cxxmjbqkb and keeps related tables in step. An
 * empty project code puts the object in add mode. In that mode PostData builds a new code from
 * today's date plus a serial, stores the row, creates a matching htglqkb row and links an archive
 * record in jlqyxmb by RecID. In edit mode it rewrites the row and moves the archive link to the
 * given RecID. GetEnterpInfo and GetQyfl are lookups for the page, and Dispose closes the
 * connection opened in the constructor.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web.UI;
using MQCN.Web.Help;

namespace EntPerson.Cxxm.BLL {
    /// <summary>
    /// 建设项目详细信息（编辑状态）逻辑层
    /// </summary>
    public class Cxxm_DetailEditBLL {
        #region 字段
        /// <summary>
        /// 是否添加状态
        /// </summary>
        private bool m_isAddState;

        /// <summary>
        /// 编码
        /// </summary>
        private string m_itm_Number;

        /// <summary>
        /// 登录ID
        /// </summary>
        private string m_loginID;

        /// <summary>
        /// 登录类型
        /// </summary>
        private string m_loginType;

        /// <summary>
        /// 建设局数据库
        /// </summary>
        private DBOperator m_scic;

        /// <summary>
        /// 建设项目公共类对象
        /// </summary>
        private CxxmUser objCxxmUser;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="argLoginName">包含登录各项信息的类对象</param>
        /// <param name="argItm_Number">项目编码</param>
        public Cxxm_DetailEditBLL(object argLoginName, string argItm_Number) {
            this.m_isAddState = false;
            this.objCxxmUser = new CxxmUser(argLoginName);
            this.m_loginType = this.objCxxmUser.LoginType;
            this.m_loginID = this.objCxxmUser.LoginID;
            // The decoded connection string is kept only in this local variable and is not stored
            // on the object.
            string zConnString = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
            this.m_scic = DBOperatorFactory.GetDBOperator(zConnString);
            this.m_scic.Open();
            this.m_itm_Number = argItm_Number;
            // Only string.Empty selects add mode. A null code leaves the object in edit mode.
            if (this.m_itm_Number == string.Empty)
                this.m_isAddState = true;
        }
        #endregion

        #region 释放资源方法
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose() {
            this.objCxxmUser.Dispose();
            this.m_scic.Close();
        }
        #endregion

        #region 取得登录企业信息
        /// <summary>
        /// 取得登录企业信息
        /// </summary>
        /// <returns>登录企业信息</returns>
        public string[] GetEnterpInfo() {
            // Returns { Enterprise_ID, enterp_nam } for the logged-in company. Both are empty
            // strings when no company matches, and if several match the first row is used.
            string zSql = "SELECT Enterprise_ID, enterp_nam FROM qyjbqkb WHERE LoginID = '" + SqlText.Escape(this.m_loginID) + "'";
            DataSet zDataSet = this.m_scic.ExeSqlForDataSet(zSql, "Table");
            string[] zEnterpInfo = new string[] { string.Empty, string.Empty };
            if (zDataSet.Tables["Table"].Rows.Count > 0) {
                zEnterpInfo[0] = zDataSet.Tables["Table"].Rows[0]["Enterprise_ID"].ToString();
                zEnterpInfo[1] = zDataSet.Tables["Table"].Rows[0]["enterp_nam"].ToString();
            }
            return zEnterpInfo;
        }
        #endregion

        #region 取得项目编码
        /// <summary>
        /// 取得项目编码
        /// </summary>
        /// <returns>项目编码</returns>
        public string GetItm_Number() {
            int zSerial;
            int zYear = DateTime.Today.Year;
            int zMonth = DateTime.Today.Month;
            int zDay = DateTime.Today.Day;
            // The prefix is 10 fixed characters plus yyyyMMdd, 18 characters in all. That is why
            // the query compares LEFT(itm_number, 18).
            string zItm_Number = "320583SGXK" + zYear.ToString() + zMonth.ToString().PadLeft(2, '0') +
                zDay.ToString().PadLeft(2, '0');
            // Only codes from today are considered. Their last two characters are the serial.
            string zSql = "SELECT MAX(RIGHT(itm_number, 2)) FROM cxxmjbqkb WHERE LEFT(itm_number, 18) = '"
                + zItm_Number + "'";
            string zMaxValue = this.m_scic.ExeSqlForString(zSql);
            // An empty result means no project has been created today yet, so the serial starts at
            // 1.
            if (zMaxValue == "")
                zSerial = 1;
            else
                zSerial = Convert.ToInt32(zMaxValue) + 1;
            // The serial is padded to two digits. For example, a stored maximum of "07" gives 8,
            // and the code ends in "08", 20 characters in all.
            return zItm_Number + zSerial.ToString().PadLeft(2, '0');
        }
        #endregion

        #region 取得企业分类方法
        /// <summary>
        /// 取得企业分类方法
        /// </summary>
        /// <param name="argEnterprise_ID">企业ID</param>
        /// <returns>企业分类方法</returns>
        public string GetQyfl(string argEnterprise_ID) {
            string zSql = "SELECT Qyfl FROM qyjbqkb WHERE Enterprise_ID = '" + SqlText.Escape(argEnterprise_ID) + "'";
            return this.m_scic.ExeSqlForString(zSql);
        }
        #endregion

        #region 读取子控件值方法
        /// <summary>
        /// 读取子控件值
        /// </summary>
        /// <param name="parentControl">父级控件</param>
        public void LoadChildControlValues(Control parentControl) {
            // In add mode the code is empty, so the query looks for an empty itm_number.
            string zSql = "SELECT * FROM cxxmjbqkb WHERE itm_number = '" + SqlText.Escape(this.m_itm_Number) + "'";
            DataSet zDataSet = this.m_scic.ExeSqlForDataSet(zSql, "CxxmDetail");
            SparkFunction2.LoadChildControlValuesFromDS(parentControl, zDataSet);
        }
        #endregion

        #region 从数据库加载下拉控件的列表项方法
        /// <summary>
        /// 从数据库加载下拉控件的列表项
        /// </summary>
        /// <param name="parentControl">父级控件</param>
        public void LoadDropDownListItems(Control parentControl) {
            SparkFunction2.LoadDropDownListItems(parentControl, this.m_scic);
        }

        #endregion

        #region 提交数据方法
        /// <summary>
        /// 提交数据
        /// </summary>
        /// <param name="parentControl">父级控件</param>
        /// <param name="argRecID">档案库记录ID</param>
        /// <returns>提交结果</returns>
        public string PostData(Control parentControl, string argRecID) {
            string zCheckResult = SparkFunction2.CheckNull(parentControl);
            if (zCheckResult != string.Empty)
                return zCheckResult;
            string zSql = string.Empty;
            DataSet zDataSet;

            if (this.m_isAddState) {
                // The condition 1 = 2 returns only the schema, so NewRow has every column. The
                // same SQL text is given to Update.
                zSql = "SELECT * FROM cxxmjbqkb WHERE 1 = 2";
                zDataSet = this.m_scic.ExeSqlForDataSet(zSql, "Table");
                DataRow zDataRow = zDataSet.Tables["Table"].NewRow();
                // Control values are copied first. The generated code and fixed fields set next
                // overwrite them.
                SparkFunction2.SaveChildControlValuesToDR(parentControl, zDataRow);
                string zItm_Number = this.GetItm_Number();
                zDataRow["itm_number"] = zItm_Number;
                // Keeps the first 6 characters and the 10 characters from index 10, which drops
                // the 4 characters in between. The result is 16 characters long, and Substring
                // needs the full 20-character code.
                zDataRow["sgxkzbh"] = zItm_Number.Substring(0, 6) + zItm_Number.Substring(10, 10);
                zDataRow["sbrq"] = DateTime.Today;
                // New projects start unreviewed. Cxxm_ListEditBLL.PostVerifyResult sets issue_bz
                // later.
                zDataRow["issue_bz"] = 0;
                zDataSet.Tables["Table"].Rows.Add(zDataRow);
                // The project row, the htglqkb row and the archive update run as three separate
                // calls. No transaction is shown, so a later failure leaves the earlier writes in
                // place.
                this.m_scic.Update(zSql, "Table", zDataSet);

                // 将htglqkb表中的信息加入数据库，issue_bz为0
                zSql = "INSERT INTO htglqkb (itm_number, issue_bz) values ('" + zItm_Number + "', 0)";
                // zItm_Number comes from GetItm_Number and is made only of a fixed prefix and
                // digits, so it is inserted without Escape.
                this.m_scic.ExeSql(zSql);

                // 更新档案库中的记录
                zSql = "UPDATE jlqyxmb SET itm_number = '" + zItm_Number + "' WHERE RecID = '" + SqlText.Escape(argRecID) + "'";
                // Links the chosen archive record to the new project code.
                this.m_scic.ExeSql(zSql);
            } else {
                zSql = "SELECT * FROM cxxmjbqkb WHERE itm_number = '" + SqlText.Escape(this.m_itm_Number) + "'";
                zDataSet = this.m_scic.ExeSqlForDataSet(zSql, "Table");
                // Rows[0] expects the project row to exist. If it has gone, this throws.
                SparkFunction2.SaveChildControlValuesToDR(parentControl, zDataSet.Tables["Table"].Rows[0]);
                this.m_scic.Update(zSql, "Table", zDataSet);

                // 更新档案库中的记录
                zSql = "UPDATE jlqyxmb SET itm_number = NULL WHERE itm_number = '" + SqlText.Escape(this.m_itm_Number) +
                    "';UPDATE jlqyxmb SET itm_number = '" + SqlText.Escape(this.m_itm_Number) +
                    "' WHERE RecID = '" + SqlText.Escape(argRecID) + "'";
                this.m_scic.ExeSql(zSql);
            }
            // The caller gets either CheckNull's message or this alert script through the same
            // return value.
            return "<script>alert(\"保存成功！\");</script>";
        }
        #endregion

        #region 属性
        /// <summary>
        /// 是否添加状态
        /// </summary>
        public bool IsAddState {
            get { return this.m_isAddState; }
            set { this.m_isAddState = value; }
        }
        
        /// <summary>
        /// 登录ID
        /// </summary>
        public string LoginID {
            get { return this.m_loginID; }
            set { this.m_loginID = value; }
        }

        /// <summary>
        /// 登录类型
        /// </summary>
        public string LoginType {
            get { return this.m_loginType; }
            set { this.m_loginType = value; }
        }
        #endregion
    }
}
