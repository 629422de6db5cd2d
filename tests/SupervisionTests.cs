/*
 * Drives the supervision company pages for projects (jlqyxmb), their team members (jlzcyb) and the
 * picker pop-ups, checking both the returned HTML and the rows written. Company seeds a JLQY
 * enterprise and one unverified ZCJL person that share a random seven-digit n, and Project adds a
 * jlqyxmb row and returns its RecID. Href follows an anchor by its id, and Opened follows the URL
 * a postback response hands to window.open. A test can therefore step from a form to its pop-up
 * and back. Count reads a single value as text for comparison.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace EntPerson.Tests
{
	// Supervision companies (单项进市监理企业): their projects, project teams and the project picker.
	public class SupervisionTests
	{
		// A reviewed 单项进市 supervision company with one unreviewed ZCJL person "总监<n>"; returns its Enterprise_ID.
		static string Company(out string n, int loginId = 0)
		{
			// Next(1000000, 9999999) yields 1000000 to 9999998, so n always has seven digits.
			// loginId 0 is used when no user owns the company.
			n = new Random().Next(1000000, 9999999).ToString();
			string id = "320583JLQY" + n;
			Site.Sql("insert into scic.qyjbqkb (Enterprise_ID, LoginID, enterp_nam, QyType, QyFl, issue_bz) values (@p0, @p1, @p2, 'JLQY', '单项进市企业', 1);" +
				"insert into scic.ryjbqkb (Person_ID, Enterprise_ID, name, RyType, issue_bz) values (@p3, @p0, @p4, 'ZCJL', 0)",
				id, loginId, "监理" + n, "320583ZCJL" + n, "总监" + n);
			return id;
		}

		static int Project(string company, string gcmc, int verified)
		{
			// Both statements run in one command on one connection, so last_insert_id() returns
			// the RecID just inserted. The chief fields are fixed to ZJ9 and 总监, which the picker
			// test expects back.
			return Convert.ToInt32(Site.Sql("insert into scic.jlqyxmb (Enterprise_ID, gcmc, jlgcsid, jldwfzr, issue_bz) values (@p0, @p1, 'ZJ9', '总监', @p2);" +
				"select last_insert_id()", company, gcmc, verified));
		}

		static string Href(Page page, string id)
		{
			// The anchor must begin with its id attribute, with href somewhere after it in the
			// same tag.
			Match m = Regex.Match(page.Html, "<a id=\"" + id + "\"[^>]*href=\"([^\"]*)\"");
			Assert.True(m.Success, "no link " + id + " in " + page);
			return new Uri(page.Url, WebUtility.HtmlDecode(m.Groups[1].Value)).ToString();
		}

		// The pop-up a LinkButton's response opens.
		static string Opened(Page page)
		{
			// Takes the first window.open call; unlike Href, the path is not HTML-decoded.
			Match m = Regex.Match(page.Html, "window.open\\('([^']*)'");
			Assert.True(m.Success, "nothing opened by " + page);
			return new Uri(page.Url, m.Groups[1].Value).ToString();
		}

		static string Count(string sql, params object[] values)
		{
			// Convert.ToString turns a null or DBNull result into an empty string.
			return Convert.ToString(Site.Sql(sql, values));
		}

		[Fact]
		public void ReviewAndDeleteProjectsFromTheCompanysSupervisionTab()
		{
			Page start;
			Site site = Site.SignIn("admin", "admin", out start);
			string n, id = Company(out n);
			// Both projects start unverified. The one to be deleted gets a team row so its removal
			// can be checked as well.
			int kept = Project(id, "留" + n, 0), gone = Project(id, "删" + n, 0);
			Site.Sql("insert into scic.jlzcyb (RecID, jldwfzr) values (@p0, '组员')", gone);
			// Opens the company edit frame as admin, follows its HL_Qy_JLRY tab, then loads the
			// iframe inside.
			Page frame = site.Get(Href(site.Get("QyAndRy/Page/QyEditFrame.aspx?QyType=JLQY&OperateType=ADMIN&Page=JBQK&Enterprise_ID=" + id), "HL_Qy_JLRY"));
			Page list = site.Get(new Uri(frame.Url, Regex.Match(frame.Html, "<iframe[^>]*src=\"([^\"]*)\"").Groups[1].Value).ToString());
			Assert.Contains("删" + n, list.Html);

			// Ticking ctl01's box and saving verifies the first grid row; the query confirms it is
			// the kept project.
			list = site.Submit(list, "Btn_SaveVerify", Site.F("PDGrd_Jlqyxm$ctl01$ChB_Verify", "on"));
			Assert.Contains("更新审核状态操作完成！", list.Html);
			Assert.Equal("1", Count("select issue_bz + 0 from scic.jlqyxmb where RecID = @p0", kept));

			// The delete link of the second grid row is fired as __EVENTTARGET. It must remove the
			// project and its team rows.
			list = site.Submit(list, null, null, "PDGrd_Jlqyxm$ctl02$LnkBtn_Delete");
			Assert.DoesNotContain("删" + n, list.Html);
			Assert.Equal("0", Count("select count(*) from scic.jlqyxmb where RecID = @p0", gone));
			Assert.Equal("0", Count("select count(*) from scic.jlzcyb where RecID = @p0", gone));
		}

		[Fact]
		public void AddAndEditAProjectWithItsChiefPickedFromTheCompanysPersons()
		{
			Page start;
			Site site = Site.SignIn("admin", "admin", out start);
			string n, id = Company(out n);
			Page list = site.Get("QyAndRy/Page/Jlqyxm_ListEdit.aspx?Enterprise_ID=" + id);
			// The LnkBtn_Zj postback answers with a script that opens the person picker.
			Page form = site.Submit(site.Get(Href(list, "HLnk_AddJlqyxm")), null, null, "LnkBtn_Zj");
			Page picker = site.Get(Opened(form));
			Assert.Contains("NotVerify=1&RyType=ZCJL&Enterprise_ID=" + id, picker.Url.ToString());
			// Choosing the first grid row is a postback on its ctl00 control. Save then answers
			// with a script that fills the opener's chief code and name.
			Page picked = site.Submit(site.Submit(picker, null, null, "PDGrd_Person$ctl01$ctl00"), "Btn_Save");
			Assert.Contains("Form_Cxxm_Detail.TEXTBOX_jlgcsid.value='320583ZCJL" + n + "';opener.document.Form_Cxxm_Detail.TEXTBOX_jldwfzr.value='总监" + n + "'", picked.Html);

			// The form is posted again with the picked values filled in, as the pop-up's script
			// would have done.
			Page saved = site.Submit(form, "Btn_Save", Site.F("NONULLTEXTBOX_gcmc", "监项" + n, "NONULLTEXTBOX_jsdw", "建设甲", "NONULLTEXTBOX_gdlxdh", "5551",
				"DROPDOWNLIST_zjzy", "房屋建筑工程", "TEXTBOX_jlgcsid", "320583ZCJL" + n, "TEXTBOX_jldwfzr", "总监" + n));
			Assert.Contains("保存成功！请点击编辑添加监理组其他成员！", saved.Html);
			Assert.Contains("window.opener.document.location='Jlqyxm_ListEdit.aspx?Enterprise_ID=" + id + "'", saved.Html);
			// A newly added project is stored with the picked chief and issue_bz 0.
			Assert.Equal("总监" + n + "/0", Count("select concat(jldwfzr, '/', issue_bz) from scic.jlqyxmb where Enterprise_ID = @p0", id));

			Page edit = site.Get(Href(site.Get("QyAndRy/Page/Jlqyxm_ListEdit.aspx?Enterprise_ID=" + id), "PDGrd_Jlqyxm_ctl01_HLnk_Edit_0"));
			Assert.Contains("value=\"监项" + n + "\"", edit.Html);
			// Posting only the changed field keeps the other current values, because Submit sends
			// every field as shown.
			Assert.Contains("保存成功！", site.Submit(edit, "Btn_Save", Site.F("NONULLTEXTBOX_jsdw", "建设乙")).Html);
			Assert.Equal("建设乙", Count("select jsdw from scic.jlqyxmb where Enterprise_ID = @p0", id));
		}

		[Fact]
		public void AddEditAndDeleteATeamMember()
		{
			Page start;
			Site site = Site.SignIn("admin", "admin", out start);
			string n, id = Company(out n);
			int rec = Project(id, "监项" + n, 0);
			Page team = site.Get(Href(site.Get("QyAndRy/Page/Jlqyxm_ListEdit.aspx?Enterprise_ID=" + id), "PDGrd_Jlqyxm_ctl01_HLnk_Edit_0"));
			Page member = site.Get(Href(team, "HLnk_AddJlzcy"));
			// The member form's 总监 link opens the same picker of the company's ZCJL persons.
			Assert.Contains("SelectPerson.aspx?NotVerify=1&RyType=ZCJL&Enterprise_ID=" + id, Opened(site.Submit(member, null, null, "LnkBtn_Zj")));

			// Every save or cancel of a member returns this script, which sends the opener back to
			// the team list of that RecID.
			string back = "window.opener.document.location='Jlzcy_ListEdit.aspx?RecID=" + rec + "&Enterprise_ID=" + id + "'";
			Page saved = site.Submit(member, "Btn_Save", Site.F("TEXTBOX_jlgcsid", "320583ZCJL" + n, "TEXTBOX_jldwfzr", "总监" + n,
				"NONULLDROPDOWNLIST_mana_qualitype", "国家注册监理工程师", "NONULLDROPDOWNLIST_mana_zw", "总监"));
			Assert.Contains("保存成功！", saved.Html);
			Assert.Contains(back, saved.Html);

			team = site.Get("QyAndRy/Page/Jlzcy_ListEdit.aspx?RecID=" + rec + "&Enterprise_ID=" + id);
			Assert.Contains("总监" + n, team.Html);
			member = site.Get(Href(team, "PDGrd_Jlzcy_ctl01_HLnk_Edit_0"));
			Assert.Contains(back, site.Submit(member, "Btn_Save", Site.F("NONULLDROPDOWNLIST_mana_zw", "监理员")).Html);
			Assert.Equal("监理员", Count("select mana_zw from scic.jlzcyb where RecID = @p0", rec));
			Assert.Contains(back, site.Submit(member, "Btn_Cancel").Html);

			// Deletes the only member through the first row's link button.
			site.Submit(team, null, null, "PDGrd_Jlzcy$ctl01$LnkBtn_Delete");
			Assert.Equal("0", Count("select count(*) from scic.jlzcyb where RecID = @p0", rec));
		}

		[Fact]
		public void PickAReviewedProjectIntoTheRegisterAndViewItsTeam()
		{
			Page start;
			Site site = Site.SignIn("admin", "admin", out start);
			string n, id = Company(out n);
			int rec = Project(id, "已审" + n, 1);
			Project(id, "未审" + n, 0);
			Site.Sql("insert into scic.jlzcyb (RecID, jldwfzr, mana_zw) values (@p0, @p1, '监理员')", rec, "组员" + n);
			// TEXTBOX_jldwid carries the company chosen on the registration form when LnkBtnZj
			// posts back.
			Page form = site.Submit(site.Get("Cxxm/Page/Cxxm_DetailEdit.aspx"), null, Site.F("TEXTBOX_jldwid", id), "LnkBtnZj");
			Page picker = site.Get(Opened(form));
			Assert.Contains("已审" + n, picker.Html);
			// Only the verified project may be offered in the picker.
			Assert.DoesNotContain("未审" + n, picker.Html);
			Page picked = site.Submit(site.Submit(picker, null, null, "PDGrd_Jlqyxm$ctl01$ctl00"), "Btn_Save");
			// The picked row fills the chief fields with the Project defaults and the hidden
			// TB_RecID with that project's RecID.
			Assert.Contains("Form_Cxxm_Detail.TEXTBOX_jlgcsid.value='ZJ9';opener.document.Form_Cxxm_Detail.TEXTBOX_jldwfzr.value='总监';" +
				"opener.document.Form_Cxxm_Detail.TB_RecID.value='" + rec + "';window.close();", picked.Html);

			Page saved = site.Submit(form, "Btn_Save", Site.F("NONULLTEXTBOX_gcmc", "登记" + n, "NONULLTEXTBOX_gcdd", "前进路", "NONULLDROPDOWNLIST_gclb", "房屋建筑工程",
				"NONULLDROPDOWNLIST_tzlb", "政府投资", "NONULLDROPDOWNLIST_ssxz", "玉山镇", "NONULLTEXTBOX_zj", "100", "NONULLTEXTBOX_htgq", "300",
				"NONULLTEXTBOX_kgrq", "2024-1-1", "NONULLTEXTBOX_jgrq", "2024-12-1", "NONULLTEXTBOX_sgdwid", "S" + n, "NONULLTEXTBOX_sgdw", "施工",
				"NONULLTEXTBOX_xmjlid", "X" + n, "NONULLTEXTBOX_xmjl", "经理", "TEXTBOX_jldw", "监理" + n, "TEXTBOX_jlgcsid", "ZJ9", "TEXTBOX_jldwfzr", "总监", "TB_RecID", rec.ToString()));
			Assert.Contains("保存成功！", saved.Html);
			string itm = Count("select itm_number from scic.cxxmjbqkb where gcmc = @p0", "登记" + n);
			// Saving the registration writes the new itm_number into the picked jlqyxmb row, which
			// links the two.
			Assert.Equal(itm, Count("select itm_number from scic.jlqyxmb where RecID = @p0", rec));

			Page view = site.Get(Href(site.Get("Cxxm/Page/Cxxm_DetailView.aspx?Itm_Number=" + itm), "HLnk_Zj"));
			Assert.Contains("value=\"已审" + n + "\"", view.Html);
			Assert.Contains("组员" + n, view.Html);
		}

		[Fact]
		public void SavingThePickerWithoutAPickLeavesItOpenAndAPickedNameKeepsItsQuote()
		{
			Site site = Site.Admin();
			string n, id = Company(out n);
			int rec = Project(id, "已审" + n, 1);
			Site.Sql("update scic.jlqyxmb set jldwfzr = @p1 where RecID = @p0", rec, "O'Neil");
			Page picker = site.Get(Opened(site.Submit(site.Get("Cxxm/Page/Cxxm_DetailEdit.aspx"), null, Site.F("TEXTBOX_jldwid", id), "LnkBtnZj")));
			// Saving with no row chosen must not close the pop-up.
			Assert.DoesNotContain("window.close", site.Submit(picker, "Btn_Save").Html);
			Page picked = site.Submit(site.Submit(picker, null, null, "PDGrd_Jlqyxm$ctl01$ctl00"), "Btn_Save");
			Assert.Contains("TEXTBOX_jldwfzr.value='O\\u0027Neil';", picked.Html);
		}

		[Fact]
		public void AnEmptyRequiredFieldIsNamedAndNothingIsWritten()
		{
			Page start;
			Site site = Site.SignIn("admin", "admin", out start);
			string n, id = Company(out n);
			Page project = site.Get("QyAndRy/Page/Jlzcy_ListEdit.aspx?Enterprise_ID=" + id);
			// Saving with gcmc empty must name the field in an alert and insert no row.
			Assert.Contains("<script>alert(\"gcmc不能为空！\");</script>", site.Submit(project, "Btn_Save", Site.F("NONULLTEXTBOX_jsdw", "建设")).Html);
			Assert.Equal("0", Count("select count(*) from scic.jlqyxmb where Enterprise_ID = @p0", id));

			int rec = Project(id, "监项" + n, 0);
			Page member = site.Get("QyAndRy/Page/Jlzcy_DetailEdit.aspx?Enterprise_ID=" + id + "&RecID=" + rec);
			// mana_qualitype is left empty, so the member must be refused without the script that
			// returns to the opener.
			Page refused = site.Submit(member, "Btn_Save", Site.F("TEXTBOX_jldwfzr", "某人", "NONULLDROPDOWNLIST_mana_zw", "总监"));
			Assert.Contains("<script>alert(\"mana_qualitype不能为空！\");</script>", refused.Html);
			Assert.DoesNotContain("window.opener", refused.Html);
			Assert.Equal("0", Count("select count(*) from scic.jlzcyb where RecID = @p0", rec));
		}

		[Fact]
		public void RightsDecideWhatTheProjectListOffers()
		{
			int login = 100000 + new Random().Next(800000);
			// Two users at login and login+1: an enterprise user that owns the company, and a
			// management user.
			Site.Sql("insert into webplat.UserInfo (LoginID, LoginName, Password, UserType, UserVerify) values (@p0, @p1, 'pw', '企业用户', '通过审核'), (@p2, @p3, 'pw', '管理用户', '通过审核')",
				login, "jl" + login, login + 1, "gl" + login);
			string n, id = Company(out n, login);
			Project(id, "已审" + n, 1);
			Project(id, "未审" + n, 0);
			string url = "QyAndRy/Page/Jlqyxm_ListEdit.aspx?Enterprise_ID=" + id;

			// A guest session sees the verified project but no add, verify or delete controls.
			Page guest = new Site().Get(url);
			Assert.Contains("已审" + n, guest.Html);
			Assert.DoesNotContain("HLnk_AddJlqyxm", guest.Html);
			Assert.DoesNotContain("Btn_SaveVerify", guest.Html);
			Assert.DoesNotContain("LnkBtn_Delete", guest.Html);

			Page start;
			Page own = Site.SignIn("jl" + login, "pw", out start).Get(url);
			Assert.Contains("HLnk_AddJlqyxm", own.Html);
			Assert.DoesNotContain("Btn_SaveVerify", own.Html);
			// For the owner, the first row's edit and delete anchors carry no href, while the
			// second row's delete link asks for confirmation.
			Assert.DoesNotMatch("<a id=\"PDGrd_Jlqyxm_ctl01_HLnk_Edit_0\"[^>]*href", own.Html);
			Assert.DoesNotMatch("<a id=\"PDGrd_Jlqyxm_ctl01_LnkBtn_Delete_0\"[^>]*href", own.Html);
			Assert.Matches("<a id=\"PDGrd_Jlqyxm_ctl02_LnkBtn_Delete_1\" onclick=\"javascript:return confirm", own.Html);

			Page none = Site.SignIn("gl" + login, "pw", out start).Get(url);
			// The management user gets the 没有查看权限 message and no project names.
			Assert.Contains("您没有查看权限！", none.Html);
			Assert.DoesNotContain("已审" + n, none.Html);
		}
	}
}
