// Test helper: a fresh test DB from ixlelin.sql, extra SQL, one request run the way the start
// page runs it, and a page's own fields posted back as its ZZEvent script posts them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using Mono.Data.Sqlite;
using Dot.StreamObject;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UID02606A.Tests
{
	public static class Panel
	{
		private static string DbPath
		{
			get {return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ZZGeneral.DbName());}
		}

		public static void Fresh()
		{
			Assert.Equal("App_Data/test.db", ZZGeneral.DbName());
			File.Delete(DbPath);
			Sql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "ixlelin.sql")).Split(';'));
		}

		// Runs the statements in one transaction; gives the first cell the last one read.
		public static string Sql(params string[] cStatements)
		{
			string cResult = "";
			using (SqliteConnection oConnection = new SqliteConnection("Data Source=" + DbPath))
			{
				oConnection.Open();
				using (SqliteTransaction oTransaction = oConnection.BeginTransaction())
				{
					foreach (string cSQL in cStatements.Where(cItem => cItem.Trim() != ""))
					{
						using (SqliteCommand oCommand = new SqliteCommand(cSQL, oConnection, oTransaction))
						{
							cResult = Convert.ToString(oCommand.ExecuteScalar());
						}
					}
					oTransaction.Commit();
				}
			}
			return cResult;
		}

		// The model as the page sets it up, on its own writable context.
		public static UID02606AM Model(string cLogon)
		{
			UID02606AM oModel = new UID02606AM();
			oModel.Trans = new StreamContext(ZZGeneral.DbName());
			oModel.Trans.Writeable = true;
			oModel.ZZLOGON_ID = cLogon;
			oModel.ZZLiveBlock = cLogon + "-LIVE";
			oModel.Initialize();
			return oModel;
		}

		// One request; each pair is "name=value", the value URL-encoded here.
		public static string Run(params string[] cPairs)
		{
			string cQuery = string.Join("&", cPairs.Select(cPair => cPair.Substring(0, cPair.IndexOf('=') + 1)
				+ HttpUtility.UrlEncode(cPair.Substring(cPair.IndexOf('=') + 1))));
			StringWriter oWriter = new StringWriter();
			HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/UID02606A.aspx", cQuery), new HttpResponse(oWriter));
			UID02606AUI oPage = new UID02606AUI();
			oPage.OnInit(HttpContext.Current);
			oPage.Process();
			oPage.Render(new HtmlTextWriter(oWriter));
			HttpContext.Current = null;
			return oWriter.ToString();
		}

		// The page's text and hidden inputs and the chosen option of each select.
		public static Dictionary<string, string> Fields(string cHtml)
		{
			Dictionary<string, string> oFields = new Dictionary<string, string>();
			foreach (Match oMatch in Regex.Matches(cHtml, "<input type=\"(?:text|hidden)\" name=\"([^\"]*)\"[^>]*? value=\"([^\"]*)\""
				+ "|<select name=\"([^\"]*)\">(?:(?!</select>).)*?<option value=\"([^\"]*)\" selected"))
			{
				int intI = oMatch.Groups[1].Success ? 1 : 3;
				oFields[HttpUtility.HtmlDecode(oMatch.Groups[intI].Value)] = HttpUtility.HtmlDecode(oMatch.Groups[intI + 1].Value);
			}
			return oFields;
		}

		public static string Value(string cHtml, string cName)
		{
			string cValue;
			return Fields(cHtml).TryGetValue(cName, out cValue) ? cValue : null;
		}

		// Posts the page back as ZZEvent(args, status, opts) does, with cPairs over its fields.
		public static string Click(string cHtml, string cArgs, string cStatus, string cOpts = "", params string[] cPairs)
		{
			Dictionary<string, string> oFields = Fields(cHtml);
			oFields["ZZEventArgs"] = cArgs;
			oFields["ZZEventStatus"] = cStatus;
			oFields["ZZEventStage"] = oFields["ZZVIEW_STAGEU_CODE"];
			oFields["ZZEventOpts"] = cOpts;
			foreach (string cPair in cPairs)
			{
				oFields[cPair.Substring(0, cPair.IndexOf('='))] = cPair.Substring(cPair.IndexOf('=') + 1);
			}
			return Run(oFields.Select(oField => oField.Key + "=" + oField.Value).ToArray());
		}

		// The page's exceptions, "Name Logistic Refx" each, joined with '|'.
		public static string Errors(string cHtml)
		{
			return string.Join("|", Regex.Matches(cHtml, "<li>(.*?)</li>").Cast<Match>().Select(oMatch => HttpUtility.HtmlDecode(oMatch.Groups[1].Value)));
		}

		// The PK_DATA of each grid row, and of the marked one.
		public static List<string> Rows(string cHtml, string cMark = "")
		{
			return Regex.Matches(cHtml, "<tr" + cMark + "[^>]*ZZEvent\\(&#39;RETRIEVE:PICKUP&#39;,&#39;VIEW&#39;,&#39;([^&]*)&#39;\\)")
				.Cast<Match>().Select(oMatch => oMatch.Groups[1].Value).ToList();
		}
	}
}
