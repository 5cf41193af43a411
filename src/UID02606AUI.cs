/*
 * Handles one request for the UID02606A panel. OnInit copies the database name, event args, view
 * status and logon id from the UID02606AV view and loads its values; Process opens a writable
 * StreamContext, hands it to UID02606AM and calls base.Process(); Render writes the view out. Each
 * handler passes the view's entity to a UID02606AM method and reads the returned entity's
 * Exceptions. Default, Update, AddNew and Delete commit only when that list is empty, and then
 * copy the result and the event status and stage into the view. The returned exceptions are always
 * copied to the view.
 */
using System;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;

namespace Ixlelin.UserPanel
{
	public class UID02606AUI : BaseAction
	{
		private const string ZFILE_NAME = "UID02606AC"; 
		private const string IXLELIN_EDITION = "MIN"; 

		private	XEventArgs _XEventArgs		= new XEventArgs();
		private	UID02606AM _UID02606AM	    = new UID02606AM();

		private WebLookup	    objWebLookup	= new WebLookup();
		private WebOption	    objWebOption	= new WebOption();
		private WebCellsPanel	oWebWxfPanel	= new WebCellsPanel();
		private ZZCaptions      _Captions       = new ZZCaptions();
		private UID02606AV _UID02606AV = new UID02606AV();

		public UID02606AUI()
		{
		}

		public override void OnRetrieve(string cDefined_Code)
		{
			// UDEF_CODE tells Retrieves which mode prepared the arguments. Any other code, such as
			// the "NEXT" sent by OnDelete, skips every branch below and retrieves with the view's
			// current entity.
			_XEventArgs.UDEF_CODE	= cDefined_Code;
			// This is the view's own entity object, so the PICKUP and ACTIVETAB branches write key
			// fields into it before Retrieves runs.
			UID02606AE oUID02606AE			= _UID02606AV.Entity;
			
			if (cDefined_Code == "LOOKUP")
			{
				if (_UID02606AV.ZZWebOption != "")
				{
					// For a single named column, the column name comes from ZZListedColumns, and
					// the lookup text and column are saved in the panel store so that ACTIVETAB
					// can restore them later.
					if (_UID02606AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
					{
						_XEventArgs.Data["LOOKUP_DATA"]			= _UID02606AV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"]	= _UID02606AV.ZZListedColumns(_UID02606AV.ZZWebOption);
						_UID02606AV.ZZPanels["UID02606A", "lookup" ]		= _UID02606AV.ZZLookup;
						_UID02606AV.ZZPanels["UID02606A", "column" ]	= _UID02606AV.ZZWebOption;					
					}
					else
					{   
						// Builds a ';'-separated list with a leading separator:
						// ";ZNIPADRM.UID_CODE;ZNIPADRM.ADDRESS_DT;…;ZNIPADRM.IP_ADDRESS", six
						// columns in all. The panel stores the ZZLOOKUP_ANY_COLUMN marker rather
						// than this list.
						string sColName	    = "" ;
						sColName	        = sColName + ";" + "ZNIPADRM.UID_CODE";
						sColName	        = sColName + ";" + "ZNIPADRM.ADDRESS_DT";
						sColName	        = sColName + ";" + "ZNIPADRM.ROLE_CODE";
						sColName	        = sColName + ";" + "ZNIPADRM.LOGON_ID";
						sColName	        = sColName + ";" + "ZNIPADRM.ACCESS_CODE";
						sColName	        = sColName + ";" + "ZNIPADRM.IP_ADDRESS";
                        _XEventArgs.Data["LOOKUP_DATA"]			= _UID02606AV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"]	= sColName;
						_UID02606AV.ZZPanels["UID02606A", "lookup" ]		= _UID02606AV.ZZLookup;
						_UID02606AV.ZZPanels["UID02606A", "column" ]	= "ZZLOOKUP_ANY_COLUMN";					
					}
				}
				else
				{
					// With no column chosen the search falls back to ADDRESS_DT, and the panel
					// "column" slot keeps the empty choice.
					_XEventArgs.Data["LOOKUP_DATA"]			= _UID02606AV.ZZLookup;
					_XEventArgs.Data["LOOKUP_COLUMN_NAME"]	= "ADDRESS_DT";		
					_UID02606AV.ZZPanels["UID02606A", "lookup" ]		= _UID02606AV.ZZLookup;
					_UID02606AV.ZZPanels["UID02606A", "column" ]	= _UID02606AV.ZZWebOption;
				}
			}
			else if (cDefined_Code == "PICKUP")
			{
				// ZZEventOpts is expected in PK_DATA format. Splitting on '|' and then '=' with
				// Base64 decoding yields the three key fields read below.
				Spliter oSpliter			= new Spliter(_UID02606AV.ZZEventOpts);
				oSpliter.Separator			= '|';
				oSpliter.Separatorb			= '=';
				oSpliter.DecodeBase64		= true;
				oSpliter.Split();
				oUID02606AE.UID_CODE		= oSpliter["UID_CODE"];
				oUID02606AE.ADDRESS_DT		= oSpliter["ADDRESS_DT"];
				oUID02606AE.LOGON_ID		= oSpliter["LOGON_ID"];
			}           
			else if (cDefined_Code == "ACTIVETAB")
			{
				// Restores lookup, column, stage, view status and the X-prefixed key fields from
				// the "UID02606A" panel store. Of these keys, this class writes only "lookup" and
				// "column".
				_UID02606AV.ZZLookup			= _UID02606AV.ZZPanels["UID02606A", "lookup" ];
				_UID02606AV.ZZWebOption			= _UID02606AV.ZZPanels["UID02606A", "column" ];
				_UID02606AV.ZZEventStage		= _UID02606AV.ZZPanels["UID02606A", "stage" ];
				oWebWxfPanel.VIEW_STATUS	= _UID02606AV.ZZPanels.getVContexts("UID02606A", "view_status");
				oUID02606AE.UID_CODE		= _UID02606AV.ZZPanels["UID02606A", "XUID_CODE"];
				oUID02606AE.ADDRESS_DT		= _UID02606AV.ZZPanels["UID02606A", "XADDRESS_DT"];
				oUID02606AE.LOGON_ID		= _UID02606AV.ZZPanels["UID02606A", "XLOGON_ID"];
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
			UID02606AE oUID02606AF			= _UID02606AM.Retrieves(_XEventArgs, oUID02606AE);
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oUID02606AF.DATA_STATUS_CODE);
			foreach (LogisticException oException in oUID02606AF.Exceptions)
			   ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + oException.Name + " - " + oException.Logistic + " - " + oException.Refx);
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oUID02606AF.Exceptions.Count);

