/*
 * A server-side user panel that builds, fills and renders a data-entry form and a paged grid for
 * ZNIPADRM records. OnInit must run first. It reads the request status into _STATUS_DATA, creates
 * the StreamContext that most collaborators share, builds the form controls, the quick-field
 * lookup and the grid, and hands them all to oWindow. setValue copies control text into the
 * entity, and getValue copies the entity back into the controls and the panel store. Render then
 * builds the toolbar, applies any lookup filter to the grid through ZZListedColumns, and has the
 * window write the HTML.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;

using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Holds one request's view state. The controls, the entity, the status bag and the shared
	/// StreamContext live in fields that OnInit, setValue, getValue and Render all read and write.
	/// </summary>
	public class UID02606AV
	{
		/// <summary>
		/// Source name passed to ZZTrace, so this panel's trace and error lines can be told apart.
		/// </summary>
		private const string ZFILE_NAME = "UID02606AV";

		/// <summary>
		/// Edition code handed to the grid as ZZMUKI_EDITION in OnInit.
		/// </summary>
		private const string IXLELIN_EDITION = "MIN";

		/*
		 * @oXForm
		 */
		private XForm oXForm = null;
		/*
		 * @Trans
		 */
		private StreamContext Trans = null;
		/*
		 * @objWebPanels
		 */
		private WebPanels objWebPanels = new WebPanels();
		/*
		 * @arguments
		 */
		private XEventArgs objXEventArgs = new XEventArgs();
		/*
		 * @DocsPermission
		 */
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		/*
		 * @STATUS DATA
		 */
		private XStatus _STATUS_DATA = new XStatus();
		/*
		 * @_WebLookup
		 */
		private WebLookup _WebLookup = new WebLookup();
		/*
		 * @_WebOption
		 */
		private WebOption _WebOption = new WebOption();
		/*
		 * @oWindow
		 */
		private Window oWindow = new Window();
		/*
		 * @obj web Buttons
		 */
		private WebBTNS objWebBTNS = new WebBTNS();
		/*
		 * @_WebCellsPanel
		 */
		private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
		/*
		 * @web control ZNIPADRM_USECURITY_CODE1
		 */
		private WebCaption objZNIPADRM_USECURITY_CODE1 = new WebCaption();
		/*
		 * @web control ZNIPADRM_USECURITY_CODE2
		 */
		private WebCaption objZNIPADRM_USECURITY_CODE2 = new WebCaption();
		/*
		 * @web control ZNIPADRM_USECURITY_CODE3
		 */
		private WebCaption objZNIPADRM_USECURITY_CODE3 = new WebCaption();
		/*
		 * @web control ZNIPADRM_USECURITY_CODE4
		 */
		private WebCaption objZNIPADRM_USECURITY_CODE4 = new WebCaption();
		/*
		 * @web control ZNIPADRM_USECURITY_CODE5
		 */
		private WebCaption objZNIPADRM_USECURITY_CODE5 = new WebCaption();
		/*
		 * @web control ZNIPADRM_USECURITY_CODE6
		 */
		private WebCaption objZNIPADRM_USECURITY_CODE6 = new WebCaption();
		/*
		 * @web control ZNIPADRM_UZADD_DATE
		 */
		private WebCaption objZNIPADRM_UZADD_DATE = new WebCaption();
		/*
		 * @web control ZNIPADRM_UZADD_USER
		 */
		private WebCaption objZNIPADRM_UZADD_USER = new WebCaption();
		/*
		 * @web control ZNIPADRM_UZCHG_DATE
		 */
		private WebCaption objZNIPADRM_UZCHG_DATE = new WebCaption();
		/*
		 * @web control ZNIPADRM_UZCHG_USER
		 */
		private WebCaption objZNIPADRM_UZCHG_USER = new WebCaption();
		/*
		 * @web control ZNIPADRM_USECURITY_RIGHT
		 */
		private WebCaption objZNIPADRM_USECURITY_RIGHT = new WebCaption();
		/*
		 * @web control ZNIPADRM_USTAGE_CODE
		 */
		private WebCaption objZNIPADRM_USTAGE_CODE = new WebCaption();
		/*
		 * @web control DATA_VFS_UXDIR_CODE
		 */
		private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
		/*
		 * @web control ZNIPADRM_XUID_CODE
		 */
		private WebCaption objZNIPADRM_XUID_CODE = new WebCaption();
		/*
		 * @ZZCDFElect
		 */
		private List<AComponent> _ZZCDFElect = new List<AComponent>();
		/*
		 * @ Exception LogisticException
		 */
		public List<LogisticException> Exceptions = new List<LogisticException>();
		/*
		 * @_ATVT_CODE
		 */
		private string _ATVT_CODE = "";
		/*
		 * @User Panel Code
		 */
		private string UID_CODE = "UID02606A";
		/*
		 * @_DbName
		 */
		private string _DbName = "";
		/*
		 * @DATA_STATUS_CODE
		 */
		private string _DATA_STATUS_CODE = "NONE";
		/*
		 * @_LOGON_LANG
		 */
		private string _LOGON_LANG = "";
		/*
		 * @_ZZLiveBlock
		 */
		private string _ZZLiveBlock = "";
		/*
		 * @_ZZEventOpts
		 */
		private string _ZZEventOpts = "";
		/*
		 * @_ZZVIEW_STATUS_CODE
		 */
		private string _ZZVIEW_STATUS_CODE = "";
		/*
		 * @_ZZVIEW_STAGEU_CODE
		 */
		private string _ZZVIEW_STAGEU_CODE = "";
		/*
		 * @_ZZEventStatus
		 */
		private string _ZZEventStatus = "";
		/*
		 * @_ZZEventStage
		 */
		private string _ZZEventStage = "";
		/*
		 * @_ZZEventArgs
		 */
		private string _ZZEventArgs = "";
		/*
		 * @LOGON_ID
		 */
		private string _ZZLOGON_ID = "";
		/*
		 * @_Convert
		 */
		private XConvert _Convert = new XConvert();
		/*
		 * @captions
		 */
		private ZZCaptions _Captions = new ZZCaptions();
		/*
		 * @_UID02606AEntity
		 */
		private UID02606AE _UID02606AEntity = new UID02606AE();
		/*
		 * @web control ZNIPADRM.UID_CODE
		 */
		private WebTextBox objZNIPADRM_UID_CODE = new WebTextBox();
		/*
		 * @web control ZNIPADRM.UID_CODE
		 */
		private WebBrowser objZNIPADRM_UID_CODEBrw = new WebBrowser();
		/*
		 * @web control ZNIPADRM.ADDRESS_DT
		 */
		private WebTextBox objZNIPADRM_ADDRESS_DT = new WebTextBox();
		/*
		 * @web control ZNIPADRM.ROLE_CODE
		 */
		private WebTextBox objZNIPADRM_ROLE_CODE = new WebTextBox();
		/*
		 * @web control ZNIPADRM.ROLE_CODE
		 */
		private WebBrowser objZNIPADRM_ROLE_CODEBrw = new WebBrowser();
		/*
		 * @web control ZNIPADRM.LOGON_ID
		 */
		private WebTextBox objZNIPADRM_LOGON_ID = new WebTextBox();
		/*
		 * @web control ZNIPADRM.LOGON_ID
		 */
		private WebBrowser objZNIPADRM_LOGON_IDBrw = new WebBrowser();
		/*
		 * @web control ZNIPADRM.ACCESS_CODE
		 */
		private WebOption objZNIPADRM_ACCESS_CODE = new WebOption();
		/*
		 * @web control ZNIPADRM.IP_ADDRESS
		 */
		private WebTextBox objZNIPADRM_IP_ADDRESS = new WebTextBox();
		/*
		 * @web control ZNIPADRM.ORDINAL
		 */
		private WebDigitBox objZNIPADRM_ORDINAL = new WebDigitBox();
		
		/*
		 * @function UID02606AV
		 */
		public UID02606AV()
		{
		}
		
		/*
		 * @function setValue
		 */
		public void setValue()
		{
			// Each entity field is taken from its control's text. On a first request, a non-empty
			// request parameter named lnk_ plus the control suffix replaces that text, for
			// UID_CODE, ADDRESS_DT and LOGON_ID only. The IsPostBack value comes from
			// _STATUS_DATA, which OnInit initialises with the HttpContext.
			_UID02606AEntity.UID_CODE = _Convert.ToString(objZNIPADRM_UID_CODE.Text);
			// The override applies only while IsPostBack is empty. On a postback the submitted
			// text stands even when a lnk_ parameter is present.
			if (_STATUS_DATA["IsPostBack"] == "")
			{
				// An empty lnk_ parameter leaves the control text in place, so a link can preset
				// some of the three fields and not others.
				if (ZZGeneral.XRequest("lnk_ZNIPADRM_UID_CODE") != "")
				{
					_UID02606AEntity.UID_CODE = ZZGeneral.XRequest("lnk_ZNIPADRM_UID_CODE");
				}
			}
			_UID02606AEntity.ADDRESS_DT = _Convert.ToString(objZNIPADRM_ADDRESS_DT.Text);
			if (_STATUS_DATA["IsPostBack"] == "")
			{
				if (ZZGeneral.XRequest("lnk_ZNIPADRM_ADDRESS_DT") != "")
				{
					_UID02606AEntity.ADDRESS_DT = ZZGeneral.XRequest("lnk_ZNIPADRM_ADDRESS_DT");
				}
			}
			// ROLE_CODE has no link parameter, so it always comes from the control.
			_UID02606AEntity.ROLE_CODE = _Convert.ToString(objZNIPADRM_ROLE_CODE.Text);
			_UID02606AEntity.LOGON_ID = _Convert.ToString(objZNIPADRM_LOGON_ID.Text);
			if (_STATUS_DATA["IsPostBack"] == "")
			{
				if (ZZGeneral.XRequest("lnk_ZNIPADRM_LOGON_ID") != "")
				{
					_UID02606AEntity.LOGON_ID = ZZGeneral.XRequest("lnk_ZNIPADRM_LOGON_ID");
				}
			}
			_UID02606AEntity.ACCESS_CODE = _Convert.ToString(objZNIPADRM_ACCESS_CODE.Text);
			_UID02606AEntity.IP_ADDRESS = _Convert.ToString(objZNIPADRM_IP_ADDRESS.Text);
			// ORDINAL is the only numeric field and goes through ToInt rather than ToString.
			_UID02606AEntity.ORDINAL = _Convert.ToInt(objZNIPADRM_ORDINAL.Text);
		}
		
		/*
		 * @function getValue
		 */
		public void getValue()
		{
			// The three fields that setValue can take from lnk_ parameters are also published to
			// the panel store under UID02606A with an X prefix, before the controls themselves are
			// refilled.
			objWebPanels["UID02606A", "XUID_CODE"] = _Convert.ToString(_UID02606AEntity.UID_CODE);
			objWebPanels["UID02606A", "XADDRESS_DT"] = _Convert.ToString(_UID02606AEntity.ADDRESS_DT);
			objWebPanels["UID02606A", "XLOGON_ID"] = _Convert.ToString(_UID02606AEntity.LOGON_ID);
			objZNIPADRM_UID_CODE.Text = _Convert.ToString(_UID02606AEntity.UID_CODE);
			objZNIPADRM_ADDRESS_DT.Text = _Convert.ToString(_UID02606AEntity.ADDRESS_DT);
			objZNIPADRM_ROLE_CODE.Text = _Convert.ToString(_UID02606AEntity.ROLE_CODE);
			objZNIPADRM_LOGON_ID.Text = _Convert.ToString(_UID02606AEntity.LOGON_ID);
			objZNIPADRM_ACCESS_CODE.Text = _Convert.ToString(_UID02606AEntity.ACCESS_CODE);
			objZNIPADRM_IP_ADDRESS.Text = _Convert.ToString(_UID02606AEntity.IP_ADDRESS);
			objZNIPADRM_ORDINAL.Text = _Convert.ToString(_UID02606AEntity.ORDINAL);
			// The security and audit captions are filled even when OnInit did not add them to the
			// form, because that depends on the SECURITY_CODE right. Unlike the editable fields,
			// their text is assigned directly without _Convert.
			objZNIPADRM_USECURITY_CODE1.Text = _UID02606AEntity.USECURITY_CODE1;
			objZNIPADRM_USECURITY_CODE2.Text = _UID02606AEntity.USECURITY_CODE2;
			objZNIPADRM_USECURITY_CODE3.Text = _UID02606AEntity.USECURITY_CODE3;
			objZNIPADRM_USECURITY_CODE4.Text = _UID02606AEntity.USECURITY_CODE4;
			objZNIPADRM_USECURITY_CODE5.Text = _UID02606AEntity.USECURITY_CODE5;
			objZNIPADRM_USECURITY_CODE6.Text = _UID02606AEntity.USECURITY_CODE6;
			// USECURITY_RIGHT is the one non-string audit value, so it is turned into text with
			// ToString.
			objZNIPADRM_USECURITY_RIGHT.Text = _UID02606AEntity.USECURITY_RIGHT.ToString();
			objZNIPADRM_UZADD_DATE.Text = _UID02606AEntity.UZADD_DATE;
			objZNIPADRM_UZADD_USER.Text = _UID02606AEntity.UZADD_USER;
			objZNIPADRM_UZCHG_DATE.Text = _UID02606AEntity.UZCHG_DATE;
			objZNIPADRM_UZCHG_USER.Text = _UID02606AEntity.UZCHG_USER;
		}
		
		/*
		 * @function OnInit
		 */
		public void OnInit(HttpContext objHttpContext)
		{
			// UID_CODE is reset here, so the panel code used for captions, permissions, tables and
			// buttons in this request is always UID02606A.
			UID_CODE = "UID02606A";
			DbName = ZZGeneral.DbName();
			_STATUS_DATA.OnInit(objHttpContext);
			// These two keys tell the shared status bag which panel and which query code are
			// active. The grid uses the same query code, QID02606A, below.
			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
			_STATUS_DATA["ZZUSQL_CODE"] = "QID02606A";
			// The event and view values are copied out of the status bag once. Render writes the
			// two view codes back to the same keys.
			ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
			ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
			LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
			ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
			ZZEventStage = _STATUS_DATA["ZZEventStage"];
			ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
			ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
			ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
			// Created only after DbName is set. This one instance is handed to the converter,
			// permissions, table, window, settings, lookup, options, dependencies, custom fields
			// and, in Render, to the toolbar and grid.
			Trans = new StreamContext(DbName);
			ZZTrace.Debug(ZFILE_NAME, "...123456...---");
			// XLM is a single shared instance, so its DbName is set before reading. The logon id
			// comes from the live block named by ZZLiveBlock and is used later for the
			// SECURITY_CODE permission check.
			XLiveManagement XLM = XLiveManagement.getInstance();
			XLM.DbName = DbName;
			ZZLOGON_ID = XLM[ZZLiveBlock].getValue("LOGON_ID");
			// A language already in the status bag wins. Only an empty one falls back to the live
			// block's LOGON_LANG.
			if (LOGON_LANG == "")
			{
				LOGON_LANG = XLM[ZZLiveBlock].getValue("LOGON_LANG");
			}
			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;
			
			// A fresh caption set is created and given the database name. It is loaded just below,
			// before the first Caption call on the option list.
			_Captions = new ZZCaptions();
			_Captions.DbName = DbName;
			_DocsPermission.Trans = Trans;
			/*
			 * @Web Panels
			 */
			dbTab _dbTab = new dbTab();
			// The table definition builds the panel store for this panel code. Its Panels replace
			// the field's initial instance, so getValue and Render write into the store that the
			// window received.
			_dbTab.UID_CODE = UID_CODE;
			_dbTab.Trans = Trans;
			_dbTab.Create();
			objWebPanels = _dbTab.Panels;
			oWindow.AddPanels(objWebPanels);
			oWindow.Trans = Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;
			
			ZZSetting _ZZSetting = new ZZSetting();
			_ZZSetting.Trans = Trans;
			/*
			 * @ZZZ Captions
			 */
			_Captions.LoadCaption();
			/*
			 * @Create Web Option
			 */
			_WebOption.Name = "Txt_Quick_Field";
			// The quick-field option starts in VIEW status. When the ZZLOOKUP_ANY_COLUMN setting
			// is true, an any-column entry is added ahead of the column entries, and the option's
			// STATUS_CODE and VIEW_STAGEU_CODE become HIDDEN.
			_WebOption.STATUS_CODE = "VIEW";
			_WebOption.VIEW_STATUS_CODE = "VIEW";
			bool bZZLOOKUP_ANY_COLUMN = _ZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
			if (bZZLOOKUP_ANY_COLUMN)
			{
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
				_WebOption.STATUS_CODE = "HIDDEN";
				_WebOption.VIEW_STAGEU_CODE = "HIDDEN";
			}
					// Each option value is a full table.column name. Only these values reach the
					// grid's and the lookup's where clauses (see ZZListedColumns), so these names
					// must stay column names.
					_WebOption.Add("ZNIPADRM.UID_CODE", _Captions.Caption(UID_CODE, "lbl_UID0_CODE"));
					_WebOption.Add("ZNIPADRM.ADDRESS_DT", _Captions.Caption(UID_CODE, "lbl_ADDRESS_DT"));
					_WebOption.Add("ZNIPADRM.ROLE_CODE", _Captions.Caption(UID_CODE, "lbl_ROLE_CODE"));
					_WebOption.Add("ZNIPADRM.LOGON_ID", _Captions.Caption(UID_CODE, "lbl_LOGON_ID"));
					_WebOption.Add("ZNIPADRM.ACCESS_CODE", _Captions.Caption(UID_CODE, "lbl_ACCESS_CODE"));
					_WebOption.Add("ZNIPADRM.IP_ADDRESS", _Captions.Caption(UID_CODE, "lbl_IP_ADDRESS"));
			// The lookup carries the option list as XWebOption. Render only filters the grid when
			// both the lookup text and the chosen option text are non-empty.
			_WebLookup.UGET_CODE = "QDD02606A";
			_WebLookup.Trans = Trans;
			_WebLookup.DbName = DbName;
			_WebLookup.XWebOption = _WebOption;
			oWindow.AddLookUp(_WebLookup);
			
			// These three helpers are only configured here. Each is processed later, after the
			// controls it feeds: options at the ACCESS_CODE control, custom fields after the fixed
			// fields, and dependencies after every control.
			XOption _XOption = new XOption();
			_XOption.UID_CODE = UID_CODE;
			_XOption.Trans = Trans;
			
			XDepend _DependVFS = new XDepend();
			_DependVFS.UID_CODE = UID_CODE;
			_DependVFS.Trans = Trans;
			
			ZZCDF _ZZCDF = new ZZCDF();
			_ZZCDF.UID_CODE = UID_CODE;
			_ZZCDF.Trans = Trans;
			/*
			 * @Web Form
			 */
			oXForm = new XForm();
			oXForm.UID_CODE = UID_CODE;
			oXForm.DbName = DbName;
			
			// Fixed fields get Index values 102000 to 107000 in steps of 1000, with ORDINAL at
			// 112000. The custom fields' Index is their own ORDINAL, and the hidden directory
			// box's 102002 lies between UID_CODE and ADDRESS_DT.
			objZNIPADRM_UID_CODE.Name = "Txt_ZNIPADRM_UID_CODE";
			objZNIPADRM_UID_CODE.OnBlurEvents = "";
			objZNIPADRM_UID_CODE.Length = 15;
			objZNIPADRM_UID_CODE.Height = 0;
			objZNIPADRM_UID_CODE.Decimal_Point = 0;
			// UID_CODE, ROLE_CODE and LOGON_ID carry the status ADDNEW only. ACCESS_CODE,
			// IP_ADDRESS and ORDINAL carry ADDNEW,UPDATE, and ADDRESS_DT is HIDDEN.
			objZNIPADRM_UID_CODE.STATUS_CODE = "ADDNEW";
			objZNIPADRM_UID_CODE.Compulsory = true;
			objZNIPADRM_UID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UID0_CODE");
			objZNIPADRM_UID_CODE.COLSPAN = 4;
			objZNIPADRM_UID_CODE.ROWSPAN = 1;
			objZNIPADRM_UID_CODE.Index = 102000;
			objZNIPADRM_UID_CODE.NEW_LINE = true;
			objZNIPADRM_UID_CODE.NEW_CELL = true;
			objZNIPADRM_UID_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objZNIPADRM_UID_CODE);
			/*
			 * @Browser of ZNIPADRM_UID_CODE
			 */
			objZNIPADRM_UID_CODE.Browser = objZNIPADRM_UID_CODEBrw;
			// The browse code is set in three places for each browsed field: the browser's
			// UGET_CODE, the control's UGET_CODE and the RefreshData call. All three must name the
			// same code.
			objZNIPADRM_UID_CODEBrw.UGET_CODE = "BXD20017A";
			objZNIPADRM_UID_CODEBrw.Data_Viewer = "";
			objZNIPADRM_UID_CODEBrw.ACTIVE_FIELD = "ZUPRGHDM.UID_CODE";
			// This replaces the empty OnBlurEvents set above. The third RefreshData argument must
			// equal the control's Name, Txt_ZNIPADRM_UID_CODE.
			objZNIPADRM_UID_CODE.OnBlurEvents = "RefreshData('BXD20017A','XREF','Txt_ZNIPADRM_UID_CODE');";
			objZNIPADRM_UID_CODE.UGET_CODE = "BXD20017A";
			objZNIPADRM_ADDRESS_DT.Name = "Txt_ZNIPADRM_ADDRESS_DT";
			objZNIPADRM_ADDRESS_DT.OnBlurEvents = "";
			objZNIPADRM_ADDRESS_DT.Length = 16;
			objZNIPADRM_ADDRESS_DT.Height = 0;
			objZNIPADRM_ADDRESS_DT.Decimal_Point = 0;
			// ADDRESS_DT is hidden and optional, yet setValue still reads it and can take it from
			// lnk_ZNIPADRM_ADDRESS_DT.
			objZNIPADRM_ADDRESS_DT.STATUS_CODE = "HIDDEN";
			objZNIPADRM_ADDRESS_DT.Compulsory = false;
			objZNIPADRM_ADDRESS_DT.Caption = _Captions.Caption(UID_CODE, "lbl_ADDRESS_DT");
			objZNIPADRM_ADDRESS_DT.COLSPAN = 1;
			objZNIPADRM_ADDRESS_DT.ROWSPAN = 1;
			objZNIPADRM_ADDRESS_DT.Index = 103000;
			objZNIPADRM_ADDRESS_DT.NEW_LINE = true;
			objZNIPADRM_ADDRESS_DT.NEW_CELL = true;
			objZNIPADRM_ADDRESS_DT.LINE_REVEAL = false;
			oXForm.AddObject(objZNIPADRM_ADDRESS_DT);
			objZNIPADRM_ROLE_CODE.Name = "Txt_ZNIPADRM_ROLE_CODE";
			objZNIPADRM_ROLE_CODE.OnBlurEvents = "";
			objZNIPADRM_ROLE_CODE.Length = 10;
			objZNIPADRM_ROLE_CODE.Height = 0;
			objZNIPADRM_ROLE_CODE.Decimal_Point = 0;
			objZNIPADRM_ROLE_CODE.STATUS_CODE = "ADDNEW";
			objZNIPADRM_ROLE_CODE.Compulsory = true;
			objZNIPADRM_ROLE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_ROLE_CODE");
			objZNIPADRM_ROLE_CODE.COLSPAN = 4;
			objZNIPADRM_ROLE_CODE.ROWSPAN = 1;
			objZNIPADRM_ROLE_CODE.Index = 104000;
			objZNIPADRM_ROLE_CODE.NEW_LINE = true;
			objZNIPADRM_ROLE_CODE.NEW_CELL = true;
			objZNIPADRM_ROLE_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objZNIPADRM_ROLE_CODE);
			/*
			 * @Browser of ZNIPADRM_ROLE_CODE
			 */
			objZNIPADRM_ROLE_CODE.Browser = objZNIPADRM_ROLE_CODEBrw;
			objZNIPADRM_ROLE_CODEBrw.UGET_CODE = "UGET0001A";
			objZNIPADRM_ROLE_CODEBrw.Data_Viewer = "";
			objZNIPADRM_ROLE_CODEBrw.ACTIVE_FIELD = ".";
			// ROLE_CODE is wired the same way as UID_CODE, with browse code UGET0001A, and its
			// RefreshData call names Txt_ZNIPADRM_ROLE_CODE.
			objZNIPADRM_ROLE_CODE.OnBlurEvents = "RefreshData('UGET0001A','XREF','Txt_ZNIPADRM_ROLE_CODE');";
			objZNIPADRM_ROLE_CODE.UGET_CODE = "UGET0001A";
			objZNIPADRM_LOGON_ID.Name = "Txt_ZNIPADRM_LOGON_ID";
			objZNIPADRM_LOGON_ID.OnBlurEvents = "";
			objZNIPADRM_LOGON_ID.Length = 20;
			objZNIPADRM_LOGON_ID.Height = 0;
			objZNIPADRM_LOGON_ID.Decimal_Point = 0;
			objZNIPADRM_LOGON_ID.STATUS_CODE = "ADDNEW";
			objZNIPADRM_LOGON_ID.Compulsory = true;
			objZNIPADRM_LOGON_ID.Caption = _Captions.Caption(UID_CODE, "lbl_LOGON_ID");
			objZNIPADRM_LOGON_ID.COLSPAN = 4;
			objZNIPADRM_LOGON_ID.ROWSPAN = 1;
			objZNIPADRM_LOGON_ID.Index = 105000;
			objZNIPADRM_LOGON_ID.NEW_LINE = true;
			objZNIPADRM_LOGON_ID.NEW_CELL = true;
			objZNIPADRM_LOGON_ID.LINE_REVEAL = false;
			oXForm.AddObject(objZNIPADRM_LOGON_ID);
			/*
			 * @Browser of ZNIPADRM_LOGON_ID
			 */
			objZNIPADRM_LOGON_ID.Browser = objZNIPADRM_LOGON_IDBrw;
			objZNIPADRM_LOGON_IDBrw.UGET_CODE = "BXD20020A";
			objZNIPADRM_LOGON_IDBrw.Data_Viewer = "";
			objZNIPADRM_LOGON_IDBrw.ACTIVE_FIELD = "ZNUSERTM.LOGON_ID";
			// LOGON_ID is browsed with BXD20020A. The browser's active field is ZNUSERTM.LOGON_ID,
			// while the control writes to ZNIPADRM.LOGON_ID.
			objZNIPADRM_LOGON_ID.OnBlurEvents = "RefreshData('BXD20020A','XREF','Txt_ZNIPADRM_LOGON_ID');";
			objZNIPADRM_LOGON_ID.UGET_CODE = "BXD20020A";
			objZNIPADRM_ACCESS_CODE.Name = "Txt_ZNIPADRM_ACCESS_CODE";
			objZNIPADRM_ACCESS_CODE.OnBlurEvents = "";
			objZNIPADRM_ACCESS_CODE.Length = 10;
			objZNIPADRM_ACCESS_CODE.Height = 0;
			objZNIPADRM_ACCESS_CODE.Decimal_Point = 0;
			// ACCESS_CODE is a WebOption, not a text box. Its choices come from the
			// OPT_ACCESS_RIGHT option set, loaded just after it joins the form.
			objZNIPADRM_ACCESS_CODE.STATUS_CODE = "ADDNEW,UPDATE";
			objZNIPADRM_ACCESS_CODE.Compulsory = true;
			objZNIPADRM_ACCESS_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_ACCESS_CODE");
			objZNIPADRM_ACCESS_CODE.COLSPAN = 1;
			objZNIPADRM_ACCESS_CODE.ROWSPAN = 1;
			objZNIPADRM_ACCESS_CODE.Index = 106000;
			objZNIPADRM_ACCESS_CODE.NEW_LINE = true;
			objZNIPADRM_ACCESS_CODE.NEW_CELL = true;
			objZNIPADRM_ACCESS_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objZNIPADRM_ACCESS_CODE);
			// _XOption must be processed before its Option is read. The control was already added
			// to the form, and it receives the list afterwards.
			_XOption.OPT_CODE = "OPT_ACCESS_RIGHT";
			_XOption.Process();
			objZNIPADRM_ACCESS_CODE.Option = _XOption.Option;
			objZNIPADRM_IP_ADDRESS.Name = "Txt_ZNIPADRM_IP_ADDRESS";
			objZNIPADRM_IP_ADDRESS.OnBlurEvents = "";
			objZNIPADRM_IP_ADDRESS.Length = 20;
			objZNIPADRM_IP_ADDRESS.Height = 0;
			objZNIPADRM_IP_ADDRESS.Decimal_Point = 0;
			objZNIPADRM_IP_ADDRESS.STATUS_CODE = "ADDNEW,UPDATE";
			objZNIPADRM_IP_ADDRESS.Compulsory = true;
			objZNIPADRM_IP_ADDRESS.Caption = _Captions.Caption(UID_CODE, "lbl_IP_ADDRESS");
			objZNIPADRM_IP_ADDRESS.COLSPAN = 4;
			objZNIPADRM_IP_ADDRESS.ROWSPAN = 1;
			objZNIPADRM_IP_ADDRESS.Index = 107000;
			objZNIPADRM_IP_ADDRESS.NEW_LINE = true;
			objZNIPADRM_IP_ADDRESS.NEW_CELL = true;
			objZNIPADRM_IP_ADDRESS.LINE_REVEAL = false;
			oXForm.AddObject(objZNIPADRM_IP_ADDRESS);
			objZNIPADRM_ORDINAL.Name = "Txt_ZNIPADRM_ORDINAL";
			objZNIPADRM_ORDINAL.OnBlurEvents = "";
			objZNIPADRM_ORDINAL.Length = 10;
			objZNIPADRM_ORDINAL.Height = 0;
			objZNIPADRM_ORDINAL.Decimal_Point = 0;
			objZNIPADRM_ORDINAL.STATUS_CODE = "ADDNEW,UPDATE";
			objZNIPADRM_ORDINAL.Compulsory = false;
			objZNIPADRM_ORDINAL.Caption = _Captions.Caption(UID_CODE, "lbl_ORDINAL");
			objZNIPADRM_ORDINAL.COLSPAN = 1;
			objZNIPADRM_ORDINAL.ROWSPAN = 1;
			objZNIPADRM_ORDINAL.Index = 112000;
			objZNIPADRM_ORDINAL.NEW_LINE = true;
			objZNIPADRM_ORDINAL.NEW_CELL = true;
			objZNIPADRM_ORDINAL.LINE_REVEAL = false;
			oXForm.AddObject(objZNIPADRM_ORDINAL);
			/*
			 * @Web Panels Copmlests, this is CDF elements
			 */
			_ZZCDF.Process();
			// One control is built for each custom field defined for this panel, by its type code
			// CDF_TP_CODE; anything that matches none of these becomes a text box.
			foreach (VContexts objCDF in _ZZCDF.ZZCDFS)
			{
				// Type codes D, L and N give date, check and float boxes. Each control is then
				// configured the same way regardless of type.
				AComponent obj;
				if (objCDF.getValue("CDF_TP_CODE") == "D")
				{
					obj = new WebDateBox();
				}
				else
				if (objCDF.getValue("CDF_TP_CODE") == "L")
				{
					obj = new WebCheckBox();
				}
				else
				if (objCDF.getValue("CDF_TP_CODE") == "N")
				{
					obj = new WebFloatBox();
				}
				else
				obj = new WebTextBox();
				// The control name is Txt_CDF_ followed by the field's CDF_CODE, so two fields
				// with the same code get the same control name.
				obj.Name = "Txt_CDF_" + objCDF.getValue("CDF_CODE");
				obj.Length = objCDF.getInteger("CDF_LENGTH");
				obj.Height = 1;
				obj.Decimal_Point = objCDF.getInteger("DECIMAL_POINT");
				obj.STATUS_CODE = objCDF.getValue("STATUS_CODE");
				// A nullable column gives an optional control, and a non-nullable one a compulsory
				// control.
				obj.Compulsory = !objCDF.getBoolean("COLUMN_NULLABLE");
				// A non-empty LABEL_ID is looked up as a caption for this panel. Otherwise the
				// stored CDF_NAME01 text is used as it is.
				if (objCDF.getValue("LABEL_ID")!="")
				{
					obj.Caption = _Captions.Caption(UID_CODE, objCDF.getValue("LABEL_ID"));
				}
				else
				{
					obj.Caption = objCDF.getValue("CDF_NAME01");
				}
				obj.COLSPAN = 1;
				obj.ROWSPAN = 1;
				obj.Index = objCDF.getInteger("ORDINAL");
				obj.NEW_LINE = true;
				obj.NEW_CELL = true;
				obj.LINE_REVEAL = false;
				// Each custom control is kept in _ZZCDFElect as well as being added to the form.
				_ZZCDFElect.Add(obj);
				oXForm.AddObject(obj);
			}
			/*
			 * @Security and audit fields only with the SECURITY_CODE access right
			 */
			if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
			{
				// These captions join the form through AuthObject, not AddObject, and only when
				// the logon id holds the SECURITY_CODE right for this panel. NEW_LINE on codes 1,
				// 3 and 5, on the right and on the two dates pairs the items two per line.
				// USTAGE_CODE sets NEW_LINE false, so it sits beside USECURITY_RIGHT.
				objZNIPADRM_USECURITY_CODE1.NEW_LINE = true;
				objZNIPADRM_USECURITY_CODE1.Name = "Txt_ZNIPADRM_USECURITY_CODE1";
				objZNIPADRM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
				oXForm.AuthObject(objZNIPADRM_USECURITY_CODE1);
				objZNIPADRM_USECURITY_CODE2.Name = "Txt_ZNIPADRM_USECURITY_CODE2";
				objZNIPADRM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
				oXForm.AuthObject(objZNIPADRM_USECURITY_CODE2);
				objZNIPADRM_USECURITY_CODE3.NEW_LINE = true;
				objZNIPADRM_USECURITY_CODE3.Name = "Txt_ZNIPADRM_USECURITY_CODE3";
				objZNIPADRM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
				oXForm.AuthObject(objZNIPADRM_USECURITY_CODE3);
				objZNIPADRM_USECURITY_CODE4.Name = "Txt_ZNIPADRM_USECURITY_CODE4";
				objZNIPADRM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
				oXForm.AuthObject(objZNIPADRM_USECURITY_CODE4);
				objZNIPADRM_USECURITY_CODE5.NEW_LINE = true;
				objZNIPADRM_USECURITY_CODE5.Name = "Txt_ZNIPADRM_USECURITY_CODE5";
				objZNIPADRM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
				oXForm.AuthObject(objZNIPADRM_USECURITY_CODE5);
				objZNIPADRM_USECURITY_CODE6.Name = "Txt_ZNIPADRM_USECURITY_CODE6";
				objZNIPADRM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
				oXForm.AuthObject(objZNIPADRM_USECURITY_CODE6);
				objZNIPADRM_USECURITY_RIGHT.NEW_LINE = true;
				objZNIPADRM_USECURITY_RIGHT.Name = "Txt_ZNIPADRM_USECURITY_RIGHT";
				objZNIPADRM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
				oXForm.AuthObject(objZNIPADRM_USECURITY_RIGHT);
				// USTAGE_CODE gets no text from getValue. Render sets it to the current view
				// stage.
				objZNIPADRM_USTAGE_CODE.NEW_LINE = false;
				objZNIPADRM_USTAGE_CODE.Name = "Txt_ZNIPADRM_USTAGE_CODE";
				objZNIPADRM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
				oXForm.AuthObject(objZNIPADRM_USTAGE_CODE);
				objZNIPADRM_UZADD_DATE.NEW_LINE = true;
				objZNIPADRM_UZADD_DATE.Name = "Txt_ZNIPADRM_UZADD_DATE";
				objZNIPADRM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
				oXForm.AuthObject(objZNIPADRM_UZADD_DATE);
				objZNIPADRM_UZADD_USER.Name = "Txt_ZNIPADRM_UZADD_USER";
				objZNIPADRM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
				oXForm.AuthObject(objZNIPADRM_UZADD_USER);
				objZNIPADRM_UZCHG_DATE.NEW_LINE = true;
				objZNIPADRM_UZCHG_DATE.Name = "Txt_ZNIPADRM_UZCHG_DATE";
				objZNIPADRM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
				oXForm.AuthObject(objZNIPADRM_UZCHG_DATE);
				objZNIPADRM_UZCHG_USER.Name = "Txt_ZNIPADRM_UZCHG_USER";
				objZNIPADRM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
				oXForm.AuthObject(objZNIPADRM_UZCHG_USER);
			}
			// The directory code box is hidden and is added whether or not the security right is
			// held.
			objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
			objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
			objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
			objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
			objDATA_VFS_UXDIR_CODE.Index = 102002;
			objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
			oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
			// Outside the permission check, so the caption showing the fixed panel code UID02606A
			// is added through AuthObject on every request.
			objZNIPADRM_XUID_CODE.NEW_LINE = true;
			objZNIPADRM_XUID_CODE.Name = "Txt_ZNIPADRM_XUID_CODE";
			objZNIPADRM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			objZNIPADRM_XUID_CODE.Text = "UID02606A";
			oXForm.AuthObject(objZNIPADRM_XUID_CODE);
			_Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			
			// Dependencies are processed and attached only after every control, including the
			// custom ones, is in the form.
			_DependVFS.Process();
			oXForm.AddXDepend(_DependVFS.Depends);
			// The form goes into the window after all its controls, and before the grid and the
			// window's own OnInit.
			oWindow.AddWebForm(oXForm);
			// The grid pages 15 rows at a time over query QID02606A, starting in VIEW status. Its
			// OnInit runs before WxfLook_Up is set.
			_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
			_WebCellsPanel.Name = "Wxf";
			_WebCellsPanel.UID_CODE = UID_CODE;
			_WebCellsPanel.USQL_CODE = "QID02606A";
			_WebCellsPanel.STATUS_CODE = "VIEW";
			_WebCellsPanel.IsRender = true;
			_WebCellsPanel.DbName = DbName;
			_WebCellsPanel.PageSize = 15;
			_WebCellsPanel.OnInit(objHttpContext);
			_WebCellsPanel.WxfLook_Up = true;
			// USQL_CODE was just set to QID02606A, so the grid is added to the window here. Render
			// repeats the same test before filtering.
			if (_WebCellsPanel.USQL_CODE !="")
			{
				oWindow.AddWxfPanel(_WebCellsPanel);
			}
			oWindow.DbName = DbName;
			// The window is initialised last, once the panels, lookup, form and grid have all been
			// added to it.
			oWindow.OnInit(objHttpContext);
		}
		
		/*
		 * @function Render
		 */
		public void Render(HtmlTextWriter objTextWriter)
		{
			// The grid's view status and the current view stage are written into the panel store
			// before the window renders.
			objWebPanels.setValue("UID02606A", "view_status", _WebCellsPanel.VIEW_STATUS);
			objWebPanels["UID02606A", "stage"] = ZZVIEW_STAGEU_CODE;
			// The window's toolbar comes from dbToolbar's BASIC buttons, shown for the entity's
			// current data status.
			dbToolbar _dbToolbar = new dbToolbar();
			_dbToolbar.BTNS_CODE = "BASIC;";
			_dbToolbar.UID_CODE = UID_CODE;
			_dbToolbar.Trans = Trans;
			_dbToolbar.DATA_STATUS_CODE = _UID02606AEntity.DATA_STATUS_CODE;
			_dbToolbar.Process();
			objWebBTNS = _dbToolbar.XWebBTNS;
				/*
				 * @Query Butons for special transaction such as VFS, ADM, BKA
				 */
				ZZBTNS _ZZBTNS = new ZZBTNS();
				_ZZBTNS.BTNS_CODE = "UID02606A_FUNS;Basic_VFS";
				_ZZBTNS.UID_CODE = UID_CODE;
				_ZZBTNS.BTN_CLASS_CODE = "FUNS";
				_ZZBTNS.Trans = Trans;
				_ZZBTNS.DATA_STATUS_CODE = _UID02606AEntity.DATA_STATUS_CODE;
				_ZZBTNS.Process();
				/*
				 * @Query Butons for Advances
				 */
				ZZBTNS _ZZBTNS1 = new ZZBTNS();
				_ZZBTNS1.BTNS_CODE = "ADVANCE;UID02606A";
				_ZZBTNS1.UID_CODE = UID_CODE;
				_ZZBTNS1.BTN_CLASS_CODE = "PRINT";
				_ZZBTNS1.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
				_ZZBTNS1.Trans = Trans;
				_ZZBTNS1.DATA_STATUS_CODE = _UID02606AEntity.DATA_STATUS_CODE;
				_ZZBTNS1.Process();
			oWindow.AddToolBar(objWebBTNS);
			/*
			 * @Assign the view status and stage
			 */
			objZNIPADRM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
			// The view codes are written back to the same status keys OnInit read them from, and
			// are pushed to both the window and the grid.
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.Trans = Trans;
			_WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;
			// The grid is pointed at the entity's primary-key data, so the current record can be
			// located among its rows.
			_WebCellsPanel.Pointer_Value = _UID02606AEntity.PK_DATA;
			if (_WebCellsPanel.USQL_CODE != "")
			{
				// No filter is added unless both a search text and a chosen option are present. An
				// empty search shows the unfiltered grid.
				if (_WebOption.Text != "" && _WebLookup.Text != "")
				{
					// XField starts with a separator, so it reads
					// ";ZNIPADRM.UID_CODE;ZNIPADRM.ADDRESS_DT;ZNIPADRM.ROLE_CODE;ZNIPADRM.LOGON_ID;ZNIPADRM.ACCESS_CODE;ZNIPADRM.IP_ADDRESS",
					// which is six columns after an empty first part.
					string XField = "";
					XField += ";ZNIPADRM.UID_CODE";
					XField += ";ZNIPADRM.ADDRESS_DT";
					XField += ";ZNIPADRM.ROLE_CODE";
					XField += ";ZNIPADRM.LOGON_ID";
					XField += ";ZNIPADRM.ACCESS_CODE";
					XField += ";ZNIPADRM.IP_ADDRESS";
					ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
					// A semicolon in the chosen option means the client sent its own list of
					// columns, so the search runs across those of them that the list offers under
					// the any-column rule instead of matching one field.
					if (_WebOption.Text.IndexOf(";") >= 0)
					{				
						// The client's list is reduced to listed columns, and the any-column token
						// is dropped. For example, "ZZLOOKUP_ANY_COLUMN;ZNIPADRM.LOGON_ID" becomes
						// "ZNIPADRM.LOGON_ID".
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", ZZListedColumns(_WebOption.Text), _WebLookup.Text);
					}
					else
					if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN") 
					{
						// The bare any-column choice searches all six fixed columns held in
						// XField.
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", XField, _WebLookup.Text);
					}
					else
					{				
						// A single column passes through the same check. "ZNIPADRM.ROLE_CODE"
						// comes back unchanged, while a name with no entry in the option list
						// comes back as an empty string.
						_WebCellsPanel.AddXWhereClause("", ZZListedColumns(_WebOption.Text), _WebLookup.Text);
					}
				}
			}
			// The grid is processed only after any where clause has been added, so the filter
			// applies to this render.
			_WebCellsPanel.Process();
			/*
			 * @oWindows
			 */
			oWindow.WindowsStatus = _STATUS_DATA;
			oWindow.UID_CODE = "UID02606A";
			oWindow.Template = "";
			oWindow.Trans = Trans;
			oWindow.Exceptions = Exceptions;
			oWindow.Render(objTextWriter);
		}
		
		/*
		 * @function ZZListedColumns
		 */
		// Keeps, of a ';'-joined column choice from the client, only the columns that the
		// quick-field list offers; no other text reaches a where clause.
		public string ZZListedColumns(string cColumns)
		{
			// Parts are taken in order, and a part is kept when it is not the any-column token and
			// the option list has a non-empty entry for it. Given
			// "ZZLOOKUP_ANY_COLUMN;ZNIPADRM.UID_CODE;ZNIPADRM.IP_ADDRESS", the result is
			// "ZNIPADRM.UID_CODE;ZNIPADRM.IP_ADDRESS".
			string XColumns = "";
			foreach (string XColumn in cColumns.Split(';'))
			{
				if (XColumn != "ZZLOOKUP_ANY_COLUMN" && _WebOption.Option[XColumn] != "")
				{
					// A separator is added only before the second and later kept columns, so the
					// result has no leading or trailing ';'. It is empty when nothing is kept.
					XColumns += (XColumns == "" ? "" : ";") + XColumn;
				}
			}
			return XColumns;
		}
		/*
		 * @Entity Object
		 */
		public UID02606AE Entity 
		{ 
			// setValue, getValue and Render all work on whichever entity is set here. Replacing it
			// between setValue and getValue means the controls show the new entity's values.
			get
			{
				return _UID02606AEntity;
			}
			set
			{
				_UID02606AEntity = value;
			}
		}
		public string ZZLookup
		{
			get
			{
				// This is the lookup's search text, which Render matches against the columns
				// chosen through ZZWebOption.
				return _WebLookup.Text;
			}
			set
			{
				_WebLookup.Text = value;
			}
		}
		public string ZZWebOption
		{
			get
			{
				// The chosen quick-field option: a single column, the any-column token, or a
				// ';'-joined list of columns.
				return _WebOption.Text;
			}
			set
			{
				_WebOption.Text = value;
			}
		}
		public WebPanels ZZPanels
		{
			get
			{
				// OnInit replaces this store with the one built from the table definition, so a
				// store set before OnInit is not kept.
				return objWebPanels;
			}
			set
			{
				objWebPanels = value;
			}
		}
		public string DbName
		{
			get
			{
				// OnInit overwrites this with ZZGeneral.DbName() before creating the
				// StreamContext.
				return _DbName;
			}
			set
			{
				_DbName = value;
			}
		}
		public string ZZLiveBlock
		{
			get
			{
				// Names the live block in XLiveManagement from which OnInit reads LOGON_ID and, as
				// a fallback, LOGON_LANG. It is also passed to the converter and the window.
				return _ZZLiveBlock;
			}
			set
			{
				_ZZLiveBlock = value;
			}
		}
		public string ZZLOGON_ID
		{
			get
			{
				// Filled in OnInit from the live block. It decides whether the security and audit
				// captions are added to the form.
				return _ZZLOGON_ID;
			}
			set
			{
				_ZZLOGON_ID = value;
			}
		}
		public string ZZEventOpts
		{
			get
			{
				return _ZZEventOpts;
			}
			set
			{
				_ZZEventOpts = value;
			}
		}
		public string ZZVIEW_STATUS_CODE
		{
			get
			{
				// Read from the status bag in OnInit and written back to it in Render, along with
				// the stage below.
				return _ZZVIEW_STATUS_CODE;
			}
			set
			{
				_ZZVIEW_STATUS_CODE = value;
			}
		}
		public string ZZVIEW_STAGEU_CODE
		{
			get
			{
				return _ZZVIEW_STAGEU_CODE;
			}
			set
			{
				_ZZVIEW_STAGEU_CODE = value;
			}
		}
		public string ZZEventStatus
		{
			get
			{
				// Copied from the status bag in OnInit.
				return _ZZEventStatus;
			}
			set
			{
				_ZZEventStatus = value;
			}
		}
		public string ZZEventStage
		{
			get
			{
				return _ZZEventStage;
			}
			set
			{
				_ZZEventStage = value;
			}
		}
		public string ZZEventArgs
		{
			get
			{
				// Copied from the status bag in OnInit and passed to the grid in Render.
				return _ZZEventArgs;
			}
			set
			{
				_ZZEventArgs = value;
			}
		}
		public string LOGON_LANG
		{
			get
			{
				// Taken from the status bag, or from the live block when that is empty. The window
				// receives it in OnInit.
				return _LOGON_LANG;
			}
			set
			{
				_LOGON_LANG = value;
			}
		}
		public string ATVT_CODE
		{
			get
			{
				return _ATVT_CODE;
			}
			set
			{
				_ATVT_CODE = value;
			}
		}
		public string DATA_STATUS_CODE
		{
			get
			{
				return _DATA_STATUS_CODE;
			}
			set
			{
				_DATA_STATUS_CODE = value;
			}
		}
	}
}
