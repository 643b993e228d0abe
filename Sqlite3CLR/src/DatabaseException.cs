using System;

namespace Sqlite3CLR
{
    /// <summary>
    /// General exception for database errors
    /// </summary>
    public class DatabaseException : Exception
    {
        /// <summary>
        /// A fixed prefix comes before every message, including native error text.
        /// </summary>
        public DatabaseException(string message)
            : base("データベースエラー: " + message)
        {
        }

        public DatabaseException()
            : base("データベースエラー")
        {
        }

    }
}