			ZZTrace.Debug(ZFILE_NAME, oUID02606AF.UID_CODE);
			ZZTrace.Debug(ZFILE_NAME, oUID02606AF.ADDRESS_DT);
			ZZTrace.Debug(ZFILE_NAME, oUID02606AF.LOGON_ID);
			// Both branches adopt the result only when it is "Verified"; otherwise the view keeps
			// its previous entity.
			if (cDefined_Code == "LOOKUP")
			{
				if (oUID02606AF.DATA_STATUS_CODE == "Verified")
				{
					_UID02606AV.Entity			= oUID02606AF;
					_UID02606AV.ZZVIEW_STATUS_CODE	= _UID02606AV.ZZEventStatus;
					_UID02606AV.ZZVIEW_STAGEU_CODE		= _UID02606AV.ZZEventStage;
				}
			}
			else
			{
				if (oUID02606AF.DATA_STATUS_CODE == "Verified")
				{
					_UID02606AV.Entity			= oUID02606AF;
					_UID02606AV.ZZVIEW_STATUS_CODE	= _UID02606AV.ZZEventStatus;
					_UID02606AV.ZZVIEW_STAGEU_CODE		= _UID02606AV.ZZEventStage;
				}
			}
			// This runs whether or not the result was verified, so a failed retrieve still shows
			// its exceptions.
			_UID02606AV.Exceptions			= oUID02606AF.Exceptions;
		}

		public override void OnDefault()
		{
			// When exceptions are returned, the view keeps the user's entity, and nothing is
			// committed here.
			UID02606AE oUID02606AF = _UID02606AM.Default(_UID02606AV.Entity);
			if (oUID02606AF.Exceptions.Count == 0)
			{
				Trans.Commit();
				_UID02606AV.Entity			= oUID02606AF;
				_UID02606AV.ZZVIEW_STATUS_CODE	= _UID02606AV.ZZEventStatus;
				_UID02606AV.ZZVIEW_STAGEU_CODE		= _UID02606AV.ZZEventStage;
			}
			_UID02606AV.Exceptions					= oUID02606AF.Exceptions;
		}

