// Stand-in for the Dot.StreamObject data layer that the panel links against: entities, criteria,
// queries and the Wxf row set, written on SQLite through Mono.Data.Sqlite. Values always go into
// SQL as parameters; a column name goes in only when Util.IsColumn accepts it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
	[AttributeUsage(AttributeTargets.Property)]
	public class AttributeMapping : Attribute
	{
		private string _Name = null;
		public string TableName { get; set; } = "";
		public string ColumnName { get; set; } = "";
		public string Name
		{
			get {return _Name ?? ColumnName;}
			set {_Name = value;}
		}
	}

	public class EntityObject
	{
		public bool Verified { get; set; }
	}

	public class LogisticException : Exception
	{
		public LogisticException(string cName, string cLogistic, string cRefx) : base(cName + " " + cLogistic + " " + cRefx)
		{
			Name = cName;
			Logistic = cLogistic;
			Refx = cRefx;
		}
		public string Name { get; private set; }
		public string Logistic { get; private set; }
		public string Refx { get; private set; }
	}

	public class Util
	{
		public static bool IsNullOrEmpty(string cText)
		{
			return string.IsNullOrEmpty(cText);
		}

		// A plain or table-qualified identifier: letters, digits and '_', with at most one '.'.
		internal static bool IsColumn(string cColumn)
		{
			return cColumn != null && Regex.IsMatch(cColumn, "^[A-Za-z0-9_]+(\\.[A-Za-z0-9_]+)?$");
		}
	}

	public class ZZTrace
	{
		public static bool IXLELIN_DEBUG_LOG = false;

		public static void Debug(string cFile, string cText)
		{
			if (IXLELIN_DEBUG_LOG)
			{
				Console.Error.WriteLine(cFile + ": " + cText);
			}
		}

		public static void Error(string cFile, object oError)
		{
			Console.Error.WriteLine(cFile + ": " + oError);
		}
	}

	public class Condition
	{
		private List<object[]> _Terms = new List<object[]>();
		private List<Condition> _Conditions = new List<Condition>();

		public new void Equals(string cColumn, object oValue)
		{
			AddTerm(cColumn, "=", oValue);
		}

		public void GreaterThan(string cColumn, object oValue)
		{
			AddTerm(cColumn, ">", oValue);
		}

		public void LessThan(string cColumn, object oValue)
		{
			AddTerm(cColumn, "<", oValue);
		}

		public void Expression(string cColumn, string cText)
		{
			AddTerm(cColumn, "LIKE", "%" + cText + "%");
		}

		public Condition NewCondition()
		{
			Condition oCondition = new Condition();
			_Conditions.Add(oCondition);
			return oCondition;
		}

		private void AddTerm(string cColumn, string cOperator, object oValue)
		{
			if (Util.IsColumn(cColumn))
			{
				_Terms.Add(new object[] {cColumn, cOperator, oValue});
			}
		}

		// Own terms joined with AND; the sub-conditions joined with OR into one more AND term.
		internal string Build(List<object> oValues)
		{
			List<string> cParts = new List<string>();
			foreach (object[] oTerm in _Terms)
			{
				oValues.Add(oTerm[2]);
				cParts.Add(oTerm[0] + " " + oTerm[1] + " @p" + (oValues.Count - 1));
			}
			List<string> cOrs = new List<string>();
			foreach (Condition oCondition in _Conditions)
			{
				string cSub = oCondition.Build(oValues);
				if (cSub != "")
				{
					cOrs.Add("(" + cSub + ")");
				}
			}
			if (cOrs.Count > 0)
			{
				cParts.Add("(" + string.Join(" OR ", cOrs) + ")");
			}
			return string.Join(" AND ", cParts);
		}
	}

	public class CriteriaRetrieve
	{
		private Condition _Condition = new Condition();
		private List<string> _OrderBy = new List<string>();

		public CriteriaRetrieve(Type oType)
		{
			EntityType = oType;
		}

		public Type EntityType { get; private set; }
		public int Top { get; set; }

		public Condition NewCondition()
		{
			return _Condition;
		}

		public void OrderBy(string cColumn, bool bAscending)
		{
			if (Util.IsColumn(cColumn))
			{
				_OrderBy.Add(cColumn + (bAscending ? " ASC" : " DESC"));
			}
		}

		internal string Build(string cColumns, List<object> oValues)
		{
			string cWhere = _Condition.Build(oValues);
			return "SELECT " + cColumns + " FROM " + StreamContext.Table(EntityType) + (cWhere == "" ? "" : " WHERE " + cWhere)
				+ (_OrderBy.Count == 0 ? "" : " ORDER BY " + string.Join(", ", _OrderBy)) + (Top > 0 ? " LIMIT " + Top : "");
		}
	}

	public class StreamContext
	{
		private SqliteConnection _Connection;
		private SqliteTransaction _Transaction = null;
		private bool _Writeable = false;
		// The parameters that ZZQLite.Make() leaves for its statement, read by QueryRows.Open().
		internal Dictionary<string, List<object>> Parameters = new Dictionary<string, List<object>>();

		public StreamContext(string cDbName)
		{
			_Connection = new SqliteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, cDbName));
			_Connection.Open();
		}

		public bool Writeable
		{
			get {return _Writeable;}
			set
			{
				_Writeable = value;
				if (value && _Transaction == null)
				{
					_Transaction = _Connection.BeginTransaction();
				}
			}
		}

		public void Commit()
		{
			if (_Transaction != null)
			{
				_Transaction.Commit();
				_Transaction = _Writeable ? _Connection.BeginTransaction() : null;
			}
		}

		public void RollBack()
		{
			if (_Transaction != null)
			{
				_Transaction.Rollback();
				_Transaction = _Writeable ? _Connection.BeginTransaction() : null;
			}
		}

		public void Close()
		{
			if (_Transaction != null)
			{
				_Transaction.Dispose();
				_Transaction = null;
			}
			_Connection.Close();
		}

		private SqliteCommand Command(string cSQL, IList<object> oValues)
		{
			SqliteCommand oCommand = _Connection.CreateCommand();
			oCommand.Transaction = _Transaction;
			oCommand.CommandText = cSQL;
			for (int intI = 0; intI < oValues.Count; intI++)
			{
				object oValue = oValues[intI];
				if (oValue is DateTime)
				{
					oValue = (DateTime)oValue == DateTime.MinValue ? null : ((DateTime)oValue).ToString("yyyy-MM-dd HH:mm:ss");
				}
				oCommand.Parameters.AddWithValue("@p" + intI, oValue ?? DBNull.Value);
			}
			return oCommand;
		}

		// Reads every row at once and closes the reader, so no lock outlives the call.
		internal List<object[]> Read(string cSQL, object[] oValues, List<string> cNames)
		{
			List<object[]> oRows = new List<object[]>();
			using (SqliteCommand oCommand = Command(cSQL, oValues))
			using (SqliteDataReader oReader = oCommand.ExecuteReader())
			{
				for (int intI = 0; intI < oReader.FieldCount; intI++)
				{
					cNames.Add(oReader.GetName(intI));
				}
				while (oReader.Read())
				{
					object[] oRow = new object[oReader.FieldCount];
					for (int intI = 0; intI < oRow.Length; intI++)
					{
						oRow[intI] = oReader.IsDBNull(intI) ? null : oReader.GetValue(intI);
					}
					oRows.Add(oRow);
				}
			}
			return oRows;
		}

		internal List<Dictionary<string, object>> Select(string cSQL, params object[] oValues)
		{
			List<string> cNames = new List<string>();
			return Read(cSQL, oValues, cNames).ConvertAll(oRow =>
			{
				Dictionary<string, object> oCells = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
				for (int intI = 0; intI < oRow.Length; intI++)
				{
					oCells[cNames[intI]] = oRow[intI];
				}
				return oCells;
			});
		}

		internal int Execute(string cSQL, params object[] oValues)
		{
			using (SqliteCommand oCommand = Command(cSQL, oValues))
			{
				return oCommand.ExecuteNonQuery();
			}
		}

		internal List<string> PrimaryKeys(string cTable)
		{
			List<string> cKeys = new List<string>();
			if (Util.IsColumn(cTable))
			{
				foreach (Dictionary<string, object> oRow in Select("PRAGMA table_info(" + cTable + ")"))
				{
					if (Convert.ToInt32(oRow["pk"]) > 0)
					{
						cKeys.Add(Convert.ToString(oRow["name"]));
					}
				}
			}
			return cKeys;
		}

		private static Dictionary<string, PropertyInfo> Columns(Type oType)
		{
			Dictionary<string, PropertyInfo> oColumns = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);
			foreach (PropertyInfo oProperty in oType.GetProperties())
			{
				AttributeMapping oMapping = (AttributeMapping)Attribute.GetCustomAttribute(oProperty, typeof(AttributeMapping));
				if (oMapping != null)
				{
					oColumns[oMapping.ColumnName] = oProperty;
				}
			}
			return oColumns;
		}

		internal static string Table(Type oType)
		{
			foreach (PropertyInfo oProperty in oType.GetProperties())
			{
				AttributeMapping oMapping = (AttributeMapping)Attribute.GetCustomAttribute(oProperty, typeof(AttributeMapping));
				if (oMapping != null)
				{
					return oMapping.TableName;
				}
			}
			return "";
		}

		private static void Fill(EntityObject oEntity, Dictionary<string, object> oRow)
		{
			foreach (KeyValuePair<string, PropertyInfo> oColumn in Columns(oEntity.GetType()))
			{
				object oValue;
				oRow.TryGetValue(oColumn.Key, out oValue);
				Type oType = oColumn.Value.PropertyType;
				DateTime dValue;
				if (oType == typeof(int))
				{
					int iValue;
					oValue = int.TryParse(Convert.ToString(oValue), out iValue) ? iValue : 0;
				}
				else if (oType == typeof(DateTime))
				{
					oValue = oValue is DateTime ? oValue : DateTime.TryParse(Convert.ToString(oValue), out dValue) ? dValue : DateTime.MinValue;
				}
				else
				{
					oValue = Convert.ToString(oValue);
				}
				oColumn.Value.SetValue(oEntity, oValue, null);
			}
			oEntity.Verified = true;
		}

		public List<EntityObject> RetrieveEntitys(CriteriaRetrieve oCriteria)
		{
			List<object> oValues = new List<object>();
			string cSQL = oCriteria.Build(string.Join(", ", Columns(oCriteria.EntityType).Keys), oValues);
			List<EntityObject> oEntitys = new List<EntityObject>();
			foreach (Dictionary<string, object> oRow in Select(cSQL, oValues.ToArray()))
			{
				EntityObject oEntity = (EntityObject)Activator.CreateInstance(oCriteria.EntityType);
				Fill(oEntity, oRow);
				oEntitys.Add(oEntity);
			}
			return oEntitys;
		}

		public List<T> RetrieveEntitys<T>(CriteriaRetrieve oCriteria) where T : EntityObject
		{
			return RetrieveEntitys(oCriteria).ConvertAll(oEntity => (T)oEntity);
		}

		public EntityObject RetrieveEntity(CriteriaRetrieve oCriteria)
		{
			List<EntityObject> oEntitys = RetrieveEntitys(oCriteria);
			return oEntitys.Count == 0 ? null : oEntitys[0];
		}

		// The WHERE clause on the table's primary key, with the entity's key values.
		private string KeyClause(EntityObject oEntity, List<object> oValues)
		{
			Dictionary<string, PropertyInfo> oColumns = Columns(oEntity.GetType());
			List<string> cTerms = new List<string>();
			foreach (string cKey in PrimaryKeys(Table(oEntity.GetType())))
			{
				oValues.Add(oColumns[cKey].GetValue(oEntity, null));
				cTerms.Add(cKey + " = @p" + (oValues.Count - 1));
			}
			return " WHERE " + string.Join(" AND ", cTerms);
		}

		public void RetrieveEntity(EntityObject oEntity)
		{
			List<object> oValues = new List<object>();
			string cSQL = "SELECT * FROM " + Table(oEntity.GetType()) + KeyClause(oEntity, oValues);
			List<Dictionary<string, object>> oRows = Select(cSQL, oValues.ToArray());
			if (oRows.Count > 0)
			{
				Fill(oEntity, oRows[0]);
			}
			oEntity.Verified = oRows.Count > 0;
		}

		public void SaveChanges(EntityObject oEntity)
		{
			List<object> oValues = new List<object>();
			List<string> cColumns = new List<string>();
			Dictionary<string, PropertyInfo> oMapped = Columns(oEntity.GetType());
			foreach (KeyValuePair<string, PropertyInfo> oColumn in oMapped)
			{
				oValues.Add(oColumn.Value.GetValue(oEntity, null));
				cColumns.Add(oEntity.Verified ? oColumn.Key + " = @p" + (oValues.Count - 1) : "@p" + (oValues.Count - 1));
			}
			string cTable = Table(oEntity.GetType());
			if (oEntity.Verified)
			{
				Execute("UPDATE " + cTable + " SET " + string.Join(", ", cColumns) + KeyClause(oEntity, oValues), oValues.ToArray());
			}
			else
			{
				Execute("INSERT INTO " + cTable + " (" + string.Join(", ", oMapped.Keys) + ") VALUES ("
					+ string.Join(", ", cColumns) + ")", oValues.ToArray());
			}
			oEntity.Verified = true;
		}

		public void DeleteEntity(EntityObject oEntity)
		{
			List<object> oValues = new List<object>();
			Execute("DELETE FROM " + Table(oEntity.GetType()) + KeyClause(oEntity, oValues), oValues.ToArray());
		}
	}

	public class QueryRows
	{
		private StreamContext _Trans;
		private List<object[]> _Rows = new List<object[]>();
		private int _Index = 0;

		public QueryRows(StreamContext oTrans)
		{
			_Trans = oTrans;
		}

		public string CommandText { get; set; } = "";
		public int Top { get; set; }

		public void Open()
		{
			List<object> oValues;
			_Trans.Parameters.TryGetValue(CommandText, out oValues);
			_Rows = _Trans.Read(CommandText, (oValues ?? new List<object>()).ToArray(), new List<string>());
			_Index = 0;
		}

		public bool EOF
		{
			get {return _Index >= _Rows.Count || (Top > 0 && _Index >= Top);}
		}

		public object this[int intI]
		{
			get
			{
				return _Rows[_Index][intI] ?? "";
			}
		}

		public void MoveNext()
		{
			_Index++;
		}

		public void Close()
		{
			_Rows.Clear();
		}
	}

	public class Wxf
	{
		private Dictionary<string, object> _Row = null;
		internal List<AttributeMapping> Columns = new List<AttributeMapping>();
		internal List<Dictionary<string, object>> Rows = new List<Dictionary<string, object>>();
		internal List<string> Keys = new List<string>();

		public string PK_DATA { get; set; } = "";

		public void XDeclareStart()
		{
			Columns.Clear();
		}

		public void XDeclare(AttributeMapping oMapping)
		{
			Columns.Add(oMapping);
		}

		public void XDeclareFinal()
		{
		}

		public void AddNew()
		{
			_Row = new Dictionary<string, object>();
			PK_DATA = "";
		}

		public object this[string cName]
		{
			get
			{
				object oValue;
				return _Row != null && _Row.TryGetValue(cName, out oValue) ? oValue : null;
			}
			set {_Row[cName] = value;}
		}

		public void Update()
		{
			Rows.Add(_Row);
			Keys.Add(PK_DATA);
		}

		public override string ToString()
		{
			StringBuilder oXml = new StringBuilder("<Wxf>");
			foreach (AttributeMapping oMapping in Columns)
			{
				oXml.Append("<Column Name=\"" + SecurityElement.Escape(oMapping.Name) + "\" Table=\"" + SecurityElement.Escape(oMapping.TableName)
					+ "\" Column=\"" + SecurityElement.Escape(oMapping.ColumnName) + "\"/>");
			}
			for (int intI = 0; intI < Rows.Count; intI++)
			{
				oXml.Append("<Row PK_DATA=\"" + SecurityElement.Escape(Keys[intI]) + "\">");
				foreach (AttributeMapping oMapping in Columns)
				{
					object oValue;
					Rows[intI].TryGetValue(oMapping.Name, out oValue);
					oXml.Append("<" + oMapping.Name + ">" + SecurityElement.Escape(Convert.ToString(oValue)) + "</" + oMapping.Name + ">");
				}
				oXml.Append("</Row>");
			}
			return oXml.Append("</Wxf>").ToString();
		}
	}
}
