/*
 * Builds a SQLite connection string for data/data.db under the mapped root and checks that the
 * database opens.
 */
using System;
using System.Data;
using System.Web;
using System.Security.Cryptography;
using System.Data.SQLite;

namespace common.lanvitia.net
{
    public class SQLiteDBHelper
    {
        public string ConnectionString;
        int cmdTimeout = -1;

        public SQLiteDBHelper()
        {
            // Pooling keeps up to 100 connections, and BinaryGUID=False stores GUIDs as text.
            ConnectionString = "Data Source=" + Utils.MyMapPath("data/data.db") + ";Version=3;Pooling=True;Max Pool Size=100;BinaryGUID=False;";
        }

        /// <summary>
        /// 判断数据库是否有效
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Any exception while opening gives false instead of throwing, and using closes
                // the test connection at once.
                try
                {
                    using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                    {
                        conn.Open();
                        if (conn.State == ConnectionState.Open)
                            return true;
                        return false;
                    }
                }
                catch { return false; }
            }
        }
    }
}
