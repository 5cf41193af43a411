/*
 * Drives the rule-maintenance page for program UID02606A end to end and checks its model directly.
 * Each test starts from the reset store, opens the page or posts a form through Panel, and reads
 * values, errors and grid rows back out of the returned HTML. Some tests use the UID02606AM model
 * instead, committing and closing its transaction before checking the table. The seeded data the
 * tests rely on is six rules on serials Dt(1) to Dt(6), logged on as ADMIN except Dt(6), which is
 * CLERK. SNAPSHOT and Panel.Sql are how the tests prove that a rejected action changed nothing.
 */
using System;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace UID02606A.Tests
{
	public class UID02606ATests
	{
		/// <summary>
		/// The live block every test opens as the administrator; CLERK-LIVE, NOBODY and an empty
		/// block are the lesser users.
		/// </summary>
		private const string ADMIN = "ZZLiveBlock=ADMIN-LIVE";
		/// <summary>
		/// The serial a new rule is expected to receive: eight date digits then 00000001, sixteen
		/// characters like Dt's keys, so it sorts after Dt(6) and browsing LAST reaches it.
		/// </summary>
		private static readonly string SERIAL = DateTime.Today.ToString("yyyyMMdd") + "00000001";
		/// <summary>
		/// Joins every row's changeable columns into one string, so comparing it before and after
		/// an action proves that no row was added, removed or edited, including a change-user
		/// stamp.
		/// </summary>
		private const string SNAPSHOT = "SELECT group_concat(ADDRESS_DT || LOGON_ID || ACCESS_CODE || IP_ADDRESS || ORDINAL || IFNULL(ZCHG_USER, ''), ',') FROM ZNIPADRM";

		// Two rules on serial 7, so a rule is found only by its whole key.
		private const string TWINS = "INSERT INTO ZNIPADRM (UID_CODE, ADDRESS_DT, ROLE_CODE, LOGON_ID, ACCESS_CODE, IP_ADDRESS, ORDINAL, ZSECURITY_RIGHT) VALUES"
			+ " ('UID02606A', '0000000000000007', 'ADMIN', 'ADMIN', 'ACCESS', '127.0.0.1', 7, 0), ('UID02606A', '0000000000000007', 'USER', 'CLERK', 'ADDNEW', '10.0.0.7', 8, 0)";

		/// <summary>
		/// xUnit builds a new instance for each test, so this reset runs before every test and no
		/// test sees another's inserts or updates.
		/// </summary>
		public UID02606ATests()
		{
			Panel.Fresh();
		}

		/// <summary>
		/// Pads a serial to sixteen digits, so Dt(7) is 0000000000000007, matching the ADDRESS_DT
		/// values of the seeded rules.
		/// </summary>
		private static string Dt(int iNo)
		{
			return iNo.ToString("D16");
		}

		// A posted page on one rule, as its form holds it.
		private static string Post(string cLive, string cArgs, string cView, string cDt, string cLogon, params string[] cPairs)
		{
			// Every key and reference field is posted with fixed values, so a test names only the
			// event, the view status, the serial and the logon; cPairs are appended after the
			// fixed fields.
			return Panel.Run(new[] {"ZZLiveBlock=" + cLive, "IsPostBack=1", "ZZEventArgs=" + cArgs, "ZZEventStatus=VIEW", "ZZVIEW_STATUS_CODE=" + cView,
				"Txt_ZNIPADRM_UID_CODE=UID02606A", "Txt_ZNIPADRM_ADDRESS_DT=" + cDt, "Txt_ZNIPADRM_LOGON_ID=" + cLogon,
				"Txt_ZNIPADRM_ROLE_CODE=USER", "Txt_ZNIPADRM_ACCESS_CODE=ACCESS", "Txt_ZNIPADRM_IP_ADDRESS=127.0.0.1"}.Concat(cPairs).ToArray());
		}

		/// <summary>
		/// Fills every reference AddNew checks but leaves ADDRESS_DT unset, so the model assigns
		/// the serial; the rejection tests blank or spoil one field of it.
		/// </summary>
		private static UID02606AE Rule(string cLogon)
		{
			UID02606AE oEntity = new UID02606AE();
			oEntity.UID_CODE = "UID02606A";
			oEntity.ROLE_CODE = "USER";
			oEntity.LOGON_ID = cLogon;
			oEntity.ACCESS_CODE = "ACCESS";
			oEntity.IP_ADDRESS = "10.0.0.1";
			return oEntity;
		}

		[Fact]
		public void OpenShowsFirstRuleFormToolbarLookupAndGrid()
		{
			// With no postback the page opens on the first rule in view mode: read-only fields,
			// browse buttons, no Save, and the any-column quick lookup.
			string cHtml = Panel.Run(ADMIN);
			Assert.Equal("", Panel.Errors(cHtml));
			Assert.Equal(Dt(1), Panel.Value(cHtml, "Txt_ZNIPADRM_ADDRESS_DT"));
			Assert.Equal("ACCESS", Panel.Value(cHtml, "Txt_ZNIPADRM_ACCESS_CODE"));
			Assert.Contains("<label>IP address*</label> <input type=\"text\" name=\"Txt_ZNIPADRM_IP_ADDRESS\" readonly", cHtml);
			Assert.Contains("<select name=\"Txt_ZNIPADRM_ACCESS_CODE\"><option value=\"ACCESS\" selected>Access</option></select>", cHtml);
			Assert.Contains("<label>Remark</label> <input type=\"text\" name=\"Txt_CDF_REMARK\" readonly size=\"40\"", cHtml);
			Assert.Contains(">First</button>", cHtml);
			Assert.Contains(">Edit</button>", cHtml);
			Assert.DoesNotContain(">Save</button>", cHtml);
			Assert.Equal("ZZLOOKUP_ANY_COLUMN", Panel.Value(cHtml, "Txt_Quick_Field"));
			Assert.Equal("", Panel.Value(cHtml, "Txt_Quick_Lookup"));
			// The grid lists all six seeded rules in serial order, each row keyed as Key builds
			// it.
			Assert.Equal(Enumerable.Range(1, 6).Select(iNo => Key(Dt(iNo), iNo == 6 ? "CLERK" : "ADMIN")), Panel.Rows(cHtml));
			// A live block that belongs to no user is refused with the program's NotAccessRight
			// error.
			Assert.Equal("UID02606A NotAccessRight ", Panel.Errors(Panel.Run("ZZLiveBlock=NOBODY")));
			// A custom field is built by its type code.
			Panel.Sql("INSERT INTO ZZCDF VALUES ('UID02606A', 'ACTIVE', 'L', 'Active', '', 1, 0, 'ADDNEW,UPDATE', 'Y', 109000)");
			// The field is added after the first run, so the second run must pick up the new ZZCDF
			// row on its own.
			Assert.Contains("<input type=\"checkbox\" value=\"Y\" name=\"Txt_CDF_ACTIVE\"", Panel.Run(ADMIN));
		}

		/// <summary>
		/// Encodes each key part as NAME=value separately and joins them with '|'. The same string
		/// is a grid row's key, the PICKUP argument and the search XML's PK_DATA.
		/// </summary>
		private static string Key(string cDt, string cLogon)
		{
			return ZZGeneral.Base64Encoder("UID_CODE=UID02606A") + "|" + ZZGeneral.Base64Encoder("ADDRESS_DT=" + cDt) + "|" + ZZGeneral.Base64Encoder("LOGON_ID=" + cLogon);
		}

		[Fact]
		public void BrowseFirstNextPrevLast()
		{
			// The second Click sequence below goes NEXT then PREV from Dt(2), so it must land back
			// on Dt(2).
			string cHtml = Panel.Click(Panel.Run(ADMIN), "RETRIEVE:NEXT", "VIEW");
			Assert.Equal(Dt(2), Panel.Value(cHtml, "Txt_ZNIPADRM_ADDRESS_DT"));
			cHtml = Panel.Click(Panel.Click(cHtml, "RETRIEVE:NEXT", "VIEW"), "RETRIEVE:PREV", "VIEW");
			Assert.Equal(Dt(2), Panel.Value(cHtml, "Txt_ZNIPADRM_ADDRESS_DT"));
			cHtml = Panel.Click(cHtml, "RETRIEVE:LAST", "VIEW");
			Assert.Equal(Dt(6), Panel.Value(cHtml, "Txt_ZNIPADRM_ADDRESS_DT"));
			Assert.Equal("CLERK", Panel.Value(cHtml, "Txt_ZNIPADRM_LOGON_ID"));
			cHtml = Panel.Click(cHtml, "RETRIEVE:FIRST", "VIEW");
			Assert.Equal(Dt(1), Panel.Value(cHtml, "Txt_ZNIPADRM_ADDRESS_DT"));
			Assert.Equal("", Panel.Errors(cHtml));
		}

		[Fact]
		public void NewFillsDefaultsAndSaveStoresTheRule()
		{
			// DEFAULT opens a blank rule in ADDNEW: the program field is empty and editable,
			// ACCESS_CODE defaults to ACCESS and ORDINAL to 1.
			string cHtml = Panel.Click(Panel.Run(ADMIN), "DEFAULT", "ADDNEW");
			Assert.Equal("ADDNEW", Panel.Value(cHtml, "ZZVIEW_STATUS_CODE"));
			Assert.Equal("", Panel.Value(cHtml, "Txt_ZNIPADRM_UID_CODE"));
			Assert.Equal("ACCESS", Panel.Value(cHtml, "Txt_ZNIPADRM_ACCESS_CODE"));
			Assert.Equal("1", Panel.Value(cHtml, "Txt_ZNIPADRM_ORDINAL"));
			Assert.Contains("name=\"Txt_ZNIPADRM_UID_CODE\" size=", cHtml);
			Assert.Contains("<option value=\"DELETE\">Delete</option>", cHtml);
			Assert.Contains(">Save</button>", cHtml);
			Assert.Contains(">Cancel</button>", cHtml);
			Assert.DoesNotContain(">New</button>", cHtml);
			// ADDRESS_DT is not posted; the save assigns SERIAL and returns to view mode on the
			// new rule.
			cHtml = Panel.Click(cHtml, "SAVE", "VIEW", "", "Txt_ZNIPADRM_UID_CODE=UID02606A", "Txt_ZNIPADRM_ROLE_CODE=USER",
				"Txt_ZNIPADRM_LOGON_ID=CLERK", "Txt_ZNIPADRM_ACCESS_CODE=UPDATE", "Txt_ZNIPADRM_IP_ADDRESS=10.0.0.7");
			Assert.Equal("", Panel.Errors(cHtml));
			Assert.Equal(SERIAL, Panel.Value(cHtml, "Txt_ZNIPADRM_ADDRESS_DT"));
			Assert.Equal("VIEW", Panel.Value(cHtml, "ZZVIEW_STATUS_CODE"));
			// Reads the stored row back: the posted fields, ORDINAL kept at its default of 1, add
			// user ADMIN, security code HQ, right 99, and a non-null add date, which the
			// comparison turns into 1.
			Assert.Equal("USER/CLERK/UPDATE/10.0.0.7/1/ADMIN/HQ/99/1", Panel.Sql("SELECT ROLE_CODE || '/' || LOGON_ID || '/' || ACCESS_CODE || '/' || IP_ADDRESS"
				+ " || '/' || ORDINAL || '/' || ZADD_USER || '/' || ZSECURITY_CODE1 || '/' || ZSECURITY_RIGHT || '/' || (ZADD_DATE IS NOT NULL)"
				+ " FROM ZNIPADRM WHERE UID_CODE = 'UID02606A' AND ADDRESS_DT = '" + SERIAL + "'"));
		}

		[Fact]
		public void EditThenSaveChangesTheRule()
		{
			// EDIT on the last rule makes the key fields read-only while IP_ADDRESS stays
			// editable.
			string cHtml = Panel.Click(Panel.Click(Panel.Run(ADMIN), "RETRIEVE:LAST", "VIEW"), "RETRIEVE:EDIT", "UPDATE");
			Assert.Equal("UPDATE", Panel.Value(cHtml, "ZZVIEW_STATUS_CODE"));
			Assert.Contains("name=\"Txt_ZNIPADRM_UID_CODE\" readonly", cHtml);
			Assert.Contains("name=\"Txt_ZNIPADRM_ROLE_CODE\" readonly", cHtml);
			Assert.Contains("name=\"Txt_ZNIPADRM_LOGON_ID\" readonly", cHtml);
			Assert.Contains("name=\"Txt_ZNIPADRM_IP_ADDRESS\" size=", cHtml);
			// Only the non-key fields are posted, and the stored row must show them together with
			// ADMIN as the change user and today's date as the change date.
			cHtml = Panel.Click(cHtml, "SAVE", "VIEW", "", "Txt_ZNIPADRM_ACCESS_CODE=ADDNEW", "Txt_ZNIPADRM_IP_ADDRESS=10.0.0.6", "Txt_ZNIPADRM_ORDINAL=60");
			Assert.Equal("", Panel.Errors(cHtml));
			Assert.Equal("VIEW", Panel.Value(cHtml, "ZZVIEW_STATUS_CODE"));
			Assert.Equal("10.0.0.6", Panel.Value(cHtml, "Txt_ZNIPADRM_IP_ADDRESS"));
			Assert.Equal("ADDNEW/10.0.0.6/60/ADMIN/1", Panel.Sql("SELECT ACCESS_CODE || '/' || IP_ADDRESS || '/' || ORDINAL || '/' || ZCHG_USER || '/'"
				+ " || (ZCHG_DATE LIKE '" + DateTime.Today.ToString("yyyy-MM-dd") + "%') FROM ZNIPADRM WHERE ADDRESS_DT = '" + Dt(6) + "'"));
		}

		[Fact]
		public void DeleteRemovesTheRuleAndShowsTheNext()
		{
			// Deleting rule Dt(2) moves to the next rule, Dt(3).
			string cHtml = Panel.Click(Panel.Click(Panel.Run(ADMIN), "RETRIEVE:NEXT", "VIEW"), "DELETE", "VIEW");
			Assert.Equal("", Panel.Errors(cHtml));
			Assert.Equal(Dt(3), Panel.Value(cHtml, "Txt_ZNIPADRM_ADDRESS_DT"));
			// The value 0/5 means no row is left on Dt(2) and five of the six rules remain.
			Assert.Equal("0/5", Panel.Sql("SELECT (SELECT COUNT(*) FROM ZNIPADRM WHERE ADDRESS_DT = '" + Dt(2) + "') || '/' || COUNT(*) FROM ZNIPADRM"));
		}

		[Fact]
		public void CancelReturnsToViewing()
		{
			string cHtml = Panel.Click(Panel.Click(Panel.Run(ADMIN), "DEFAULT", "ADDNEW"), "RETRIEVE:CANCEL", "VIEW");
			Assert.Equal("", Panel.Errors(cHtml));
			Assert.Equal("VIEW", Panel.Value(cHtml, "ZZVIEW_STATUS_CODE"));
			Assert.Equal(Dt(1), Panel.Value(cHtml, "Txt_ZNIPADRM_ADDRESS_DT"));
			Assert.DoesNotContain(">Save</button>", cHtml);
			Assert.Contains(">New</button>", cHtml);
		}

		[Fact]
		public void LookupShowsTheMatchingRuleAndFiltersTheGrid()
		{
			// CLERK matches only the logon of Dt(6), so both the shown rule and the grid narrow to
			// it.
			string cHtml = Panel.Click(Panel.Run(ADMIN), "RETRIEVE:LOOKUP", "VIEW", "", "Txt_Quick_Lookup=CLERK");
			Assert.Equal("", Panel.Errors(cHtml));
			Assert.Equal(Dt(6), Panel.Value(cHtml, "Txt_ZNIPADRM_ADDRESS_DT"));
			Assert.Equal("CLERK", Panel.Value(cHtml, "Txt_Quick_Lookup"));
			Assert.Equal(new[] {Key(Dt(6), "CLERK")}, Panel.Rows(cHtml));
		}

		[Fact]
		public void PickupShowsTheRowAndMarksIt()
		{
			// With the twins in place, Dt(7) alone cannot tell the ADMIN rule from the CLERK one.
			Panel.Sql(TWINS);
			string cHtml = Panel.Run(ADMIN);
			string cKey = Key(Dt(7), "CLERK");
			Assert.Contains(cKey, Panel.Rows(cHtml));
			// The fourth argument carries the picked row's key; the CLERK twin's ADDNEW access
			// proves that the whole key chose the row.
			cHtml = Panel.Click(cHtml, "RETRIEVE:PICKUP", "VIEW", cKey);
			Assert.Equal("", Panel.Errors(cHtml));
			Assert.Equal(Dt(7), Panel.Value(cHtml, "Txt_ZNIPADRM_ADDRESS_DT"));
			Assert.Equal("CLERK", Panel.Value(cHtml, "Txt_ZNIPADRM_LOGON_ID"));
			Assert.Equal("ADDNEW", Panel.Value(cHtml, "Txt_ZNIPADRM_ACCESS_CODE"));
			// Only the picked row carries the pointer class.
			Assert.Equal(new[] {cKey}, Panel.Rows(cHtml, " class=\"pointer\""));
		}

		[Fact]
		public void ActiveTabRestoresLookupAndLastRule()
		{
			Panel.Sql(TWINS);
			string cPanels = Panel.Value(Panel.Click(Panel.Run(ADMIN), "RETRIEVE:LOOKUP", "VIEW", "", "Txt_Quick_Lookup=10.0.0.7"), "XPanels");
			// A new request that posts only ACTIVETAB and that state must restore the lookup text,
			// the rule and the one-row grid.
			string cHtml = Panel.Run(ADMIN, "IsPostBack=1", "ZZEventArgs=RETRIEVE:ACTIVETAB", "ZZEventStatus=VIEW", "XPanels=" + cPanels);
			Assert.Equal("", Panel.Errors(cHtml));
			Assert.Equal("10.0.0.7", Panel.Value(cHtml, "Txt_Quick_Lookup"));
			Assert.Equal(Dt(7), Panel.Value(cHtml, "Txt_ZNIPADRM_ADDRESS_DT"));
			Assert.Equal("CLERK", Panel.Value(cHtml, "Txt_ZNIPADRM_LOGON_ID"));
			Assert.Single(Panel.Rows(cHtml));
			// A lookup on no column keeps no column for the tab.
			cPanels = Panel.Value(Panel.Click(Panel.Run(ADMIN), "RETRIEVE:LOOKUP", "VIEW", "", "Txt_Quick_Field=", "Txt_Quick_Lookup=CLERK"), "XPanels");
			cHtml = Panel.Run(ADMIN, "IsPostBack=1", "ZZEventArgs=RETRIEVE:ACTIVETAB", "ZZEventStatus=VIEW", "XPanels=" + cPanels);
			Assert.Equal("ZZLOOKUP_ANY_COLUMN", Panel.Value(cHtml, "Txt_Quick_Field"));
		}

		[Fact]
		public void FirstLoadWithLinkKeysOpensThatRule()
		{
			// The extra row shares the serial and logon of the CLERK twin under another program,
			// with DELETE access, so opening it by mistake would show DELETE.
			Panel.Sql(TWINS, "INSERT INTO ZNIPADRM (UID_CODE, ADDRESS_DT, LOGON_ID, ACCESS_CODE, ZSECURITY_RIGHT) VALUES ('UID02601A', '" + Dt(7) + "', 'CLERK', 'DELETE', 0)");
			// On a first load the lnk_ fields name the rule to open; the ADDNEW access checked
			// below shows the CLERK twin of UID02606A was opened.
			string cHtml = Panel.Run(ADMIN, "lnk_ZNIPADRM_UID_CODE=UID02606A", "lnk_ZNIPADRM_ADDRESS_DT=" + Dt(7), "lnk_ZNIPADRM_LOGON_ID=CLERK");
			Assert.Equal("UID02606A", Panel.Value(cHtml, "Txt_ZNIPADRM_UID_CODE"));
			Assert.Equal(Dt(7), Panel.Value(cHtml, "Txt_ZNIPADRM_ADDRESS_DT"));
			Assert.Equal("CLERK", Panel.Value(cHtml, "Txt_ZNIPADRM_LOGON_ID"));
			Assert.Equal("ADDNEW", Panel.Value(cHtml, "Txt_ZNIPADRM_ACCESS_CODE"));
		}

		[Fact]
		public void UserDefinedActionLeavesTheRule()
		{
			string cBefore = Panel.Sql(SNAPSHOT);
			// A user-defined event keeps the current rule, Dt(2), raises no error and leaves the
			// table untouched.
			string cHtml = Panel.Click(Panel.Click(Panel.Run(ADMIN), "RETRIEVE:NEXT", "VIEW"), "USERDEF:PRINT:X", "VIEW");
			Assert.Equal("", Panel.Errors(cHtml));
			Assert.Equal(Dt(2), Panel.Value(cHtml, "Txt_ZNIPADRM_ADDRESS_DT"));
			Assert.Equal("ADDNEW", Panel.Value(cHtml, "Txt_ZNIPADRM_ACCESS_CODE"));
			Assert.Equal(cBefore, Panel.Sql(SNAPSHOT));
		}

		[Fact]
		public void RuleAboveTheUsersSecurityRightIsNotSeen()
		{
			// Adds a rule through the model as ADMIN and commits it, so it is stored with ADMIN's
			// security right.
			UID02606AM oModel = Panel.Model("ADMIN");
			Assert.Empty(oModel.AddNew(Rule("ADMIN")).Exceptions);
			oModel.Trans.Commit();
			oModel.Trans.Close();
			string[] cLast = {"IsPostBack=1", "ZZEventArgs=RETRIEVE:LAST", "ZZEventStatus=VIEW"};
			// ADMIN browsing LAST reaches the new rule on SERIAL.
			Assert.Equal(SERIAL, Panel.Value(Panel.Run(cLast.Concat(new[] {ADMIN}).ToArray()), "Txt_ZNIPADRM_ADDRESS_DT"));
			// CLERK's LAST stops at Dt(6) and the grid keeps six rows, so the rule above CLERK's
			// right is hidden.
			string cHtml = Panel.Run(cLast.Concat(new[] {"ZZLiveBlock=CLERK-LIVE"}).ToArray());
			Assert.Equal(Dt(6), Panel.Value(cHtml, "Txt_ZNIPADRM_ADDRESS_DT"));
			Assert.Equal(6, Panel.Rows(cHtml).Count);
			// An empty live block is refused and gets an empty grid.
			cHtml = Panel.Run("ZZLiveBlock=");
			Assert.Equal("UID02606A NotAccessRight ", Panel.Errors(cHtml));
			Assert.Empty(Panel.Rows(cHtml));
		}

		[Fact]
		public void SearchListsEveryRuleWithItsKey()
		{
			UID02606AM oModel = Panel.Model("ADMIN");
			XEventArgs oArgs = new XEventArgs();
			// Top is 10, more than the six seeded rules, so every rule must come back.
			oArgs.Top = 10;
			UID02606AE oEntity = oModel.Search(oArgs, new UID02606AE());
			oModel.Trans.Close();
			Assert.Empty(oEntity.Exceptions);
			oModel = Panel.Model("NOBODY");
			// The NOBODY search fails with the same access error the page shows.
			Assert.Equal("UID02606A NotAccessRight ", string.Join("|", oModel.Search(oArgs, new UID02606AE()).Exceptions.Select(oItem => oItem.Message)));
			oModel.Trans.Close();
			// Each returned rule is one Row element whose PK_DATA is the Key string, followed by
			// its program and serial.
			string cXml = oEntity.Wxf.ToString();
			Assert.Equal(6, cXml.Split(new[] {"<Row "}, StringSplitOptions.None).Length - 1);
			for (int iNo = 1; iNo <= 6; iNo++)
			{
				Assert.Contains("<Row PK_DATA=\"" + Key(Dt(iNo), iNo == 6 ? "CLERK" : "ADMIN") + "\"><UID_CODE>UID02606A</UID_CODE><ADDRESS_DT>" + Dt(iNo) + "</ADDRESS_DT>", cXml);
			}
			// The asked count and one more, past ten.
			Panel.Sql("INSERT INTO ZNIPADRM (UID_CODE, ADDRESS_DT, LOGON_ID, ZSECURITY_RIGHT) SELECT 'UID02601A', ADDRESS_DT, LOGON_ID, 0 FROM ZNIPADRM");
			oModel = Panel.Model("ADMIN");
			oArgs.Top = 11;
			// With Top at 11 the search returns all twelve rows, copies included.
			cXml = oModel.Search(oArgs, new UID02606AE()).Wxf.ToString();
			oModel.Trans.Close();
			Assert.Equal(12, cXml.Split(new[] {"<Row "}, StringSplitOptions.None).Length - 1);
		}

		[Theory]
		[InlineData("UID_CODE", "", "DataMiss")]
		[InlineData("UID_CODE", "NOPE", "DataNotFd")]
		[InlineData("ROLE_CODE", "", "DataMiss")]
		[InlineData("ROLE_CODE", "NOPE", "DataNotFd")]
		[InlineData("LOGON_ID", "", "DataMiss")]
		[InlineData("LOGON_ID", "NOPE", "DataNotFd")]
		[InlineData("ACCESS_CODE", "", "DataMiss")]
		[InlineData("IP_ADDRESS", "", "DataMiss")]
		public void AddNewRejectsAMissingOrUnknownReference(string cField, string cValue, string cLogistic)
		{
			UID02606AM oModel = Panel.Model("ADMIN");
			UID02606AE oEntity = Rule("CLERK");
			// Sets the named string property by reflection, so each case changes only one
			// reference: blank gives DataMiss, NOPE gives DataNotFd.
			typeof(UID02606AE).GetProperty(cField).SetValue(oEntity, cValue, null);
			oEntity = oModel.AddNew(oEntity);
			// The commit runs even though AddNew refused, and the count of six shows that nothing
			// was written.
			oModel.Trans.Commit();
			oModel.Trans.Close();
			// Exactly one exception is expected, naming the field, the check that failed and the
			// value given.
			Assert.Equal(new[] {cField + " " + cLogistic + " " + cValue}, oEntity.Exceptions.Select(oItem => oItem.Name + " " + oItem.Logistic + " " + oItem.Refx));
			Assert.Equal("6", Panel.Sql("SELECT COUNT(*) FROM ZNIPADRM"));
		}

		[Fact]
		public void AddNewRejectsAnExistingSerial()
		{
			// A rule already sits on today's first serial, so AddNew's serial collides with it.
			Panel.Sql("INSERT INTO ZNIPADRM (UID_CODE, ADDRESS_DT, LOGON_ID, ACCESS_CODE, ZSECURITY_RIGHT) VALUES ('UID02606A', '" + SERIAL + "', 'CLERK', 'ACCESS', 0)");
			UID02606AM oModel = Panel.Model("ADMIN");
			UID02606AE oEntity = oModel.AddNew(Rule("CLERK"));
			oModel.Trans.Close();
			Assert.Equal("ADDRESS_DT DataExist " + SERIAL, string.Join("|", oEntity.Exceptions.Select(oItem => oItem.Message)));
		}

		[Theory]
		[InlineData("RETRIEVE:PREV", 1, "ADMIN", "", "DataBOF")]
		[InlineData("RETRIEVE:NEXT", 6, "CLERK", "", "DataEOF")]
		[InlineData("RETRIEVE:FIRST", 3, "ADMIN", "UPDATE ZNIPADRM SET ZSECURITY_RIGHT = 100", "DataBlank")]
		public void BrowsingPastTheEndKeepsTheRule(string cArgs, int iNo, string cLogon, string cSQL, string cLogistic)
		{
			// Only the FIRST case changes data: raising every rule's right to 100 hides them all
			// from ADMIN.
			Panel.Sql(cSQL);
			// PREV from Dt(1) and NEXT from Dt(6) run off the ends; FIRST then finds nothing at
			// all.
			string cHtml = Post("ADMIN-LIVE", cArgs, "", Dt(iNo), cLogon);
			// The check name appears twice in the error, and the page keeps the rule it was
			// showing.
			Assert.Equal("ADDRESS_DT " + cLogistic + " " + cLogistic, Panel.Errors(cHtml));
			Assert.Equal(Dt(iNo), Panel.Value(cHtml, "Txt_ZNIPADRM_ADDRESS_DT"));
		}

		[Theory]
		[InlineData("SAVE", "ADDNEW", "NotAddnewRight")]
		[InlineData("SAVE", "UPDATE", "NotUpdateRight")]
		[InlineData("DELETE", "", "NotDeleteRight")]
		public void ClerkLacksTheRight(string cArgs, string cView, string cLogistic)
		{
			string cBefore = Panel.Sql(SNAPSHOT);
			// CLERK posts a save in ADDNEW or UPDATE, or a delete, on its own rule; each is
			// refused for lack of that right.
			string cHtml = Post("CLERK-LIVE", cArgs, cView, Dt(6), "CLERK", "Txt_ZNIPADRM_IP_ADDRESS=10.0.0.9");
			Assert.Equal("UID02606A " + cLogistic + " ", Panel.Errors(cHtml));
			Assert.Equal(cBefore, Panel.Sql(SNAPSHOT));
		}

		[Theory]
		[InlineData("SAVE", "UPDATE")]
		[InlineData("DELETE", "")]
		public void RuleAboveTheUsersSecurityRightCannotBeChanged(string cArgs, string cView)
		{
			// Raising Dt(6) to 100 puts it above ADMIN's right, so ADMIN's save or delete cannot
			// find it.
			Panel.Sql("UPDATE ZNIPADRM SET ZSECURITY_RIGHT = 100 WHERE ADDRESS_DT = '" + Dt(6) + "'");
			string cBefore = Panel.Sql(SNAPSHOT);
			string cHtml = Post("ADMIN-LIVE", cArgs, cView, Dt(6), "CLERK", "Txt_ZNIPADRM_IP_ADDRESS=10.0.0.9");
			// Unlike the missing-right refusals, the error is on ADDRESS_DT, and SNAPSHOT shows
			// nothing changed.
			Assert.Equal("ADDRESS_DT DataNotFd ", Panel.Errors(cHtml));
			Assert.Equal(cBefore, Panel.Sql(SNAPSHOT));
		}

		[Theory]
		[InlineData("ADMIN-LIVE", true)]
		[InlineData("CLERK-LIVE", false)]
		public void SecuritySectionOnlyWithTheSecurityCodeRight(string cLive, bool bShown)
		{
			// Right 7 keeps every rule visible to both users, so only the security section differs
			// between them.
			Panel.Sql("UPDATE ZNIPADRM SET ZSECURITY_RIGHT = 7");
			string cHtml = Panel.Run("ZZLiveBlock=" + cLive);
			Assert.Equal(Dt(1), Panel.Value(cHtml, "Txt_ZNIPADRM_ADDRESS_DT"));
			Assert.Equal(bShown, cHtml.Contains("Security right"));
			Assert.Equal(bShown, cHtml.Contains("<label>Security right</label> <span>7</span>"));
		}

		[Theory]
		[InlineData("RETRIEVE:FIRST", 3, 6)]
		[InlineData("RETRIEVE:LAST", 3, 1)]
		[InlineData("RETRIEVE:NEXT", 3, 2)]
		[InlineData("RETRIEVE:PREV", 3, 4)]
		public void OrderByAscNoReversesBrowsing(string cArgs, int iFrom, int iTo)
		{
			// With the setting at NO browsing runs in descending serial: from Dt(3), FIRST gives
			// Dt(6), LAST gives Dt(1), NEXT gives Dt(2) and PREV gives Dt(4).
			Panel.Sql("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZOrderByAsc'");
			string cHtml = Post("ADMIN-LIVE", cArgs, "", Dt(iFrom), "ADMIN");
			Assert.Equal("", Panel.Errors(cHtml));
			Assert.Equal(Dt(iTo), Panel.Value(cHtml, "Txt_ZNIPADRM_ADDRESS_DT"));
		}

		[Fact]
		public void LookupOnOneChosenColumn()
		{
			// With any-column lookup off the page offers a column list; Dt(5)'s role is set to the
			// same text as Dt(3)'s IP, so a correct lookup on IP matches only Dt(3).
			Panel.Sql("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZLOOKUP_ANY_COLUMN'",
				"UPDATE ZNIPADRM SET IP_ADDRESS = '10.0.0.3' WHERE ADDRESS_DT = '" + Dt(3) + "'",
				"UPDATE ZNIPADRM SET ROLE_CODE = '10.0.0.3' WHERE ADDRESS_DT = '" + Dt(5) + "'");
			string cHtml = Panel.Run(ADMIN);
			// The column list defaults to the program column and the any-column choice disappears.
			Assert.Contains("<select name=\"Txt_Quick_Field\"><option value=\"ZNIPADRM.UID_CODE\" selected>Program</option>", cHtml);
			Assert.DoesNotContain("ZZLOOKUP_ANY_COLUMN", cHtml);
			cHtml = Panel.Click(cHtml, "RETRIEVE:LOOKUP", "VIEW", "", "Txt_Quick_Field=ZNIPADRM.IP_ADDRESS", "Txt_Quick_Lookup=10.0.0.3");
			Assert.Equal("", Panel.Errors(cHtml));
			Assert.Equal(Dt(3), Panel.Value(cHtml, "Txt_ZNIPADRM_ADDRESS_DT"));
			Assert.Equal("ZNIPADRM.IP_ADDRESS", Panel.Value(cHtml, "Txt_Quick_Field"));
			Assert.Equal(new[] {Key(Dt(3), "ADMIN")}, Panel.Rows(cHtml));
			// A column the list does not offer, alone or in a list, filters nothing.
			foreach (string cField in new[] {"ZNIPADRM.ORDINAL", "ZNIPADRM.ORDINAL;"})
			{
				cHtml = Panel.Click(cHtml, "RETRIEVE:LOOKUP", "VIEW", "", "Txt_Quick_Field=" + cField, "Txt_Quick_Lookup=3");
				// Each unoffered column returns to the first rule with all six rows in the grid.
				Assert.Equal(Dt(1), Panel.Value(cHtml, "Txt_ZNIPADRM_ADDRESS_DT"));
				Assert.Equal(6, Panel.Rows(cHtml).Count);
			}
		}
	}
}