		public override void OnUpdate()
		{
			// This follows the same commit-only-on-no-exceptions rule as OnDefault, with trace
			// output of the status and each exception first.
			UID02606AE oUID02606AF = _UID02606AM.Update(_UID02606AV.Entity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oUID02606AF.DATA_STATUS_CODE);
			foreach (LogisticException oException in oUID02606AF.Exceptions)
			   ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + oException.Name + " - " + oException.Logistic + " - " + oException.Refx);
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oUID02606AF.Exceptions.Count);
			if (oUID02606AF.Exceptions.Count == 0)
			{
				Trans.Commit();
				_UID02606AV.Entity			= oUID02606AF;
				_UID02606AV.ZZVIEW_STATUS_CODE	= _UID02606AV.ZZEventStatus;
				_UID02606AV.ZZVIEW_STAGEU_CODE		= _UID02606AV.ZZEventStage;
			}
			_UID02606AV.Exceptions					= oUID02606AF.Exceptions;
		}

		public override void OnAddNew()
		{
			// This uses the same pattern as OnUpdate, with AddNew in place of Update.
			UID02606AE oUID02606AF = _UID02606AM.AddNew(_UID02606AV.Entity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oUID02606AF.DATA_STATUS_CODE);
			foreach (LogisticException oException in oUID02606AF.Exceptions)
			   ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + oException.Name + " - " + oException.Logistic + " - " + oException.Refx);
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oUID02606AF.Exceptions.Count);
			if (oUID02606AF.Exceptions.Count == 0)
			{
				Trans.Commit();
				_UID02606AV.Entity			= oUID02606AF;
				_UID02606AV.ZZVIEW_STATUS_CODE	= _UID02606AV.ZZEventStatus;
				_UID02606AV.ZZVIEW_STAGEU_CODE		= _UID02606AV.ZZEventStage;
			}
			_UID02606AV.Exceptions					= oUID02606AF.Exceptions;
		}

		public override void OnDelete()
		{
			UID02606AE oUID02606AF = _UID02606AM.Delete(_UID02606AV.Entity);
			if (oUID02606AF.Exceptions.Count == 0)
			{
				Trans.Commit();
				// Reloads through OnRetrieve with "NEXT", which matches no branch, so Retrieves
				// gets the view's current entity. The exceptions that OnRetrieve sets are then
				// replaced at the end of this method by the delete's empty list.
				OnRetrieve("NEXT");
				_UID02606AV.ZZVIEW_STATUS_CODE	= _UID02606AV.ZZEventStatus;
				_UID02606AV.ZZVIEW_STAGEU_CODE		= _UID02606AV.ZZEventStage;
			}
			_UID02606AV.Exceptions					= oUID02606AF.Exceptions;
		}

		public override void OnUserDef(string cAction_Code, string cDefined_Code)
		{
			// Fills in the action, the code, the current view status and the sender "UID02606A"
			// for UserDefine. Unlike the other update handlers, this one does not call
			// Trans.Commit.
			_XEventArgs.UDEF_CODE	= cDefined_Code;
			_XEventArgs.Events 		= cAction_Code;
			_XEventArgs.STATUS_CODE	= _UID02606AV.ZZVIEW_STATUS_CODE;
			_XEventArgs.Sender		= "UID02606A";
			UID02606AE oUID02606AE = _UID02606AM.UserDefine(_XEventArgs, _UID02606AV.Entity);
			if (oUID02606AE.Exceptions.Count == 0)
			{
				_UID02606AV.Entity			= oUID02606AE;
				_UID02606AV.ZZVIEW_STATUS_CODE	= _UID02606AV.ZZEventStatus;
				_UID02606AV.ZZVIEW_STAGEU_CODE		= _UID02606AV.ZZEventStage;
				ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
			}
			_UID02606AV.Exceptions					= oUID02606AE.Exceptions;
		}                    

		public override void Process()
		{
			try
			{
				// Trans must exist before base.Process() runs, because the handlers call
				// Trans.Commit. UID02606AM receives the same context and ZZLiveBlock before
				// Initialize.
				Trans		= new StreamContext(DbName);
				Trans.Writeable			= true;
				_UID02606AM.Trans		        = Trans;
				_UID02606AM.ZZLiveBlock	                = _UID02606AV.ZZLiveBlock;
				_UID02606AM.Initialize();
				base.Process();
				ZZTrace.Debug(ZFILE_NAME, "Process");
			}
			catch (LogisticException oException)
			{
				// A LogisticException is added to the view's list so it is rendered. If the
				// rollback then fails, that failure is only traced.
				_UID02606AV.Exceptions.Add(oException);
				ZZTrace.Error(ZFILE_NAME, oException);
				try
				{
					Trans.RollBack();
				}
				catch(Exception oLogicalFatal)
				{
					ZZTrace.Error(ZFILE_NAME, oLogicalFatal);
				}
			}
			catch(Exception oFatal)
			{
				// Other exceptions are traced but not added to the view, and any rollback failure
				// here is ignored.
				ZZTrace.Error(ZFILE_NAME, oFatal);
				try
				{
					Trans.RollBack();
				}
				catch
				{
				}
			}
			finally
			{
				// Close runs on every path, whether the work committed, rolled back or threw.
				Trans.Close();
				ZZTrace.Debug(ZFILE_NAME, "Finally");
			}
		}

		public override void OnInit(HttpContext objHttpContext)
		{
			// The view must initialise first, because the database name, event args, status and
			// logon id are read from it. setValue runs after these copies.
			_UID02606AV.OnInit(objHttpContext);
			DbName				    = _UID02606AV.DbName;
			ZZEventArgs			    = _UID02606AV.ZZEventArgs;
			ZZVIEW_STATUS_CODE			    = _UID02606AV.ZZVIEW_STATUS_CODE;
			_UID02606AM.ZZLOGON_ID = _UID02606AV.ZZLOGON_ID;
			_UID02606AV.setValue();
		}

		public override void Render(HtmlTextWriter objTextWriter)
		{
			// getValue runs before Render, so the view's state is collected before output.
			_UID02606AV.getValue();
			_UID02606AV.Render(objTextWriter);
		}
	}
}
