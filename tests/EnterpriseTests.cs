/*
 * End-to-end tests drive the enterprise pages of the running site through Site and Page. They seed
 * rows straight into the database with Site.Sql, then check what the pages show and what the
 * tables hold after each postback. Each test tags its rows with a random six-digit stamp, which
 * its searches then use to find them. Helpers build those rows, fill the two registration steps,
 * and pull a table row, a control name or the content-frame address out of the returned HTML.
 * Every test makes its own Site, so tests share only the database.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace EntPerson.Tests
{
	public class EnterpriseTests
	{
		/// <summary>
		/// Yields 100000 to 899999, so always six digits; e.g. Next returning 23456 gives "123456".
		/// </summary>
		static string Stamp() { return (100000 + new Random().Next(800000)).ToString(); }

		// An enterprise of the given type made in the database; returns its Enterprise_ID.
		static string NewEnterprise(string stamp, string qyType, int issue, int loginId = 0)
		{
			// The id is the prefix, the type code and the stamp, e.g. "320583KCQY123456". So a
			// seeded id carries six digits, where ids made by registration carry seven.
			string id = "320583" + qyType + stamp;
			// QyFl is fixed to the local value here; tests that need the out-of-town form change
			// it through the page or by an update.
			Site.Sql("insert into scic.qyjbqkb (Enterprise_ID, LoginID, enterp_nam, QyType, QyFl, detail_add, qylxdh, Qylxr, chie_admin, issue_bz) " +
				"values (@p0, @p1, @p2, @p3, '本地企业', '路1号', '5550', '张三', '建设局', @p4)", id, loginId, "企业" + stamp, qyType, issue);
			return id;
		}

		// Registration step 1 as a user fills it in; returns the page it leads to (Qyjbxx_zc).
		static Page RegisterStep1(Site site, string login, string qyFl)
		{
			// Posts the same password to both password fields and type FJQY. A login that is
			// already taken keeps the user on this page instead of moving on.
			Page page = site.Get("QyAndRy/Page/QyAndRyZc.aspx");
			return site.Submit(page, "BT_Next", Site.F("NoNullTextBox_loginName", login, "NoNullTextBox_password", "pw", "NoNullTB_password", "pw",
				"NONULLDropdownlist_QyType", "FJQY", "NONULLDropdownlist_QyFl", qyFl, "NONULLTEXTBOX_enterp_nam", "注册建筑" + login,
				"NONULLTextbox_detail_add", "前进路1号", "NONULLTextbox_qylxdh", "5551234"));
		}

		/// <summary>
		/// Returns a fresh dictionary each call, so callers can blank a field or add annex fields.
		/// zzzsh is the certificate number, which a save refuses when it is already known, so
		/// callers pass a stamped value.
		/// </summary>
		static Dictionary<string, string> Step2(string zzzsh)
		{
			return Site.F("NONULLTextbox_Qylxr", "李四", "NONULLDROPDOWNLIST_TYPE_ID", "房屋建筑工程施工总承包", "DROPDOWNLIST_LEVEL_ID", "二级", "NONULLTEXTBOX_zzzsh", zzzsh);
		}

		static string Row(Page page, string key)
		{
			// Matches the first <tr>…</tr> that holds key without crossing a </tr>, so the match
			// stays inside one row; if none does, the test fails with the page in the message.
			Match row = Regex.Match(page.Html, "<tr>(?:(?!</tr>)[\\s\\S])*" + Regex.Escape(key) + "(?:(?!</tr>)[\\s\\S])*</tr>");
			Assert.True(row.Success, key + " not on " + page);
			return row.Value;
		}

		static string Name(Page page, string key, string control)
		{
			// Reads the full name of the control in key's row whose name ends with control, from a
			// name attribute or from the encoded first argument of __doPostBack. [^\"&]* stops at
			// the closing quote or at the &#39; entity, and a failed match gives an empty string.
			return Regex.Match(Row(page, key), "(?:name=\"|__doPostBack\\(&#39;)([^\"&]*" + control + ")").Groups[1].Value;
		}

		static string Frame(Page page)
		{
			// Takes the src of the first iframe, still HTML-encoded.
			Match m = Regex.Match(page.Html, "<iframe[^>]*src=\"([^\"]*)\"");
			Assert.True(m.Success, "no content frame on " + page);
			return m.Groups[1].Value;
		}

		[Fact]
		public void MenuOpensTheListsOfEachEnterpriseAndPersonType()
		{
			Page start;
			Site site = Site.SignIn("admin", "admin", out start);
			Page frames = site.Get("QyAndRy/Page/Default.htm");
			Assert.Contains("src=\"Left.aspx\"", frames.Html);
			Assert.Contains("name=\"mainFrame\"", frames.Html);
			Page left = site.Get("QyAndRy/Page/Left.aspx");
			Assert.Contains("targetFrame='parent.mainFrame' link='Ryjbqk_List.aspx?RyType=XMJL&amp;OperateType=ADMIN'", left.Html);
			Match item = Regex.Match(left.Html, "link='(Qyjbqk_List.aspx\\?QyType=SZQY[^']*)'");
			Assert.True(item.Success);
			// The menu's link attribute is HTML-encoded, so &amp; is turned back into & before the
			// request.
			Page list = site.Get("QyAndRy/Page/" + item.Groups[1].Value.Replace("&amp;", "&"));
			Assert.Contains("市政施工企业", list.Html);
		}

		[Fact]
		public void EnterpriseRegistersInTwoStepsAndSignsIn()
		{
			string s = Stamp(), login = "zc" + s;
			Site site = new Site();
			// Registers as a local enterprise; the site makes the Enterprise_ID, so the rows are
			// later found through the login name.
			Page step2 = RegisterStep1(site, login, "本地企业");
			Assert.EndsWith("/Qyjbxx_zc.aspx", step2.Url.AbsolutePath);
			// Local enterprises get no annex address field on step 2.
			Assert.DoesNotContain("NONULLTextbox_address", step2.Html);
			Page done = site.Submit(step2, "BT_Save", Step2("ZS" + s));
			Assert.Contains("注册成功", done.Html);
			Assert.Contains("PublicLogin.aspx", done.Html);
			// Joins the enterprise to its user by LoginID to get the id the site assigned.
			string id = Convert.ToString(Site.Sql("select q.Enterprise_ID from scic.qyjbqkb q join webplat.UserInfo u on u.LoginID = q.LoginID where u.LoginName = @p0", login));
			// A site-made id is the prefix, FJQY from step 1, and seven digits.
			Assert.Matches("^320583FJQY\\d{7}$", id);
			Assert.Equal("李四", Site.Sql("select Qylxr from scic.qyjbqkb where Enterprise_ID = @p0 and NodeID = '320583'", id));
			Assert.Equal("房屋建筑工程施工总承包", Site.Sql("select type_id from scic.qyzzqkb where Enterprise_ID = @p0 and MainFlag = '主项' and zzzsh = @p1", id, "ZS" + s));
			Assert.Equal("注册建筑" + login, Site.Sql("select UserRealName from webplat.UserInfo where LoginName = @p0", login));
			Page start;
			// Signing in with the new login reaches a start page that shows the registered name.
			Site.SignIn(login, "pw", out start);
			Assert.Contains("注册建筑" + login, start.Html);
		}

		[Fact]
		public void OutOfTownEnterpriseRegistersItsAnnex()
		{
			string s = Stamp();
			Site site = new Site();
			Page step2 = RegisterStep1(site, "wd" + s, "外地常驻企业");
			// The first save leaves out the annex fields and is refused.
			Page refused = site.Submit(step2, "BT_Save", Step2("WD" + s));
			Assert.Contains("address不能为空！", refused.Html);
			var fields = Step2("WD" + s);
			// Fills all eight annex fields with the field name plus the stamp. The retry is posted
			// from the refused page, so it continues the same form.
			foreach (string f in new[] { "address", "lxdh", "lxr", "sqqx", "wtfrdh", "wtfrsj", "wtfrxm", "wtfrzw" }) fields["NONULLTextbox_" + f] = f + s;
			Assert.Contains("注册成功", site.Submit(refused, "BT_Save", fields).Html);
			// The test does not know the enterprise id, so it reaches the annex row through the
			// certificate number.
			Assert.Equal("address" + s, Site.Sql("select w.address from scic.wdqyfjxxb w join scic.qyzzqkb z on z.Enterprise_ID = w.Enterprise_ID where z.zzzsh = @p0", "WD" + s));
		}

		[Fact]
		public void RegistrationRefusesTakenNameEmptyFieldAndKnownCertificate()
		{
			string s = Stamp();
			Site site = new Site();
			// admin is an existing login, so step 1 is refused and stays on the first page.
			Page taken = RegisterStep1(site, "admin", "本地企业");
			Assert.Contains("用户名已经存在", taken.Html);
			Assert.EndsWith("/QyAndRyZc.aspx", taken.Url.AbsolutePath);

			Page step2 = RegisterStep1(site, "dup" + s, "本地企业");
			var noType = Step2("DP" + s);
			// Blanking only the required type triggers the empty-field message for TYPE_ID.
			noType["NONULLDROPDOWNLIST_TYPE_ID"] = "";
			Assert.Contains("TYPE_ID不能为空！", site.Submit(step2, "BT_Save", noType).Html);
			// Parameters are bound by number, not position: @p0 is the certificate number and @p1
			// the Enterprise_ID. This planted row makes the certificate number already known.
			Site.Sql("insert into scic.qyzzqkb (Enterprise_ID, MainFlag, zzzsh) values (@p1, '主项', @p0)", "DP" + s, "320583FJQY" + s);
			Assert.Contains("该资质证书号已存在", site.Submit(step2, "BT_Save", Step2("DP" + s)).Html);
			// Exactly one row with that number shows the refused save wrote no qualification.
			Assert.Equal(1L, Site.Sql("select count(*) from scic.qyzzqkb where zzzsh = @p0", "DP" + s));
		}

		[Fact]
		public void AdministratorRegistrationWaitsForApproval()
		{
			string login = "gl" + Stamp();
			Site site = new Site();
			Page page = site.Get("QyAndRy/Page/QyAndRyZc.aspx");
			// Choosing the user type posts back with no button, naming the dropdown as the
			// postback source; the enterprise fields then leave the form.
			page = site.Submit(page, null, Site.F("NoNullDropDownList_userType", "管理用户"), "NoNullDropDownList_userType");
			Assert.DoesNotContain("NONULLTEXTBOX_enterp_nam", page.Html);
			page = site.Submit(page, "BT_Save", Site.F("NoNullTextBox_loginName", login, "NoNullTextBox_password", "pw", "NoNullTB_password", "pw",
				"TextBox_userRealName", "王五", "TextBox_OrgName", "建设局"));
			Assert.Contains("请等待系统管理员审核", page.Html);
			// The admin user is stored unreviewed and with its organisation.
			Assert.Equal("未通过审核", Site.Sql("select UserVerify from webplat.UserInfo where LoginName = @p0 and UserType = '管理用户' and OrgName = '建设局'", login));
			Page refused;
			// Sign-in is refused while the user is unreviewed.
			Site.SignIn(login, "pw", out refused);
			Assert.Contains("尚未通过审核", refused.Html);
		}

		[Fact]
		public void AdministratorSearchesAndReviewsEnterprises()
		{
			// Issue 0 leaves the enterprise unreviewed.
			string s = Stamp(), id = NewEnterprise(s, "KCQY", 0);
			Page start;
			Site site = Site.SignIn("admin", "admin", out start);
			Page list = site.Get("QyAndRy/Page/Qyjbqk_List.aspx?QyType=KCQY&OperateType=ADMIN");
			Assert.Contains("勘察企业", list.Html);
			// Searching by the stamp alone matches the seeded name, which is 企业 plus the stamp.
			list = site.Submit(list, "IBSearch", Site.F("TB_enterp_nam", s));
			Assert.Contains(id, list.Html);
			Assert.Contains("QyEditFrame.aspx?QyType=KCQY&amp;OperateType=ADMIN&amp;Page=JBQK&amp;Enterprise_ID=" + id, list.Html);
			// Ticks the review checkbox in this enterprise's row only, by its full control name.
			Page done = site.Submit(list, "BtnVerify", Site.F(Name(list, id, "_CheckBox_Qysh"), "on"));
			Assert.Contains("更新审核状态操作完成", done.Html);
			Assert.Equal(true, Site.Sql("select issue_bz from scic.qyjbqkb where Enterprise_ID = @p0", id));
			// check_man is compared as text through Convert.ToString; after the admin's review it
			// reads "1".
			Assert.Equal("1", Convert.ToString(Site.Sql("select check_man from scic.qyjbqkb where Enterprise_ID = @p0", id)));
			// Filtering on issue_bz 0 no longer shows the enterprise, which is now reviewed.
			Assert.DoesNotContain(id, site.Submit(done, "IBSearch", Site.F("TB_enterp_nam", s, "DropDownList_Issue_bz", "0")).Html);
		}

		[Fact]
		public void DeletingAnEnterpriseRemovesWhatHangsOnIt()
		{
			string s = Stamp();
			// Turns the stamp into a LoginID from 1100000 to 1899999, e.g. 123456 becomes 1123456.
			// The owner test adds 2000000, so the two ranges never meet.
			int login = int.Parse(s) + 1000000;
			Site.Sql("insert into webplat.UserInfo (LoginID, LoginName, Password, UserType, UserVerify) values (@p0, @p1, 'pw', '企业用户', '通过审核')", login, "del" + s);
			// The kept enterprise takes a second stamp made by dropping the first digit and
			// appending 7, e.g. 123456 gives 234567. Its issue 1 marks it reviewed.
			string id = NewEnterprise(s, "SJQY", 0, login), kept = NewEnterprise(s.Substring(1) + "7", "SJQY", 1);
			// Putting the first stamp into its name lets one search return both enterprises.
			Site.Sql("update scic.qyjbqkb set enterp_nam = @p1 where Enterprise_ID = @p0", kept, "企业" + s + "已审");
			// Hangs a qualification and a person on the enterprise to be deleted.
			Site.Sql("insert into scic.qyzzqkb (Enterprise_ID, MainFlag) values (@p0, '主项');" +
				"insert into scic.ryjbqkb (Person_ID, Enterprise_ID, name, RyType) values (@p1, @p0, '赵六', 'GLRY')", id, "320583GLRY" + s);
			Page start;
			Site site = Site.SignIn("admin", "admin", out start);
			Page list = site.Get("QyAndRy/Page/Qyjbqk_List.aspx?QyType=SJQY&OperateType=ADMIN");
			// The empty issue filter lists reviewed and unreviewed enterprises together.
			list = site.Submit(list, "IBSearch", Site.F("TB_enterp_nam", s, "DropDownList_Issue_bz", ""));
			Assert.Contains("删除该企业将删除与该企业相关的所有资质、人员等信息", list.Html);
			// The reviewed enterprise's row has no postback link, so it offers no delete.
			Assert.DoesNotContain("__doPostBack", Row(list, kept));
			// Clicks the delete link by naming it as the postback source.
			list = site.Submit(list, null, null, Name(list, id, "LinkButton_Delete"));
			Assert.DoesNotContain(id, list.Html);
			Assert.Contains(kept, list.Html);
			// The four counts sum to zero only if the enterprise, its qualification, its person
			// and its user are all gone.
			Assert.Equal(0L, Site.Sql("select (select count(*) from scic.qyjbqkb where Enterprise_ID = @p0) + (select count(*) from scic.qyzzqkb where Enterprise_ID = @p0)" +
				" + (select count(*) from scic.ryjbqkb where Enterprise_ID = @p0) + (select count(*) from webplat.UserInfo where LoginID = @p1)", id, login));
		}

		[Fact]
		public void AdministratorEditsAnEnterpriseFromTheList()
		{
			string s = Stamp(), id = NewEnterprise(s, "JLQY", 0);
			Page start;
			Site site = Site.SignIn("admin", "admin", out start);
			Page list = site.Submit(site.Get("QyAndRy/Page/Qyjbqk_List.aspx?QyType=JLQY&OperateType=ADMIN"), "IBSearch", Site.F("TB_enterp_nam", s));
			// The edit link comes from the row's href and is HTML-decoded before use.
			string edit = Regex.Match(Row(list, id), "href='(QyEditFrame[^']*)'").Groups[1].Value.Replace("&amp;", "&");
			Page frame = site.Get("QyAndRy/Page/" + edit);
			// The admin's frame has no HL_MKSY; the owner test expects it there.
			Assert.DoesNotContain("HL_MKSY", frame.Html);
			Page detail = site.Get("QyAndRy/Page/" + Frame(frame));
			Assert.Contains("value=\"企业" + s + "\"", detail.Html);
			// Switching QyFl to out-of-town posts back and adds the annex fields.
			detail = site.Submit(detail, null, Site.F("NONULLDropdownlist_QyFl", "外地常驻企业"), "NONULLDropdownlist_QyFl");
			Assert.Contains("NONULLTextbox_address", detail.Html);
			// Blanking only the name is refused.
			Page refused = site.Submit(detail, "Button1", Site.F("NONULLTextBox_enterp_nam", ""));
			Assert.Contains("enterp_nam不能为空！", refused.Html);
			var fields = Site.F("NONULLTextBox_enterp_nam", "改名" + s, "NONULLTextBox_zzzsh", "ED" + s, "TextBox_cjywfw", "监理");
			// Every annex field is filled, because an out-of-town save with any of them empty is
			// refused, as the next test shows.
			foreach (string f in new[] { "Textbox_address", "TextBox_lxr", "TextBox_lxdh", "Textbox_wtfrxm", "Textbox_wtfrzw", "TextBox_wtfrdh", "TextBox_sqqx" }) fields["NONULL" + f] = "x";
			Assert.Contains("保存成功!", site.Submit(refused, "Button1", fields).Html);
			// The rename and the new QyFl land on the same row, the main qualification takes the
			// certificate number, and the annex row takes cjywfw.
			Assert.Equal("改名" + s, Site.Sql("select enterp_nam from scic.qyjbqkb where Enterprise_ID = @p0 and QyFl = '外地常驻企业'", id));
			Assert.Equal("ED" + s, Site.Sql("select zzzsh from scic.qyzzqkb where Enterprise_ID = @p0 and MainFlag = '主项'", id));
			Assert.Equal("监理", Site.Sql("select cjywfw from scic.wdqyfjxxb where Enterprise_ID = @p0", id));
		}

		[Fact]
		public void AnEmptyOutOfTownAnnexFieldSavesNothing()
		{
			string s = Stamp(), id = NewEnterprise(s, "FJQY", 0);
			Site site = Site.Admin();
			Page detail = site.Get("QyAndRy/Page/Qyjbqk_Detail.aspx?Enterprise_ID=" + id);
			detail = site.Submit(detail, null, Site.F("NONULLDropdownlist_QyFl", "外地常驻企业"), "NONULLDropdownlist_QyFl");
			// This save changes the type, name and certificate but leaves the annex empty.
			Page refused = site.Submit(detail, "Button1", Site.F("NONULLDropdownlist_QyType", "SZQY", "NONULLTextBox_enterp_nam", "改名" + s, "NONULLTextBox_zzzsh", "AX" + s));
			Assert.Contains("address不能为空！", refused.Html);
			// Name and QyFl keep their seeded values and no qualification row exists, so the
			// refused save wrote nothing.
			Assert.Equal("企业" + s + "/本地企业", Site.Sql("select concat(enterp_nam, '/', QyFl) from scic.qyjbqkb where Enterprise_ID = @p0", id));
			Assert.Equal(0L, Site.Sql("select count(*) from scic.qyzzqkb where Enterprise_ID = @p0", id));
		}

		[Fact]
		public void ChangingTheTypeReKeysTheEnterpriseAndWhatHangsOnIt()
		{
			string s = Stamp(), id = NewEnterprise(s, "FJQY", 0);
			Site.Sql("insert into scic.qyzzqkb (Enterprise_ID, MainFlag, zzzsh) values (@p0, '主项', @p1);" +
				"insert into scic.ryjbqkb (Person_ID, Enterprise_ID, name, RyType) values (@p2, @p0, '孙七', 'XMJL')", id, "RK" + s, "320583XMJL" + s);
			Page start;
			Site site = Site.SignIn("admin", "admin", out start);
			Page detail = site.Get("QyAndRy/Page/Qyjbqk_Detail.aspx?Enterprise_ID=" + id);
			// Only the type changes; the save gives the enterprise a new id.
			Assert.Contains("保存成功!", site.Submit(detail, "Button1", Site.F("NONULLDropdownlist_QyType", "SZQY")).Html);
			// The new id is read through the planted qualification, which has to move with the
			// enterprise.
			string newId = Convert.ToString(Site.Sql("select Enterprise_ID from scic.qyzzqkb where zzzsh = @p0", "RK" + s));
			// The new id has the SZQY form with seven digits, not the six of the seeded one.
			Assert.Matches("^320583SZQY\\d{7}$", newId);
			Assert.Equal("企业" + s, Site.Sql("select enterp_nam from scic.qyjbqkb where Enterprise_ID = @p0 and QyType = 'SZQY'", newId));
			// The person moves to the new id as well.
			Assert.Equal(newId, Site.Sql("select Enterprise_ID from scic.ryjbqkb where Person_ID = @p0", "320583XMJL" + s));
			// No enterprise row is left under the old id.
			Assert.Equal(0L, Site.Sql("select count(*) from scic.qyjbqkb where Enterprise_ID = @p0", id));
		}

		[Fact]
		public void EnterpriseUserEditsItsOwnEnterpriseOnlyUntilReviewed()
		{
			string s = Stamp();
			// LoginIDs here run from 2100000 to 2899999, apart from the delete test's range.
			int login = int.Parse(s) + 2000000;
			Site.Sql("insert into webplat.UserInfo (LoginID, LoginName, Password, UserType, UserVerify) values (@p0, @p1, 'pw', '企业用户', '通过审核')", login, "own" + s);
			string id = NewEnterprise(s, "ZJZX", 0, login);
			Page start;
			Site site = Site.SignIn("own" + s, "pw", out start);
			// The owner asks for the admin list but lands on its own enterprise's detail page.
			Page detail = site.Get("QyAndRy/Page/Qyjbqk_List.aspx?QyType=ZJZX&OperateType=ADMIN");
			Assert.EndsWith("/Qyjbqk_Detail.aspx", detail.Url.AbsolutePath);
			Assert.Contains("Enterprise_ID=" + id, detail.Url.Query);
			Assert.Contains("Button1", detail.Html);
			// The owner's frame shows HL_MKSY, which the admin's frame lacks.
			Assert.Contains("HL_MKSY", site.Get("QyAndRy/Page/QyEditFrame.aspx?QyType=ZJZX&OperateType=ADMIN&Page=JBQK&Enterprise_ID=" + id).Html);
			// Marking the enterprise reviewed directly ends the owner's right to edit.
			Site.Sql("update scic.qyjbqkb set issue_bz = 1 where Enterprise_ID = @p0", id);
			detail = site.Get("QyAndRy/Page/Qyjbqk_Detail.aspx?Enterprise_ID=" + id);
			Assert.Contains("您没有修改该企业信息的权限", detail.Html);
			Assert.DoesNotContain("Button1", detail.Html);
			// The name input is rendered disabled.
			Assert.Contains("disabled", Regex.Match(detail.Html, "<input[^>]*NONULLTextBox_enterp_nam[^>]*>").Value);
		}

		[Fact]
		public void AnyoneViewsAnEnterpriseFromTheViewList()
		{
			string s = Stamp(), id = NewEnterprise(s, "ZBDL", 1);
			// Makes the enterprise out-of-town with a main qualification and an annex address, so
			// all three can be checked on the view page.
			Site.Sql("update scic.qyjbqkb set QyFl = '外地常驻企业' where Enterprise_ID = @p0;" +
				"insert into scic.qyzzqkb (Enterprise_ID, MainFlag, zzzsh) values (@p0, '主项', @p1);" +
				"insert into scic.wdqyfjxxb (Enterprise_ID, address) values (@p0, @p2)", id, "VW" + s, "驻地" + s);
			// A new Site that has not signed in reads the view list.
			Site site = new Site();
			Page list = site.Get("QyAndRy/Page/Qyjbqk_List.aspx?QyType=ZBDL&OperateType=VIEW");
			list = site.Submit(list, "IBSearch", Site.F("TB_enterp_nam", s));
			// The view list has neither review checkboxes nor delete links.
			Assert.DoesNotContain("_CheckBox_Qysh", list.Html);
			Assert.DoesNotContain("LinkButton_Delete", list.Html);
			string view = Regex.Match(Row(list, id), "href='(QyViewFrame[^']*)'").Groups[1].Value.Replace("&amp;", "&");
			Page frame = site.Get("QyAndRy/Page/" + view);
			// The view frame links its CDGC page for the same enterprise.
			Assert.Contains("QyViewFrame.aspx?PAGE=CDGC&amp;OPERATETYPE=VIEW&amp;Enterprise_ID=" + id, frame.Html);
			// The content frame shows the name, the certificate and the annex address.
			Page page = site.Get("QyAndRy/Page/" + Frame(frame));
			Assert.Contains("<td id=\"enterp_nam\">企业" + s + "</td>", page.Html);
			Assert.Contains("<td id=\"zzzsh\">VW" + s + "</td>", page.Html);
			Assert.Contains("<td id=\"address\">驻地" + s + "</td>", page.Html);
		}

		[Fact]
		public void SupervisionTabOnlyForSingleEntrySupervisors()
		{
			string s = Stamp(), id = NewEnterprise(s, "JLQY", 0);
			Page start;
			Site site = Site.SignIn("admin", "admin", out start);
			string url = "QyAndRy/Page/QyEditFrame.aspx?QyType=JLQY&OperateType=ADMIN&Page=JLRY&Enterprise_ID=" + id;
			// With the seeded local QyFl the JLRY tab is missing.
			Assert.DoesNotContain("HL_Qy_JLRY", site.Get(url).Html);
			// After QyFl becomes 单项进市企业 the tab appears, and the frame loads Jlqyxm_ListEdit for
			// the enterprise.
			Site.Sql("update scic.qyjbqkb set QyFl = '单项进市企业' where Enterprise_ID = @p0", id);
			Page frame = site.Get(url);
			Assert.Contains("HL_Qy_JLRY", frame.Html);
			Assert.Equal("Jlqyxm_ListEdit.aspx?Enterprise_ID=" + id, Frame(frame));
		}
	}
}
