/*
 * Maps one row of table ZNIPADRM onto a plain object. Each public property wraps a private field
 * and carries an AttributeMapping naming ZNIPADRM and a column spelled exactly like the property,
 * which ties each property to its column. Text fields start as "", ORDINAL and ZSECURITY_RIGHT at
 * 0, and ZADD_DATE and ZCHG_DATE at DateTime.MinValue, so a new instance holds no null.
 */
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>One ZNIPADRM row: an access rule of a user on a program.</summary>
	public class ZNIPADRMEntity : EntityObject
	{
		/// <summary>
		/// This setter and every setter below store whatever they are given, null included, without
		/// any check. Only the starting value of each field keeps a fresh row free of null.
		/// </summary>
		private string _UID_CODE = "";
		[AttributeMapping(TableName="ZNIPADRM", ColumnName="UID_CODE")]
		public string UID_CODE
		{
			get {return _UID_CODE;}
			set {_UID_CODE = value;}
		}

		private string _ADDRESS_DT = "";
		[AttributeMapping(TableName="ZNIPADRM", ColumnName="ADDRESS_DT")]
		public string ADDRESS_DT
		{
			get {return _ADDRESS_DT;}
			set {_ADDRESS_DT = value;}
		}

		private string _ROLE_CODE = "";
		[AttributeMapping(TableName="ZNIPADRM", ColumnName="ROLE_CODE")]
		public string ROLE_CODE
		{
			get {return _ROLE_CODE;}
			set {_ROLE_CODE = value;}
		}

		private string _LOGON_ID = "";
		[AttributeMapping(TableName="ZNIPADRM", ColumnName="LOGON_ID")]
		public string LOGON_ID
		{
			get {return _LOGON_ID;}
			set {_LOGON_ID = value;}
		}

		private string _ACCESS_CODE = "";
		[AttributeMapping(TableName="ZNIPADRM", ColumnName="ACCESS_CODE")]
		public string ACCESS_CODE
		{
			get {return _ACCESS_CODE;}
			set {_ACCESS_CODE = value;}
		}

		private string _IP_ADDRESS = "";
		[AttributeMapping(TableName="ZNIPADRM", ColumnName="IP_ADDRESS")]
		public string IP_ADDRESS
		{
			get {return _IP_ADDRESS;}
			set {_IP_ADDRESS = value;}
		}

		/// <summary>
		/// Being an int, ORDINAL reads 0 both when it was never set and when 0 was stored; nothing
		/// in this class tells the two apart.
		/// </summary>
		private int _ORDINAL = 0;
		[AttributeMapping(TableName="ZNIPADRM", ColumnName="ORDINAL")]
		public int ORDINAL
		{
			get {return _ORDINAL;}
			set {_ORDINAL = value;}
		}

		/// <summary>
		/// A DateTime field cannot be null, so DateTime.MinValue stands for "no date" here and in
		/// ZCHG_DATE. Code reading these dates must test for MinValue, not null.
		/// </summary>
		private System.DateTime _ZADD_DATE = System.DateTime.MinValue;
		[AttributeMapping(TableName="ZNIPADRM", ColumnName="ZADD_DATE")]
		public System.DateTime ZADD_DATE
		{
			get {return _ZADD_DATE;}
			set {_ZADD_DATE = value;}
		}

		private string _ZADD_USER = "";
		[AttributeMapping(TableName="ZNIPADRM", ColumnName="ZADD_USER")]
		public string ZADD_USER
		{
			get {return _ZADD_USER;}
			set {_ZADD_USER = value;}
		}

		private System.DateTime _ZCHG_DATE = System.DateTime.MinValue;
		[AttributeMapping(TableName="ZNIPADRM", ColumnName="ZCHG_DATE")]
		public System.DateTime ZCHG_DATE
		{
			get {return _ZCHG_DATE;}
			set {_ZCHG_DATE = value;}
		}

		private string _ZCHG_USER = "";
		[AttributeMapping(TableName="ZNIPADRM", ColumnName="ZCHG_USER")]
		public string ZCHG_USER
		{
			get {return _ZCHG_USER;}
			set {_ZCHG_USER = value;}
		}

		private string _ZSECURITY_CODE1 = "";
		[AttributeMapping(TableName="ZNIPADRM", ColumnName="ZSECURITY_CODE1")]
		public string ZSECURITY_CODE1
		{
			get {return _ZSECURITY_CODE1;}
			set {_ZSECURITY_CODE1 = value;}
		}

		private string _ZSECURITY_CODE2 = "";
		[AttributeMapping(TableName="ZNIPADRM", ColumnName="ZSECURITY_CODE2")]
		public string ZSECURITY_CODE2
		{
			get {return _ZSECURITY_CODE2;}
			set {_ZSECURITY_CODE2 = value;}
		}

		private string _ZSECURITY_CODE3 = "";
		[AttributeMapping(TableName="ZNIPADRM", ColumnName="ZSECURITY_CODE3")]
		public string ZSECURITY_CODE3
		{
			get {return _ZSECURITY_CODE3;}
			set {_ZSECURITY_CODE3 = value;}
		}

		private string _ZSECURITY_CODE4 = "";
		[AttributeMapping(TableName="ZNIPADRM", ColumnName="ZSECURITY_CODE4")]
		public string ZSECURITY_CODE4
		{
			get {return _ZSECURITY_CODE4;}
			set {_ZSECURITY_CODE4 = value;}
		}

		private string _ZSECURITY_CODE5 = "";
		[AttributeMapping(TableName="ZNIPADRM", ColumnName="ZSECURITY_CODE5")]
		public string ZSECURITY_CODE5
		{
			get {return _ZSECURITY_CODE5;}
			set {_ZSECURITY_CODE5 = value;}
		}

		private string _ZSECURITY_CODE6 = "";
		[AttributeMapping(TableName="ZNIPADRM", ColumnName="ZSECURITY_CODE6")]
		public string ZSECURITY_CODE6
		{
			get {return _ZSECURITY_CODE6;}
			set {_ZSECURITY_CODE6 = value;}
		}

		/// <summary>
		/// Like ORDINAL, this integer column reads 0 until it is set, and that 0 looks the same as
		/// a stored 0.
		/// </summary>
		private int _ZSECURITY_RIGHT = 0;
		[AttributeMapping(TableName="ZNIPADRM", ColumnName="ZSECURITY_RIGHT")]
		public int ZSECURITY_RIGHT
		{
			get {return _ZSECURITY_RIGHT;}
			set {_ZSECURITY_RIGHT = value;}
		}
	}
}
