/*
 * Tests of the person pages seed enterprises and persons directly in the database, then move
 * through the site as a user would: a frame page, a tab link on it, and the iframe that holds the
 * tab's content. Tab, Content and Follow make that walk, resolving each link against the page it
 * was read from. The tests cover listing, review, publishing and deletion of persons,
 * certificates, prizes and penalties, and moves between enterprises. They also cover the pages an
 * enterprise user or a visitor who has not signed in is refused.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace EntPerson.Tests
{
	public class PersonTests
	{
		static string Stamp()
		{
			// Seven digits, 1000000 to 9999998; enterprise ids, names and login names are built
			// from it.
			return new Random().Next(1000000, 9999999).ToString();
		}

		// An FJQY enterprise named "人员企业<n>" in 昆山市; returns its Enterprise_ID.
		static string NewEnterprise(string n, string qyfl = "本地企业", int issue = 1)
		{
			// e.g. n = 1234567 gives 320583FJQY1234567, the same form registration makes.
			string id = "320583FJQY" + n;
			Site.Sql("insert into scic.qyjbqkb (Enterprise_ID, enterp_nam, QyType, QyFl, BelongArea, issue_bz) values (@p0, @p1, 'FJQY', @p2, '昆山市', @p3)",
				id, "人员企业" + n, qyfl, issue);
			return id;
		}

		// A person with an id outside the numbering the site makes.
		static string NewPerson(string enterprise, string ryType, string name, int issue = 0)
		{
			// T10, seven digits and the first three of another stamp give 13 characters, e.g.
			// T101234567890. The same string is stored as sfzh.
			string id = "T10" + Stamp() + Stamp().Substring(0, 3);
			Site.Sql("insert into scic.ryjbqkb (Person_ID, Enterprise_ID, RyType, name, sfzh, issue_bz) values (@p0, @p1, @p2, @p3, @p0, @p4)",
				id, enterprise, ryType, name, issue);
			return id;
		}

		static Page Follow(Site site, Page from, string href)
		{
			// Resolves href against the page's url after turning &amp; back into &; no other
			// entity is decoded.
			return site.Get(new Uri(from.Url, href.Replace("&amp;", "&")).ToString());
		}

		static Page Content(Site site, Page frame)
		{
			// Loads the first iframe's src. With no iframe the empty group resolves to the frame
			// page's own address.
			return Follow(site, frame, Regex.Match(frame.Html, "<iframe[^>]*src=\"([^\"]*)\"").Groups[1].Value);
		}

		// Opens a frame page, clicks its tab link and loads the content frame.
		static Page Tab(Site site, string frame, string tab)
		{
			Page f = site.Get(frame);
			// The tab is matched by id directly followed by href, e.g. id="HL_Ry_GLZS" href=...; a
			// link with other attributes between the two is not found.
			Match link = Regex.Match(f.Html, "id=\"" + tab + "\" href=\"([^\"]*)\"");
			Assert.True(link.Success, "no tab " + tab + " on " + f);
			return Content(site, Follow(site, f, link.Groups[1].Value));
		}

		static string PersonFrame(string frame, string person, string enterprise, string ryType)
		{
			// Builds the person frame address on its basic-data page; its tabs lead to the other
			// pages.
			return "QyAndRy/Page/" + frame + ".aspx?PAGE=JBQK&RYTYPE=" + ryType + "&Enterprise_ID=" + enterprise + "&Person_ID=" + person;
		}

		static string Href(string html, string text)
		{
			// Returns the href of the first link whose text starts right after its tag closes with
			// text, or an empty string.
			return Regex.Match(html, "href=\"([^\"]*)\"[^>]*>" + Regex.Escape(text)).Groups[1].Value;
		}

		[Fact]
		public void PersonsOfATypeAreListedFromTheMenuSearchedReviewedAndDeleted()
		{
			string n = Stamp(), id = NewEnterprise(n);
			string a = NewPerson(id, "XMJL", "甲" + n), b = NewPerson(id, "XMJL", "乙" + n);
			Site site = Site.Admin();
			Page menu = site.Get("QyAndRy/Page/Left.aspx");
			// The list address is taken from the left menu, not typed in.
			Page list = Follow(site, menu, Regex.Match(menu.Html, "Ryjbqk_List\\.aspx\\?RyType=XMJL[^']*").Value);
			Assert.Contains("项目经理", list.Html);
			list = site.Submit(list, "IBSearch", Site.F("TextBox_name", n));
			// The unreviewed row carries a confirm( call before deletion.
			Assert.Contains("confirm(", Site.Row(list, b));
			Assert.Contains("更新审核状态操作完成！", site.Submit(list, "BtnVerify", Site.F(Site.Name(Site.Row(list, a), "_CheckBox_rysh"), "on")).Html);
			// Both the flag and check_man read 1 after the admin's review.
			Assert.Equal("1/1", Site.Sql("select concat(issue_bz, '/', check_man) from scic.ryjbqkb where Person_ID = @p0", a));
			list = site.Submit(list, "IBSearch", Site.F("TextBox_name", n));
			// A reviewed person's row gives no delete target.
			Assert.Equal("", Site.DeleteTarget(Site.Row(list, a)));
			list = site.Submit(list, null, null, Site.DeleteTarget(Site.Row(list, b)));
			Assert.DoesNotContain(b, list.Html);
			// Only a is left under the enterprise.
			Assert.Equal(1L, Site.Sql("select count(*) from scic.ryjbqkb where Enterprise_ID = @p0", id));
		}

		[Fact]
		public void ManagersAndTechniciansAreListedTogetherWithoutAnEnterpriseType()
		{
			string n = Stamp(), id = NewEnterprise(n);
			string a = NewPerson(id, "GLRY", "庚" + n), b = NewPerson(id, "JSRY", "辛" + n);
			Site site = Site.Admin();
			// GLJS with no QyType lists GLRY and JSRY persons together.
			Page list = site.Get("QyAndRy/Page/Ryjbqk_List.aspx?RyType=GLJS&OperateType=ADMIN");
			list = site.Submit(list, "IBSearch", Site.F("TextBox_name", n));
			Assert.Contains(a, list.Html);
			Assert.Contains(b, list.Html);
		}

		[Fact]
		public void APersonAddedFromTheEnterpriseTabGetsItsIdHandedToTheOtherTabs()
		{
			string n = Stamp(), id = NewEnterprise(n);
			Site site = Site.Admin();
			Page list = Tab(site, "QyAndRy/Page/QyEditFrame.aspx?QyType=FJQY&OperateType=ADMIN&Page=JBQK&Enterprise_ID=" + id, "HL_Qy_ZCRY");
			// The add link opens another frame, whose content is the new-person form filled in
			// with the enterprise name.
			Page form = Content(site, Follow(site, list, Href(list.Html, "新增人员")));
			Assert.Contains("value=\"人员企业" + n + "\"", form.Html);
			// Choosing ZCJL posts back and brings the TB_yjkh field and the supervisor specialty
			// option.
			form = site.Submit(form, null, Site.F("NONULLDropDownList_ryType", "ZCJL"), "NONULLDropDownList_ryType");
			Assert.Contains("TB_yjkh", form.Html);
			Assert.Contains("value=\"国家注册监理工程师\"", form.Html);
			Page saved = site.Submit(form, "btnSave", Site.F("NONULLTextBox_name", "丙" + n, "NONULLTextBox_sfzh", "ZJ" + n, "NONULLTextbox_numb", "N" + n,
				"NONULLDropdownlist_zy", "国家注册监理工程师", "NONULLDropdownlist_qualigrade", "总监", "TB_yjkh", "岗" + n));
			Assert.Contains("新增成功!", saved.Html);
			// The new person is found by its own fields and starts unreviewed.
			string person = (string)Site.Sql("select Person_ID from scic.ryjbqkb where Enterprise_ID = @p0 and name = @p1 and yjkh = @p2 and issue_bz = 0", id, "丙" + n, "岗" + n);
			// A site-made id starts with the prefix and the type, unlike NewPerson's T10 ids.
			Assert.StartsWith("320583ZCJL", person);

			// The saved page moves the parent by a parent.location script; following it gives the
			// new person's frame with its tabs.
			Page frame = Follow(site, saved, Regex.Match(saved.Html, "parent.location='([^']*)'").Groups[1].Value);
			Page prizes = Content(site, Follow(site, frame, Regex.Match(frame.Html, "id=\"HL_Ry_PJPY\" href=\"([^\"]*)\"").Groups[1].Value));
			Assert.Contains("value=\"丙" + n + "\"", prizes.Html);
			site.Submit(site.Submit(prizes, "BT_New"), "BT_Save", Site.F("NONULLTextbox_cred_nam", "奖" + n));
			// The prize reaches the new id through prize_person, which shows the id was handed on
			// to the prizes tab.
			Assert.Equal(person, Site.Sql("select Person_ID from scic.prize_person pp join scic.pjpyqkb p on p.prize_id = pp.prize_id where cred_nam = @p0", "奖" + n));
		}

		[Fact]
		public void APersonIsEditedFromTheListRowLink()
		{
			string n = Stamp(), id = NewEnterprise(n);
			string person = NewPerson(id, "XMJL", "丁" + n);
			Site site = Site.Admin();
			Page list = Tab(site, "QyAndRy/Page/QyEditFrame.aspx?QyType=FJQY&OperateType=ADMIN&Page=JBQK&Enterprise_ID=" + id, "HL_Qy_ZCRY");
			// The edit link is read from this person's own row.
			Page form = Content(site, Follow(site, list, Href(Site.Row(list, person), "编辑")));
			Assert.Contains("value=\"丁" + n + "\"", form.Html);
			Assert.Contains("保存成功!", site.Submit(form, "btnSave", Site.F("NONULLTextbox_numb", "N" + n, "NONULLDropdownlist_zy", "房屋建筑工程",
				"NONULLDropdownlist_qualigrade", "一级", "TextBox_tel", "T" + n)).Html);
			Assert.Equal("房屋建筑工程/T" + n, Site.Sql("select concat(zy, '/', tel) from scic.ryjbqkb where Person_ID = @p0", person));
		}

		[Fact]
		public void AnEmptyRequiredFieldOrAnIdNumberOnFileForTheTypeIsRefused()
		{
			string n = Stamp(), id = NewEnterprise(n);
			string known = NewPerson(id, "XMJL", "戊" + n);
			Site site = Site.Admin();
			// Empty Person_ID and RYTYPE open a blank form for the enterprise.
			Page form = site.Get("QyAndRy/Page/Ryjbqk_Detail.aspx?Person_ID=&PAGE=JBQK&RYTYPE=&Enterprise_ID=" + id);
			form = site.Submit(form, null, Site.F("NONULLDropDownList_ryType", "XMJL"), "NONULLDropDownList_ryType");
			// The known person's id is also its sfzh, so this form repeats an id number already on
			// file.
			var fields = Site.F("NONULLTextBox_sfzh", known, "NONULLTextbox_numb", "N",
				"NONULLDropdownlist_zy", "房屋建筑工程", "NONULLDropdownlist_qualigrade", "一级");
			// Without a name the save is refused first.
			Assert.Contains("<script>alert(\"name不能为空！\");</script>", site.Submit(form, "btnSave", fields).Html);
			fields["NONULLTextBox_name"] = "己" + n;
			// With the name filled, the repeated sfzh is refused, and the message names the
			// enterprise that holds it.
			Assert.Contains("该人员身份证号在 人员企业" + n + " 中已存在！", site.Submit(form, "btnSave", fields).Html);
			// Neither save wrote a row.
			Assert.Equal(1L, Site.Sql("select count(*) from scic.ryjbqkb where Enterprise_ID = @p0", id));
		}

		[Fact]
		public void ManagersAndTechniciansGetNoneForNumberSpecialtyAndGrade()
		{
			string n = Stamp(), id = NewEnterprise(n);
			Site site = Site.Admin();
			Page form = site.Get("QyAndRy/Page/Ryjbqk_Detail.aspx?Person_ID=&PAGE=JBQK&RYTYPE=GLRY&Enterprise_ID=" + id);
			// For GLRY the three fields show 无 and are read-only.
			Assert.Matches("value=\"无\"[^>]*readonly", form.Html);
			Assert.DoesNotContain("TB_yjkh", form.Html);
			site.Submit(form, "btnSave", Site.F("NONULLDropDownList_ryType", "GLRY", "NONULLTextBox_name", "庚" + n, "NONULLTextBox_sfzh", "GL" + n));
			// Saving writes 无 to all three.
			Assert.Equal("无/无/无", Site.Sql("select concat(numb, '/', zy, '/', qualigrade) from scic.ryjbqkb where Enterprise_ID = @p0 and RyType = 'GLRY'", id));
		}

		[Fact]
		public void APersonIsViewedFromTheReadOnlyList()
		{
			string n = Stamp(), id = NewEnterprise(n);
			string person = NewPerson(id, "ZCJL", "辛" + n, 1);
			Site.Sql("update scic.ryjbqkb set yjkh = @p1 where Person_ID = @p0", person, "岗" + n);
			// A new Site that has not signed in.
			Site site = new Site();
			Page list = Tab(site, "QyAndRy/Page/QyViewFrame.aspx?PAGE=JBQK&OPERATETYPE=VIEW&Enterprise_ID=" + id, "HL_Qy_ZCRY");
			// The read-only list hides add, review and edit.
			Assert.DoesNotContain("新增人员", list.Html);
			Assert.DoesNotContain("BtnVerify", list.Html);
			Assert.DoesNotContain("编辑", list.Html);
			// The person's name is the link to the view page.
			Page view = Content(site, Follow(site, list, Href(list.Html, "辛" + n)));
			// The view shows the type's label and the yjkh value.
			Assert.Contains("<td>监理从业人员</td>", view.Html);
			Assert.Contains("<td>岗" + n + "</td>", view.Html);
		}

		[Fact]
		public void ACertificateIsSavedWithItsImageReviewedViewedAndDeleted()
		{
			string n = Stamp(), id = NewEnterprise(n);
			string person = NewPerson(id, "XMJL", "壬" + n);
			string frame = PersonFrame("RyEditFrame", person, id, "XMJL");
			Site site = Site.Admin();
			// Opens a new certificate form, sets its type and issuer, and posts back through
			// LinkButtonSC before the save.
			Page page = site.Submit(site.Submit(Tab(site, frame, "HL_Ry_GLZS"), "BT_New"), null, Site.F("NONULLDropDownList_zsmc", "岗位证书", "Textbox_zsbfdw", "证" + n), "LinkButtonSC");
			// The save uploads Site.Gif as zs.gif in the txtUpFile field.
			Assert.Contains("保存成功!", site.Submit(page, "BT_Save", null, null, ("txtUpFile", "zs.gif", Site.Gif)).Html);
			Assert.Equal(42L, Site.Sql("select zs_FileSize from scic.ryglzsb where Person_ID = @p0 and zsbfdw = @p1", person, "证" + n));

			page = Tab(site, frame, "HL_Ry_GLZS");
			Page edit = Follow(site, page, Href(Site.Row(page, "证" + n), "编辑"));
			Assert.Contains("<option selected=\"selected\" value=\"岗位证书\">", edit.Html);
			// A second certificate is planted directly to be deleted.
			Site.Sql("insert into scic.ryglzsb (Person_ID, zsmc, zsbfdw) values (@p0, '岗位证书', '待删')", person);
			page = Tab(site, frame, "HL_Ry_GLZS");
			site.Submit(page, "BtnVerify", Site.F(Site.Name(Site.Row(page, "证" + n), "_CheckBox_glzs_bz"), "on"));
			page = Tab(site, frame, "HL_Ry_GLZS");
			// The reviewed certificate offers no delete target.
			Assert.Equal("", Site.DeleteTarget(Site.Row(page, "证" + n)));
			site.Submit(page, null, null, Site.DeleteTarget(Site.Row(page, "待删")));
			// One row is left, and it is reviewed.
			Assert.Equal("1/1", Site.Sql("select concat(count(*), '/', sum(issue_bz)) from scic.ryglzsb where Person_ID = @p0", person));

			Page view = Tab(site, PersonFrame("RyViewFrame", person, id, "XMJL"), "HL_Ry_GLZS");
			// Follows the view link, then clicks LinkButtonLook to show the certificate.
			Page look = site.Submit(Follow(site, view, Href(view.Html, "岗位证书")), null, null, "LinkButtonLook");
			Assert.Contains("<td>证" + n + "</td>", look.Html);
			string src = Regex.Match(look.Html, "<img id=\"Image1\" src=\"([^\"]*)\"").Groups[1].Value;
			// The image is fetched with a new HttpClient, outside the signed-in session, and must
			// equal the uploaded bytes.
			Assert.Equal(Site.Gif, new HttpClient().GetByteArrayAsync(new Uri(look.Url, src)).Result);
		}

		[Fact]
		public void PrizesAreAddedReviewedPublishedAndShownWithTheirProjectOnce()
		{
			string n = Stamp(), id = NewEnterprise(n);
			string person = NewPerson(id, "XMJL", "癸" + n);
			string frame = PersonFrame("RyEditFrame", person, id, "XMJL");
			Site site = Site.Admin();
			Page page = Tab(site, frame, "HL_Ry_PJPY"), form = site.Submit(page, "BT_New");
			// The department list offers this value exactly once.
			Assert.Single(Regex.Matches(form.Html, "value=\"苏州市建设局\""));
			// A prize without a name is refused.
			Assert.Contains("cred_nam不能为空！", site.Submit(form, "BT_Save", Site.F("DropDownList_cred_dept", "苏州市建设局")).Html);
			// Two prizes are made; the second is the one deleted below.
			foreach (string name in new[] { "奖" + n, "待删" + n })
				site.Submit(site.Submit(page, "BT_New"), "BT_Save", Site.F("NONULLTextbox_cred_nam", name, "TextBox_cred_dat", "2024-05-01", "DropDownList_cred_dept", "苏州市建设局"));
			page = Tab(site, frame, "HL_Ry_PJPY");
			// page now holds the verify response, and both the publish post and the delete post
			// below start from it.
			page = site.Submit(page, "BtnVerify", Site.F(Site.Name(Site.Row(page, "奖" + n), "_CheckBox_pjpy_bz"), "on"));
			Assert.Contains("更新公示状态操作完成！", site.Submit(page, "Btn_Gs", Site.F(Site.Name(Site.Row(page, "奖" + n), "_CheckBox_sfgs_bz"), "on")).Html);
			site.Submit(page, null, null, Site.DeleteTarget(Site.Row(page, "待删" + n)));
			// Count, reviewed sum and published sum of the person's prizes all equal 1.
			Assert.Equal("1/1/1", Site.Sql("select concat(count(*), '/', sum(issue_bz), '/', sum(sfgs_bz)) from scic.pjpyqkb p join scic.prize_person pp on pp.prize_id = p.prize_id where pp.Person_ID = @p0", person));

			// The direct insert needs its own id, so it takes max+1, or 1 on an empty table.
			int prize = Convert.ToInt32(Site.Sql("select coalesce(max(prize_id), 0) + 1 from scic.pjpyqkb"));
			// Both projects name the person as xmjlid, but the prize hangs on PA only.
			Site.Sql("insert into scic.cxxmjbqkb (itm_number, gcmc, xmjlid) values (@p0, @p2, @p3), (@p1, 'B', @p3);" +
				"insert into scic.pjpyqkb (prize_id, itm_number, cred_nam) values (@p4, @p0, '扬子杯'); insert into scic.prize_person (prize_id, Person_ID) values (@p4, @p3)",
				"PA" + n, "PB" + n, "工程" + n, person, prize);
			Page view = Tab(site, PersonFrame("RyViewFrame", person, id, "XMJL"), "HL_Ry_PJPY");
			Assert.Contains("<td>奖" + n + "</td>", view.Html);
			// The prize must show once, not once for each of the person's projects.
			Assert.Single(Regex.Matches(view.Html, "<td>扬子杯</td>"));
			Assert.Contains("<td>工程" + n + "</td>", view.Html);
		}

		[Fact]
		public void PenaltiesAreAddedReviewedPublishedAndASupervisorsProjectPenaltyShownOnce()
		{
			string n = Stamp(), id = NewEnterprise(n);
			string person = NewPerson(id, "ZCJL", "罚" + n);
			string frame = PersonFrame("RyEditFrame", person, id, "ZCJL");
			Site site = Site.Admin();
			Page page = Tab(site, frame, "HL_Ry_XZCF");
			// Two penalties; the second is the one deleted below.
			foreach (string cfzl in new[] { "警告" + n, "待删" + n })
				site.Submit(site.Submit(page, "btnNew"), "btnSave", Site.F("TB_cfzl", cfzl, "TextBox_cfrq", "2024-06-01", "DropDownList_cfbm", "昆山市建设局"));
			page = Tab(site, frame, "HL_Ry_XZCF");
			Page edit = Follow(site, page, Href(Site.Row(page, "警告" + n), "编辑"));
			// The edit form reselects the department that was saved.
			Assert.Contains("<option selected=\"selected\" value=\"昆山市建设局\">", edit.Html);
			// Only cfqk changes.
			site.Submit(edit, "btnSave", Site.F("TextBox_cfqk", "情况" + n));
			page = Tab(site, frame, "HL_Ry_XZCF");
			page = site.Submit(page, "BtnVerify", Site.F(Site.Name(Site.Row(page, "警告" + n), "_CheckBox_xzcf_bz"), "on"));
			site.Submit(page, "Btn_Gs", Site.F(Site.Name(Site.Row(page, "警告" + n), "_CheckBox_sfgs_bz"), "on"));
			site.Submit(page, null, null, Site.DeleteTarget(Site.Row(page, "待删" + n)));
			// Only the kept penalty is joined, with cfqk, review and publish all set.
			Assert.Equal("情况" + n + "/1/1", Site.Sql("select concat(cfqk, '/', issue_bz, '/', sfgs_bz) from scic.xzcfqkb x join scic.penalty_person pp on pp.penalty_id = x.penalty_id where pp.Person_ID = @p0", person));

			// Same max+1 rule as for prize ids.
			int penalty = Convert.ToInt32(Site.Sql("select coalesce(max(penalty_id), 0) + 1 from scic.xzcfqkb"));
			// Both projects name the person as jlgcsid, but the penalty hangs on XA only.
			Site.Sql("insert into scic.cxxmjbqkb (itm_number, gcmc, jlgcsid) values (@p0, @p2, @p3), (@p1, 'B', @p3);" +
				"insert into scic.xzcfqkb (penalty_id, itm_number, cfzl) values (@p4, @p0, '停业'); insert into scic.penalty_person (penalty_id, Person_ID) values (@p4, @p3)",
				"XA" + n, "XB" + n, "工程" + n, person, penalty);
			Page view = Tab(site, PersonFrame("RyViewFrame", person, id, "ZCJL"), "HL_Ry_XZCF");
			Assert.Contains("<td>警告" + n + "</td>", view.Html);
			// The penalty must show once, not once for each project.
			Assert.Single(Regex.Matches(view.Html, "<td>停业</td>"));
			Assert.Contains("<td>工程" + n + "</td>", view.Html);
		}

		[Fact]
		public void APersonMovesToAReviewedEnterpriseAndTheMoveIsLogged()
		{
			// Three enterprises: from and to are reviewed, pending is not.
			string n = Stamp(), from = NewEnterprise(n), to = NewEnterprise(Stamp()), pending = NewEnterprise(Stamp(), "本地企业", 0);
			// to and pending are renamed 调入, n and their own id, so one search for 调入 plus n finds
			// both and their names stay distinct.
			Site.Sql("update scic.qyjbqkb set enterp_nam = concat('调入', @p1, Enterprise_ID) where Enterprise_ID in (@p0, @p2)", to, n, pending);
			string person = NewPerson(from, "XMJL", "调" + n);
			Site site = Site.Admin();
			Page list = site.Get("QyAndRy/Page/Ryjbqk_List.aspx?RyType=XMJL&OperateType=ADMIN");
			list = site.Submit(list, "IBSearch", Site.F("TextBox_name", "调" + n));
			// The row's window.open call holds an HTML-encoded address with one &amp;; the group
			// captures it and Follow decodes it.
			Page pick = Follow(site, list, Regex.Match(Site.Row(list, person), "window.open\\(&quot;([^&]*&amp;[^&]*)&quot;").Groups[1].Value);
			pick = site.Submit(pick, "ImgBtn_Search", Site.F("TB_enterp_nam", "调入" + n));
			// The unreviewed enterprise is not offered.
			Assert.DoesNotContain(pending, pick.Html);
			// Saving with nothing picked does not refresh the opener.
			Assert.DoesNotContain("opener.document.location", site.Submit(pick, "Btn_Save").Html);
			// Picks to by its row's postback target.
			pick = site.Submit(pick, null, null, Regex.Match(Site.Row(pick, to), "__doPostBack\\(&#39;([^&]*)&#39;").Groups[1].Value);
			Assert.Contains("opener.document.location", site.Submit(pick, "Btn_Save").Html);
			Assert.Equal(to, Site.Sql("select Enterprise_ID from scic.ryjbqkb where Person_ID = @p0", person));
			Page log = Tab(site, PersonFrame("RyEditFrame", person, to, "XMJL"), "HL_Ry_DDQK");
			// The move log tab shows the old and new enterprise names in one row.
			Assert.Contains("<td>人员企业" + n + "</td><td>调入" + n + to + "</td>", log.Html);
		}

		[Fact]
		public void TheOtherCreditAndInspectionFormsOpenFromTheMenu()
		{
			Site site = Site.Admin();
			Page menu = site.Get("QyAndRy/Page/Left.aspx");
			foreach (string form in new[] { "Ryqtqk_Detail", "Ryxyqk_Detail", "Rynjqk_Detail" })
			{
				// Each form opened from the menu has a save button; with OPERATETYPE=VIEW it has
				// none.
				Page page = Follow(site, menu, Regex.Match(menu.Html, form + "\\.aspx[^']*").Value);
				Assert.Contains("name=\"btnSave\"", page.Html);
				Assert.DoesNotContain("name=\"btnSave\"", site.Get("QyAndRy/Page/" + form + ".aspx?OPERATETYPE=VIEW").Html);
			}
		}

		[Fact]
		public void AnEnterpriseUserNeitherReviewsNorEditsReviewedPersonsAndCertificates()
		{
			string n = Stamp(), id = NewEnterprise(n);
			// LoginIDs here run from 21000000 to 29999998.
			int login = int.Parse(n) + 20000000;
			// Creates the user and makes it the enterprise's owner.
			Site.Sql("insert into webplat.UserInfo (LoginID, LoginName, Password, UserType, UserVerify) values (@p0, @p1, 'pw', '企业用户', '通过审核');" +
				"update scic.qyjbqkb set LoginID = @p0 where Enterprise_ID = @p2", login, "ry" + n, id);
			// The person is already reviewed.
			string person = NewPerson(id, "XMJL", "审" + n, 1);
			Page start;
			Site site = Site.SignIn("ry" + n, "pw", out start);
			// The owner's start page links to its own edit frame.
			Page list = Tab(site, Regex.Match(start.Html, "href=\"(QyAndRy/Page/QyEditFrame[^\"]*)\"").Groups[1].Value.Replace("&amp;", "&"), "HL_Qy_ZCRY");
			// The empty issue filter includes reviewed persons.
			list = site.Submit(list, "IBSearch", Site.F("DropDownList_Issue_bz", ""));
			// For a reviewed person the review checkbox is disabled and there is no verify button,
			// but adding a person is still offered.
			Assert.Contains("disabled", Regex.Match(Site.Row(list, person), "<input[^>]*_CheckBox_rysh[^>]*>").Value);
			Assert.DoesNotContain("BtnVerify", list.Html);
			Assert.Contains("新增人员", list.Html);
			// Editing the reviewed person is refused.
			Page form = Content(site, Follow(site, list, Href(Site.Row(list, person), "编辑")));
			Assert.Contains("您没有编辑该人员的权限", form.Html);
			Assert.DoesNotContain("btnSave", form.Html);
			// The certificate tab is refused and offers no new certificate.
			Page certificates = Tab(site, PersonFrame("RyEditFrame", person, id, "XMJL"), "HL_Ry_GLZS");
			Assert.Contains("您没有编辑证书的权限", certificates.Html);
			Assert.DoesNotContain("BT_New", certificates.Html);
		}

		[Fact]
		public void AnEnterpriseWithoutViewRightsShowsNeitherThePersonNorItsMoves()
		{
			// QyFl 其他 gives the enterprise no view rights.
			string n = Stamp(), id = NewEnterprise(n, "其他");
			string person = NewPerson(id, "XMJL", "禁" + n);
			Site site = new Site();
			// A visitor who has not signed in is refused on the basic-data tab, and the name is
			// not shown.
			Page view = Tab(site, PersonFrame("RyViewFrame", person, id, "XMJL"), "HL_Ry_JBQK");
			Assert.Contains("您没有权限查看该信息", view.Html);
			Assert.DoesNotContain("禁" + n, view.Html);
			// The move log tab refuses with its own wording.
			Assert.Contains("你无权查看该信息！", Tab(site, PersonFrame("RyViewFrame", person, id, "XMJL"), "HL_Ry_DDQK").Html);
		}

		[Fact]
		public void AnEnterpriseWithoutViewRightsShowsNoCertificates()
		{
			string n = Stamp(), id = NewEnterprise(n, "其他");
			string person = NewPerson(id, "XMJL", "禁" + n);
			// A certificate exists, but it must not be shown.
			Site.Sql("insert into scic.ryglzsb (Person_ID, zsmc, zsbfdw) values (@p0, '岗位证书', @p1)", person, "证" + n);
			Page view = Tab(new Site(), PersonFrame("RyViewFrame", person, id, "XMJL"), "HL_Ry_GLZS");
			Assert.Contains("您没有权限查看该信息", view.Html);
			Assert.DoesNotContain("证" + n, view.Html);
		}
	}
}
