// Stand-in for Ixlelin.Framework.Util: value conversion, request and settings access, and the
// splitter of the '|'-joined, Base64-encoded "name=value" pairs that PK_DATA carries.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Text;
using System.Web;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
	public class XConvert
	{
		public string ZZLiveBlock { get; set; } = "";
		public StreamContext Trans { get; set; }

		public string ToString(string cValue)
		{
			return cValue ?? "";
		}

		public string ToString(int iValue)
		{
			return iValue.ToString();
		}

		public int ToInt(string cValue)
		{
			int iValue;
			return int.TryParse((cValue ?? "").Trim(), out iValue) ? iValue : 0;
		}

		public string ToDateTimeString(DateTime dValue)
		{
			return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy/MM/dd HH:mm:ss");
		}
	}

	public class ZZGeneral
	{
		public static string Base64Encoder(string cText)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText ?? ""));
		}

		public static string XRequest(string cName)
		{
			return HttpContext.Current == null ? "" : Fields(HttpContext.Current)[cName] ?? "";
		}

		// Read once: under Mono a test's App.config is read only until its first request.
		private static string _DbName = ConfigurationManager.AppSettings["DbName"] ?? "";

		public static string DbName()
		{
			return _DbName;
		}

		// The request's query-string fields, then its form fields over them.
		internal static NameValueCollection Fields(HttpContext objHttpContext)
		{
			NameValueCollection oFields = new NameValueCollection(objHttpContext.Request.QueryString);
			NameValueCollection oForm = objHttpContext.Request.Form;
			foreach (string cKey in oForm.AllKeys)
			{
				oFields[cKey] = oForm[cKey];
			}
			return oFields;
		}
	}

	public class Spliter
	{
		private string _Text;
		private Dictionary<string, string> _Values = new Dictionary<string, string>();

		public Spliter(string cText)
		{
			_Text = cText ?? "";
		}

		public char Separator { get; set; } = '|';
		public char Separatorb { get; set; } = '=';
		public bool DecodeBase64 { get; set; }

		public void Split()
		{
			foreach (string cPart in _Text.Split(Separator))
			{
				string cPair = cPart;
				if (DecodeBase64)
				{
					try
					{
						cPair = Encoding.UTF8.GetString(Convert.FromBase64String(cPart));
					}
					catch (FormatException)
					{
						continue;
					}
				}
				int intI = cPair.IndexOf(Separatorb);
				if (intI > 0)
				{
					_Values[cPair.Substring(0, intI)] = cPair.Substring(intI + 1);
				}
			}
		}

		public string this[string cName]
		{
			get
			{
				string cValue;
				return _Values.TryGetValue(cName, out cValue) ? cValue : "";
			}
		}
	}
}
