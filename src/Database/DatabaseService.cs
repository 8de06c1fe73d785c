/*
 * Builds SQL text from the "ERP_TABLE_NAME" entry of a GeneralDictionary and runs it through the
 * DatabaseManager passed to the constructor. One query lists a table's column names in ordinal
 * order from information_schema.columns, and the other selects every row of that table. Both
 * return 0 on success, or -90 when the manager reports any failure code.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;


namespace ERPManager.Database
{
    using Common.Data;

    public class DatabaseService
    {
        /// <summary>
        /// Every query made here goes through the manager's Connect, so each call replaces its
        /// current connection.
        /// </summary>
        private DatabaseManager dbm;

        protected string _szLastErrorMessage = string.Empty;

        public DatabaseService(DatabaseManager dbms)
        {
            dbm = dbms;
        }



        public string LastErrorMessage
        {
            get { return _szLastErrorMessage; }
        }


        /// <summary>
        /// 컬럼 조회
        /// </summary>
        public int 테이블컬럼조회(GeneralDictionary odParams, out DataTable dt)
        {

            dt                   = null;
            string szQuery       = string.Empty;

            string table_name    = string.Empty;



            table_name =  GetParamString(odParams, "ERP_TABLE_NAME");

            // Doubling single quotes keeps the name inside the string literal, so a'b becomes
            // 'a''b'. An empty name matches no table and gives an empty result.
            szQuery = string.Format(@"
                            
                SELECT 
                    COLUMN_NAME 
                FROM information_schema.columns 
                    where table_name = '{0}' 
                order by ORDINAL_POSITION
            ", table_name.Replace("'", "''"));


            Trace.WriteLine("------------------------------------------------------------------");
            Trace.WriteLine("szQuery:"+ szQuery);
            Trace.WriteLine("------------------------------------------------------------------");

            // dt is whatever the manager returned, which is null on any failure.
            if (dbm.ExecuteReader(szQuery, out dt) != 0)
            {
                return -90;

            }

            return 0;
        }
        
        /// <summary>
        /// 상세 정보 조회
        /// </summary>
        public int 상세정보조회(GeneralDictionary odParams, out DataTable dt)
        {

            dt = null;
            string szQuery = string.Empty;

            string table_name = string.Empty;



            table_name = GetParamString(odParams, "ERP_TABLE_NAME");

            // Each dotted part is bracketed separately, so "dbo.T" becomes [dbo].[T].
            szQuery = string.Format(@"
                            
                select 
                  *
                from {0}
                    where 1=1
            ", QuoteIdentifier(table_name));


            Trace.WriteLine("------------------------------------------------------------------");
            Trace.WriteLine("szQuery:" + szQuery);
            Trace.WriteLine("------------------------------------------------------------------");

            if (dbm.ExecuteReader(szQuery, out dt) != 0)
            {
                return -90;

            }

            return 0;
        }


        
        protected string GetParamString(GeneralDictionary odParams, string szKey)
        {
            return odParams[szKey, ""].ToString();
        }

        /// <summary>
        /// Outer brackets on each part are trimmed and any inner ']' is doubled, so "dbo.[Order]"
        /// becomes [dbo].[Order] and "a]b" becomes [a]]b]. An empty name gives [].
        /// </summary>
        private static string QuoteIdentifier(string szName)
        {
            string[] parts = szName.Split('.');
            for (int i = 0; i < parts.Length; i++)
                parts[i] = "[" + parts[i].Trim('[', ']').Replace("]", "]]") + "]";
            return string.Join(".", parts);
        }
    }


}
