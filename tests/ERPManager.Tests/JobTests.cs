/*
 * Tests that drive the ERP settings backup program's main form through the App harness, each
 * inside its own using block so every test starts from a fresh program and a fresh database. Most
 * tests connect through the dialog first, then invoke form handlers by name with app.Call and
 * check control text, recorded message boxes, the backup file, the log and the table contents.
 * Restore tests depend on order: they back up first, damage the tables with Changes, then point
 * app.File at the file from App.BackupFile() before restoring. Changes and Restored are shared by
 * the text restore and the JSON restore.
 */
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ERPManager.Common.Data;
using ERPManager.Global;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ERPManager.Tests
{
    /// <summary>One test a job of ../shared/JOBS.md, through ERPMain as Program starts it.</summary>
    public class JobTests
    {
        /// <summary>
        /// Empties three settings tables and overwrites every ENV_VALUE, so a restore can pass only
        /// if it puts back each row; the tests expect ExecuteNonQuery to return 0 for it.
        /// </summary>
        const string Changes = "DELETE FROM GERP_DSN_INFO; DELETE FROM GERP_MAP_TABLE; DELETE FROM GERP_MAP_TABLE_DTL; UPDATE GSYS_ENV_CO SET ENV_VALUE = 'changed';";
        /// <summary>
        /// Expected output of Settings after a restore: columns joined by '|', rows within a table
        /// by "\n", and the four tables' texts concatenated with no separator. "MAP01|SLIP_NO||Y"
        /// shows an empty COL_COND_VALUE; quotes, backslashes and Korean text must survive the
        /// round trip unchanged.
        /// </summary>
        const string Restored = "DSN01|본사 ERP|Server=erp.local;Database=ERPDB;User=erp;Password='p@ss'|Y" + "MAP01|SALES_SLIP|매출전표 'SALES' \"C:\\ERP\"" +
            "MAP01|SLIP_NO||Y\nMAP01|SLIP_STAT|STAT = 'Y'|Y" + "1000|ERP_TYPE|SAP\n1000|SYNC_CYCLE|10";

        /// <summary>
        /// Reads the four tables in a fixed order, which must match the order used to build
        /// Restored.
        /// </summary>
        static string Settings(App app)
        {
            return app.Table("GERP_DSN_INFO") + app.Table("GERP_MAP_TABLE") + app.Table("GERP_MAP_TABLE_DTL") + app.Table("GSYS_ENV_CO");
        }

        /// <summary>
        /// Before any connection, the notice panel is shown, the ERP panel is hidden, and the login
        /// root form from SessionERP stays hidden and off the taskbar.
        /// </summary>
        [Fact]
        public void Start_OpensERPMainFromAHiddenRoot()
        {
            using (var app = new App())
            {
                Assert.Equal("ERP 연동설정 백업프로그램 - Version 1.0.0", app.Ui(() => app.Main.Text));
                Assert.True(app.Visible("panelNotice"));
                Assert.False(app.Visible("panelERP"));
                Assert.Equal("준비중입니다.", app.Text("statusLb"));
                Assert.Equal(" - DB접속정보 : 연결안됨", app.Text("statusDBCon"));
                Form root = SessionERP.getLoginInstance();
                Assert.False(app.Ui(() => root.Visible));
                Assert.False(root.ShowInTaskbar);
            }
        }

        [Fact]
        public void Connect_ThroughTheDialog()
        {
            using (var app = new App())
            {
                // Connect returns the dialog it drove; an empty Messages list means no message box
                // came up during the connection.
                Form dialog = app.Connect(app.Port);
                Assert.Empty(app.Messages);
                Assert.True(dialog.IsDisposed);
                Assert.Equal("데이터베이스에 접속되었습니다.", app.Text("statusLb"));
                // The status shows host and port joined by a comma, then the database name.
                Assert.Equal(" - DB접속정보 : 127.0.0.1," + app.Port + " / ERP", app.Text("statusDBCon"));
                Assert.True(app.Visible("panelERP"));
                Assert.False(app.Visible("panelNotice"));
                Assert.Equal("접속끊기", app.Text("접속ToolStripMenuItem"));
            }
        }

        [Fact]
        public void Disconnect_ThenConnectAgainWithAFreshDialog()
        {
            using (var app = new App())
            {
                Form first = app.Connect(app.Port);
                // The same menu item toggles: while connected, clicking it disconnects and sets
                // _dbCon to null.
                app.Call("접속ToolStripMenuItem_Click");
                Assert.Null(app.Dbm._dbCon);
                Assert.True(app.Visible("panelNotice"));
                Assert.False(app.Visible("panelERP"));
                Assert.Equal("준비중입니다.", app.Text("statusLb"));
                Assert.Equal(" - DB접속정보 : 연결안됨", app.Text("statusDBCon"));
                Assert.Equal("접속", app.Text("접속ToolStripMenuItem"));

                // Connecting again must build a new dialog, because the first one was disposed
                // after the first connection.
                Assert.NotSame(first, app.Connect(app.Port));
                Assert.Equal("데이터베이스에 접속되었습니다.", app.Text("statusLb"));
            }
        }

        [Fact]
        public void Backup_WritesTheStatementsAndTheLog()
        {
            using (var app = new App())
            {
                app.Connect(app.Port);
                app.Call("btnBackUp_Click");

                string file = App.BackupFile();
                // The name ends in a 14-digit timestamp.
                Assert.Matches(@"ERPConInfo_\d{14}\.txt$", file);
                // Statements are separated by '|', so the trailing separator leaves a final empty
                // element. Each table gets one DELETE, then one INSERT per row; single quotes are
                // doubled ('p@ss' becomes ''p@ss''), while double quotes and backslashes stay as
                // they are.
                Assert.Equal(new[]
                {
                    "DELETE FROM GERP_DSN_INFO;",
                    "INSERT INTO GERP_DSN_INFO(DSN_ID,DSN_NAME,CONFIG_INFO,USE_YN ) VALUES ( 'DSN01' , '본사 ERP' , 'Server=erp.local;Database=ERPDB;User=erp;Password=''p@ss''' , 'Y');",
                    "DELETE FROM GERP_MAP_TABLE;",
                    "INSERT INTO GERP_MAP_TABLE(MAP_ID,TABLE_NAME,MAP_DESC ) VALUES ( 'MAP01' , 'SALES_SLIP' , '매출전표 ''SALES'' \"C:\\ERP\"');",
                    "DELETE FROM GERP_MAP_TABLE_DTL;",
                    "INSERT INTO GERP_MAP_TABLE_DTL(MAP_ID,COL_NAME,COL_COND_VALUE,USE_YN ) VALUES ( 'MAP01' , 'SLIP_NO' , '' ,'Y');",
                    "INSERT INTO GERP_MAP_TABLE_DTL(MAP_ID,COL_NAME,COL_COND_VALUE,USE_YN ) VALUES ( 'MAP01' , 'SLIP_STAT' , 'STAT = ''Y''' , 'Y');",
                    "DELETE FROM GSYS_ENV_CO;",
                    "INSERT INTO GSYS_ENV_CO(CO_CD,ENV_KEY,ENV_VALUE ) VALUES ( '1000' , 'ERP_TYPE' , 'SAP');",
                    "INSERT INTO GSYS_ENV_CO(CO_CD,ENV_KEY,ENV_VALUE ) VALUES ( '1000' , 'SYNC_CYCLE' , '10');",
                    "",
                }, File.ReadAllText(file).Split('|').Select(s => s.Trim()));
                string status = app.Text("tbERPStatus");
                // One line made of a yyyy.MM.dd HH:mm:ss timestamp, the message and the backup
                // path, ending with " \r\n"; the log must hold exactly that text.
                Assert.Matches(@"^\d{4}\.\d\d\.\d\d \d\d:\d\d:\d\d 외부ERP연동정보 백업완료\. \(경로: C:\\BelbevexBank\\InsideBank\\ERPBackup\\" + Path.GetFileName(file) + @"\) \r\n$", status);
                Assert.Equal(status, App.Log());
                Assert.Equal("대기 중입니다.", app.Text("statusLb"));
            }
        }

        [Fact]
        public void Restore_PicksTheBackupAndRunsItsStatements()
        {
            using (var app = new App())
            {
                app.Connect(app.Port);
                app.Call("btnBackUp_Click");
                // Runs directly on the database manager, bypassing the form, so that only the
                // restore can bring the rows back.
                Assert.Equal(0, app.Dbm.ExecuteNonQuery(Changes));

                // The restore handler works on whatever file app.File names, here the backup just
                // written.
                app.File = App.BackupFile();
                app.Call("btnERPAuto_Click");

                // Exactly one confirmation message is recorded: the warning that table names and
                // columns must match.
                Assert.Equal(new[] { "ERP연동 테이블명과 컬럼정보가 모두 동일해야합니다.\r\n진행하시겠습니까?" }, app.Messages);
                Assert.Equal(Restored, Settings(app));
                string status = app.Text("tbERPStatus");
                foreach (string table in new[] { "GERP_DSN_INFO", "GERP_MAP_TABLE", "GERP_MAP_TABLE_DTL", "GSYS_ENV_CO" })
                    Assert.Contains(" " + table + " 복구완료. \r\n", status);
                Assert.DoesNotContain("복구실패", status);
                // The log also holds the earlier backup entry, so it is only required to end with
                // the status text.
                Assert.EndsWith(status, App.Log());
            }
        }

        [Fact]
        public void Clear_EmptiesTheStatusBox()
        {
            using (var app = new App())
            {
                app.Connect(app.Port);
                app.Call("btnBackUp_Click");
                // The backup leaves its line in the box, so the clear below has something to
                // remove.
                Assert.NotEqual("", app.Text("tbERPStatus"));
                app.Call("btnClear_Click");
                Assert.Equal("", app.Text("tbERPStatus"));
            }
        }

        [Fact]
        public void JsonBackup_WritesTheTablesAsJson()
        {
            using (var app = new App())
            {
                app.Connect(app.Port);
                app.Call("btnJSONBackup_Click");

                // The JSON is an array whose first element holds ERP_SETTING: an array of objects,
                // each with one property named after a table and holding that table's rows.
                JToken settings = JArray.Parse(File.ReadAllText(App.BackupFile()))[0]["ERP_SETTING"];
                Assert.Equal(new[] { "GERP_DSN_INFO", "GERP_MAP_TABLE", "GERP_MAP_TABLE_DTL", "GSYS_ENV_CO" }, settings.Select(t => ((JProperty)t.First).Name));
                JToken condition = settings[2]["GERP_MAP_TABLE_DTL"][1];
                Assert.Equal("SLIP_STAT", (string)condition["COL_NAME"]);
                Assert.Equal("STAT = 'Y'", (string)condition["COL_COND_VALUE"]);
                // CONFIG_INFO is stored wrapped in an extra pair of double quotes. MAP_DESC on the
                // next line is stored exactly as read.
                Assert.Equal("\"Server=erp.local;Database=ERPDB;User=erp;Password='p@ss'\"", (string)settings[0]["GERP_DSN_INFO"][0]["CONFIG_INFO"]);
                Assert.Equal("매출전표 'SALES' \"C:\\ERP\"", (string)settings[1]["GERP_MAP_TABLE"][0]["MAP_DESC"]);
                Assert.Contains("외부ERP연동정보 백업완료.", App.Log());
            }
        }

        [Fact]
        public void JsonRestore_RebuildsTheStatements()
        {
            using (var app = new App())
            {
                app.Connect(app.Port);
                app.Call("btnJSONBackup_Click");
                Assert.Equal(0, app.Dbm.ExecuteNonQuery(Changes));

                app.File = App.BackupFile();
                app.Call("btnJSONAuto_Click");

                // The JSON restore must yield the same table contents as the text restore, so the
                // extra quotes around CONFIG_INFO are gone after the rebuild.
                Assert.Equal(Restored, Settings(app));
                Assert.Contains(" GERP_MAP_TABLE_DTL 복구완료. \r\n", app.Text("tbERPStatus"));
                Assert.DoesNotContain("복구실패", app.Text("tbERPStatus"));
            }
        }

        [Fact]
        public void Exit_FromTheMenuEndsTheProgram()
        {
            using (var app = new App())
            {
                app.Call("프로그램종료ToolStripMenuItem1_Click");
                // Passes only if the program ends within the 10000 limit given to Ended.
                Assert.True(app.Ended(10000));
            }
        }

        [Fact]
        public void DatabaseManager_ReadsAndWrites()
        {
            using (var app = new App())
            {
                app.Connect(app.Port);
                DataTable one, first, second;
                GeneralDictionary result;
                var trace = new StringWriter();
                // The listener is registered under the name "jobs" so that it can be removed by
                // that name once the read is done.
                Trace.Listeners.Add(new TextWriterTraceListener(trace, "jobs"));
                Assert.Equal(0, app.Dbm.ExecuteReader("select * from GSYS_ENV_CO", out one));
                app.Dbm.dbClose();
                Trace.Listeners.Remove("jobs");
                // A single read must produce one "Connect is Connected" trace entry and no retry.
                Assert.Single(Regex.Matches(trace.ToString(), "Connect is Connected"));
                Assert.DoesNotContain("Retry Connection", trace.ToString());
                // The seeded GSYS_ENV_CO holds two rows, ERP_TYPE and SYNC_CYCLE.
                Assert.Equal(2, one.Rows.Count);
                // Two statements in one batch fill the two out tables in statement order.
                Assert.Equal(0, app.Dbm.ExecuteReader("select * from GSYS_ENV_CO; select * from GERP_DSN_INFO", out first, out second));
                Assert.Equal("SYNC_CYCLE", first.Rows[1]["ENV_KEY"]);
                Assert.Equal("DSN01", second.Rows[0]["DSN_ID"]);
                Assert.Equal(0, app.Dbm.ExecuteNonQuery("INSERT INTO GSYS_ENV_CO VALUES ('2000', 'A', 'B');"));
                // This overload also returns a GeneralDictionary whose ReturnMsg holds the result
                // text.
                Assert.Equal(0, app.Dbm.ExecuteNonQuery("DELETE FROM GSYS_ENV_CO WHERE CO_CD = '1000';", out result));
                Assert.Equal("처리성공", result["ReturnMsg"]);
                // After the insert and the delete, only the '2000' row is left.
                Assert.Equal("2000|A|B", app.Table("GSYS_ENV_CO"));
            }
        }
    }
}
