/*
 * Adds or edits one member row in jlzcyb. An empty InnerNo at construction selects add mode; any
 * other value selects edit mode. PostData first validates the required controls, then inserts a
 * new row linked to RecID or updates the row found by InnerNo. It returns either the validation
 * message or an alert script for the page to write. Dispose closes the connection opened in the
 * constructor.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using MQCN.Web.Help;
using System.Web.UI;
using System.Web.UI.WebControls;
using EntPerson.Cxxm.BLL;

namespace EntPerson.QyAndRy.BLL
{
	/// <summary>
	/// 监理组成员详细BLL。
	/// </summary>
	public class Jlzcy_DetailEditBLL
	{
		#region 字段
		private string m_connectionString;
		private string m_recID;
		private string m_innerNo;
		private string m_enterprise_ID;
		/// <summary>
		/// Fixed from InnerNo in the constructor, though the property setter can change it later.
		/// </summary>
		private bool m_isEditState;
		private string m_loginType;
		private DBOperator m_scic;
		private EntPerson.Cxxm.BLL.CxxmUser objCxxmUser;
		#endregion

		#region 构造
		public Jlzcy_DetailEditBLL(object argLoginName,string argEnterprise_ID,string argRecID,string argInnerNo)
		{
			//设置初始状态
			this.m_isEditState = false;

			//取得用户信息
			this.objCxxmUser = new EntPerson.Cxxm.BLL.CxxmUser(argLoginName);
			this.m_loginType = objCxxmUser.LoginType;

			//建立数据库连接
			this.m_connectionString = SparkFunction2.DecodeConnectionString(ConfigurationSettings.AppSettings["ConnSCIC"]);
			this.m_scic = DBOperatorFactory.GetDBOperator(this.m_connectionString);
			m_scic.Open();

			//取得其他参数
			this.m_recID = argRecID;
			this.m_innerNo = argInnerNo;
			this.m_enterprise_ID = argEnterprise_ID;


			//如果记录不为空则为编辑状态
			if(this.m_innerNo != "")
				this.m_isEditState = true;


		}
		#endregion

		#region 方法
		public void Dispose()
		{
			this.m_scic.Close();
			this.objCxxmUser.Dispose();
		}
		private static string EscapeSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}
		public void LoadChildControlValues(Control parentControl)
		{
			//初始化数据集
			string qs = "SELECT * FROM jlzcyb WHERE InnerNo = '" + EscapeSql(this.m_innerNo) + "'";
			DataSet table = this.m_scic.ExeSqlForDataSet(qs,"JlzcyDetail");

			//载入控件
			SparkFunction2.LoadChildControlValuesFromDS(parentControl,table);
		}
		public void LoadDropDownListItems(Control parentControl)
		{
			SparkFunction2.LoadDropDownListItems(parentControl,this.m_scic);
		}
		public string PostData(Control parentControl)
		{
			//首先检查必须输入的控件是否齐全
			string returnStr;
			returnStr = SparkFunction2.CheckNull(parentControl);
			// A non-empty result from CheckNull is returned as is, and nothing is saved.
			if(returnStr != string.Empty)
				return(returnStr);

			if(this.m_isEditState == false)
			{
				///添加
				//到记录集特定的行，重新写入
				string selectStr = "SELECT * FROM jlzcyb WHERE 1 = 2";
				DataSet ds = this.m_scic.ExeSqlForDataSet(selectStr,"Table");


				//在记录集中添加新记录
				DataRow dr = ds.Tables["Table"].NewRow();
				SparkFunction2.SaveChildControlValuesToDR(parentControl,dr);
				// Set after the control values are copied, so the RecID passed in always wins over
				// any control bound to that column.
				dr["RecID"] = this.m_recID;
				ds.Tables["Table"].Rows.Add(dr);

				//保存到数据库
				this.m_scic.Update(selectStr,"Table",ds);

			}
			else
			{
				//修改
				//首先确定修改的字段
				string selectStr = "SELECT * FROM jlzcyb WHERE InnerNo = '" + EscapeSql(m_innerNo) + "'";
				DataSet ds = this.m_scic.ExeSqlForDataSet(selectStr,"Table");

				//到记录集特定的行，重新写入
				SparkFunction2.SaveChildControlValuesToDR(parentControl,ds.Tables["Table"].Rows[0]);

				//保存到数据库 
				this.m_scic.Update(selectStr,"Table",ds);

			}
			///信息/消息框
			return("<script>alert(\"保存成功！\");</script>");
		}
		#endregion

		#region 属性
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
		/// <summary>
		/// Setting this replaces the open connection; Dispose then closes whatever is assigned.
		/// </summary>
		public DBOperator ConnSCIC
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
		public string Enterprise_ID
		{
			get
			{
				return m_enterprise_ID;
			}
			set
			{
				m_enterprise_ID = value;
			}
		}
		public string InnerNo
		{
			get
			{
				return m_innerNo;
			}
			set
			{
				m_innerNo = value;
			}
		}

		public bool IsEditState
		{
			get
			{
				return m_isEditState;
			}
			set
			{
				m_isEditState = value;
			}
		}
		public string LoginType
		{
			get
			{
				return m_loginType;
			}
			set
			{
				m_loginType = value;
			}
		}
		public string RecID
		{
			get
			{
				return m_recID;
			}
			set
			{
				m_recID = value;
			}
		}
		#endregion
	}
}
