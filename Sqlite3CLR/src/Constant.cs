namespace Sqlite3CLR
{
    /// <summary>
    /// Result codes of the SQLite library
    /// </summary>
    internal static class Constant
    {
        // Successful result
        public const int SQLITE_OK=0;
        // The database file is locked
        public const int SQLITE_BUSY=5;
        // sqlite3_step() has another row ready
        public const int SQLITE_ROW=100;
        // sqlite3_step() has finished executing
        public const int SQLITE_DONE=101;
    }
}
