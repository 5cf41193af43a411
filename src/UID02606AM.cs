/*
 * Business logic for one maintenance screen over the ZNIPADRM table, whose rows are keyed by
 * UID_CODE, ADDRESS_DT and LOGON_ID. Initialize must run first: it copies the base class's Trans,
 * ZZLiveBlock and ZZLOGON_ID onto the helpers that every other method uses. Each public operation
 * first asks _DocsPermission for a screen-level right. It then passes its query condition through
 * _DataPermission and reports problems by appending LogisticException entries to the entity
 * instead of throwing. AddNew and Update run Verify before writing, Search returns rows as a Wxf
 * document, and Retrieves loads one row for record-by-record navigation.
 */
using System.Collections.Generic;
using Ixlelin.Framework.Business;
using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
    public class UID02606AM : BLogic
    {
        /// <summary>
        /// Tag passed to ZZTrace.Debug so trace lines from this class can be told apart.
        /// </summary>
        private const string ZFILE_NAME = "UID02606AM";
        private const string IXLELIN_EDITION = "MIN";
        /// <summary>
        /// Shared query objects reused by Verify, Update and Delete, each of which builds a fresh
        /// instance before filling it. Retrieves declares its own local retrieve object and
        /// container but still reuses the objCondition field.
        /// </summary>
        private CriteriaRetrieve objRetrieveEntity;
        private List<EntityObject> objEntityContainer;
        private Condition objCondition;
        /// <summary>
        /// These helpers are created with the instance but get their transaction and logon only in
        /// Initialize. objDefault gets its UID_CODE in the constructor, so default lookups are tied
        /// to this screen code.
        /// </summary>
        private Ixlelin.Framework.ZZDefault objDefault = new Ixlelin.Framework.ZZDefault();
        /// <summary>
        /// _DataPermission holds a TABLE_NAME that callers set before asking it for conditions.
        /// Verify points it at each lookup table in turn and leaves it on the last one, which is
        /// why AddNew and Update set it back to ZNIPADRM before using it.
        /// </summary>
        private Ixlelin.Framework.ZZDataPermission _DataPermission = new Ixlelin.Framework.ZZDataPermission();
        private Ixlelin.Framework.ZZDocsPermission _DocsPermission = new Ixlelin.Framework.ZZDocsPermission();
        private Ixlelin.Framework.ZZSetting _Setting = new Ixlelin.Framework.ZZSetting();
        private Ixlelin.Framework.Util.XConvert _Convert = new Ixlelin.Framework.Util.XConvert();
        public UID02606AM()
        {
            // Screen code that objDefault uses when Default resolves field defaults.
            objDefault.UID_CODE = "UID02606A";
        }

        /// <summary>
        /// Must be called after the base class has Trans, ZZLiveBlock and ZZLOGON_ID and before any
        /// other method, because the helpers use the copies made here rather than the base class
        /// values.
        /// </summary>
        public void Initialize()
        {
            objDefault.ZZLiveBlock = ZZLiveBlock;
            objDefault.Trans = Trans;
            objDefault.ZZLOGON_ID = ZZLOGON_ID;

            _Convert.ZZLiveBlock = ZZLiveBlock;
            _Convert.Trans = Trans;

            _DataPermission.ZZLiveBlock = ZZLiveBlock;
            _DataPermission.Trans = Trans;
            // Loads this user's data access rights for ZNIPADRM once up front. AddNew repeats the
            // call before reading ACCESS_AUTH, because TABLE_NAME may have changed in between.
            _DataPermission.TABLE_NAME = "ZNIPADRM";
            _DataPermission.ZZLOGON_ID = ZZLOGON_ID;
            _DataPermission.DataAccessRight();

            _DocsPermission.ZZLiveBlock = ZZLiveBlock;
            _DocsPermission.Trans = Trans;

            _Setting.ZZLOGON_ID = ZZLOGON_ID;
            _Setting.Trans = Trans;
        }

        // *********************************************************************
        // 公用事件
        // *********************************************************************
        // *******************************************************
        // 檢查資料的正確性
        // *******************************************************
        public UID02606AE Verify(UID02606AE _Entity)
        {
            // Trim runs before the emptiness checks, so UID_CODE, ADDRESS_DT and LOGON_ID must not
            // be null on entry or this throws; the other fields are checked as given.
            _Entity.UID_CODE = _Entity.UID_CODE.Trim();
            _Entity.ADDRESS_DT = _Entity.ADDRESS_DT.Trim();
            _Entity.LOGON_ID = _Entity.LOGON_ID.Trim();
            // 必要檢查
            if (Util.IsNullOrEmpty(_Entity.UID_CODE))
            {
                // The missing-field checks only record a DataMiss entry and carry on, so one call
                // can report every absent field at once. The lookups below still run for the
                // fields that are present.
                _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.ROLE_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("ROLE_CODE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.LOGON_ID))
            {
                _Entity.Exceptions.Add(new LogisticException("LOGON_ID", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.ACCESS_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("ACCESS_CODE", "DataMiss", ""));
            }
            if (Util.IsNullOrEmpty(_Entity.IP_ADDRESS))
            {
                _Entity.Exceptions.Add(new LogisticException("IP_ADDRESS", "DataMiss", ""));
            }
            
            // UID_CODE
            if (!Util.IsNullOrEmpty(_Entity.UID_CODE))
            {
                // Looks up UID_CODE in ZUPRGHDM, fetching at most one row. The condition is handed
                // to _DataPermission.AccessCondition with TABLE_NAME set to that table before the
                // query runs.
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.ZUPRGHDMEntity));
                objRetrieveEntity.Top = 1;        
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("UID_CODE", _Entity.UID_CODE);
                _DataPermission.TABLE_NAME = "ZUPRGHDM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataNotFd", _Entity.UID_CODE));
                }
                else
                {
                    // A row that comes back but is not Verified also counts as not found. When it
                    // is Verified, its stored UID_CODE replaces the input, so the entity carries
                    // the value exactly as held in ZUPRGHDM.
                    Ixlelin.Entity.ZUPRGHDMEntity cEntity = (Ixlelin.Entity.ZUPRGHDMEntity)objEntityContainer[0];
                    if (cEntity.Verified)
                    {
                        _Entity.UID_CODE = cEntity.UID_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataNotFd", _Entity.UID_CODE));
                    }
                }
            }
            
            // ROLE_CODE
            if (!Util.IsNullOrEmpty(_Entity.ROLE_CODE))
            {
                // Same pattern as the UID_CODE lookup, against ZNROLETM keyed by ROLE_CODE.
                // ROLE_CODE is not trimmed first, so any surrounding spaces take part in the
                // match.
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.ZNROLETMEntity));
                objRetrieveEntity.Top = 1;        
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("ROLE_CODE", _Entity.ROLE_CODE);
                _DataPermission.TABLE_NAME = "ZNROLETM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("ROLE_CODE", "DataNotFd", _Entity.ROLE_CODE));
                }
                else
                {
                    Ixlelin.Entity.ZNROLETMEntity cEntity = (Ixlelin.Entity.ZNROLETMEntity)objEntityContainer[0];
                    if (cEntity.Verified)
                    {
                        _Entity.ROLE_CODE = cEntity.ROLE_CODE;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("ROLE_CODE", "DataNotFd", _Entity.ROLE_CODE));
                    }
                }
            }
            
            // LOGON_ID
            if (!Util.IsNullOrEmpty(_Entity.LOGON_ID))
            {
                // Same pattern again, checking LOGON_ID against ZNUSERTM. After this block
                // _DataPermission.TABLE_NAME stays at ZNUSERTM, whether or not the user exists.
                objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.ZNUSERTMEntity));
                objRetrieveEntity.Top = 1;        
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("LOGON_ID", _Entity.LOGON_ID);
                _DataPermission.TABLE_NAME = "ZNUSERTM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("LOGON_ID", "DataNotFd", _Entity.LOGON_ID));
                }
                else
                {
                    Ixlelin.Entity.ZNUSERTMEntity cEntity = (Ixlelin.Entity.ZNUSERTMEntity)objEntityContainer[0];
                    if (cEntity.Verified)
                    {
                        _Entity.LOGON_ID = cEntity.LOGON_ID;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("LOGON_ID", "DataNotFd", _Entity.LOGON_ID));
                    }
                }
            }
            
            // The same instance that came in is returned: trimmed, possibly holding the stored
            // codes, and with any new exceptions appended. Exceptions already on the entity are
            // never cleared here.
            return _Entity;
        }
        /// <summary>
        /// Returns a new list, but the entities in it are the input objects, each changed in place
        /// by the single-entity Verify. Order matches the input, and an empty list gives an empty
        /// list.
        /// </summary>
        public List<UID02606AE> Verify(List<UID02606AE> _Entitys)
        {
            List<UID02606AE> objEntitys = new List<UID02606AE>();
            foreach (UID02606AE _Entity in _Entitys)
            {
               objEntitys.Add(Verify(_Entity));
            }
            return objEntitys;            
        }
        /// <summary>
        /// 取得預設值
        /// </summary>
        public UID02606AE Default(UID02606AE _Entity)
        {
            // Each field is replaced by whatever objDefault.getDefault returns for that column
            // name, given the field's current value.
            _Entity.UID_CODE = objDefault.getDefault("UID_CODE", _Entity.UID_CODE);
            _Entity.ADDRESS_DT = objDefault.getDefault("ADDRESS_DT", _Entity.ADDRESS_DT);
            _Entity.ROLE_CODE = objDefault.getDefault("ROLE_CODE", _Entity.ROLE_CODE);
            _Entity.LOGON_ID = objDefault.getDefault("LOGON_ID", _Entity.LOGON_ID);
            _Entity.ACCESS_CODE = objDefault.getDefault("ACCESS_CODE", _Entity.ACCESS_CODE);
            _Entity.IP_ADDRESS = objDefault.getDefault("IP_ADDRESS", _Entity.IP_ADDRESS);
            _Entity.ORDINAL = objDefault.getDefault("ORDINAL", _Entity.ORDINAL);
          
            return _Entity;
        }

        /// <summary>
        /// Same in-place behaviour as the list form of Verify: a new list holding the same entity
        /// objects.
        /// </summary>
        public List<UID02606AE> Default(List<UID02606AE> _Entitys)
        {
            List<UID02606AE> objEntitys = new List<UID02606AE>();
            foreach (UID02606AE _Entity in _Entitys)
            {
               objEntitys.Add(Default(_Entity));
            }
            return objEntitys;            
        }
        #region " * 順序需依照此開始 "
        /// *********************************************************************
        /// QUERY 事件
        /// *********************************************************************
        /// <summary>
        /// 依查詢條件傳回 Wxf 字串
        /// </summary>
        /// <param name="objEventArgs"></param>
        /// <returns></returns>
        public UID02606AE Search(XEventArgs objEventArgs, UID02606AE _Entity)
        {
            // Screen-level check for the ACCESS right on UID02606A. Without it the entity comes
            // back with NotAccessRight, no query runs and Wxf is left untouched.
            if (! _DocsPermission.AccessRight("UID02606A", ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02606A", "NotAccessRight", ""));
                return _Entity;
            }

            // Properties are assigned before Process, which reads the named definition into
            // oZZQLite. Restrict is Top plus one, so a page size of 20 allows 21 rows, and the
            // same limit is passed to objRow.Top.
            Ixlelin.Framework.ZZSQLStatement objSQLStatement = new Ixlelin.Framework.ZZSQLStatement();

            objSQLStatement.Trans = Trans;
            objSQLStatement.UID_CODE = "UID02606A";
            objSQLStatement.ZZLiveBlock = ZZLiveBlock;
            // 多查一筆
            objSQLStatement.Restrict = objEventArgs.Top + 1;

            // 讀取 QID02606A.XML
            objSQLStatement.Process("QID02606A");

            // 取得 SQLStatement
            Ixlelin.Framework.ZZQLite objZQLite = objSQLStatement.oZZQLite;
            // 讀取 QUERY 的條件
            // 第一個 table(參照表)的 Position
            objZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);

            // 第二個 table(參照表)的 Position
            objZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);

            // 第三個 table(參照表)的 Position
            objZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);

            // Runs after all three where clauses are added and before SQLStatement is read, so
            // every T/V pair from the event data is part of the query text.
            objZQLite.Make();

            // 查詢資料庫
            Dot.StreamObject.QueryRows objRow = new Dot.StreamObject.QueryRows(Trans);
            // objRow is read forward only, with MoveNext until EOF, and is closed after the loop.
            objRow.CommandText = objZQLite.SQLStatement;
            objRow.Top = objSQLStatement.Restrict;
            objRow.Open();
            // 建立 Wxf 檔
            Dot.StreamObject.Wxf objWxf = new Dot.StreamObject.Wxf();
            // The Wxf document is built in two phases. First a declaration section lists every
            // attribute mapping and is closed by XDeclareFinal; then one record is added per
            // database row through AddNew and Update.
            objWxf.XDeclareStart();

            #region " Declare "
            foreach (Dot.StreamObject.AttributeMapping objXAM in objZQLite.AttributeMappings)
            {
                objWxf.XDeclare(objXAM);
            }
            objWxf.XDeclareFinal();
            #endregion

            #region " 資料 "
            // _ZZCOLUMN is reused for every column of every row. getDefault is called with the
            // mapping's table and column before PK_COLUMN_BIT is read, so the flag always
            // describes the current column.
            Ixlelin.Framework.ZZCOLUMN  _ZZCOLUMN = new Ixlelin.Framework.ZZCOLUMN();
            _ZZCOLUMN.Trans = Trans;            
            
            string PK_PARA;

            while (!objRow.EOF)
            {
                // Init PK_PARA
                PK_PARA = "";
                objWxf.AddNew();
                // Row values are read by position, so the column order of the generated SELECT
                // must match the order of AttributeMappings. intI advances once per mapping.
                int intI = 0;
                foreach (Dot.StreamObject.AttributeMapping objXAM in objZQLite.AttributeMappings)
                {
                    object objRowObject = objRow[intI];
                    objWxf[objXAM.Name] = objRowObject;

                    _ZZCOLUMN.getDefault(objXAM.TableName, objXAM.ColumnName);
                    if (_ZZCOLUMN.PK_COLUMN_BIT)
                    {
                        // PK_PARA joins the Base64 text of "column=value" for each key column with
                        // a bar. For example, key columns UID_CODE=U1 and LOGON_ID=L1 give
                        // Base64("UID_CODE=U1")|Base64("LOGON_ID=L1"). Encoding each part first
                        // stops a bar inside a value from being read as a separator.
                        if (PK_PARA != "")
                        {
                            PK_PARA += "|";
                        }

                        PK_PARA += Ixlelin.Framework.Util.ZZGeneral.Base64Encoder(objXAM.ColumnName + "=" + objRowObject);
                    }

                    intI++;
                }

                // Each record carries its own key string, rebuilt from empty for every row; a row
                // with no key columns gets an empty PK_DATA.
                objWxf.PK_DATA = PK_PARA;
                objWxf.Update();
                objRow.MoveNext();
            }
            objRow.Close();
            #endregion
            // 資料放置到 WxfDoc
            _Entity.Wxf = objWxf;

            // Search never fills the entity's field values; its only result is the Wxf document
            // placed on _Entity.Wxf.
            return _Entity;
        }
        #endregion

        #region " * 順序需依照此開始 "
        /// *********************************************************************
        /// RETRIEVE 事件
        /// *********************************************************************
        public UID02606AE Retrieves(XEventArgs objEventArgs, UID02606AE _Entity)
        {
            // Same screen-level ACCESS check as Search, returning before any query is built.
            if (!_DocsPermission.AccessRight("UID02606A", ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02606A", "NotAccessRight", ""));
                return _Entity;
            }

            // This local retrieve object shadows the field of the same name. Top comes straight
            // from the event args.
            CriteriaRetrieve objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.ZNIPADRMEntity));

            objRetrieveEntity.Top = objEventArgs.Top;

            objCondition = objRetrieveEntity.NewCondition();

            // The ZZOrderByAsc setting sets the direction of the ADDRESS_DT ordering for every
            // button below.
            bool blnOrderByAsc = _Setting.getBoolean("ZZOrderByAsc", "YES");

            Condition objSubCondition;

            // 判斷要傳回的資料是否為陣列
            List<Ixlelin.Entity.ZNIPADRMEntity> objEntityContainer;

            // Only the first row of the result is used later, so each case orders the rows so that
            // the wanted record comes first. With ascending order and a current ADDRESS_DT of D5,
            // NEXT asks for ADDRESS_DT > D5 ascending and gets D6, and PREV asks for < D5
            // descending and gets D4. FIRST gets the lowest value, and LAST, ordered the other
            // way, the highest.
            switch (objEventArgs.UDEF_CODE)
            {

                // FIRST BUTTON
                case "FIRST":
                    objRetrieveEntity.OrderBy("ADDRESS_DT", blnOrderByAsc);
                    break;

                // LAST BUTTON
                case "LAST":
                    objRetrieveEntity.OrderBy("ADDRESS_DT", !blnOrderByAsc);
                    break;

                // NEXT BUTTON
                case "NEXT":
                    // NEXT starts from P_DATA when it is set and otherwise from the entity's
                    // ADDRESS_DT. The check compares with "" directly, so a null P_DATA takes the
                    // else branch.
                    if (_Entity.P_DATA == "")
                    {
                        if (blnOrderByAsc)
                        {
                            objCondition.GreaterThan("ADDRESS_DT", _Entity.ADDRESS_DT);
                        }
                        else
                        {
                            objCondition.LessThan("ADDRESS_DT", _Entity.ADDRESS_DT);
                        }
                    }
                    else
                    {
                        if (blnOrderByAsc)
                        {
                            objCondition.GreaterThan("ADDRESS_DT", _Entity.P_DATA);
                        }
                        else
                        {
                            objCondition.LessThan("ADDRESS_DT", _Entity.P_DATA);
                        }
                    }
                    objRetrieveEntity.OrderBy("ADDRESS_DT", blnOrderByAsc);
                    break;

                // PREV BUTTON
                case "PREV":
                    // PREV always starts from ADDRESS_DT and ignores P_DATA.
                    if (blnOrderByAsc)
                    {
                        objCondition.LessThan("ADDRESS_DT", _Entity.ADDRESS_DT);
                    }
                    else
                    {
                        objCondition.GreaterThan("ADDRESS_DT", _Entity.ADDRESS_DT);
                    }
                    objRetrieveEntity.OrderBy("ADDRESS_DT", !blnOrderByAsc);
                    break;
                
                // CANCEL 
                case "CANCEL":
                    // CANCEL applies no filter and reloads the first record in the current order.
                    objRetrieveEntity.OrderBy("ADDRESS_DT", blnOrderByAsc);                
                break;
            
                // LOOKUP 
                case "LOOKUP":
                    // Traces the raw lookup inputs under this class's file tag before they are
                    // used.
                    Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME..." + "[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                    Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA..." + "[" + objEventArgs.Data["LOOKUP_DATA"]);

                    string strLOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                    string strLOOKUP_DATA = objEventArgs.Data["LOOKUP_DATA"];

                    // LOOKUP_COLUMN_NAME may list several columns separated by semicolons. With
                    // one more semicolon appended, "A;B" becomes "A;B;" and splits into A, B and
                    // an empty last entry.
                    strLOOKUP_COLUMN_NAME = strLOOKUP_COLUMN_NAME + ";";

                    string[] strLookupColumns = strLOOKUP_COLUMN_NAME.Split(';');

                    for (int intI = 0; intI < strLookupColumns.Length; intI++)
                    {
                        string strData = strLookupColumns[intI];

                        // When the event data holds more than one entry, each column's expression
                        // goes into its own sub-condition created from objCondition. Otherwise
                        // every expression is added straight onto objCondition.
                        if (objEventArgs.Data.Count > 1)
                        {
                            objSubCondition = objCondition.NewCondition();
                            objSubCondition.Expression(strData, strLOOKUP_DATA );
                        }
                        else
                        {
                            objCondition.Expression(strData, strLOOKUP_DATA );
                        }
                    }

                    objRetrieveEntity.OrderBy("ADDRESS_DT", blnOrderByAsc);                
                break;

                // ACTIVETAB 
                case "ACTIVETAB":
                // ACTIVETAB and the default case filter only on the key fields that are non-empty.
                // An entity with all three keys empty therefore matches every permitted row and
                // gets the first one by ADDRESS_DT.
                if (_Entity.UID_CODE != "")
                {
                    objCondition.Equals("UID_CODE", _Entity.UID_CODE);
                }
                
                if (_Entity.ADDRESS_DT != "")
                {
                    objCondition.Equals("ADDRESS_DT", _Entity.ADDRESS_DT);
                }
                
                if (_Entity.LOGON_ID != "")
                {
                    objCondition.Equals("LOGON_ID", _Entity.LOGON_ID);
                }
                
                objRetrieveEntity.OrderBy("ADDRESS_DT", blnOrderByAsc);
                break;

                // DEFAULT 
                default:
                if (_Entity.UID_CODE != "")
                {
                    objCondition.Equals("UID_CODE", _Entity.UID_CODE);
                }
                
                if (_Entity.ADDRESS_DT != "")
                {
                    objCondition.Equals("ADDRESS_DT", _Entity.ADDRESS_DT);
                }
                
                if (_Entity.LOGON_ID != "")
                {
                    objCondition.Equals("LOGON_ID", _Entity.LOGON_ID);
                }
                                
                objRetrieveEntity.OrderBy("ADDRESS_DT", blnOrderByAsc);
                break;
            }
            
            #region " 權限檢查 "
            // The case-specific filters are passed through AccessCondition using whatever
            // TABLE_NAME _DataPermission holds at this point. Initialize sets that to ZNIPADRM and
            // Verify changes it.
            _DataPermission.AccessCondition(objCondition);            
            #endregion

            objEntityContainer = Trans.RetrieveEntitys<Ixlelin.Entity.ZNIPADRMEntity>(objRetrieveEntity);

            Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...123456..." + "[" + objEntityContainer.Count);
            // Empty results are reported per button: NEXT gives DataEOF, PREV gives DataBOF, and
            // FIRST or LAST give DataBlank. These cases return at once, so the entity keeps its
            // previous values.
            if (objEntityContainer.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
            {
                _Entity.Exceptions.Add(new LogisticException("ADDRESS_DT", "DataEOF", "DataEOF"));
                return _Entity;
            }
            else if (objEntityContainer.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
            {
                _Entity.Exceptions.Add(new LogisticException("ADDRESS_DT", "DataBOF", "DataBOF"));
                return _Entity;
            }
            else if (objEntityContainer.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
            {
                _Entity.Exceptions.Add(new LogisticException("ADDRESS_DT", "DataBlank", "DataBlank"));
                return _Entity;
            }
            else if (objEntityContainer.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
            {
                
            }
            else if (objEntityContainer.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
            {
                
            }			
            else if (objEntityContainer.Count == 0)
            {
                // LOOKUP and ACTIVETAB with no match leave the entity as it was, with no
                // exception. Of the remaining codes, only CANCEL marks the entity Verified, even
                // though nothing was loaded.
                switch (objEventArgs.UDEF_CODE)
                {
                    case "CANCEL": 
                    _Entity.DATA_STATUS_CODE = "Verified";
                    break;
                }
            }
            else
            {
				// Only the first row is used, even if Top allowed more. It overwrites every key
				// and data field plus the audit and security fields, with dates turned into
				// strings by _Convert.
				Ixlelin.Entity.ZNIPADRMEntity objEntity = objEntityContainer[0];
                Dot.StreamObject.ZZTrace.IXLELIN_DEBUG_LOG = true;

                _Entity.UID_CODE = objEntity.UID_CODE;
                _Entity.ADDRESS_DT = objEntity.ADDRESS_DT;
                _Entity.ROLE_CODE = objEntity.ROLE_CODE;
                _Entity.LOGON_ID = objEntity.LOGON_ID;
                _Entity.ACCESS_CODE = objEntity.ACCESS_CODE;
                _Entity.IP_ADDRESS = objEntity.IP_ADDRESS;
                _Entity.ORDINAL = objEntity.ORDINAL;
                _Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
                _Entity.UZADD_USER = objEntity.ZADD_USER;
                _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
                _Entity.UZCHG_USER = objEntity.ZCHG_USER;
                _Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;
                _Entity.USECURITY_RIGHT = objEntity.ZSECURITY_RIGHT;
                _Entity.DATA_STATUS_CODE = "Verified";                    
            }
            return _Entity;
        }
        #endregion

        #region " * 順序需依照此開始 "
        /// *********************************************************************
        /// ADDNEW 事件
        /// *********************************************************************
        public UID02606AE AddNew(UID02606AE _Entity)
        {
            // Check ADDNEW RIGHT
            if (!_DocsPermission.AccessRight("UID02606A", ZZLOGON_ID, "ADDNEW"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02606A", "NotAddnewRight", ""));
                return _Entity;
            }

            // ATVT_CODE is set before Verify, so the entity records the action even when
            // verification fails and the call returns early.
            _Entity.ATVT_CODE = "ADDNEW";
            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            Ixlelin.Entity.ZNIPADRMEntity objEntity = new Ixlelin.Entity.ZNIPADRMEntity();

            // 建立關鍵檔 UID02606A
            Ixlelin.Framework.ZZHDKeyLib objHDKeyLib = new Ixlelin.Framework.ZZHDKeyLib();

            objHDKeyLib.Trans = Trans;
            objHDKeyLib.PREFIX_CODE = "UID02606A";
            // ZZHDKeyLib with prefix UID02606A produces DT_NO, which always replaces any
            // ADDRESS_DT the caller sent, so a new row never keeps a caller-chosen ADDRESS_DT.
            objHDKeyLib.Process();
            _Entity.ADDRESS_DT = objHDKeyLib.DT_NO;

            objEntity.UID_CODE = _Entity.UID_CODE;
            objEntity.ADDRESS_DT = _Entity.ADDRESS_DT;
            objEntity.LOGON_ID = _Entity.LOGON_ID;
            // The generated key is looked up before the insert. A Verified hit means a row with
            // this UID_CODE, ADDRESS_DT and LOGON_ID already exists, so the add stops with
            // DataExist and nothing is saved. Otherwise the same objEntity is reused for the
            // insert.
            Trans.RetrieveEntity(objEntity);
            if (objEntity.Verified)
            {
                _Entity.Exceptions.Add(new LogisticException("ADDRESS_DT", "DataExist", _Entity.ADDRESS_DT));
                return _Entity;
            }
            // The creation stamp uses the local clock of the machine running this code and the
            // logon held by this business object.
            objEntity.ZADD_DATE = System.DateTime.Now;
            objEntity.ZADD_USER = ZZLOGON_ID;
            #region " 權限存取 "
            // TABLE_NAME is set back to ZNIPADRM because Verify left it on a lookup table.
            // DataAccessRight then refreshes ACCESS_AUTH, whose six security codes and right value
            // are stamped on the new row.
            _DataPermission.TABLE_NAME = "ZNIPADRM";
            _DataPermission.DataAccessRight();
            objEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
            objEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
            objEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
            objEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
            objEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
            objEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
            objEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
            #endregion
            // Echoes the audit and security values back to the caller. ZCHG_DATE and ZCHG_USER are
            // whatever a fresh entity holds, since nothing sets them on insert.
            _Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
            _Entity.UZADD_USER = objEntity.ZADD_USER;
            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
            _Entity.UZCHG_USER = objEntity.ZCHG_USER;
            _Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;
            _Entity.USECURITY_RIGHT = objEntity.ZSECURITY_RIGHT;

            objEntity.UID_CODE = _Entity.UID_CODE;
            objEntity.ADDRESS_DT = _Entity.ADDRESS_DT;
            objEntity.ROLE_CODE = _Entity.ROLE_CODE;
            objEntity.LOGON_ID = _Entity.LOGON_ID;
            objEntity.ACCESS_CODE = _Entity.ACCESS_CODE;
            objEntity.IP_ADDRESS = _Entity.IP_ADDRESS;
            objEntity.ORDINAL = _Entity.ORDINAL;

            // DATA_STATUS_CODE becomes Verified only once SaveChanges has returned without
            // throwing.
            Trans.SaveChanges(objEntity);
            _Entity.DATA_STATUS_CODE = "Verified";
            return _Entity;
        }
        #endregion

        #region " * 順序需依照此開始 "
        /// *********************************************************************
        /// UPDATE 事件
        /// *********************************************************************
        public UID02606AE Update(UID02606AE _Entity)
        {
            // Check UPDATE Right
            if (!_DocsPermission.AccessRight("UID02606A", ZZLOGON_ID, "UPDATE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02606A", "NotUpdateRight", ""));
                return _Entity;
            }

            _Entity.ATVT_CODE = "UPDATE";
            #region " 必要輸入檢查 "
            // The key-field checks collect DataMiss entries instead of returning, and Verify then
            // adds its own. All problems therefore come back together, and nothing is read or
            // written if any exist.
            if (_Entity.UID_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataMiss", ""));
            }
            if (_Entity.ADDRESS_DT == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ADDRESS_DT", "DataMiss", ""));
            }
            if (_Entity.LOGON_ID == "")
            {
                _Entity.Exceptions.Add(new LogisticException("LOGON_ID", "DataMiss", ""));
            }

            #endregion

            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            // The row is found by its full key of UID_CODE, ADDRESS_DT and LOGON_ID. Because these
            // same values are written back below, Update changes only the non-key fields.
            objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.ZNIPADRMEntity));
            objCondition = objRetrieveEntity.NewCondition();

            objCondition.Equals("UID_CODE", _Entity.UID_CODE);
            objCondition.Equals("ADDRESS_DT", _Entity.ADDRESS_DT);
            objCondition.Equals("LOGON_ID", _Entity.LOGON_ID);
            
            #region " 權限檢查 "
            // UpdateCondition is applied to the lookup only after TABLE_NAME is reset to ZNIPADRM,
            // since Verify left it on ZNUSERTM.
            _DataPermission.TABLE_NAME = "ZNIPADRM";
            _DataPermission.UpdateCondition(objCondition);
            #endregion

            // RetrieveEntity may yield null or an unverified entity; both lead to DataNotFd on
            // ADDRESS_DT, and nothing is saved.
            EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity);

            if (objEntity != null)
            {
                Ixlelin.Entity.ZNIPADRMEntity Entity = (Ixlelin.Entity.ZNIPADRMEntity)objEntity;
                if (Entity.Verified)
                {
                    // Only the change stamp is set here. The ZADD and security fields stay as
                    // stored and are echoed back after the save.
                    Entity.ZCHG_DATE = System.DateTime.Now;
                    Entity.ZCHG_USER = ZZLOGON_ID;

                    Entity.UID_CODE = _Entity.UID_CODE;
                    Entity.ADDRESS_DT = _Entity.ADDRESS_DT;
                    Entity.ROLE_CODE = _Entity.ROLE_CODE;
                    Entity.LOGON_ID = _Entity.LOGON_ID;
                    Entity.ACCESS_CODE = _Entity.ACCESS_CODE;
                    Entity.IP_ADDRESS = _Entity.IP_ADDRESS;
                    Entity.ORDINAL = _Entity.ORDINAL;
                    Trans.SaveChanges(Entity);
                    _Entity.UZADD_DATE = _Convert.ToDateTimeString(Entity.ZADD_DATE);
                    _Entity.UZADD_USER = Entity.ZADD_USER;
                    _Entity.UZCHG_DATE = _Convert.ToDateTimeString(Entity.ZCHG_DATE);
                    _Entity.UZCHG_USER = Entity.ZCHG_USER;
                    _Entity.USECURITY_CODE1 = Entity.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = Entity.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = Entity.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = Entity.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = Entity.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = Entity.ZSECURITY_CODE6;
                    _Entity.USECURITY_RIGHT = Entity.ZSECURITY_RIGHT;
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("ADDRESS_DT", "DataNotFd", ""));
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("ADDRESS_DT", "DataNotFd", ""));
            }



            return _Entity;
        }
        #endregion

        #region " * 順序需依照此開始 "
        /// *********************************************************************
        /// DELETE 事件
        /// *********************************************************************
        public UID02606AE Delete(UID02606AE _Entity)
        {
            // Check DELETE Right
            if (!_DocsPermission.AccessRight("UID02606A", ZZLOGON_ID, "DELETE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02606A", "NotDeleteRight", ""));
                return _Entity;
            }

            // Unlike Update, each missing key field returns at once, so only the first missing one
            // is reported, and Verify is not run.
            _Entity.ATVT_CODE = "DELETE";
            // 必要輸入
            if (_Entity.UID_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataMiss", ""));
                return _Entity;
            }
            if (_Entity.ADDRESS_DT == "")
            {
                _Entity.Exceptions.Add(new LogisticException("ADDRESS_DT", "DataMiss", ""));
                return _Entity;
            }
            if (_Entity.LOGON_ID == "")
            {
                _Entity.Exceptions.Add(new LogisticException("LOGON_ID", "DataMiss", ""));
                return _Entity;
            }

            objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.ZNIPADRMEntity));
            objCondition = objRetrieveEntity.NewCondition();

            objCondition.Equals("UID_CODE", _Entity.UID_CODE);
            objCondition.Equals("ADDRESS_DT", _Entity.ADDRESS_DT);
            objCondition.Equals("LOGON_ID", _Entity.LOGON_ID);
            
            #region " 權限檢查 "
            // The key condition is passed through _DataPermission.DeleteCondition before the row
            // is read.
            _DataPermission.DeleteCondition(objCondition);
            #endregion

            EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity);

            if (objEntity != null)
            {
                if (objEntity.Verified)
                {
                   // A found, Verified row is removed. On success the entity comes back with no
                   // DATA_STATUS_CODE set, so callers can tell success only from an empty
                   // Exceptions list.
                   Trans.DeleteEntity(objEntity);
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("ADDRESS_DT", "DataNotFd", ""));
                    return _Entity;
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("ADDRESS_DT", "DataNotFd", ""));
            }

            return _Entity;
        }
        #endregion

        #region " * 順序需依照此開始 "
        /// *********************************************************************
        /// UserDefine 事件
        /// *********************************************************************
        public UID02606AE UserDefine(XEventArgs objEventArgs, UID02606AE _Entity)
        {
            // UserDefine has no custom actions and returns the entity exactly as received.
            return _Entity;
        }
        #endregion
    }
}
