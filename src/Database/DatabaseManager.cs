/*
 * Opens one SQL Server connection per query and runs text queries, either as reads that fill
 * DataTables or as writes inside a transaction. Each Execute method calls Connect, which first
 * tears down any existing connection through dbClose and then opens a fresh SqlConnection from the
 * stored connection string with a state-change handler attached. Reads run a command from that
 * connection through a SqlDataAdapter. Writes get a command bound to a new transaction from
 * BeginTransaction and commit it through EndTransaction. ConnectionString must be set before any
 * Execute call, and results come back as integer codes with 0 meaning success.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using System.Diagnostics;

using ERPManager.Common.Data;


namespace ERPManager.Database{
    public class DatabaseManager
    {
        /// <summary>
        /// The connection shared by every method here. Connect replaces it and dbClose sets it to
        /// null, so it only refers to an open connection between a successful Connect and the next
        /// Connect or dbClose.
        /// </summary>
        public DbConnection _dbCon;

        /// <summary>
        /// Connect reads this every time it opens a connection, and an empty value also keeps the
        /// state-change handler from retrying.
        /// </summary>
        public string _sConnString = string.Empty;

        public string ConnectionString
        {
            get { return _sConnString;  }
            set { _sConnString = value; }
        }

        

        /// <summary>
        /// Returns 0 once the new connection is open, or -99 if creating or opening it throws; the
        /// exception is only traced.
        /// </summary>
        public int Connect()
        {
            try
            {
                // Dropping the old connection first means repeated calls never leave more than one
                // connection held by this instance, but any work still pending on it is lost.
                dbClose();

                _dbCon                  = new SqlConnection();
                _dbCon.ConnectionString = _sConnString;
                // The handler is attached before Open so that the transition to Open is traced.
                _dbCon.StateChange      += new StateChangeEventHandler(_dbCon_StateChange);
                _dbCon.Open();
                
            }
            catch (Exception ex)
            {
                Trace.WriteLine("DB Connecting Error "+ex.ToString());
                return -99;
            }

            return 0;
        }

        /// <summary>
        /// On a Closed transition that dbClose did not make, with a non-empty connection string,
        /// this calls Connect, which itself disposes the current connection first.
        /// </summary>
        public void _dbCon_StateChange(object sender, StateChangeEventArgs e)
        {
            // Only Open and Closed are handled; other states pass through with no effect.
            if (e.CurrentState == ConnectionState.Open)
            {
                Trace.WriteLine("Connect is Connected..."+ DateTime.Now.ToString());
            }
            else
            if (e.CurrentState == ConnectionState.Closed)
            {
                
                Trace.WriteLine("Disconnected...");
                {
                    // dbClose detaches this handler before Close, so only a close it did not make
                    // enters the retry branch.
                    if (_dbCon != null)
                        if (!string.IsNullOrEmpty(_sConnString))
                        {
                            Trace.WriteLine("Retry Connection..." + DateTime.Now.ToString());
                            // The return code of Connect is ignored here, so a failed reconnect
                            // shows up only in the trace.
                            Connect();
                        }
                }
            }
            
        }

        /// <summary>
        /// Can be called repeatedly; once _dbCon is null it does nothing.
        /// </summary>
        public void dbClose()
        {
            if (_dbCon != null)
            {
                // Removing a newly built delegate works because delegate equality compares target
                // and method, so this removes the handler that Connect attached.
                _dbCon.StateChange -= new StateChangeEventHandler(_dbCon_StateChange);
                if (_dbCon.State == System.Data.ConnectionState.Open)
                    _dbCon.Close();
                _dbCon.Dispose();
                _dbCon = null;

                // The SessionERP._dbconnect field is also cleared every time a connection is torn
                // down.
                ERPManager.Global.SessionERP._dbconnect = null;
            }
        }

        /// <summary>
        /// Fills dtOut from the first result set of szQuery. It returns -1 when Connect fails and
        /// -9 when building the command or Fill throws, and dtOut is null in both cases.
        /// </summary>
        public int ExecuteReader(
                           string szQuery,
                           out DataTable dtOut
                            )
        {

            DbCommand dbCmd             = null;
            DbDataAdapter dbAdapter     = null;
            try
            {
                // The out parameter is set first so that the early -1 return leaves it null.
                dtOut       = null;

                if (Connect() != 0)
                {
                    Trace.WriteLine("DB Connect Failure...ReConnect Please!");
                    return -1;
                }

                dbCmd                   = _dbCon.CreateCommand();
                // The timeout is in seconds: 60 for reads, compared with 3000 for the writes in
                // ExecuteNonQuery.
                dbCmd.CommandTimeout    = 60;
                dbCmd.CommandText       = szQuery;
                dbAdapter               = new SqlDataAdapter();
                dbAdapter.SelectCommand = dbCmd;

                dtOut = new DataTable();
                dbAdapter.Fill(dtOut);
                return 0;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("DB Query Searching Error..." + ex.ToString());
                dtOut =  null;
                return -9;
            }
            finally
            {
                // Errors while disposing are only traced, so they cannot replace the return value
                // already chosen.
                try
                {
                    if (dbCmd != null)
                        dbCmd.Dispose();
                    if (dbAdapter != null)
                        dbAdapter.Dispose();

                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Close Processing Error "+ex.ToString());
                }
            }
        }


        /// <summary>
        /// Execute One Query and Get Two Result Tables
        /// </summary>
        /// <param name="szQuery">Query</param>
        /// <param name="dtOut">First Returned Result Table</param>
        /// <param name="dtOut2">Second Returned Result Table</param>
        /// <returns>Success (or) Failure Return Code</returns>
        public int ExecuteReader(
                    string szQuery,
                    out DataTable dtOut, out DataTable dtOut2
                     )
        {

            DbCommand dbCmd = null;
            DbDataAdapter dbAdapter = null;
            try
            {
                dtOut   = null;
                dtOut2   = null;
                

                if (Connect() != 0)
                {
                    Trace.WriteLine("DB Connect Failure...ReConnect Please!");
                    return -1;
                }

                dbCmd = _dbCon.CreateCommand();
                dbCmd.CommandTimeout = 60;
                dbCmd.CommandText = szQuery;
                dbAdapter = new SqlDataAdapter();
                dbAdapter.SelectCommand = dbCmd;
                

                DataSet ds = new DataSet();
                // The mappings rename the default result-set names "Table" and "Table1"; the index
                // reads below take the first two tables whatever they are named.
                dbAdapter.TableMappings.Add("Table","DZICUBE");
                dbAdapter.TableMappings.Add("Table1","DZICUBE_INFO");
                dbAdapter.Fill(ds);
                
                
                dtOut   = ds.Tables[0];
                // If the query returns only one result set, this index throws, and the catch sets
                // both outputs to null and returns -9.
                dtOut2  = ds.Tables[1];
                
                return 0;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("DB Query Searching Error..." + ex.ToString());
                dtOut = null;
                dtOut2 = null;
                return -9;
            }
            finally
            {
                try
                {
                    if (dbCmd != null)
                        dbCmd.Dispose();
                    if (dbAdapter != null)
                        dbAdapter.Dispose();

                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Close Processing Error " + ex.ToString());
                }
            }
        }
        /// <summary>
        /// Execute On Query
        /// </summary>
        /// <param name="szQuery">Query</param>
        /// <returns>Success (or) Failure Return Code</returns>
        public int ExecuteNonQuery(
                    string szQuery
                     )
        {
            DbCommand dbCmd = null;
            try
            {
                if (Connect() != 0)
                {
                    Trace.WriteLine("DB Connect Failure...ReConnect Please!");
                    return -1;
                }
                // TickCount is in milliseconds, so 1234 elapsed ticks divided by 1000f are traced
                // as "1.234" seconds.
                int iStartTime = Environment.TickCount;


                {
                    // BeginTransaction needs the open connection that the successful Connect just
                    // above provides.
                    dbCmd = BeginTransaction();
                    
                    dbCmd.CommandText   = szQuery;
                    dbCmd.CommandTimeout= 3000;
                    dbCmd.ExecuteNonQuery();
                    // On an exception Commit is skipped; disposing the transaction in finally rolls
                    // it back.
                    EndTransaction(dbCmd);
                }
                Trace.WriteLine(string.Format("DB 조회시간 : {0:0.000} sec", (Environment.TickCount - iStartTime) / 1000f));
                
                return 0;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("DB Query Searching Error..." + ex.ToString());
                return -9;
            }
            finally
            {
                try
                {
                    // The transaction is disposed before the command that holds it; after a
                    // completed Commit this dispose does nothing further.
                    if (dbCmd != null && dbCmd.Transaction != null)
                        dbCmd.Transaction.Dispose();
                    if (dbCmd != null)
                        dbCmd.Dispose();

                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Close Processing Error " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Execute On Query
        /// </summary>
        /// <param name="szQuery">Query</param>
        /// <param name="gdParam">Return Parameters</param>
        /// <returns>Success (or) Failure Return Code</returns>
        public int ExecuteNonQuery(
                        string szQuery,
                        out GeneralDictionary gdParam
                         )
        {
            DbCommand dbCmd = null;
            // Created before the try so the caller always receives a dictionary, even on the -1
            // path where no ReturnMsg is written.
            gdParam         = new GeneralDictionary();

            try
            {
                if (Connect() != 0)
                {
                    Trace.WriteLine("DB Connect Failure...ReConnect Please!");
                    return -1;
                }
                int iStartTime = Environment.TickCount;


                {
                    dbCmd = BeginTransaction();

                    dbCmd.CommandText = szQuery;
                    dbCmd.CommandTimeout = 3000;
                    dbCmd.ExecuteNonQuery();
                    EndTransaction(dbCmd);
                }

                // ReturnMsg is written only after the commit succeeds; the catch below replaces it
                // with the exception text.
                gdParam["ReturnMsg"] = "처리성공";
                Trace.WriteLine(string.Format("DB 조회시간 : {0:0.000} sec", (Environment.TickCount - iStartTime) / 1000f));

                return 0;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("DB Query Searching Error..." + ex.ToString());
                gdParam["ReturnMsg"] = "DB Query Searching Error..." + ex.ToString() ;
                return -9;
            }
            finally
            {
                try
                {
                    if (dbCmd != null && dbCmd.Transaction != null)
                        dbCmd.Transaction.Dispose();
                    if (dbCmd != null)
                        dbCmd.Dispose();

                }
                catch (Exception ex)
                {
                    // A failure while disposing overwrites ReturnMsg even after a success, while
                    // the method still returns 0.
                    gdParam["ReturnMsg"] = "Close Processing Error " + ex.ToString() ;
                    Trace.WriteLine("Close Processing Error " + ex.ToString());
                }
            }
        }




        /// <summary>
        /// Requires _dbCon to be open. The caller owns both the returned command and its
        /// transaction and must dispose them, as both ExecuteNonQuery overloads do in finally.
        /// </summary>
        protected DbCommand BeginTransaction()
        {
            DbCommand dbCmd     = _dbCon.CreateCommand();
            dbCmd.Transaction   = _dbCon.BeginTransaction();
            return dbCmd;
        }

        /// <summary>
        /// dbCmd must come from BeginTransaction; a command without a transaction would make this
        /// call throw.
        /// </summary>
        protected void EndTransaction(DbCommand dbCmd)
        {
            dbCmd.Transaction.Commit();
        }

    }


}
