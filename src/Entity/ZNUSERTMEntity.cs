/*
 * Maps a ZNUSERTM row onto an object with one property, LOGON_ID, tied to that column and starting
 * as "".
 */
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>One ZNUSERTM row: a user.</summary>
	public class ZNUSERTMEntity : EntityObject
	{
		private string _LOGON_ID = "";
		[AttributeMapping(TableName="ZNUSERTM", ColumnName="LOGON_ID")]
		public string LOGON_ID
		{
			get {return _LOGON_ID;}
			set {_LOGON_ID = value;}
		}
	}
}
