// Stand-in for the WebPlat platform's sign-in page (src/PublicLogin.aspx): checks a login name and
// password against WebPlat UserInfo and sets the session keys the register reads.
using System;
using System.Configuration;
using System.Web.UI.WebControls;
using MySqlConnector;

namespace WebPlat
{
	public class PublicLogin : System.Web.UI.Page
	{
		protected TextBox TB_LoginName;
		protected TextBox TB_Password;
		protected Button Btn_Login;
		protected Label Lbl_Msg;

		override protected void OnInit(EventArgs e)
		{
			this.Btn_Login.Click += new EventHandler(this.Btn_Login_Click);
			base.OnInit(e);
		}

		private void Btn_Login_Click(object sender, EventArgs e)
		{
			object userType;
			using (MySqlConnection conn = new MySqlConnection(ConfigurationManager.AppSettings["ConnWebPlat"]))
			using (MySqlCommand cmd = new MySqlCommand("select UserType from UserInfo where LoginName = @name and Password = @password and UserVerify = '通过审核'", conn))
			{
				cmd.Parameters.AddWithValue("@name", TB_LoginName.Text.Trim());
				cmd.Parameters.AddWithValue("@password", TB_Password.Text);
				conn.Open();
				userType = cmd.ExecuteScalar();
			}
			if (userType == null)
			{
				Lbl_Msg.Text = "用户名或密码错误，或帐号尚未通过审核。";
				return;
			}
			Session["LoginName"] = TB_LoginName.Text.Trim();
			Session["LoginType"] = userType.ToString();
			Response.Redirect("SelectType.aspx");
		}
	}
}
