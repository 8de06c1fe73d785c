using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ERPManager.Common.Data;
using Xunit;

namespace ERPManager.Tests
{
    /// <summary>The error paths that the jobs rest on.</summary>
    public class ErrorPathTests
    {
        /// <summary>
        /// GSYS_ENV_CO as a fresh database holds it, in App.Table's form (columns joined by |, rows
        /// by \n); tests compare with it to show that a failed step left the table unchanged.
        /// </summary>
        const string GsysEnvCo = "1000|ERP_TYPE|SAP\n1000|SYNC_CYCLE|10";

        [Fact]
        public void Connect_ToAWrongPortKeepsTheDialogAndChangesNothing()
        {
            using (var app = new App())
            {
                // The stub listens on Port only, so Port + 1 makes DatabaseManager.Connect fail.
                // The failure message is the only MessageBox, and the main window keeps its
                // not-connected texts.
                Form dialog = app.Connect(app.Port + 1);
                Assert.Equal(new[] { "데이터베이스 접속에 실패하였습니다.\r\n접속정보를 확인해주세요." }, app.Messages);
                Assert.True(app.Ui(() => dialog.Visible));
                Assert.Equal("준비중입니다.", app.Text("statusLb"));
                Assert.Equal(" - DB접속정보 : 연결안됨", app.Text("statusDBCon"));
                Assert.Equal("접속", app.Text("접속ToolStripMenuItem"));
                Assert.True(app.Visible("panelNotice"));
            }
        }

        [Fact]
        public void Jobs_AskForAConnectionFirst()
        {
            using (var app = new App())
            {
                // Without a connection each handler stops at its first check: one prompt per
                // handler, four in all, and nothing written.
                foreach (string handler in new[] { "btnBackUp_Click", "btnERPAuto_Click", "btnJSONBackup_Click", "btnJSONAuto_Click" })
                    app.Call(handler);
                Assert.Equal(Enumerable.Repeat("Database 접속후에 실행/조회가능합니다.", 4), app.Messages);
                Assert.Empty(Directory.GetFiles(App.BackupFolder));
            }
        }

        [Fact]
        public void Backup_WithoutTheBackupFolderRootWritesNothing()
        {
            using (var app = new App())
            {
                app.Connect(app.Port);
                // Removing the link leaves the real folder in place but makes the program's check
                // of its backslash path fail.
                App.Shell("rm '" + App.InsideBankRoot + "'");
                app.Call("btnBackUp_Click");
                Assert.Equal(new[] { "InsideBank 폴더의 위치를 확인해주세요." }, app.Messages);
                Assert.Empty(Directory.GetFiles(App.BackupFolder));
            }
        }

        [Fact]
        public void Restore_RefusesOtherFilesAndCancel()
        {
            using (var app = new App())
            {
                app.Connect(app.Port);
                string statements = "DELETE FROM GSYS_ENV_CO;";
                // A .csv is refused by its extension, while a .txt not named ERPConInfo_ and an
                // empty ERPConInfo_ file both give the import error.
                File.WriteAllText(Path.Combine(App.BackupFolder, "ERPConInfo_1.csv"), statements);
                File.WriteAllText(Path.Combine(App.BackupFolder, "backup.txt"), statements);
                File.WriteAllText(Path.Combine(App.BackupFolder, "ERPConInfo_2.txt"), "");
                string[] expected =
                {
                    " 선택하신 파일의 확장자를 확인해주세요. 확장자는 txt만 가능합니다.",
                    " 외부ERP 연동 정보를 가져오는 중 오류가 발생하였습니다. 파일을 확인해주세요.",
                    " 외부ERP 연동 정보를 가져오는 중 오류가 발생하였습니다. 파일을 확인해주세요.",
                };
                string[] files = { "ERPConInfo_1.csv", "backup.txt", "ERPConInfo_2.txt" };
                for (int i = 0; i < files.Length; i++)
                {
                    app.File = Path.Combine(App.BackupFolder, files[i]);
                    app.Call("btnERPAuto_Click");
                    string[] lines = app.Text("tbERPStatus").Split('\n');
                    // Each attempt adds one line ending in \r\n, so splitting on \n gives the
                    // lines plus an empty last piece: after attempt i = 0 there are 2 pieces,
                    // after i = 2 there are 4.
                    Assert.Equal(i + 2, lines.Length);
                    Assert.EndsWith(expected[i] + "\r", lines[i]);
                }
                // The status box's whole text is also the tail of log.txt, so each shown line is
                // logged too.
                Assert.EndsWith(app.Text("tbERPStatus"), App.Log());

                // null makes App press Cancel in the file dialog.
                app.File = null;
                string before = app.Text("tbERPStatus");
                app.Call("btnERPAuto_Click");
                Assert.Equal(before, app.Text("tbERPStatus"));
                Assert.Equal("대기 중입니다.", app.Text("statusLb"));
                Assert.Equal(GsysEnvCo, app.Table("GSYS_ENV_CO"));
            }
        }

