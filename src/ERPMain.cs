/*
 * Backs up and restores the rows of ten fixed configuration tables over the shared database
 * connection. For a backup, btnBackUp_Click reads each table's column list and rows through
 * get테이블컬럼조회 and get상세정보조회 and turns them into one DELETE plus one INSERT per row, separated by
 * "\r\n | ". checkErpBackupFolder then picks the C or D folder and records the choice in erpCheck,
 * and setErp연동정보백업 writes a timestamped .txt file there. A restore runs in the other direction:
 * setErp연동정보복구 loads a chosen file into fileInfo, and setERPInfo replays its statements table by
 * table. The hidden JSON buttons follow the same path with a JSON document. Every action needs
 * dbConStat, and its messages go both to tbERPStatus and to log.txt.
 */
using ERPManager.Common.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using ERPManager.Global;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ERPManager.Common.Data;
using System.IO;
using System.Diagnostics;
using ERPManager.Database;
using System.Data.SqlClient;

namespace ERPManager
{
    public partial class ERPMain : Form
    {
        /// <summary>
        /// The C: root is checked before the D: root. The ERPBackup paths below are their
        /// subfolders, where backups are written and where the restore dialog opens.
        /// </summary>
        string insideBankPathC = @"C:\BelbevexBank\InsideBank";
        string insideBankPathD = @"D:\BelbevexBank\InsideBank";
        string erpFilePathC = @"C:\BelbevexBank\InsideBank\ERPBackup";
        string erpFilePathD = @"D:\BelbevexBank\InsideBank\ERPBackup";
        /// <summary>
        /// Holds the last backup file written or restore file chosen. set로그기록 puts log.txt in this
        /// file's folder, so this must be set before any logging call.
        /// </summary>
        string filePath = string.Empty;
        /// <summary>
        /// Text of the file chosen in setErp연동정보복구. It is empty until a file with content has been
        /// loaded, and setERPInfo and setERPJson refuse to run while it is empty.
        /// </summary>
        string fileInfo = string.Empty;
        string stConIP = "";
        private string programVersion = "1.0.0";//프로그램 버전이 증가하면 이 코드만 변경해주세요.

        /// <summary>
        /// The one DatabaseManager for the form's whole lifetime. It is handed to the connect
        /// window, wrapped by each DatabaseService and used directly to run restore SQL.
        /// </summary>
        private DatabaseManager dbm;
        /// <summary>
        /// Replaced with a new DatabaseService around dbm on every column or row query.
        /// </summary>
        private DatabaseService dsl;
        public SqlConnection con;
        /// <summary>
        /// Set to "C" or "D" only by checkErpBackupFolder. Any other value, including null before
        /// the first check, makes the backup and the restore dialog use the C: path.
        /// </summary>
        private string erpCheck;

        /// <summary>
        /// Gates every backup and restore action through chkDBConnect. Only ConnStatSet sets it to
        /// true, and only the disconnect branch of the menu handler sets it back to false.
        /// </summary>
        public bool dbConStat = false;

        /// <summary>
        /// Starts disconnected. Both panels fill panelMain, so visibility alone decides which one
        /// shows, and the notice panel shows until a connection is made.
        /// </summary>
        public ERPMain()
        {
            InitializeComponent();
            dbm = new DatabaseManager();
            this.Text = "ERP 연동설정 백업프로그램" + " - Version " + programVersion;
            this.panelERP.Visible = false;
            this.panelNotice.Visible = true;
            this.tbERPStatus.Text = "";
        }

        /// <summary>
        /// Puts the form into connected mode. It marks dbConStat, turns the menu item into a
        /// disconnect command, shows the connection text in the status strip and swaps the notice
        /// panel for the work panel. It mirrors the disconnect branch of the menu handler.
        /// </summary>
        public void ConnStatSet(string conninfo, string conIp)
        {
            Trace.WriteLine("DB Connect Status is " + dbm._dbCon.State.ToString());
            dbConStat = true;
            접속ToolStripMenuItem.Text = "접속끊기";
            stConIP = conIp;
            statusLb.Text = "데이터베이스에 접속되었습니다.";
            statusDBCon.Text = " - DB접속정보 : " + conninfo;
            panelERP.Visible = true;
            this.panelNotice.Visible = false;
            this.tbERPStatus.Text = "";
        }

        /// <summary>
        /// Shows a message box and returns false when no connection is recorded. Each button
        /// handler calls it first and stops on false.
        /// </summary>
        public bool chkDBConnect() // DB 접속확인
        {
            if (!dbConStat)
            {
                MessageBox.Show("Database 접속후에 실행/조회가능합니다.");
                return false;
            }

            return true;
        }

        // DB접속
        private void 접속ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // When disconnected, it shows the window from SessionERP.getDBInstance, passing this
            // form and the shared dbm. Otherwise it closes dbm and restores exactly the state the
            // constructor sets up.
            if (!dbConStat) //DB 접속
            {
                SessionERP.getDBInstance(this, dbm).Show();
            } else { //DB 접속해제
                dbm.dbClose();
                dbConStat = false;
                this.panelERP.Visible = false;
                this.panelNotice.Visible = true;
                접속ToolStripMenuItem.Text = "접속";
                statusLb.Text = "준비중입니다.";
                statusDBCon.Text = " - DB접속정보 : 연결안됨";
            }
            
        }

