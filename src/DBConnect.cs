/*
 * Builds a SQL Server connection string from the typed server, port, database, user and password
 * and hands it to the shared DatabaseManager. When Connect returns 0 it reports the server and
 * database to ERPMain and closes; any other result keeps the dialog open with a message.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using ERPManager.Database;

namespace ERPManager
{
    public partial class DBConnect : Form
    {
        private ERPMain main;
        private DatabaseManager dbm;

        public DBConnect(ERPMain erpMain, DatabaseManager dbms)
        {
            InitializeComponent();
            main = erpMain;
            dbm = dbms;
        }

        // DB접속
        private void btnConnect_Click(object sender, EventArgs e)
        {
            SqlConnectionStringBuilder scsb = new SqlConnectionStringBuilder();
            scsb.DataSource = tbServerIP.Text.Trim() + "," + tbPort.Text.Trim();
            scsb.InitialCatalog = tbDBName.Text.Trim();
            scsb.UserID = tbUserID.Text.Trim();
            scsb.Password = tbPassword.Text;

            dbm.ConnectionString = scsb.ConnectionString;
            if (dbm.Connect() != 0)
            {
                MessageBox.Show("데이터베이스 접속에 실패하였습니다.\r\n접속정보를 확인해주세요.");
                return;
            }
            main.ConnStatSet(scsb.DataSource + " / " + scsb.InitialCatalog, tbServerIP.Text.Trim());
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
