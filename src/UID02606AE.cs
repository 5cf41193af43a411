/*
 * Holds one ZNIPADRM row as a mutable record. Seven properties carry AttributeMapping to that
 * table's columns, while the status and activity codes, security codes, audit stamps, the Wxf
 * object and the Exceptions list carry no mapping. Every string field starts as an empty string
 * rather than null, and ORDINAL starts at 0. PK_DATA builds a key token from UID_CODE, ADDRESS_DT
 * and LOGON_ID, and the PICKUP branch of UID02606AUI splits that token back into those same three
 * fields.
 */
using Dot.StreamObject;
using System.Collections.Generic;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
	public class UID02606AE : EntityObject
	{   
	    private string _UID_CODE					    = "";
        [AttributeMapping(TableName="ZNIPADRM", ColumnName="UID_CODE")]
		public string UID_CODE
		{
			get {return _UID_CODE;}
			set {_UID_CODE = value;}
		}
        
	    private string _ADDRESS_DT					    = "";
        [AttributeMapping(TableName="ZNIPADRM", ColumnName="ADDRESS_DT")]
		public string ADDRESS_DT
		{
			get {return _ADDRESS_DT;}
			set {_ADDRESS_DT = value;}
		}
        
	    private string _ROLE_CODE					    = "";
        [AttributeMapping(TableName="ZNIPADRM", ColumnName="ROLE_CODE")]
		public string ROLE_CODE
		{
			get {return _ROLE_CODE;}
			set {_ROLE_CODE = value;}
		}
        
	    private string _LOGON_ID					    = "";
        [AttributeMapping(TableName="ZNIPADRM", ColumnName="LOGON_ID")]
		public string LOGON_ID
		{
			get {return _LOGON_ID;}
			set {_LOGON_ID = value;}
		}
        
	    private string _ACCESS_CODE					    = "";
        [AttributeMapping(TableName="ZNIPADRM", ColumnName="ACCESS_CODE")]
		public string ACCESS_CODE
		{
			get {return _ACCESS_CODE;}
			set {_ACCESS_CODE = value;}
		}
        
	    private string _IP_ADDRESS					    = "";
        [AttributeMapping(TableName="ZNIPADRM", ColumnName="IP_ADDRESS")]
		public string IP_ADDRESS
		{
			get {return _IP_ADDRESS;}
			set {_IP_ADDRESS = value;}
		}
        
	    private int _ORDINAL					    = 0;
        [AttributeMapping(TableName="ZNIPADRM", ColumnName="ORDINAL")]
		public int ORDINAL
		{
			get {return _ORDINAL;}
			set {_ORDINAL = value;}
		}
		/// <summary>
		/// The list starts empty. UID02606AUI treats an empty list as success: only then does it
		/// commit and copy the returned entity into the view.
		/// </summary>
		public List<LogisticException> Exceptions	= new List<LogisticException>();
		private	string _DATA_ATVT_CODE				= "";
		/// <summary>
		/// The default is "Unproven". UID02606AUI adopts a retrieved entity only when this reads
		/// "Verified", so a retrieve that leaves the default keeps the view's earlier entity.
		/// </summary>
		private string _DATA_STATUS_CODE			= "Unproven";
		private	string _ATVT_CODE					= "";
		private	string _P_DATA						= "";              
        public string DATA_STATUS_CODE
		{
			get {return _DATA_STATUS_CODE;}
			set {_DATA_STATUS_CODE = value;}
		}
        public string DATA_ATVT_CODE
		{
			get {return _DATA_ATVT_CODE;}
			set {_DATA_ATVT_CODE = value;}
		}
        public string ATVT_CODE
		{
			get {return _ATVT_CODE;}
			set {_ATVT_CODE = value;}
		}
        public string P_DATA
		{
			get {return _P_DATA;}
			set {_P_DATA = value;}
		}
        /// <summary>
        /// A fresh Wxf is created here, so the getter returns an object until a caller sets it to
        /// something else.
        /// </summary>
        private Wxf _Wxf	= new Wxf();
		public Wxf Wxf
		{
			get {return _Wxf;}
			set {_Wxf = value;}
		}
        /// <summary>
        /// Produces the token that OnRetrieve's PICKUP branch parses. The pairs are joined with
        /// '|', and each whole "NAME=value" pair, name included, is Base64-encoded.
        /// </summary>
        public string PK_DATA
		{
			get 
			{ 
				// For UID_CODE "A1", ADDRESS_DT "" and LOGON_ID "u", the result is
				// Base64("UID_CODE=A1") + "|" + Base64("ADDRESS_DT=") + "|" +
				// Base64("LOGON_ID=u"). An empty value still yields its own segment.
				return ZZGeneral.Base64Encoder("UID_CODE="+UID_CODE) + "|" + 
					   ZZGeneral.Base64Encoder("ADDRESS_DT="+ADDRESS_DT) + "|" + 
					   ZZGeneral.Base64Encoder("LOGON_ID="+LOGON_ID);
			}
		}

		/// <summary>
		/// The six security code slots and USECURITY_RIGHT have no AttributeMapping, unlike the
		/// seven column properties above.
		/// </summary>
		private	string _USECURITY_CODE1		= "";
		public	string USECURITY_CODE1
		{
			get {return _USECURITY_CODE1;}
			set {_USECURITY_CODE1 = value;}
		}

		private	string _USECURITY_CODE2		= "";
		public	string USECURITY_CODE2
		{
			get {return _USECURITY_CODE2;}
			set {_USECURITY_CODE2 = value;}
		}

		private	string _USECURITY_CODE3		= "";
		public	string USECURITY_CODE3
		{
			get {return _USECURITY_CODE3;}
			set {_USECURITY_CODE3 = value;}
		}

		private	string _USECURITY_CODE4	= "";
		public	string USECURITY_CODE4
		{
			get {return _USECURITY_CODE4;}
			set {_USECURITY_CODE4 = value;}
		}

		private	string _USECURITY_CODE5		= "";
		public	string USECURITY_CODE5
		{
			get {return _USECURITY_CODE5;}
			set {_USECURITY_CODE5 = value;}
		}

		private	string _USECURITY_CODE6		= "";
		public	string USECURITY_CODE6
		{
			get {return _USECURITY_CODE6;}
			set {_USECURITY_CODE6 = value;}
		}

		/// <summary>
		/// This starts at 50, while the other fields start empty or at zero.
		/// </summary>
		private	int _USECURITY_RIGHT		= 50;
		public	int USECURITY_RIGHT
		{
			get {return _USECURITY_RIGHT;}
			set {_USECURITY_RIGHT = value;}
		}

		/// <summary>
		/// The add and change stamps are kept as plain strings without column mapping, so no date
		/// parsing happens in this class.
		/// </summary>
		private	string _UZADD_DATE		= "";
		public	string UZADD_DATE 
		{
			get {return _UZADD_DATE;}
			set {_UZADD_DATE = value;}
		 }

		private	string _UZADD_USER		= "";
		public	string UZADD_USER 
		{
			get {return _UZADD_USER;}
			set {_UZADD_USER = value;}
		 }

		private	string _UZCHG_DATE		= "";
		public	string UZCHG_DATE 
		{
			get {return _UZCHG_DATE;}
			set {_UZCHG_DATE = value;}
		 }

		private	string _UZCHG_USER		= "";
		public	string UZCHG_USER 
		{
			get {return _UZCHG_USER;}
			set {_UZCHG_USER = value;}
		 }
	}
}
