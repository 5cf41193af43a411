// Stand-in for Ixlelin.Framework.Business: the model's base, the event arguments, and the page
// action whose Process() calls the handler that ZZEventArgs names.
using System.Web;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
	public class BLogic
	{
		public StreamContext Trans { get; set; }
		public string ZZLiveBlock { get; set; } = "";
		public string ZZLOGON_ID { get; set; } = "";
	}

	public class XEventArgs
	{
		public string UDEF_CODE { get; set; } = "";
		public string Events { get; set; } = "";
		public string STATUS_CODE { get; set; } = "";
		public string Sender { get; set; } = "";
		public int Top { get; set; }
		public VContexts Data { get; set; } = new VContexts();
	}

	public abstract class BaseAction
	{
		public StreamContext Trans { get; set; }
		public string DbName { get; set; } = "";
		public string ZZEventArgs { get; set; } = "";
		public string ZZVIEW_STATUS_CODE { get; set; } = "";

		public abstract void OnInit(HttpContext objHttpContext);
		public abstract void Render(HtmlTextWriter objTextWriter);

		public virtual void OnRetrieve(string cDefined_Code)
		{
		}

		public virtual void OnDefault()
		{
		}

		public virtual void OnAddNew()
		{
		}

		public virtual void OnUpdate()
		{
		}

		public virtual void OnDelete()
		{
		}

		public virtual void OnUserDef(string cAction_Code, string cDefined_Code)
		{
		}

		// "" or RETRIEVE:code, DEFAULT, SAVE, DELETE, USERDEF:action:code.
		public virtual void Process()
		{
			string[] cArgs = (ZZEventArgs ?? "").Split(':');
			string cCode = cArgs.Length > 1 ? cArgs[1] : "";
			switch (cArgs[0])
			{
				case "":
					OnRetrieve("");
					break;
				case "RETRIEVE":
					OnRetrieve(cCode);
					break;
				case "DEFAULT":
					OnDefault();
					break;
				case "SAVE":
					if (ZZVIEW_STATUS_CODE == "ADDNEW")
					{
						OnAddNew();
					}
					else
					{
						OnUpdate();
					}
					break;
				case "DELETE":
					OnDelete();
					break;
				case "USERDEF":
					OnUserDef(cCode, cArgs.Length > 2 ? cArgs[2] : "");
					break;
			}
		}
	}
}
