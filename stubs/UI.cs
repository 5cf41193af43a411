// Stand-in for Ixlelin.Framework.UI: a plain HTML renderer with no client library and no
// pop-ups. One form posts to itself; one small script function, ZZEvent, fills ZZEventArgs,
// ZZEventStatus, ZZEventStage and ZZEventOpts and submits. The panels travel in field XPanels.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	internal static class Html
	{
		public static string E(object oText)
		{
			return HttpUtility.HtmlEncode(Convert.ToString(oText));
		}

		// An onclick that runs cBefore, then calls ZZEvent(args, status, opts).
		public static string Event(string cArgs, string cStatus, string cOpts, string cBefore = "")
		{
			return " onclick=\"" + E(cBefore + "ZZEvent('" + HttpUtility.JavaScriptStringEncode(cArgs) + "','" + HttpUtility.JavaScriptStringEncode(cStatus)
				+ "','" + HttpUtility.JavaScriptStringEncode(cOpts) + "')") + "\"";
		}

		public static string Button(string cCaption, string cArgs, string cStatus, string cOpts)
		{
			return "<button type=\"button\"" + Event(cArgs, cStatus, cOpts) + ">" + E(cCaption) + "</button>";
		}

		public static string Hidden(string cName, string cValue)
		{
			return "<input type=\"hidden\" name=\"" + E(cName) + "\" value=\"" + E(cValue) + "\"/>";
		}
	}

	public abstract class AComponent
	{
		public string Name { get; set; } = "";
		public string Text { get; set; } = "";
		public string Caption { get; set; } = "";
		public int Length { get; set; }
		public int Height { get; set; }
		public int Decimal_Point { get; set; }
		public string STATUS_CODE { get; set; } = "";
		public bool Compulsory { get; set; }
		public int COLSPAN { get; set; }
		public int ROWSPAN { get; set; }
		public int Index { get; set; }
		public bool NEW_LINE { get; set; }
		public bool NEW_CELL { get; set; }
		public bool LINE_REVEAL { get; set; }
		public string OnBlurEvents { get; set; } = "";
		public string UGET_CODE { get; set; } = "";
		internal string DEPEND_NAME = "";

		internal bool IsHidden
		{
			get {return STATUS_CODE == "HIDDEN";}
		}

		// The input's attributes: name, depend and, outside the statuses that edit it, readonly.
		protected string Attributes(string cView)
		{
			return " name=\"" + Html.E(Name) + "\"" + (DEPEND_NAME == "" ? "" : " data-depend=\"" + Html.E(DEPEND_NAME) + "\"")
				+ (STATUS_CODE.Split(',').Contains(cView) ? "" : " readonly");
		}

		internal void Render(HtmlTextWriter objTextWriter, string cView)
		{
			if (IsHidden)
			{
				objTextWriter.Write(Html.Hidden(Name, HiddenValue));
				return;
			}
			objTextWriter.Write("<label>" + Html.E(Caption) + (Compulsory ? "*" : "") + "</label> ");
			RenderInput(objTextWriter, cView);
			objTextWriter.Write(" ");
		}

		internal virtual string HiddenValue
		{
			get {return Text;}
		}

		internal virtual void RenderInput(HtmlTextWriter objTextWriter, string cView)
		{
			objTextWriter.Write("<input type=\"text\"" + Attributes(cView) + (Length > 0 ? " size=\"" + Length + "\"" : "")
				+ " value=\"" + Html.E(Text) + "\"/>");
		}
	}

	public class WebBrowser
	{
		public string UGET_CODE { get; set; } = "";
		public string Data_Viewer { get; set; } = "";
		public string ACTIVE_FIELD { get; set; } = "";
	}

	public class WebTextBox : AComponent
	{
		public WebBrowser Browser { get; set; }
	}

	public class WebDigitBox : AComponent
	{
	}

	public class WebFloatBox : AComponent
	{
	}

	public class WebDateBox : AComponent
	{
	}

	public class WebHideBox : AComponent
	{
		internal override void RenderInput(HtmlTextWriter objTextWriter, string cView)
		{
			objTextWriter.Write(Html.Hidden(Name, Text));
		}
	}

	public class WebCheckBox : AComponent
	{
		internal override void RenderInput(HtmlTextWriter objTextWriter, string cView)
		{
			string cAttributes = Attributes(cView);
			objTextWriter.Write("<input type=\"checkbox\" value=\"Y\"" + cAttributes + (Text == "Y" ? " checked" : "")
				+ (cAttributes.EndsWith(" readonly") ? " onclick=\"return false\"" : "") + "/>");
		}
	}

	public class WebCaption : AComponent
	{
		internal override void RenderInput(HtmlTextWriter objTextWriter, string cView)
		{
			objTextWriter.Write("<span>" + Html.E(Text) + "</span>");
		}
	}

	public class WebOption : AComponent
	{
		public VContexts Option { get; set; } = new VContexts();
		public string VIEW_STATUS_CODE { get; set; } = "";
		public string VIEW_STAGEU_CODE { get; set; } = "";

		public void Add(string cValue, string cCaption)
		{
			Option[cValue] = cCaption;
		}

		// With an empty Text the option stands on its first choice.
		internal string Selected
		{
			get {return Text == "" && Option.Count > 0 ? Option.Keys[0] : Text;}
		}

		internal override string HiddenValue
		{
			get {return Selected;}
		}

		// Outside the statuses that edit it only the chosen option is offered, so it still posts.
		internal override void RenderInput(HtmlTextWriter objTextWriter, string cView)
		{
			bool bEdit = STATUS_CODE.Split(',').Contains(cView);
			objTextWriter.Write("<select name=\"" + Html.E(Name) + "\">");
			foreach (string cValue in Option.Keys)
			{
				if (bEdit || cValue == Selected)
				{
					objTextWriter.Write("<option value=\"" + Html.E(cValue) + "\"" + (cValue == Selected ? " selected" : "") + ">"
						+ Html.E(Option[cValue]) + "</option>");
				}
			}
			objTextWriter.Write("</select>");
		}
	}

	public class XForm
	{
		internal List<AComponent> Body = new List<AComponent>();
		internal List<AComponent> Auth = new List<AComponent>();

		public string UID_CODE { get; set; } = "";
		public string DbName { get; set; } = "";

		public void AddObject(AComponent oComponent)
		{
			Body.Add(oComponent);
		}

		public void AuthObject(AComponent oComponent)
		{
			Auth.Add(oComponent);
		}

		public void AddXDepend(List<VContexts> oDepends)
		{
			foreach (VContexts oDepend in oDepends)
			{
				foreach (AComponent oComponent in Body.Concat(Auth).Where(oItem => oItem.Name == oDepend["FIELD_NAME"]))
				{
					oComponent.DEPEND_NAME = oDepend["DEPEND_NAME"];
				}
			}
		}

		private static void RenderRows(HtmlTextWriter objTextWriter, IEnumerable<AComponent> oComponents, string cView)
		{
			bool bOpen = false;
			foreach (AComponent oComponent in oComponents)
			{
				if (!oComponent.IsHidden && (oComponent.NEW_LINE || !bOpen))
				{
					objTextWriter.Write(bOpen ? "</div><div>" : "<div>");
					bOpen = true;
				}
				oComponent.Render(objTextWriter, cView);
			}
			objTextWriter.Write(bOpen ? "</div>" : "");
		}

		internal void Render(HtmlTextWriter objTextWriter, string cView)
		{
			objTextWriter.Write("<div class=\"form\">");
			RenderRows(objTextWriter, Body.OrderBy(oComponent => oComponent.Index), cView);
			objTextWriter.Write("</div>");
			if (Auth.Count > 0)
			{
				objTextWriter.Write("<fieldset class=\"auth\">");
				RenderRows(objTextWriter, Auth, cView);
				objTextWriter.Write("</fieldset>");
			}
		}
	}

	public class WebPanels
	{
		private VContexts _Panels = new VContexts();

		internal void AddPanel(string cPanel)
		{
			_Panels[cPanel] = _Panels[cPanel];
		}

		internal List<string> Names
		{
			get {return _Panels.Keys;}
		}

		public string this[string cPanel, string cKey]
		{
			get {return VContexts.FromQuery(_Panels[cPanel])[cKey];}
			set
			{
				VContexts oPanel = VContexts.FromQuery(_Panels[cPanel]);
				oPanel[cKey] = value;
				_Panels[cPanel] = oPanel.ToQuery();
			}
		}

		public void setValue(string cPanel, string cKey, VContexts oValue)
		{
			this[cPanel, cKey] = oValue.ToQuery();
		}

		public VContexts getVContexts(string cPanel, string cKey)
		{
			return VContexts.FromQuery(this[cPanel, cKey]);
		}

		internal string Encode()
		{
			return _Panels.ToQuery();
		}

		// Reads back the panels a previous page wrote into field XPanels.
		internal void Decode(string cText)
		{
			VContexts oPanels = VContexts.FromQuery(cText);
			foreach (string cPanel in oPanels.Keys)
			{
				_Panels[cPanel] = oPanels[cPanel];
			}
		}
	}

	public class WebLookup
	{
		public string Name { get; set; } = "Txt_Quick_Lookup";
		public string Text { get; set; } = "";
		public string UGET_CODE { get; set; } = "";
		public StreamContext Trans { get; set; }
		public string DbName { get; set; } = "";
		public WebOption XWebOption { get; set; }

		internal void Render(HtmlTextWriter objTextWriter)
		{
			objTextWriter.Write("<div class=\"lookup\"><input type=\"text\" name=\"" + Html.E(Name) + "\" value=\"" + Html.E(Text) + "\"/> ");
			if (XWebOption != null)
			{
				XWebOption.Render(objTextWriter, XWebOption.VIEW_STATUS_CODE);
			}
			objTextWriter.Write(Html.Button("Lookup", "RETRIEVE:LOOKUP", "VIEW", "") + "</div>");
		}
	}

	public class WebBTNS : List<VContexts>
	{
	}

	public class ZZBTNS
	{
		public string BTNS_CODE { get; set; } = "";
		public string UID_CODE { get; set; } = "";
		public string BTN_CLASS_CODE { get; set; } = "";
		public StreamContext Trans { get; set; }
		public string DATA_STATUS_CODE { get; set; } = "";
		public string VIEW_STAGEU_CODE { get; set; } = "";
		public WebBTNS XWebBTNS { get; private set; } = new WebBTNS();

		public void Process()
		{
			XWebBTNS = new WebBTNS();
			foreach (string cSet in BTNS_CODE.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries))
			{
				XWebBTNS.AddRange(VContexts.Select(Trans, "SELECT * FROM ZZBTNS WHERE BTNS_CODE = @p0 AND (@p1 = '' OR BTN_CLASS_CODE = @p1)"
					+ " AND IFNULL(DATA_STATUS, '') IN ('', @p2) ORDER BY ORDINAL", cSet, BTN_CLASS_CODE, DATA_STATUS_CODE));
			}
		}
	}

	public class dbToolbar : ZZBTNS
	{
	}

	public class WebCellsPanel
	{
		private List<string[]> _Clauses = new List<string[]>();
		private Wxf _Wxf = new Wxf();
		private bool _More = false;
		private string _ZZLiveBlock = "";

		public string ZZMUKI_EDITION { get; set; } = "";
		public string Name { get; set; } = "";
		public string UID_CODE { get; set; } = "";
		public string USQL_CODE { get; set; } = "";
		public string STATUS_CODE { get; set; } = "";
		public bool IsRender { get; set; }
		public string DbName { get; set; } = "";
		public int PageSize { get; set; }
		public bool WxfLook_Up { get; set; }
		public StreamContext Trans { get; set; }
		public string VIEW_STATUS_CODE { get; set; } = "";
		public string VIEW_STAGEU_CODE { get; set; } = "";
		public string ZZEventArgs { get; set; } = "";
		public string Pointer_Value { get; set; } = "";
		public VContexts VIEW_STATUS { get; set; } = new VContexts();

		private int Page
		{
			get {return Math.Max(1, VIEW_STATUS.getInteger("PAGE"));}
		}

		public void OnInit(HttpContext objHttpContext)
		{
			NameValueCollection oFields = ZZGeneral.Fields(objHttpContext);
			_ZZLiveBlock = oFields["ZZLiveBlock"] ?? "";
			string cPage = oFields[Name + "_PAGE"];
			if (cPage != null)
			{
				VIEW_STATUS["PAGE"] = cPage;
			}
		}

		public void AddXWhereClause(string cMode, string cColumns, string cValue)
		{
			_Clauses.Add(new string[] {cMode, cColumns, cValue});
		}

		// Keeps the rows of the current page (the last one, when fewer pages remain).
		public void Process()
		{
			ZZSQLStatement objSQLStatement = new ZZSQLStatement();
			objSQLStatement.Trans = Trans;
			objSQLStatement.UID_CODE = UID_CODE;
			objSQLStatement.ZZLiveBlock = _ZZLiveBlock;
			objSQLStatement.Process(USQL_CODE);
			ZZQLite objZQLite = objSQLStatement.oZZQLite;
			foreach (string[] cClause in _Clauses)
			{
				objZQLite.AddXWhereClause(cClause[0], cClause[1], cClause[2]);
			}
			objZQLite.Make();
			QueryRows objRow = new QueryRows(Trans);
			objRow.CommandText = objZQLite.SQLStatement;
			objRow.Open();
			List<object[]> oRows = new List<object[]>();
			while (!objRow.EOF)
			{
				oRows.Add(objZQLite.AttributeMappings.Select((oMapping, intI) => objRow[intI]).ToArray());
				objRow.MoveNext();
			}
			objRow.Close();
			int iSize = Math.Max(1, PageSize);
			int iPage = Math.Min(Page, Math.Max(1, (oRows.Count + iSize - 1) / iSize));
			VIEW_STATUS["PAGE"] = iPage.ToString();
			_More = oRows.Count > iPage * iSize;
			ZZCOLUMN _ZZCOLUMN = new ZZCOLUMN();
			_ZZCOLUMN.Trans = Trans;
			List<bool> bKeys = objZQLite.AttributeMappings.ConvertAll(objXAM =>
			{
				_ZZCOLUMN.getDefault(objXAM.TableName, objXAM.ColumnName);
				return _ZZCOLUMN.PK_COLUMN_BIT;
			});
			_Wxf = new Wxf();
			_Wxf.XDeclareStart();
			objZQLite.AttributeMappings.ForEach(_Wxf.XDeclare);
			_Wxf.XDeclareFinal();
			foreach (object[] oRow in oRows.Skip((iPage - 1) * iSize).Take(iSize))
			{
				List<string> cKeys = new List<string>();
				_Wxf.AddNew();
				for (int intI = 0; intI < oRow.Length; intI++)
				{
					AttributeMapping objXAM = objZQLite.AttributeMappings[intI];
					_Wxf[objXAM.Name] = oRow[intI];
					if (bKeys[intI])
					{
						cKeys.Add(ZZGeneral.Base64Encoder(objXAM.ColumnName + "=" + oRow[intI]));
					}
				}
				_Wxf.PK_DATA = string.Join("|", cKeys);
				_Wxf.Update();
			}
		}

		internal void Render(HtmlTextWriter objTextWriter, string cView)
		{
			if (!IsRender)
			{
				return;
			}
			objTextWriter.Write("<table class=\"grid\" border=\"1\"><tr>");
			foreach (AttributeMapping oMapping in _Wxf.Columns)
			{
				objTextWriter.Write("<th>" + Html.E(oMapping.Name) + "</th>");
			}
			objTextWriter.Write("</tr>");
			for (int intI = 0; intI < _Wxf.Rows.Count; intI++)
			{
				string cKey = _Wxf.Keys[intI];
				objTextWriter.Write("<tr" + (cKey == Pointer_Value ? " class=\"pointer\" style=\"font-weight:bold\"" : "")
					+ (WxfLook_Up ? Html.Event("RETRIEVE:PICKUP", "VIEW", cKey) : "") + ">");
				foreach (AttributeMapping oMapping in _Wxf.Columns)
				{
					objTextWriter.Write("<td>" + Html.E(_Wxf.Rows[intI][oMapping.Name]) + "</td>");
				}
				objTextWriter.Write("</tr>");
			}
			objTextWriter.Write("</table>" + Html.Hidden(Name + "_PAGE", Page.ToString()));
			string cField = "document.forms[0]." + Name + "_PAGE.value=";
			if (Page > 1)
			{
				objTextWriter.Write("<button type=\"button\"" + Html.Event("", cView, "", cField + (Page - 1) + ";") + ">Previous page</button>");
			}
			if (_More)
			{
				objTextWriter.Write("<button type=\"button\"" + Html.Event("", cView, "", cField + (Page + 1) + ";") + ">Next page</button>");
			}
		}
	}

	public class Window
	{
		private List<WebPanels> _Panels = new List<WebPanels>();
		private List<XForm> _Forms = new List<XForm>();
		private List<WebCellsPanel> _Grids = new List<WebCellsPanel>();
		private List<WebBTNS> _ToolBars = new List<WebBTNS>();
		private WebLookup _Lookup = null;
		private string _Path = "";

		public StreamContext Trans { get; set; }
		public string ZZLiveBlock { get; set; } = "";
		public string LOGON_LANG { get; set; } = "";
		public string DbName { get; set; } = "";
		public string VIEW_STATUS_CODE { get; set; } = "";
		public string VIEW_STAGEU_CODE { get; set; } = "";
		public VContexts WindowsStatus { get; set; } = new VContexts();
		public string UID_CODE { get; set; } = "";
		public string Template { get; set; } = "";
		public List<LogisticException> Exceptions { get; set; } = new List<LogisticException>();

		public void AddPanels(WebPanels oPanels)
		{
			_Panels.Add(oPanels);
		}

		public void AddLookUp(WebLookup oLookup)
		{
			_Lookup = oLookup;
		}

		public void AddWebForm(XForm oForm)
		{
			_Forms.Add(oForm);
		}

		public void AddWxfPanel(WebCellsPanel oGrid)
		{
			_Grids.Add(oGrid);
		}

		public void AddToolBar(WebBTNS oButtons)
		{
			_ToolBars.Add(oButtons);
		}

		// Copies the posted values into the controls (a New starts from an empty form) and reads
		// the panels back from XPanels.
		public void OnInit(HttpContext objHttpContext)
		{
			_Path = objHttpContext.Request.Path;
			NameValueCollection oFields = ZZGeneral.Fields(objHttpContext);
			List<AComponent> oComponents = new List<AComponent>();
			if (oFields["ZZEventArgs"] != "DEFAULT")
			{
				_Forms.ForEach(oForm => oComponents.AddRange(oForm.Body.Concat(oForm.Auth)));
			}
			if (_Lookup != null && _Lookup.XWebOption != null)
			{
				oComponents.Add(_Lookup.XWebOption);
			}
			foreach (AComponent oComponent in oComponents.Where(oItem => oFields[oItem.Name] != null))
			{
				oComponent.Text = oFields[oComponent.Name];
			}
			if (_Lookup != null && oFields[_Lookup.Name] != null)
			{
				_Lookup.Text = oFields[_Lookup.Name];
			}
			if (oFields["XPanels"] != null)
			{
				_Panels.ForEach(oPanels => oPanels.Decode(oFields["XPanels"]));
			}
		}

		public void Render(HtmlTextWriter objTextWriter)
		{
			string cView = VIEW_STATUS_CODE == "" ? "VIEW" : VIEW_STATUS_CODE;
			objTextWriter.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"/><title>" + Html.E(UID_CODE) + "</title><script>"
				+ "function ZZEvent(a,s,o){var f=document.forms[0];f.ZZEventArgs.value=a;f.ZZEventStatus.value=s;"
				+ "f.ZZEventStage.value=f.ZZVIEW_STAGEU_CODE.value;f.ZZEventOpts.value=o;f.submit();}</script></head><body>"
				+ "<form method=\"post\" action=\"" + Html.E(_Path) + "\" onsubmit=\"return false\">");
			VContexts oStatus = new VContexts();
			foreach (string cKey in WindowsStatus.Keys)
			{
				oStatus[cKey] = WindowsStatus[cKey];
			}
			foreach (string cKey in new string[] {"ZZEventArgs", "ZZEventStatus", "ZZEventStage", "ZZEventOpts"})
			{
				oStatus[cKey] = "";
			}
			oStatus["ZZVIEW_STAGEU_CODE"] = VIEW_STAGEU_CODE;
			oStatus["IsPostBack"] = "1";
			foreach (string cKey in oStatus.Keys)
			{
				objTextWriter.Write(Html.Hidden(cKey, oStatus[cKey]));
			}
			objTextWriter.Write(Html.Hidden("XPanels", _Panels.Count == 0 ? "" : _Panels[0].Encode()) + "<div class=\"tabs\">");
			foreach (WebPanels oPanels in _Panels)
			{
				oPanels.Names.ForEach(cPanel => objTextWriter.Write(Html.Button(cPanel, "RETRIEVE:ACTIVETAB", "VIEW", "")));
			}
			objTextWriter.Write("</div><div class=\"toolbar\">");
			foreach (VContexts oButton in _ToolBars.SelectMany(oButtons => oButtons).Where(oItem => oItem["VIEW_STATUS"].Split(',').Contains(cView)))
			{
				objTextWriter.Write(Html.Button(oButton["CAPTION"], oButton["EVENT_ARGS"], oButton["EVENT_STATUS"], ""));
			}
			objTextWriter.Write("</div><ul class=\"exceptions\">");
			foreach (LogisticException oException in Exceptions)
			{
				objTextWriter.Write("<li>" + Html.E(oException.Name) + " " + Html.E(oException.Logistic) + " " + Html.E(oException.Refx) + "</li>");
			}
			objTextWriter.Write("</ul>");
			if (_Lookup != null)
			{
				_Lookup.Render(objTextWriter);
			}
			_Forms.ForEach(oForm => oForm.Render(objTextWriter, cView));
			_Grids.ForEach(oGrid => oGrid.Render(objTextWriter, cView));
			objTextWriter.Write("</form></body></html>");
		}
	}
}