        [Fact]
        public void BackupAndRestore_ReportAMissingTable()
        {
            using (var app = new App())
            {
                app.Connect(app.Port);
                Assert.Equal(0, app.Dbm.ExecuteNonQuery("DROP TABLE GERP_MAP_TABLE_DTL;"));
                app.Call("btnBackUp_Click");
                app.File = App.BackupFile();
                // The backup skips the missing table, reports it and still finishes; its file is
                // then the restore input below.
                Assert.DoesNotContain("GERP_MAP_TABLE_DTL", File.ReadAllText(app.File));
                Assert.Contains(" GERP_MAP_TABLE_DTL 테이블이 존재하지 않습니다. \r\n", app.Text("tbERPStatus"));
                Assert.Contains("외부ERP연동정보 백업완료.", app.Text("tbERPStatus"));

                Assert.Equal(0, app.Dbm.ExecuteNonQuery("DROP TABLE GERP_MAP_RFC_PARAM_CODE;"));
                app.Call("btnERPAuto_Click");
                Assert.Contains(" GERP_MAP_RFC_PARAM_CODE 테이블이 존재하지 않습니다. \r\n", app.Text("tbERPStatus"));
                Assert.Contains(" GSYS_ENV_CO 복구완료. \r\n", app.Text("tbERPStatus"));

                // With the connection string pointed at Port + 1 every query fails, and the backup
                // reports this as GERP_DSN_INFO missing.
                app.Dbm.ConnectionString = app.Dbm.ConnectionString.Replace("," + app.Port, "," + (app.Port + 1));
                app.Call("btnBackUp_Click");
                Assert.Contains(" GERP_DSN_INFO 테이블이 존재하지 않습니다. \r\n", app.Text("tbERPStatus"));
            }
        }

        [Fact]
        public void Restore_AFailingStatementKeepsThatTable()
        {
            using (var app = new App())
            {
                app.Connect(app.Port);
                app.Call("btnBackUp_Click");
                app.File = App.BackupFile();
                // Removing '10' leaves the SYNC_CYCLE insert one value short, so that statement
                // fails.
                File.WriteAllText(app.File, File.ReadAllText(app.File).Replace("'SYNC_CYCLE' , '10'", "'SYNC_CYCLE'"));
                // Emptying GERP_MAP_TABLE first shows that the row checked below came back from
                // the backup file.
                Assert.Equal(0, app.Dbm.ExecuteNonQuery("DELETE FROM GERP_MAP_TABLE;"));

                app.Call("btnERPAuto_Click");

                Assert.Contains(" GSYS_ENV_CO 복구실패. \r\n", app.Text("tbERPStatus"));
                Assert.Contains(" GERP_MAP_TABLE 복구완료. \r\n", app.Text("tbERPStatus"));
                // GSYS_ENV_CO still holds all its old rows, so its failed restore is undone as a
                // whole while GERP_MAP_TABLE's restore still completes.
                Assert.Equal(GsysEnvCo, app.Table("GSYS_ENV_CO"));
                // The quotes and the backslash in this row show that such text survives the trip
                // through the backup file.
                Assert.Equal("MAP01|SALES_SLIP|매출전표 'SALES' \"C:\\ERP\"", app.Table("GERP_MAP_TABLE"));
            }
        }

        [Fact]
        public void DatabaseManager_ReturnsMinusOneWithoutAServerAndMinusNineForBadSql()
        {
            using (var app = new App())
            {
                app.Connect(app.Port);
                DataTable one, first, second;
                GeneralDictionary result;
                // -9 comes back for SQL the server rejects, and the out table stays null.
                Assert.Equal(-9, app.Dbm.ExecuteReader("select * from NO_SUCH_TABLE", out one));
                Assert.Null(one);
                Assert.Equal(-9, app.Dbm.ExecuteReader("select * from GSYS_ENV_CO; select * from NO_SUCH_TABLE", out first, out second));
                // The DELETE comes first in this batch, yet the check at the end finds GSYS_ENV_CO
                // as it was.
                Assert.Equal(-9, app.Dbm.ExecuteNonQuery("DELETE FROM GSYS_ENV_CO; INSERT INTO NO_SUCH_TABLE VALUES (1);"));
                Assert.Equal(-9, app.Dbm.ExecuteNonQuery("INSERT INTO NO_SUCH_TABLE VALUES (1);", out result));
                // The GeneralDictionary overload puts the error text in ReturnMsg, and the SQLite
                // message reaches it through the stub unchanged.
                Assert.StartsWith("DB Query Searching Error...", (string)result["ReturnMsg"]);
                Assert.Contains("no such table: NO_SUCH_TABLE", (string)result["ReturnMsg"]);
                Assert.Equal(GsysEnvCo, app.Table("GSYS_ENV_CO"));

                // With no server on Port + 1 every overload returns -1 instead of -9.
                app.Dbm.ConnectionString = app.Dbm.ConnectionString.Replace("," + app.Port, "," + (app.Port + 1));
                Assert.Equal(-1, app.Dbm.ExecuteReader("select * from GSYS_ENV_CO", out one));
                Assert.Equal(-1, app.Dbm.ExecuteReader("select 1; select 2", out first, out second));
                Assert.Equal(-1, app.Dbm.ExecuteNonQuery("DELETE FROM GSYS_ENV_CO;"));
                Assert.Equal(-1, app.Dbm.ExecuteNonQuery("DELETE FROM GSYS_ENV_CO;", out result));
            }
        }
    }
}
