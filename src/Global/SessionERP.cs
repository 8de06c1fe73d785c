using ERPManager.Database;

namespace ERPManager.Global
{
    public static class SessionERP
    {
        /// <summary>
        /// DB 접속 화면. DatabaseManager.dbClose 가 null 로 되돌리면 다음 접속 때 새로 만듭니다.
        /// </summary>
        public static DBConnect _dbconnect;

        private static Login _login;

        public static DBConnect getDBInstance(ERPMain main, DatabaseManager dbm)
        {
            if (_dbconnect == null || _dbconnect.IsDisposed)
                _dbconnect = new DBConnect(main, dbm);
            return _dbconnect;
        }

        public static Login getLoginInstance()
        {
            if (_login == null || _login.IsDisposed)
                _login = new Login();
            return _login;
        }
    }
}
