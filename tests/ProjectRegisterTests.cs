/*
 * Drives the project register (XMDJ) pages: the list with its tabs and filters, the project detail
 * form, the enterprise and person picker pop-ups, verify and cascading delete, rights, and the two
 * summary pages. OpenList reaches the list as a browser does, through the start page link, the
 * frame page and its iframe. Search posts the name and verified filters. Project seeds a project
 * together with its htglqkb row. The Row and Pick helpers locate a grid row's control or postback
 * target with regexes. Pickers answer with a script written ahead of the DOCTYPE, which Script and
 * Picked cut out and unescape so names can be compared with what was stored.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace EntPerson.Tests
{
	public class ProjectRegisterTests
	{
		static string NewId()
		{
			// Eight digits, 10000000..99999998, since Next excludes its upper bound.
			return Site.Random.Next(10000000, 99999999).ToString();
		}

		// The absolute URL of the first link whose href matches the pattern.
		static string Link(Page page, string pattern)
		{
			// Matches either href="…" or window.open('…', with the quote either literal or encoded
			// as &#39; inside an attribute. pattern is a regex, so callers escape '?'. The match
			// is decoded and made absolute against the page URL.
			Match m = Regex.Match(page.Html, "(?:href=\"|window.open\\((?:'|&#39;))(" + pattern + ")(?:[\"']|&#39;)");
			Assert.True(m.Success, "no link " + pattern + " in " + page);
			return new Uri(page.Url, WebUtility.HtmlDecode(m.Groups[1].Value)).ToString();
		}

		static Page InFrame(Site site, Page frame)
		{
			// Follows the first iframe's src, resolved against the frame page's URL.
			return site.Get(new Uri(frame.Url, Regex.Match(frame.Html, "<iframe[^>]*src=\"([^\"]*)\"").Groups[1].Value).ToString());
		}

		// Signs in and opens the project list as a user does: start page, 诚信项目管理, the 项目登记 frame.
		static Site OpenList(string login, string password, out Page list)
		{
			Page start;
			Site site = Site.SignIn(login, password, out start);
			list = InFrame(site, site.Get(Link(start, "Cxxm/Page/ListEditFrame.aspx\\?PageType=XMDJ")));
			return site;
		}

		static Page Search(Site site, Page list, string gcmc, string sfsh = "")
		{
			// sfsh "" lists all projects, "1" only verified ones and "0" only unverified ones.
			return site.Submit(list, "ImgBtn_Search", new Dictionary<string, string> { { "TB_gcmc", gcmc }, { "DDL_sfsh", sfsh } });
		}

		static void Project(string itm, string gcmc, int issue, string sgdwid = null)
		{
			// Every seeded project gets jzmj 100 and zj 10, so two projects sum to 200.00 and
			// 20.00 in the totals test. sgdwid may be null.
			Site.Sql("insert into scic.cxxmjbqkb (itm_number, gcmc, sgdwid, issue_bz, jzmj, zj) values (@p0, @p1, @p2, @p3, 100, 10);" +
				"insert into scic.htglqkb (itm_number) values (@p0)", itm, gcmc, sgdwid, issue);
		}

		// The name of a grid row's control, the row found by its itm_number in column 0.
		static string RowControl(Page page, string itm, string control)
		{
			// The id only has to contain control. Singleline lets the match run from the key cell
			// across tags to the control.
			Match m = Regex.Match(page.Html, "<td>" + itm + "</td>.*?<(?:input|a) [^>]*id=\"[^\"]*" + control + "[^>]*>", RegexOptions.Singleline);
			Assert.True(m.Success, "no " + control + " for " + itm + " in " + page);
			// The match starts at the row's key cell, so only the text from its last '<' (the
			// control's own tag) is kept.
			return m.Value.Substring(m.Value.LastIndexOf('<'));
		}

		// The postback target of a picker row's 选择 link, the row found by its ID in column 1.
		static string PickRow(Page page, string key)
		{
			// A picker row is found where the 选择 link's cell is directly followed by the ID cell.
			// The captured target ends at the first '&'.
			Match m = Regex.Match(page.Html, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">选择</a></td><td>" + key + "</td>");
			Assert.True(m.Success, "no row " + key + " in " + page);
			return m.Groups[1].Value;
		}

		static string PostBackTarget(string tag)
		{
			return WebUtility.HtmlDecode(Regex.Match(tag, "__doPostBack\\(&#39;([^&]*)&#39;").Groups[1].Value);
		}

		static string Script(Page page)
		{
			// Keeps everything before "<!DOCTYPE". A page without that marker makes IndexOf return
			// -1 and Substring throw.
			return page.Html.Substring(0, page.Html.IndexOf("<!DOCTYPE"));
		}

		[Fact]
		public void TabsSwitchTheFrameAndTheListFiltersByQueryAndVerifiedState()
		{
			string id = NewId(), name = "检索工程" + id;
			// Same name, one verified (T4A) and one not (T4B), so each filter value must keep
			// exactly one of them.
			Project("T4A" + id, name, 1);
			Project("T4B" + id, name, 0);
			Page start;
			Site site = Site.SignIn("admin", "admin", out start);
			Page frame = site.Get(Link(start, "Cxxm/Page/ListEditFrame.aspx\\?PageType=XMDJ"));
			Page list = InFrame(site, frame);
			// Each tab reloads the frame with a different iframe source: the PJPY list, or
			// SelectType for CXSY.
			Assert.Contains("src=\"Cxxm_ListEdit.aspx?PageType=PJPY\"", site.Get(Link(frame, "ListEditFrame.aspx\\?PageType=PJPY")).Html);
			Assert.Contains("src=\"../../SelectType.aspx?PageType=CXXM\"", site.Get(Link(frame, "ListEditFrame.aspx\\?PageType=CXSY")).Html);

			Page all = Search(site, list, name);
			Assert.Contains("<td>T4A" + id + "</td>", all.Html);
			Assert.Contains("<td>T4B" + id + "</td>", all.Html);
			Page verified = Search(site, all, name, "1");
			Assert.Contains("<td>T4A" + id + "</td>", verified.Html);
			Assert.DoesNotContain("<td>T4B" + id + "</td>", verified.Html);
			Page unverified = Search(site, verified, name, "0");
			Assert.DoesNotContain("<td>T4A" + id + "</td>", unverified.Html);
			Assert.Contains("<td>T4B" + id + "</td>", unverified.Html);
		}

		[Fact]
		public void RegisteringAProjectWritesItsRowAndContractRowOnlyWhenTheRequiredFieldsAreFilled()
		{
			string name = "登记工程" + NewId(), day = DateTime.Today.ToString("yyyyMMdd");
			Page list;
			Site site = OpenList("admin", "admin", out list);
			Page form = site.Get(Link(list, "Cxxm_DetailEdit.aspx"));
			var fields = new Dictionary<string, string> {
				{ "NONULLTEXTBOX_gcmc", name }, { "NONULLTEXTBOX_gcdd", "玉山镇" }, { "NONULLDROPDOWNLIST_gclb", "房屋建筑工程" },
				{ "NONULLDROPDOWNLIST_tzlb", "政府投资" }, { "NONULLDROPDOWNLIST_ssxz", "玉山镇" }, { "NONULLTEXTBOX_zj", "1200.5" },
				{ "NONULLTEXTBOX_htgq", "365天" }, { "NONULLTEXTBOX_kgrq", "" }, { "NONULLTEXTBOX_jgrq", "2027-01-01" },
				{ "NONULLTEXTBOX_sgdwid", "SG1" }, { "NONULLTEXTBOX_sgdw", "施工单位" }, { "NONULLTEXTBOX_xmjlid", "XM1" }, { "NONULLTEXTBOX_xmjl", "经理" } };
			Page refused = site.Submit(form, "Btn_Save", fields);
			// kgrq is the only blank required field, so the alert names it and nothing is stored.
			Assert.StartsWith("<script>alert(\"kgrq不能为空！\");</script>", refused.Html);
			Assert.Equal(0L, Convert.ToInt64(Site.Sql("select count(*) from scic.cxxmjbqkb where gcmc = @p0", name)));

			fields["NONULLTEXTBOX_kgrq"] = "2026-01-01";
			// Resubmits the refused page with the same fields plus the start date.
			Assert.StartsWith("<script>alert(\"保存成功！\");</script>", site.Submit(refused, "Btn_Save", fields).Html);
			// The generated itm_number has the form 320583SGXK<yyyyMMdd><nn>.
			// substring(itm_number, 11) starts after the ten-character prefix, so sgxkzbh must be
			// 320583<yyyyMMdd><nn>.
			string itm = (string)Site.Sql("select itm_number from scic.cxxmjbqkb where gcmc = @p0 and sgxkzbh = concat('320583', substring(itm_number, 11)) and issue_bz = 0 and zj = 1200.5", name);
			Assert.Matches("^320583SGXK" + day + "\\d\\d$", itm);
			Assert.Equal(1L, Convert.ToInt64(Site.Sql("select count(*) from scic.htglqkb where itm_number = @p0 and issue_bz = 0", itm)));
			// The itm_number is chosen by the page, so the test deletes both rows it caused.
			Site.Sql("delete from scic.cxxmjbqkb where itm_number = @p0; delete from scic.htglqkb where itm_number = @p0", itm);
		}

		[Fact]
		public void PickersFillTheProjectFormWithTheChosenFirmAndManager()
		{
			string id = NewId(), firm = "T4SG" + id;
			// Seeds three firms with one name: T4SG (FJQY, verified), T4SZ (SZQY, verified) and
			// T4NO (FJQY, unverified). It also adds one verified XMJL manager under T4SG.
			Site.Sql("insert into scic.qyjbqkb (Enterprise_ID, enterp_nam, QyType, issue_bz) values (@p0, @p1, 'FJQY', 1), (@p2, @p1, 'SZQY', 1), (@p3, @p1, 'FJQY', 0);" +
				"insert into scic.ryjbqkb (Person_ID, Enterprise_ID, RyType, name, issue_bz) values (@p4, @p0, 'XMJL', '经理', 1)",
				firm, "选择施工" + id, "T4SZ" + id, "T4NO" + id, "T4XM" + id);
			Page list;
			Site site = OpenList("admin", "admin", out list);
			Page form = site.Get(Link(list, "Cxxm_DetailEdit.aspx"));
			// Asking for a manager before a construction unit is filled in only raises an alert.
			Assert.StartsWith("<script>alert('请先选择施工单位！');</script>", site.Submit(form, null, null, "LnkBtnXmjl").Html);

			Page picker = site.Get(Link(form, "SelectEnterp.aspx\\?QyType=SGQY"));
			picker = site.Submit(picker, "ImgBtn_Search", new Dictionary<string, string> { { "TB_enterp_nam", "选择施工" + id } });
			// The SGQY picker lists both verified types and leaves out the unverified firm.
			Assert.Contains("<td>T4SZ" + id + "</td>", picker.Html);
			Assert.DoesNotContain("<td>T4NO" + id + "</td>", picker.Html);
			picker = site.Submit(picker, null, null, PickRow(picker, firm));
			// Choosing a row posts back. Btn_Save then writes the ID and name into the opener's
			// fields and closes the pop-up.
			Assert.Equal("<script>opener.document.Form_Cxxm_Detail.NONULLTEXTBOX_sgdwid.value='" + firm + "';opener.document.Form_Cxxm_Detail.NONULLTEXTBOX_sgdw.value='选择施工" + id + "';window.close();</script>",
				Script(site.Submit(picker, "Btn_Save")));

			// The posted sgdwid is what scopes the person picker link to this firm.
			form = site.Submit(form, null, new Dictionary<string, string> { { "NONULLTEXTBOX_sgdwid", firm } }, "LnkBtnXmjl");
			Page persons = site.Get(Link(form, "SelectPerson.aspx\\?RyType=XMJL&Enterprise_ID=" + firm));
			persons = site.Submit(persons, null, null, PickRow(persons, "T4XM" + id));
			Assert.Equal("<script>opener.document.Form_Cxxm_Detail.NONULLTEXTBOX_xmjlid.value='T4XM" + id + "';opener.document.Form_Cxxm_Detail.NONULLTEXTBOX_xmjl.value='经理';window.close();</script>",
				Script(site.Submit(persons, "Btn_Save")));
		}

		// The text a picker's script puts into the opener's field, read as the browser reads the JS string.
		static string Picked(Page page, string field)
		{
			// Captures a single-quoted JS string allowing backslash escapes. Regex.Unescape turns
			// a sequence such as \' back into a quote, so O\'Neil reads as O'Neil.
			Match m = Regex.Match(Script(page), field + "\\.value='((?:[^'\\\\]|\\\\.)*)';");
			Assert.True(m.Success, "no " + field + " in " + page);
			return Regex.Unescape(m.Groups[1].Value);
		}

		[Fact]
		public void PickersHandTheNamesOverAsStored()
		{
			// The firm name holds '&' and a quote, so escaping or encoding in the script would
			// show as a mismatch.
			string id = NewId(), firm = "T4AP" + id, name = "A&B'施工" + id;
			Site.Sql("insert into scic.qyjbqkb (Enterprise_ID, enterp_nam, QyType, issue_bz) values (@p0, @p1, 'FJQY', 1);" +
				"insert into scic.ryjbqkb (Person_ID, Enterprise_ID, RyType, name, issue_bz) values (@p2, @p0, 'XMJL', @p3, 1)", firm, name, "T4AX" + id, "O'Neil " + id);
			Site site = Site.Admin();
			Page picker = site.Get("Cxxm/Page/SelectEnterp.aspx?QyType=SGQY");
			picker = site.Submit(picker, "ImgBtn_Search", new Dictionary<string, string> { { "TB_Enterprise_ID", firm } });
			Assert.Equal(name, Picked(site.Submit(site.Submit(picker, null, null, PickRow(picker, firm)), "Btn_Save"), "NONULLTEXTBOX_sgdw"));
			Page persons = site.Get("Cxxm/Page/SelectPerson.aspx?RyType=XMJL&Enterprise_ID=" + firm);
			Assert.Equal("O'Neil " + id, Picked(site.Submit(site.Submit(persons, null, null, PickRow(persons, "T4AX" + id)), "Btn_Save"), "NONULLTEXTBOX_xmjl"));
		}

		[Fact]
		public void SavingAPickerWithoutAChoiceKeepsItOpen()
		{
			Site site = Site.Admin();
			foreach (string url in new[] { "Cxxm/Page/SelectEnterp.aspx?QyType=SGQY", "Cxxm/Page/SelectPerson.aspx?RyType=XMJL&Enterprise_ID=X" })
			{
				// With no row chosen, Save must neither close the window nor leave the form.
				Page saved = site.Submit(site.Get(url), "Btn_Save");
				Assert.DoesNotContain("window.close()", saved.Html);
				Assert.Contains("Btn_Save", saved.Html);
			}
		}

		[Fact]
		public void ACompanyUserWithoutACompanyRecordGetsAnEmptyProjectForm()
		{
			// This company user has no qyjbqkb row, and the form must still render with its
			// construction-unit field.
			int login = 50000000 + Site.Random.Next(10000000);
			Site.Sql("insert into webplat.UserInfo (LoginID, LoginName, Password, UserType, UserVerify) values (@p0, @p1, 'pw', '企业用户', '通过审核')", login, "t4w" + login);
			Page start;
			Page form = Site.SignIn("t4w" + login, "pw", out start).Get("Cxxm/Page/Cxxm_DetailEdit.aspx");
			Assert.Contains("name=\"NONULLTEXTBOX_sgdwid\"", form.Html);
		}

		[Fact]
		public void EditingAProjectSavesTheChangedFields()
		{
			string id = NewId(), itm = "T4E" + id;
			Site.Sql("insert into scic.cxxmjbqkb (itm_number, gcmc, gcdd, gclb, tzlb, ssxz, zj, htgq, kgrq, jgrq, sgdwid, sgdw, xmjlid, xmjl, issue_bz) " +
				"values (@p0, @p1, '地点', '房屋建筑工程', '政府投资', '玉山镇', 10, '1年', '2026-01-01', '2027-01-01', 'SG', '施工', 'XM', '经理', 0)", itm, "修改工程" + id);
			Page list;
			Site site = OpenList("admin", "admin", out list);
			Page form = site.Get(Link(Search(site, list, "修改工程" + id), "Cxxm_DetailEdit.aspx\\?Itm_Number=" + itm));
			Assert.Contains("value=\"修改工程" + id + "\"", form.Html);
			Page saved = site.Submit(form, "Btn_Save", new Dictionary<string, string> { { "NONULLTEXTBOX_gcmc", "改后工程" + id }, { "NONULLTEXTBOX_zj", "20" } });
			Assert.StartsWith("<script>alert(\"保存成功！\");</script>", saved.Html);
			// kgrq was not posted with a new value, so it must keep the seeded 2026-01-01.
			Assert.Equal(1L, Convert.ToInt64(Site.Sql("select count(*) from scic.cxxmjbqkb where itm_number = @p0 and gcmc = @p1 and zj = 20 and kgrq = '2026-01-01'", itm, "改后工程" + id)));
		}

		[Fact]
		public void VerifyingAndDeletingProjectsWithEverythingOnThem()
		{
			string id = NewId(), name = "审核工程" + id, a = "T4V" + id, b = "T4D" + id;
			Project(a, name, 0);
			Project(b, name, 0);
			// Same idea as NewId: the largest prize_id plus a random 1..50.
			int prize = Convert.ToInt32(Site.Sql("select coalesce(max(prize_id), 0) + 1 + floor(rand() * 50) from scic.pjpyqkb"));
			// Hangs a prize, a prize link and a Zlsg accident on b. The accident key is taken as
			// max + 1 inside the insert.
			Site.Sql("insert into scic.pjpyqkb (prize_id, itm_number) values (@p0, @p1); insert into scic.prize_enterp (prize_id, Enterprise_ID) values (@p0, 'X');" +
				"insert into scic.zlsgqkb (accident_id, itm_number) select coalesce(max(accident_id), 0) + 1, @p1 from scic.zlsgqkb", prize, b);
			Page list;
			Site site = OpenList("admin", "admin", out list);
			list = Search(site, list, name);
			Page verified = site.Submit(list, "Btn_SaveVerify", new Dictionary<string, string> { { Site.Name(RowControl(list, a, "ChB_Verify")), "on" } });
			Assert.StartsWith("<script>alert(\"更新审核状态操作完成！\");</script>", verified.Html);
			// Only a is ticked, so the flags read "1" for a and "0" for b.
			Assert.Equal("10", Site.Sql("select concat((select issue_bz from scic.cxxmjbqkb where itm_number = @p0), (select issue_bz from scic.cxxmjbqkb where itm_number = @p1))", a, b).ToString());
			Assert.Contains("href=\"Sgxkz_DetailPrint.aspx?Itm_Number=" + a, RowControl(verified, a, "HLnk_Print"));
			Assert.Contains("confirm(&#39;删除该项目将删除所有与该项目相关的数据", RowControl(verified, b, "LnkBtn_Delete"));

			// Posts the delete target directly, without the confirm prompt. The sum that follows
			// checks that the project, contract, prize, prize link and accident rows all went.
			Page after = site.Submit(verified, null, null, PostBackTarget(RowControl(verified, b, "LnkBtn_Delete")));
			Assert.DoesNotContain("<td>" + b + "</td>", after.Html);
			Assert.Equal(0L, Convert.ToInt64(Site.Sql("select (select count(*) from scic.cxxmjbqkb where itm_number = @p0) + (select count(*) from scic.htglqkb where itm_number = @p0)" +
				" + (select count(*) from scic.pjpyqkb where itm_number = @p0) + (select count(*) from scic.prize_enterp where prize_id = @p1) + (select count(*) from scic.zlsgqkb where itm_number = @p0)", b, prize)));
		}

		[Fact]
		public void RightsDecideWhatTheListOffers()
		{
			string id = NewId(), name = "权限工程" + id, firm = "T4QY" + id;
			int login = 30000000 + Site.Random.Next(10000000);
			// Creates three users from one base ID. login is an admin whose role has XMDJ rights
			// 1,1,0. login+1 is a company user owning firm through qyjbqkb.LoginID. login+2 is an
			// admin with no rights rows.
			Site.Sql("insert into webplat.UserInfo (LoginID, LoginName, Password, UserType, UserVerify) values (@p0, @p1, 'pw', '管理用户', '通过审核'), (@p0 + 1, @p2, 'pw', '企业用户', '通过审核'), (@p0 + 2, @p3, 'pw', '管理用户', '通过审核');" +
				"insert into webplat.UserRoles (LoginID, RoleID) values (@p0, @p0); insert into webplat.Cxxm_RoleRights values (@p0, 'XMDJ', 1, 1, 0);" +
				"insert into scic.qyjbqkb (Enterprise_ID, LoginID, enterp_nam, QyType, issue_bz) values (@p4, @p0 + 1, 'QY', 'FJQY', 1)", login, "t4e" + id, "t4q" + id, "t4n" + id, firm);
			Project("T4R" + id, name, 1, firm);
			Project("T4U" + id, name, 0);

			Page list;
			Site editor = OpenList("t4e" + id, "pw", out list);
			list = Search(editor, list, name);
			// The verified T4R row offers neither edit nor delete without the verify right, while
			// the unverified T4U row can still be deleted.
			Assert.DoesNotContain("href", RowControl(list, "T4R" + id, "HLnk_Edit"));
			Assert.DoesNotContain("href", RowControl(list, "T4R" + id, "LnkBtn_Delete"));
			Assert.Contains("confirm(", RowControl(list, "T4U" + id, "LnkBtn_Delete"));
			Assert.Contains("disabled", RowControl(list, "T4U" + id, "ChB_Verify"));
			Assert.DoesNotContain("Btn_SaveVerify", list.Html);
			Assert.DoesNotContain("LnkBtn_XmSum", list.Html);

			Site company = OpenList("t4q" + id, "pw", out list);
			list = Search(company, list, name);
			// The company user sees T4R, which is verified and under its firm, but not T4U. It
			// also sees no 类型 column and no add link.
			Assert.Contains("<td>T4R" + id + "</td>", list.Html);
			Assert.DoesNotContain("<td>T4U" + id + "</td>", list.Html);
			Assert.DoesNotContain("<td>类型</td>", list.Html);
			Assert.DoesNotContain("HLnk_AddCxxm", list.Html);

			Page start;
			// The user without rights rows is refused on the PJPY list, and no grid is rendered.
			Page refused = Site.SignIn("t4n" + id, "pw", out start).Get("Cxxm/Page/Cxxm_ListEdit.aspx?PageType=PJPY");
			Assert.Contains("您没有查看该信息的权限！", refused.Html);
			Assert.DoesNotContain("PDGrd_Cxxm", refused.Html);
		}

		[Fact]
		public void CompanyStatisticsAndQueryTotals()
		{
			string id = NewId(), firm = "T4TJ" + id, firmName = "统计企业" + id;
			Site.Sql("insert into scic.qyjbqkb (Enterprise_ID, enterp_nam, QyType, issue_bz) values (@p0, @p1, 'FJQY', 1)", firm, firmName);
			Project("T4S" + id, "统计工程" + id, 1, firm);
			Project("T4T" + id, "统计工程" + id, 0, firm);
			Page list;
			Site site = OpenList("admin", "admin", out list);

			// The LnkBtn_QySum postback returns a page linking to Cxxm_QySum.aspx. Searching there
			// for the firm leads to a view listing both its projects.
			Page qySum = site.Get(Link(site.Submit(list, null, null, "LnkBtn_QySum"), "Cxxm_QySum.aspx"));
			qySum = site.Submit(qySum, "ImgBtn_Search", new Dictionary<string, string> { { "TB_enterp_nam", firmName }, { "DDL_QyType", "FJQY" } });
			Page view = site.Get(Link(qySum, "Cxxm_QySumView.aspx\\?Enterprise_ID=" + firm));
			Assert.Contains("<td>T4S" + id + "</td>", view.Html);
			Assert.Contains("<td>T4T" + id + "</td>", view.Html);

			// Posts the name filter with LnkBtn_XmSum as the target. The totals therefore cover
			// just the two seeded projects: 2 projects, 2×100 area and 2×10 cost.
			list = site.Submit(list, null, new Dictionary<string, string> { { "TB_gcmc", "统计工程" + id } }, "LnkBtn_XmSum");
			// [^']* stops at the quote that closes the window.open argument.
			Page sum = site.Get(Link(list, "Cxxm_XmSum.aspx\\?SumInfo0=[^']*"));
			Assert.Contains("<tr><td>项目总数</td><td>2</td></tr>", sum.Html);
			Assert.Contains("<tr><td>总建筑面积</td><td>200.00</td></tr>", sum.Html);
			Assert.Contains("<tr><td>总造价</td><td>20.00</td></tr>", sum.Html);
		}
	}
}
