// Stand-in for the Ixlelin.Framework services the panel uses: request state, the sign-in
// service's live blocks (read from table ZZLIVEBLOCK; no sign-in page), captions, settings,
// defaults, permissions, serial keys, options, custom fields and the query of App_Data/<code>.XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Xml;
using Dot.StreamObject;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
	public class VContexts
	{
		private List<string> _Keys = new List<string>();
		private Dictionary<string, string> _Values = new Dictionary<string, string>();

		public string this[string cKey]
		{
			get
			{
				string cValue;
				return _Values.TryGetValue(cKey, out cValue) ? cValue : "";
			}
			set
			{
				if (!_Values.ContainsKey(cKey))
				{
					_Keys.Add(cKey);
				}
				_Values[cKey] = value ?? "";
			}
		}

		public int Count
		{
			get {return _Keys.Count;}
		}

		internal List<string> Keys
		{
			get {return _Keys;}
		}

		public string getValue(string cKey)
		{
			return this[cKey];
		}

		public int getInteger(string cKey)
		{
			int intI;
			return int.TryParse(this[cKey], out intI) ? intI : 0;
		}

		public bool getBoolean(string cKey)
		{
			return ToBoolean(this[cKey]);
		}

		internal static bool ToBoolean(string cValue)
		{
			string cUpper = (cValue ?? "").ToUpperInvariant();
			return cUpper == "1" || cUpper == "Y" || cUpper == "YES" || cUpper == "TRUE";
		}

		// "key=value&key=value", each part escaped: how VContexts travel inside a form field.
		internal string ToQuery()
		{
			List<string> cParts = new List<string>();
			foreach (string cKey in _Keys)
			{
				cParts.Add(Uri.EscapeDataString(cKey) + "=" + Uri.EscapeDataString(_Values[cKey]));
			}
			return string.Join("&", cParts);
		}

		internal static VContexts FromQuery(string cQuery)
		{
			VContexts oContexts = new VContexts();
			foreach (string cPart in (cQuery ?? "").Split(new char[] {'&'}, StringSplitOptions.RemoveEmptyEntries))
			{
				int intI = cPart.IndexOf('=');
				if (intI > 0)
				{
					oContexts[Uri.UnescapeDataString(cPart.Substring(0, intI))] = Uri.UnescapeDataString(cPart.Substring(intI + 1));
				}
			}
			return oContexts;
		}

		internal static List<VContexts> Select(StreamContext oTrans, string cSQL, params object[] oValues)
		{
			List<VContexts> oRows = new List<VContexts>();
			foreach (Dictionary<string, object> oRow in oTrans.Select(cSQL, oValues))
			{
				VContexts oContexts = new VContexts();
				foreach (KeyValuePair<string, object> oCell in oRow)
				{
					oContexts[oCell.Key] = Convert.ToString(oCell.Value);
				}
				oRows.Add(oContexts);
			}
			return oRows;
		}

		internal static VContexts First(StreamContext oTrans, string cSQL, params object[] oValues)
		{
			List<VContexts> oRows = Select(oTrans, cSQL, oValues);
			return oRows.Count == 0 ? new VContexts() : oRows[0];
		}
	}

	public class XStatus : VContexts
	{
		public void OnInit(HttpContext objHttpContext)
		{
			System.Collections.Specialized.NameValueCollection oFields = ZZGeneral.Fields(objHttpContext);
			foreach (string cKey in oFields.AllKeys)
			{
				if (cKey != null && (cKey.StartsWith("ZZ") || cKey == "LOGON_LANG" || cKey == "IsPostBack"))
				{
					this[cKey] = oFields[cKey];
				}
			}
		}
	}

	public class XLiveManagement
	{
		private static XLiveManagement _Instance = new XLiveManagement();

		public static XLiveManagement getInstance()
		{
			return _Instance;
		}

		public string DbName { get; set; } = "";

		public VContexts this[string cLiveBlock]
		{
			get
			{
				StreamContext oTrans = new StreamContext(DbName);
				try
				{
					return Find(oTrans, cLiveBlock);
				}
				finally
				{
					oTrans.Close();
				}
			}
		}

		internal static VContexts Find(StreamContext oTrans, string cLiveBlock)
		{
			return VContexts.First(oTrans, "SELECT LOGON_ID, LOGON_LANG FROM ZZLIVEBLOCK WHERE LIVE_BLOCK = @p0", cLiveBlock);
		}
	}

	public class ZZCaptions
	{
		private Dictionary<string, string> _Captions = new Dictionary<string, string>();

		public string DbName { get; set; } = "";

		public void LoadCaption()
		{
			StreamContext oTrans = new StreamContext(DbName);
			try
			{
				foreach (VContexts oRow in VContexts.Select(oTrans, "SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION"))
				{
					_Captions[oRow["UID_CODE"] + "\n" + oRow["LABEL_ID"]] = oRow["CAPTION"];
				}
			}
			finally
			{
				oTrans.Close();
			}
		}

		public string Caption(string cUID_CODE, string cLabel)
		{
			string cCaption;
			return _Captions.TryGetValue(cUID_CODE + "\n" + cLabel, out cCaption) ? cCaption : cLabel;
		}
	}

	public class ZZSetting
	{
		public StreamContext Trans { get; set; }
		public string ZZLOGON_ID { get; set; } = "";

		public bool getBoolean(string cCode, string cDefault)
		{
			List<VContexts> oRows = VContexts.Select(Trans, "SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0", cCode);
			return VContexts.ToBoolean(oRows.Count == 0 ? cDefault : oRows[0]["SETTING_VALUE"]);
		}
	}

	public class ZZDefault
	{
		public string UID_CODE { get; set; } = "";
		public string ZZLiveBlock { get; set; } = "";
		public StreamContext Trans { get; set; }
		public string ZZLOGON_ID { get; set; } = "";

		public string getDefault(string cColumn, string cValue)
		{
			if (!Dot.StreamObject.Util.IsNullOrEmpty(cValue))
			{
				return cValue;
			}
			List<VContexts> oRows = VContexts.Select(Trans, "SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, cColumn);
			return oRows.Count == 0 ? cValue : oRows[0]["DEFAULT_VALUE"];
		}

		public int getDefault(string cColumn, int iValue)
		{
			int iDefault;
			return iValue == 0 && int.TryParse(getDefault(cColumn, ""), out iDefault) ? iDefault : iValue;
		}
	}

	public class ZZDocsPermission
	{
		public string ZZLiveBlock { get; set; } = "";
		public StreamContext Trans { get; set; }

		public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRight)
		{
			return VContexts.Select(Trans, "SELECT 1 FROM ZNIPADRM WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND ACCESS_CODE = @p2",
				cUID_CODE, cLOGON_ID, cRight).Count > 0;
		}
	}

	public class ZZDataPermission
	{
		public string ZZLiveBlock { get; set; } = "";
		public StreamContext Trans { get; set; }
		public string TABLE_NAME { get; set; } = "";
		public string ZZLOGON_ID { get; set; } = "";
		public VContexts ACCESS_AUTH { get; private set; } = new VContexts();

		public void DataAccessRight()
		{
			ACCESS_AUTH = VContexts.First(Trans, "SELECT SECURITY_CODE1, SECURITY_CODE2, SECURITY_CODE3, SECURITY_CODE4, SECURITY_CODE5, "
				+ "SECURITY_CODE6, SECURITY_RIGHT FROM ZNUSERTM WHERE LOGON_ID = @p0", ZZLOGON_ID);
		}

		// The row's ZSECURITY_RIGHT may not be above the user's SECURITY_RIGHT; a user who is not
		// in ZNUSERTM sees no row.
		public void AccessCondition(Condition oCondition)
		{
			oCondition.LessThan("ZSECURITY_RIGHT", ACCESS_AUTH.Count == 0 ? 0 : ACCESS_AUTH.getInteger("SECURITY_RIGHT") + 1);
		}

		public void UpdateCondition(Condition oCondition)
		{
			AccessCondition(oCondition);
		}

		public void DeleteCondition(Condition oCondition)
		{
			AccessCondition(oCondition);
		}
	}

	public class ZZHDKeyLib
	{
		public StreamContext Trans { get; set; }
		public string PREFIX_CODE { get; set; } = "";
		public string DT_NO { get; private set; } = "";

		public void Process()
		{
			List<VContexts> oRows = VContexts.Select(Trans, "SELECT LAST_NO FROM ZZHDKEY WHERE PREFIX_CODE = @p0", PREFIX_CODE);
			int iLastNo = oRows.Count == 0 ? 1 : oRows[0].getInteger("LAST_NO") + 1;
			Trans.Execute(oRows.Count == 0 ? "INSERT INTO ZZHDKEY (LAST_NO, PREFIX_CODE) VALUES (@p0, @p1)"
				: "UPDATE ZZHDKEY SET LAST_NO = @p0 WHERE PREFIX_CODE = @p1", iLastNo, PREFIX_CODE);
			DT_NO = DateTime.Today.ToString("yyyyMMdd") + iLastNo.ToString("D8");
		}
	}

	public class ZZCOLUMN
	{
		public StreamContext Trans { get; set; }
		public bool PK_COLUMN_BIT { get; private set; }

		public void getDefault(string cTable, string cColumn)
		{
			PK_COLUMN_BIT = Trans.PrimaryKeys(cTable).Exists(cKey => string.Equals(cKey, cColumn, StringComparison.OrdinalIgnoreCase));
		}
	}

	public class ZZSQLStatement
	{
		public StreamContext Trans { get; set; }
		public string UID_CODE { get; set; } = "";
		public string ZZLiveBlock { get; set; } = "";
		public int Restrict { get; set; }
		public ZZQLite oZZQLite { get; private set; }

		public void Process(string cCode)
		{
			XmlDocument oXml = new XmlDocument();
			oXml.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", cCode + ".XML"));
			XmlElement oQuery = oXml.DocumentElement;
			oZZQLite = new ZZQLite(Trans, oQuery.GetAttribute("FROM"), oQuery.GetAttribute("ORDER"), Restrict);
			foreach (XmlElement oColumn in oQuery.GetElementsByTagName("COLUMN"))
			{
				AttributeMapping oMapping = new AttributeMapping();
				oMapping.TableName = oColumn.GetAttribute("TABLE");
				oMapping.ColumnName = oColumn.GetAttribute("COLUMN");
				oMapping.Name = oColumn.GetAttribute("NAME");
				oZZQLite.AttributeMappings.Add(oMapping);
			}
			// Only the rows the live block's user's data permission lets through; an empty or
			// unknown live block has no user, so no row.
			ZZDataPermission oPermission = new ZZDataPermission();
			oPermission.Trans = Trans;
			oPermission.ZZLOGON_ID = XLiveManagement.Find(Trans, ZZLiveBlock)["LOGON_ID"];
			oPermission.DataAccessRight();
			Condition oCondition = new Condition();
			oPermission.AccessCondition(oCondition);
			oZZQLite.AddCondition(oCondition);
		}
	}

	public class ZZQLite
	{
		private StreamContext _Trans;
		private string _From;
		private string _Order;
		private int _Restrict;
		private List<string> _Clauses = new List<string>();
		private List<object> _Values = new List<object>();

		internal ZZQLite(StreamContext oTrans, string cFrom, string cOrder, int iRestrict)
		{
			_Trans = oTrans;
			_From = cFrom;
			_Order = cOrder;
			_Restrict = iRestrict;
		}

		public List<AttributeMapping> AttributeMappings { get; private set; } = new List<AttributeMapping>();
		public string SQLStatement { get; private set; } = "";

		public void AddXWhereClause(string cMode, string cColumns, string cValue)
		{
			if (Dot.StreamObject.Util.IsNullOrEmpty(cColumns) || Dot.StreamObject.Util.IsNullOrEmpty(cValue))
			{
				return;
			}
			List<string> cTerms = new List<string>();
			foreach (string cColumn in cMode == "ZZLOOKUP_ANY_COLUMN" ? cColumns.Split(';') : new string[] {cColumns})
			{
				if (Dot.StreamObject.Util.IsColumn(cColumn))
				{
					_Values.Add("%" + cValue + "%");
					cTerms.Add(cColumn + " LIKE @p" + (_Values.Count - 1));
				}
			}
			if (cTerms.Count > 0)
			{
				_Clauses.Add("(" + string.Join(" OR ", cTerms) + ")");
			}
		}

		internal void AddCondition(Condition oCondition)
		{
			string cClause = oCondition.Build(_Values);
			if (cClause != "")
			{
				_Clauses.Add(cClause);
			}
		}

		public void Make()
		{
			List<string> cColumns = new List<string>();
			foreach (AttributeMapping oMapping in AttributeMappings)
			{
				cColumns.Add(oMapping.TableName + "." + oMapping.ColumnName);
			}
			SQLStatement = "SELECT " + string.Join(", ", cColumns) + " FROM " + _From
				+ (_Clauses.Count == 0 ? "" : " WHERE " + string.Join(" AND ", _Clauses))
				+ (_Order == "" ? "" : " ORDER BY " + _Order) + (_Restrict > 0 ? " LIMIT " + _Restrict : "");
			_Trans.Parameters[SQLStatement] = new List<object>(_Values);
		}
	}

	public class XOption
	{
		public string UID_CODE { get; set; } = "";
		public StreamContext Trans { get; set; }
		public string OPT_CODE { get; set; } = "";
		public VContexts Option { get; private set; } = new VContexts();

		public void Process()
		{
			Option = new VContexts();
			foreach (VContexts oRow in VContexts.Select(Trans, "SELECT OPT_VALUE, OPT_NAME FROM ZZOPTION WHERE OPT_CODE = @p0 ORDER BY ORDINAL", OPT_CODE))
			{
				Option[oRow["OPT_VALUE"]] = oRow["OPT_NAME"];
			}
		}
	}

	public class XDepend
	{
		public string UID_CODE { get; set; } = "";
		public StreamContext Trans { get; set; }
		public List<VContexts> Depends { get; private set; } = new List<VContexts>();

		public void Process()
		{
			Depends = VContexts.Select(Trans, "SELECT * FROM ZZDEPEND WHERE UID_CODE = @p0", UID_CODE);
		}
	}

	public class ZZCDF
	{
		public string UID_CODE { get; set; } = "";
		public StreamContext Trans { get; set; }
		public List<VContexts> ZZCDFS { get; private set; } = new List<VContexts>();

		public void Process()
		{
			ZZCDFS = VContexts.Select(Trans, "SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
		}
	}

	public class dbTab
	{
		public string UID_CODE { get; set; } = "";
		public StreamContext Trans { get; set; }
		public WebPanels Panels { get; private set; }

		public void Create()
		{
			Panels = new WebPanels();
			Panels.AddPanel(UID_CODE);
		}
	}
}