        /// <summary>
        /// The menu command and the FormClosed handler below both close the instance returned by
        /// SessionERP.getLoginInstance().
        /// </summary>
        private void 프로그램종료ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            SessionERP.getLoginInstance().Close();
        }


        private void ERPMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            SessionERP.getLoginInstance().Close();
        }

        public void printStatus(string msg)
        {
            statusLb.Text = msg;
        }

        /// <summary>
        /// Appends logText to log.txt in the folder of logPath and creates the file when it does
        /// not exist. An empty or null path skips logging. Callers pass the whole status box, so
        /// each call appends every line shown so far, not only the newest one.
        /// </summary>
        public void set로그기록(string logText, string logPath)
        {
            string logName = @"\log.txt";
            String paths = string.Empty;
            if (string.IsNullOrEmpty(logPath))
            {
                return;
            }
            // Example: for D:\…\ERPBackup\ERPConInfo_x.txt the last '\' is found, the folder part
            // is kept, and "\log.txt" is added. The log therefore ends up in the ERPBackup folder.
            int separatorIndex = logPath.LastIndexOfAny(new char[] { '\\', '/' });
            paths = logPath.Substring(0, separatorIndex);
            paths += logName;

            // The existing text is read whole and rewritten with the new text at the end.
            if (File.Exists(paths))
            {
                string txtValues = File.ReadAllText(paths);
                txtValues += logText;
                File.WriteAllText(paths, txtValues);
            }
            else
                File.WriteAllText(paths, logText);
        }

        /// <summary>
        /// Returns true when either root exists and creates its ERPBackup subfolder when that is
        /// missing. The C: root wins when both exist. When neither exists it returns false and
        /// leaves erpCheck unchanged.
        /// </summary>
        public bool checkErpBackupFolder()
        {
            printStatus("ERP백업폴더의 유무를 체크 중입니다.");
            DirectoryInfo insideBankDirC = new DirectoryInfo(insideBankPathC);
            DirectoryInfo insideBankDirD = new DirectoryInfo(insideBankPathD);
            DirectoryInfo erpDirC = new DirectoryInfo(erpFilePathC);
            DirectoryInfo erpDirD = new DirectoryInfo(erpFilePathD);

            if (insideBankDirC.Exists)
            {
                if (!erpDirC.Exists)
                {
                    erpDirC.Create();
                    erpCheck = "C";
                }
                else
                    erpCheck = "C";
                return true;
            }
            else if (insideBankDirD.Exists)
            {
                if (!erpDirD.Exists)
                {
                    erpDirD.Create();
                    erpCheck = "D";
                }
                else
                    erpCheck = "D";
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Writes parsingText to a new file in the folder erpCheck chose and reports the path in
        /// the status box and the log. It returns true on every path it finishes, so the caller's
        /// false branch is reached only if an exception escapes.
        /// </summary>
        public bool setErp연동정보백업(string parsingText)
        {
            printStatus("ERP연동정보를 백업하는 중입니다.");
            // The name joins CurrentDate and CurrentTime directly after "ERPConInfo_". The restore
            // side accepts only files whose path contains "ERPConInfo".
            string fileName = @"\ERPConInfo_" + DateHelper.CurrentDate() + DateHelper.CurrentTime() + ".txt";

            if (erpCheck == "D")
            {
                filePath = erpFilePathD + fileName;
            }
            else
            {
                filePath = erpFilePathC + fileName;
            }

            File.WriteAllText(filePath, parsingText);
            tbERPStatus.Text += Formatter.Date(DateHelper.CurrentDate(), ".") + " " + Formatter.Time(DateHelper.CurrentTime()) + " 외부ERP연동정보 백업완료. " + "(경로: " + filePath + ") " + "\r\n";
            // Logging uses the path just written, so log.txt lands beside the backup.
            set로그기록(tbERPStatus.Text, filePath);
            return true;
        }

        /// <summary>
        /// Asks the user for a backup file and stores its text in fileInfo. It returns true only
        /// for a non-empty file whose path contains both ".txt" and "ERPConInfo". Cancelling or any
        /// failed check returns false, and on those failures fileInfo stays empty.
        /// </summary>
        public bool setErp연동정보복구()
        {
            // Both fields are cleared first, so a failed or cancelled pick cannot leave an earlier
            // file's text to be restored.
            filePath = string.Empty;
            fileInfo = string.Empty;
            OpenFileDialog ofd = new OpenFileDialog();
            // The dialog opens in the folder of the last backup check and falls back to the C:
            // path before any backup has been made.
            if (erpCheck == "D")
            {
                ofd.InitialDirectory = erpFilePathD;
            }
            else
                ofd.InitialDirectory = erpFilePathC;
            printStatus("외부ERP연동정보를 가져오는 중입니다.");
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                filePath = ofd.FileName;
                if (string.IsNullOrEmpty(filePath))
                {
                    return false;
                }
                // The checks use ordinal, case-sensitive Contains on the whole path, not only on
                // the extension. Example: "…\ERPConInfo_1.TXT" fails this check.
                if (!filePath.Contains(".txt"))
                {
                    tbERPStatus.Text += Formatter.Date(DateHelper.CurrentDate(), ".") + " " + Formatter.Time(DateHelper.CurrentTime()) + " 선택하신 파일의 확장자를 확인해주세요. 확장자는 txt만 가능합니다." + "\r\n";
                    set로그기록(tbERPStatus.Text, filePath);
                    return false;
                }
                else if (filePath.Contains("ERPConInfo"))
                {
                    string txtValues = File.ReadAllText(filePath);
                    // An empty file is reported as an error, so fileInfo is only ever set to
                    // non-empty text.
                    if (!txtValues.Equals(""))
                    {
                        fileInfo = txtValues;
                        printStatus("대기 중입니다.");
                        return true;
                    }
                    else
                    {
                        printStatus("오류가 발생하였습니다.");
                        tbERPStatus.Text += Formatter.Date(DateHelper.CurrentDate(), ".") + " " + Formatter.Time(DateHelper.CurrentTime()) + " 외부ERP 연동 정보를 가져오는 중 오류가 발생하였습니다. 파일을 확인해주세요." + "\r\n";
                        set로그기록(tbERPStatus.Text, filePath);
                        return false;
                    }
                }
                else
                {
                    printStatus("오류가 발생하였습니다.");
                    tbERPStatus.Text += Formatter.Date(DateHelper.CurrentDate(), ".") + " " + Formatter.Time(DateHelper.CurrentTime()) + " 외부ERP 연동 정보를 가져오는 중 오류가 발생하였습니다. 파일을 확인해주세요." + "\r\n";
                    set로그기록(tbERPStatus.Text, filePath);
                    return false;
                }
            }
            else
            {
                // Cancelling the dialog ends quietly, with no status-box line and no log entry.
                printStatus("대기 중입니다.");
                return false;
            }
        }
        /// <summary>
        /// Looks up the column list of szTableNm, and callers read its COLUMN_NAME field. A
        /// negative code from the service gives a null dtResult and a status message, and callers
        /// must handle that null. On success the caller receives a copy of the result.
        /// </summary>
        private void get테이블컬럼조회(string szTableNm, out DataTable dtResult)
        {
            DataTable dt = new DataTable();
            var inArgs = new GeneralDictionary();
            dsl = new DatabaseService(dbm);
            inArgs.Add("ERP_TABLE_NAME"   , szTableNm);

            int iCode = dsl.테이블컬럼조회(inArgs, out dt);
            if (iCode < 0)
            {
                printStatus("테이블 컬럼조회 중 오류가 발생하였습니다.");
                dtResult = null;
                return;
            }
            dtResult = dt.Copy();
        }

        /// <summary>
        /// Same pattern as the column lookup, but it returns the table's rows. A negative code
        /// gives a null dtResult.
        /// </summary>
        private void get상세정보조회(string szTableNm, out DataTable dtResult)
        {
            DataTable dt = new DataTable();
            var inArgs = new GeneralDictionary();
            dsl = new DatabaseService(dbm);
            inArgs.Add("ERP_TABLE_NAME"   , szTableNm);

            int iCode = dsl.상세정보조회(inArgs, out dt);
            if (iCode < 0)
            {
                printStatus("상세정보조회 중 오류가 발생하였습니다.");
                dtResult = null;
                return;
            }
            dtResult = dt.Copy();
        }

        /// <summary>
        /// Builds the SQL backup in memory for all ten tables, then finds the folder and writes the
        /// file. If the folder check fails, the text that was built is discarded and nothing is
        /// written.
        /// </summary>
        private void btnBackUp_Click(object sender, EventArgs e)
        {
            printStatus("외부ERP연동정보를 가져오는 중입니다.");
            // The setERPInfo and JSON methods repeat this list, and setERPInfo restores tables in
            // this order, so its order should stay the same in every copy.
            string[] tables = { "GERP_DSN_INFO", "GERP_MAP_TABLE", "GERP_MAP_TABLE_DTL", "GERP_MAP_TABLE_CODE", "GERP_MAP_SERVICE_EX", "GSCHED_SERVICE_CFG", "GCUSTSVC_AUTH_INFO", "GSYS_ENV_CO", "GERP_MAP_RFC_PARAM" , "GERP_MAP_RFC_PARAM_CODE" };
            string tbName = string.Empty;

            if (!chkDBConnect())
            {
                printStatus("대기 중입니다.");
                return;
            }


            string tbErpInfo = "";

            for (int i = 0; i < tables.Length; i++)
            {
                tbName = tables[i];
                DataTable dtColumns = new DataTable();
                DataTable dtInfo = new DataTable();

                get테이블컬럼조회(tbName, out dtColumns);
                get상세정보조회(tbName, out dtInfo);

                // A failed lookup or an empty column list counts as a missing table: a line is
                // logged in the status box and the table is left out of the file.
                if (dtColumns == null || dtInfo == null || dtColumns.Rows.Count == 0)
                {
                    tbERPStatus.Text += Formatter.Date(DateHelper.CurrentDate(), ".") + " " + Formatter.Time(DateHelper.CurrentTime()) + " " + tbName + " 테이블이 존재하지 않습니다. " + "\r\n";
                    continue;
                }
                Console.WriteLine("tableName = " + tbName);
                string insertData = "";
                string insertColums = "";
                string insertValues = "";
                int infoRow = dtInfo.Rows.Count;
                // Tables with no rows produce no statements at all, not even a DELETE, so a
                // restore leaves those tables as they are in the target.
                if (infoRow > 0)
                {
                    // The DELETE goes first so that a restore replaces the table's contents
                    // instead of adding to them.
                    insertData += "DELETE FROM " + tbName + ";\r\n | ";
                    for (var j = 0; j < infoRow; j++)
                    {
                        insertColums = "";
                        insertValues = "";
                        // Column order comes from the column lookup. The last column gets no
                        // trailing comma, which is why each branch checks k against the final
                        // index.
                        for (var k = 0; k < dtColumns.Rows.Count; k++)
                        {
                            // CONFIG_INFO and COL_COND_VALUE have their own branches, but like the
                            // general branch they double single quotes and write an empty value as
                            // ''. Every value, whatever its type, becomes a quoted string literal.
                            if (dtColumns.Rows[k]["COLUMN_NAME"].Equals("CONFIG_INFO"))
                            {

                                if (k == dtColumns.Rows.Count - 1)
                                {
                                    insertColums += dtColumns.Rows[k]["COLUMN_NAME"]?.ToString();
                                    if(dtInfo.Rows[j][dtColumns.Rows[k]["COLUMN_NAME"].ToString()].ToString().Length > 0)
                                    {
                                        string config = dtInfo.Rows[j][dtColumns.Rows[k]["COLUMN_NAME"].ToString()].ToString().Replace("'", "''");
                                        insertValues += "'" + config +"'";
                                    }else
                                    {
                                        insertValues += "''";
                                    }
                                    
                                }
                                else
                                {
                                    insertColums += dtColumns.Rows[k]["COLUMN_NAME"]?.ToString() + ",";
                                    if (dtInfo.Rows[j][dtColumns.Rows[k]["COLUMN_NAME"].ToString()].ToString().Length > 0)
                                    {
                                        string config = dtInfo.Rows[j][dtColumns.Rows[k]["COLUMN_NAME"].ToString()].ToString().Replace("'", "''");
                                        insertValues += "'" + config + "' , ";
                                    }
                                    else
                                    {
                                        insertValues += "'' ,";
                                    }
                                }
                            }
                            else if (dtColumns.Rows[k]["COLUMN_NAME"].Equals("COL_COND_VALUE"))
                            {
                                if (k == dtColumns.Rows.Count - 1)
                                {
                                    insertColums += dtColumns.Rows[k]["COLUMN_NAME"]?.ToString();
                                    if (dtInfo.Rows[j][dtColumns.Rows[k]["COLUMN_NAME"].ToString()].ToString().Length > 0)
                                    {
                                        string condValue = dtInfo.Rows[j][dtColumns.Rows[k]["COLUMN_NAME"].ToString()].ToString();
                                        if (condValue.Contains("'"))
                                        {
                                            condValue = condValue.Replace("'", "''");
                                        }
                                        insertValues += "'" + condValue + "'";
                                    }
                                    else
                                    {
                                        insertValues += "''";
                                    }
                                }
                                else
                                {
                                    insertColums += dtColumns.Rows[k]["COLUMN_NAME"]?.ToString() + ",";
                                    if (dtInfo.Rows[j][dtColumns.Rows[k]["COLUMN_NAME"].ToString()].ToString().Length > 0)
                                    {
                                        string condValue = dtInfo.Rows[j][dtColumns.Rows[k]["COLUMN_NAME"].ToString()].ToString();
                                        if (condValue.Contains("'"))
                                        {
                                            condValue = condValue.Replace("'", "''");
                                        }
                                        insertValues += "'" + condValue + "' , ";
                                    }
                                    else
                                    {
                                        insertValues += "'' ,";
                                    }
                                }
                            }
                            else
                            {
                                if (k == dtColumns.Rows.Count - 1)
                                {
                                    insertColums += dtColumns.Rows[k]["COLUMN_NAME"]?.ToString();
                                    // A database NULL becomes an empty string through ToString(),
                                    // so it is written as ''.
                                    insertValues += "'"+ dtInfo.Rows[j][dtColumns.Rows[k]["COLUMN_NAME"].ToString()]?.ToString().Replace("'", "''") + "'";
                                }
                                else
                                {
                                    insertColums += dtColumns.Rows[k]["COLUMN_NAME"]?.ToString() + ",";
                                    insertValues += "'" + dtInfo.Rows[j][dtColumns.Rows[k]["COLUMN_NAME"].ToString()]?.ToString().Replace("'", "''") + "' , ";
                                }
                            }
                        }
                        // Example: columns A and B with the values x and it's give "INSERT INTO
                        // T(A,B ) VALUES ( 'x' , 'it''s'); \r\n | ". The " | " at the end is the
                        // separator that setERPInfo splits on.
                        insertData += "INSERT INTO " + tbName + "(" + insertColums + " ) VALUES ( " + insertValues + "); \r\n | ";

                    }
                }
                // All tables are joined into one string in list order, and that string becomes the
                // file content.
                tbErpInfo += insertData;
            }
            // The folder is checked only after every table has been queried.
            if (!checkErpBackupFolder())
            {
                MessageBox.Show("InsideBank 폴더의 위치를 확인해주세요.");
                return;
            }
            if (!setErp연동정보백업(tbErpInfo))
            {
                return;
            }

                printStatus("대기 중입니다.");
        }

        /// <summary>
        /// Runs a SQL-file restore only when connected, after the user confirms and a valid file
        /// has been loaded into fileInfo.
        /// </summary>
        private void btnERPAuto_Click(object sender, EventArgs e)
        {

            if (!chkDBConnect())
            {
                return;
            }

            if (MessageBox.Show("ERP연동 테이블명과 컬럼정보가 모두 동일해야합니다.\r\n진행하시겠습니까?", "자동생성", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                if (!setErp연동정보복구())
                {
                    return;
                }
                setERPInfo();
            }
            else
                return;
        }

        

        /// <summary>
        /// Replays a SQL backup. For each listed table that has columns in the target, it collects
        /// that table's statements from fileInfo and runs them as one batch. Tables with no
        /// matching statements are skipped without a message.
        /// </summary>
        public void setERPInfo()
        {

            // An empty fileInfo means no file was loaded, so nothing runs and the message is
            // logged.
            if(fileInfo.Equals("") || fileInfo == null)
            {
                tbERPStatus.Text += Formatter.Date(DateHelper.CurrentDate(), ".") + " " + Formatter.Time(DateHelper.CurrentTime()) + " 외부ERP연동 정보를 가져오지 못하였습니다. 파일을 확인해주세요." + "\r\n";
                set로그기록(tbERPStatus.Text, filePath);
                return;
            }
            // Any exception stops the remaining tables, and the catch below logs the full
            // exception text.
            try
            {
                string tableName = string.Empty;
                DataTable dtColumn = new DataTable();
                string[] tables = { "GERP_DSN_INFO", "GERP_MAP_TABLE", "GERP_MAP_TABLE_DTL", "GERP_MAP_TABLE_CODE", "GERP_MAP_SERVICE_EX", "GSCHED_SERVICE_CFG", "GCUSTSVC_AUTH_INFO", "GSYS_ENV_CO", "GERP_MAP_RFC_PARAM", "GERP_MAP_RFC_PARAM_CODE" };
                for (int i = 0; i < tables.Length; i++)
                {
                    string sqlinfo = string.Empty;
                    tableName = tables[i];

                    get테이블컬럼조회(tableName, out dtColumn);

                    // Tables missing from the target database are reported, and their statements
                    // in the file are ignored.
                    if (dtColumn.Rows.Count == 0)
                    {
                        tbERPStatus.Text += Formatter.Date(DateHelper.CurrentDate(), ".") + " " + Formatter.Time(DateHelper.CurrentTime()) + " " + tableName + " 테이블이 존재하지 않습니다. " + "\r\n";
                        continue;
                    }


                    // Example: "DELETE FROM T;\r\n | INSERT INTO T(…); \r\n | " splits into
                    // "DELETE FROM T;", "INSERT INTO T(…); " and a trailing "". The split is
                    // repeated for every table.
                    string[] splitTb = fileInfo.Split(new string[] { "\r\n | " }, StringSplitOptions.None);
                    if (splitTb == null || splitTb.Length == 0)
                    {
                        tbERPStatus.Text += Formatter.Date(DateHelper.CurrentDate(), ".") + " " + Formatter.Time(DateHelper.CurrentTime()) + " 외부ERP연동 정보를 가져오지 못하였습니다. 파일을 확인해주세요." + "\r\n";
                        set로그기록(tbERPStatus.Text, filePath);
                        return;
                    }
                    for (int j = 0; j < splitTb.Length; j++)
                    {
                        // The ';' and '(' right after the name keep one table from picking up
                        // another table's statements. Example: "INSERT INTO GERP_MAP_TABLE(" does
                        // not match a line for GERP_MAP_TABLE_DTL.
                        if (splitTb[j].StartsWith("DELETE FROM " + tableName + ";") || splitTb[j].StartsWith("INSERT INTO " + tableName + "("))
                        {
                            // The pieces are joined with nothing between them, so the batch reads
                            // "DELETE FROM T;INSERT INTO T(…); INSERT …".
                            sqlinfo += splitTb[j];
                        }
                    }
                    if (!string.IsNullOrEmpty(sqlinfo))
                    {
                        // A nonzero return from ExecuteNonQuery is reported as a failed table, and
                        // the loop goes on to the remaining tables.
                        if (dbm.ExecuteNonQuery(sqlinfo) != 0)
                        {
                            printStatus("ERP 정보 복구 중 오류가 발생하였습니다.");
                            tbERPStatus.Text += Formatter.Date(DateHelper.CurrentDate(), ".") + " " + Formatter.Time(DateHelper.CurrentTime()) + " " + tableName + " 복구실패. " + "\r\n";
                        }
                        else
                        {
                            tbERPStatus.Text += Formatter.Date(DateHelper.CurrentDate(), ".") + " " + Formatter.Time(DateHelper.CurrentTime()) + " " + tableName + " 복구완료. " + "\r\n";
                        }
                        
                    }
                }
                set로그기록(tbERPStatus.Text, filePath);
                printStatus("대기 중입니다.");


            }
            catch (Exception ex)
            {
                printStatus("ERP 정보 복구 중 오류가 발생하였습니다.");
                tbERPStatus.Text += Formatter.Date(DateHelper.CurrentDate(), ".") + " " + Formatter.Time(DateHelper.CurrentTime()) + " " + ex.ToString() + "\r\n"  ;
                set로그기록(tbERPStatus.Text, filePath);
            }
        }

        /// <summary>
        /// Clears only the on-screen status. log.txt keeps what was already appended.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            tbERPStatus.Text = "";
        }
        /// <summary>
        /// Builds the same backup as JSON. The shape is
        /// [{"ERP_SETTING":[{"TABLE":[{"COL":"value",…},…]},…]}], and setERPJson reads exactly this
        /// nesting. The result is written through the same .txt file path as the SQL backup.
        /// </summary>
        private void btnJSONBackup_Click(object sender, EventArgs e)
        {
            printStatus("외부ERP연동정보를 가져오는 중입니다.");
            string[] tables = { "GERP_DSN_INFO", "GERP_MAP_TABLE", "GERP_MAP_TABLE_DTL", "GERP_MAP_TABLE_CODE", "GERP_MAP_SERVICE_EX", "GSCHED_SERVICE_CFG", "GCUSTSVC_AUTH_INFO", "GSYS_ENV_CO", "GERP_MAP_RFC_PARAM", "GERP_MAP_RFC_PARAM_CODE" };
            string tbName = string.Empty;

            if (!chkDBConnect())
            {
                printStatus("대기 중입니다.");
                return;
            }

            string tbErpInfo = "";

            tbErpInfo += "[{\"ERP_SETTING\":[";
            for (int i = 0; i < tables.Length; i++)
            {
                tbName = tables[i];
                DataTable dtColumns = new DataTable();
                DataTable dtInfo = new DataTable();

                get테이블컬럼조회(tbName, out dtColumns);
                get상세정보조회(tbName, out dtInfo);
                // Here a table is included only when it has rows, and empty or failed tables are
                // skipped without a status line.
                if (dtColumns != null && dtInfo != null && dtInfo.Rows.Count > 0)
                {
                    tbErpInfo += "{\"" + tbName + "\":[";   //테이블 괄호 열림
                    for (int j = 0; j < dtInfo.Rows.Count; j++)
                    {
                        // Inside this loop the row count is at least 1, so every row opens with a
                        // brace.
                        if (dtInfo.Rows.Count >= 1)
                        {
                            tbErpInfo += "{"; // 처음 괄호
                        }

                        for (int k = 0; k < dtColumns.Rows.Count; k++)
                        {
                            // Contains matches any column whose name includes CONFIG_INFO, unlike
                            // the exact Equals check in the SQL paths.
                            if (dtColumns.Rows[k]["COLUMN_NAME"].ToString().Contains("CONFIG_INFO"))
                            {
                                if (k == dtColumns.Rows.Count - 1)
                                {

                                    // The value is wrapped in extra double quotes and then written
                                    // as a single-quoted JSON string. Example: abc becomes
                                    // '"abc"'. setERPJson strips the added quotes again with
                                    // Substring.
                                    tbErpInfo += "\"" + dtColumns.Rows[k]["COLUMN_NAME"].ToString() + "\":" + JsonConvert.ToString("\"" + dtInfo.Rows[j][k].ToString() + "\"", '\'') + "}";
                                }
                                else
                                {

                                    tbErpInfo += "\"" + dtColumns.Rows[k]["COLUMN_NAME"].ToString() + "\":" + JsonConvert.ToString("\"" + dtInfo.Rows[j][k].ToString() + "\"", '\'') + ",";
                                }
                            }
                            else if (dtColumns.Rows[k]["COLUMN_NAME"].ToString().Contains("COL_COND_VALUE"))
                            {
                                if (k == dtColumns.Rows.Count - 1)
                                {

                                    // Written as a single-quoted string with no extra quotes.
                                    // Json.NET accepts single-quoted strings when reading.
                                    tbErpInfo += "\"" + dtColumns.Rows[k]["COLUMN_NAME"].ToString() + "\":" + JsonConvert.ToString(dtInfo.Rows[j][k].ToString(), '\'') + "}";
                                }
                                else
                                {

                                    tbErpInfo += "\"" + dtColumns.Rows[k]["COLUMN_NAME"].ToString() + "\":" + JsonConvert.ToString(dtInfo.Rows[j][k].ToString(), '\'') + ",";
                                }
                            }
                            else
                            {
                                if (k == dtColumns.Rows.Count - 1)
                                {

                                    // Values are looked up by column position k, so the row's
                                    // column order must match the column lookup's order.
                                    tbErpInfo += "\"" + dtColumns.Rows[k]["COLUMN_NAME"].ToString() + "\":" + JsonConvert.ToString(dtInfo.Rows[j][k].ToString()) + "}";
                                }
                                else
                                {

                                    tbErpInfo += "\"" + dtColumns.Rows[k]["COLUMN_NAME"].ToString() + "\":" + JsonConvert.ToString(dtInfo.Rows[j][k].ToString()) + ",";
                                }
                            }
                            
                        }
                        if (j == dtInfo.Rows.Count - 1)
                        {
                            tbErpInfo += @"";
                        }
                        else
                        {
                            tbErpInfo += ",";
                        }
                    }
                    // Only the last table in the list closes without a comma. If that table was
                    // skipped, the previous table's trailing comma is removed below.
                    if (i == (tables.Length - 1))
                    {
                        tbErpInfo += "]}";
                    }
                    else
                    {
                        tbErpInfo += "]},";
                    }
                }
            }
            // Example: with no tables written the text ends in "[", nothing is removed, and the
            // result is [{"ERP_SETTING":[]}]. setERPJson treats that as having no data.
            if (tbErpInfo.Substring(tbErpInfo.Length - 1, 1) == ",")
            {
                tbErpInfo = tbErpInfo.Substring(0, tbErpInfo.Length - 1);
            }
            tbErpInfo += "]}]";

            if (!checkErpBackupFolder())
            {
                MessageBox.Show("InsideBank 폴더의 위치를 확인해주세요.");
                return;
            }
            if (!setErp연동정보백업(tbErpInfo))
            {
                return;
            }
            printStatus("대기 중입니다.");
        }

        /// <summary>
        /// The JSON counterpart of btnERPAuto_Click, with the same connection, confirmation and
        /// file checks before setERPJson.
        /// </summary>
        private void btnJSONAuto_Click(object sender, EventArgs e)
        {

            if (!chkDBConnect())
            {
                return;
            }
            if (MessageBox.Show("ERP연동 테이블명과 컬럼정보가 모두 동일해야합니다.\r\n진행하시겠습니까?", "자동생성", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                if (!setErp연동정보복구())
                {
                    return;
                }
                setERPJson();
            }
            else
                return;
        }

        /// <summary>
        /// Replays a JSON backup. For each table object under ERP_SETTING, it builds one DELETE
        /// plus one INSERT per row, using the target's column list, and runs them together in a
        /// single call per table.
        /// </summary>
        public void setERPJson()
        {
            if (fileInfo.Equals("") || fileInfo == null)
            {
                tbERPStatus.Text += Formatter.Date(DateHelper.CurrentDate(), ".") + " " + Formatter.Time(DateHelper.CurrentTime()) + " 외부ERP연동 정보를 가져오지 못하였습니다. " + "\r\n";
                set로그기록(tbERPStatus.Text, filePath);
                return;
            }
            string tableName = string.Empty;
            DataTable dtColumn = new DataTable();
            string[] tables = { "GERP_DSN_INFO", "GERP_MAP_TABLE", "GERP_MAP_TABLE_DTL", "GERP_MAP_TABLE_CODE", "GERP_MAP_SERVICE_EX", "GSCHED_SERVICE_CFG", "GCUSTSVC_AUTH_INFO", "GSYS_ENV_CO", "GERP_MAP_RFC_PARAM", "GERP_MAP_RFC_PARAM_CODE" };
            try
            {
                // Only the first object of the top-level array is read. Its ERP_SETTING array
                // holds one object per table.
                JObject header = JsonConvert.DeserializeObject<JArray>(fileInfo).ToObject<List<JObject>>().FirstOrDefault();

                int count = header["ERP_SETTING"].Children().Count();

                // This branch replaces the status box text instead of appending to it, so earlier
                // lines disappear from the screen. The log still receives the new lines.
                if (count == 0)
                {
                    tbERPStatus.Text = Formatter.Date(DateHelper.CurrentDate(), ".") + " " + Formatter.Time(DateHelper.CurrentTime()) + " 외부ERP연동 정보가 존재하지 않습니다. " + "\r\n";
                    tbERPStatus.Text += Formatter.Date(DateHelper.CurrentDate(), ".") + " " + Formatter.Time(DateHelper.CurrentTime()) + " 외부ERP연동정보 파일을 다시 확인해주세요. " + "(경로: " + filePath + ") " + "\r\n";
                    set로그기록(tbERPStatus.Text, filePath);
                    printStatus("대기 중입니다.");
                    return;
                }

                for (int x = 0; x < count; x++)
                {
                    if (header["ERP_SETTING"] != null)
                    {
                        // Each entry is turned back into text, wrapped in brackets and parsed
                        // again to get it as a JObject.
                        JObject tableObj = JsonConvert.DeserializeObject<JArray>("[" + header["ERP_SETTING"][x] + "]").ToObject<List<JObject>>().FirstOrDefault();

                        for (int i = 0; i < tables.Length; i++)
                        {
                            tableName = tables[i];
                            // An entry is checked against all ten names. Normally one name
                            // matches, because the backup writes one table per entry.
                            if (tableObj[tableName] != null)
                            {
                                get테이블컬럼조회(tableName, out dtColumn);

                                if (dtColumn.Rows.Count == 0)
                                {
                                    tbERPStatus.Text += Formatter.Date(DateHelper.CurrentDate(), ".") + " " + Formatter.Time(DateHelper.CurrentTime()) + " " + tableName + " 테이블이 존재하지 않습니다. " + "\r\n";
                                    continue;
                                }

                                Console.WriteLine("tableName = " + tableObj[tableName]);
                                string insertData = "";
                                string insertColums = "";
                                string insertValues = "";
                                // The number of row objects in the table's array. An empty array
                                // produces no SQL and no status line.
                                int infoRow = tableObj[tableName].Children().Count();
                                if (infoRow > 0)
                                {
                                    // Statements here are separated by "\r\n" only, because they
                                    // are run directly and never split.
                                    insertData += "DELETE FROM " + tableName + ";\r\n";
                                    for (var j = 0; j < infoRow; j++)
                                    {
                                        // Each row is parsed the same way as the table entry.
                                        // Property lookups then use the target's COLUMN_NAME
                                        // values as keys.
                                        JObject rowObj = JsonConvert.DeserializeObject<JArray>("[" + tableObj[tableName][j] + "]").ToObject<List<JObject>>().FirstOrDefault();
                                        insertColums = "";
                                        insertValues = "";
                                        for (var k = 0; k < dtColumn.Rows.Count; k++)
                                        {
                                            if (dtColumn.Rows[k]["COLUMN_NAME"].Equals("CONFIG_INFO"))
                                            {

                                                if (k == dtColumn.Rows.Count - 1)
                                                {
                                                    insertColums += dtColumn.Rows[k]["COLUMN_NAME"]?.ToString();
                                                    if (rowObj[dtColumn.Rows[k]["COLUMN_NAME"]].ToString().Length > 0)
                                                    {
                                                        // Example: the stored string "abc", with its added
                                                        // quotes, has length 5. Substring(1, 3) gives abc,
                                                        // and then single quotes are doubled.
                                                        string config = (rowObj[dtColumn.Rows[k]["COLUMN_NAME"]]).ToString().Substring(1, rowObj[dtColumn.Rows[k]["COLUMN_NAME"]].ToString().Length - 2).Replace("'", "''");
                                                        insertValues += "'" + config + "'";
                                                    }
                                                    else
                                                    {
                                                        insertValues += "''";
                                                    }

                                                }
                                                else
                                                {
                                                    insertColums += dtColumn.Rows[k]["COLUMN_NAME"]?.ToString() + ",";
                                                    if (rowObj[dtColumn.Rows[k]["COLUMN_NAME"]].ToString().Length > 0)
                                                    {
                                                        string config = (rowObj[dtColumn.Rows[k]["COLUMN_NAME"]]).ToString().Substring(1, rowObj[dtColumn.Rows[k]["COLUMN_NAME"]].ToString().Length - 2).Replace("'", "''");
                                                        insertValues += "'" + config + "' , ";
                                                    }
                                                    else
                                                    {
                                                        insertValues += "'' , ";
                                                    }
                                                }
                                            }
                                            else if (dtColumn.Rows[k]["COLUMN_NAME"].Equals("COL_COND_VALUE"))
                                            {

                                                if (k == dtColumn.Rows.Count - 1)
                                                {
                                                    insertColums += dtColumn.Rows[k]["COLUMN_NAME"]?.ToString();
                                                    if (rowObj[dtColumn.Rows[k]["COLUMN_NAME"]].ToString().Length > 0)
                                                    {
                                                        string config = (rowObj[dtColumn.Rows[k]["COLUMN_NAME"]]).ToString().Replace("'", "''");
                                                        insertValues += "'" + config + "'";
                                                    }
                                                    else
                                                    {
                                                        insertValues += "''";
                                                    }

                                                }
                                                else
                                                {
                                                    insertColums += dtColumn.Rows[k]["COLUMN_NAME"]?.ToString() + ",";
                                                    if (rowObj[dtColumn.Rows[k]["COLUMN_NAME"]].ToString().Length > 0)
                                                    {
                                                        string config = (rowObj[dtColumn.Rows[k]["COLUMN_NAME"]]).ToString().Replace("'", "''");
                                                        insertValues += "'" + config + "' , ";
                                                    }
                                                    else
                                                    {
                                                        insertValues += "'' , ";
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (k == dtColumn.Rows.Count - 1)
                                                {
                                                    insertColums += dtColumn.Rows[k]["COLUMN_NAME"]?.ToString();
                                                    // A column missing from the JSON row gives null
                                                    // here, so the ?. produces ''.
                                                    insertValues += "'" + rowObj[dtColumn.Rows[k]["COLUMN_NAME"]]?.ToString().Replace("'", "''") + "'";
                                                }
                                                else
                                                {
                                                    insertColums += dtColumn.Rows[k]["COLUMN_NAME"]?.ToString() + ",";
                                                    insertValues += "'" + rowObj[dtColumn.Rows[k]["COLUMN_NAME"]]?.ToString().Replace("'", "''") + "' , ";
                                                }
                                            }
                                        }
                                        // Each INSERT lists the target's columns, not the JSON's,
                                        // so properties the target lacks are ignored.
                                        insertData += "INSERT INTO " + tableName + "(" + insertColums + " ) VALUES ( " + insertValues + "); \r\n";

                                    }

                                    // The same nonzero-means-failure rule as setERPInfo applies:
                                    // each table reports separately and the loop goes on.
                                    if (dbm.ExecuteNonQuery(insertData) != 0)
                                    {
                                        printStatus("파싱 중 오류가 발생하였습니다.");
                                        tbERPStatus.Text += Formatter.Date(DateHelper.CurrentDate(), ".") + " " + Formatter.Time(DateHelper.CurrentTime()) + " " + tableName + " 복구실패. " + "\r\n";
                                    }
                                    else
                                    {
                                        tbERPStatus.Text += Formatter.Date(DateHelper.CurrentDate(), ".") + " " + Formatter.Time(DateHelper.CurrentTime()) + " " + tableName + " 복구완료. " + "\r\n";
                                    }
                                }
                            }
                        }
                    }
                }
                set로그기록(tbERPStatus.Text, filePath);
                printStatus("대기 중입니다.");



            }
            catch (Exception ex)
            {
                // Any parse or execution exception stops the whole restore and logs the full
                // exception text.
                printStatus("파싱 중 오류가 발생하였습니다.");
                tbERPStatus.Text += Formatter.Date(DateHelper.CurrentDate(), ".") + " " + Formatter.Time(DateHelper.CurrentTime()) + " " + ex.ToString() + "\r\n";
                set로그기록(tbERPStatus.Text, filePath);
            }
        }
    }
}
