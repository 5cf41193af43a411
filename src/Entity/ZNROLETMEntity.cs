/*
 * Maps a ZNROLETM row onto an object whose single property, ROLE_CODE, is tied to that column and
 * starts as "".
 */
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>One ZNROLETM row: a role.</summary>
	public class ZNROLETMEntity : EntityObject
	{
		private string _ROLE_CODE = "";
		[AttributeMapping(TableName="ZNROLETM", ColumnName="ROLE_CODE")]
		public string ROLE_CODE
		{
			get {return _ROLE_CODE;}
			set {_ROLE_CODE = value;}
		}
	}
}
