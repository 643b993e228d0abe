namespace Sqlite3CLR
{
    public unsafe partial class Database
    {
        /// <summary>
        /// Opens a database file, creating it if it does not exist
        /// </summary>
        /// <param name="filename">File name, or ":memory:"</param>
        public void Open(string filename)
        {
            sqlite3* d;
            int rc=NativeMethods.sqlite3_open16(filename,out d);
            if(rc!=Constant.SQLITE_OK)
            {
                // A failed open still hands back a handle that holds the message and must be
                // closed.
                string message=NativeMethods.ErrMsg(d);
                NativeMethods.sqlite3_close(d);
                throw new DatabaseException(message);
            }
            this.db=d;
        }

        /// <summary>
        /// Prepares a statement that the connection finalizes on Close and Dispose
        /// </summary>
        /// <param name="query">SQL statement</param>
        /// <returns>Prepared statement</returns>
        public Statement Prepare(string query)
        {
            CheckDb();
            if(trace_handlers!=null) DoTrace(query);

            sqlite3_stmt* s;
            if(NativeMethods.sqlite3_prepare16_v2(this.db,query,-1,out s,System.IntPtr.Zero)!=Constant.SQLITE_OK)
                throw new DatabaseException(NativeMethods.ErrMsg(this.db));

            Statement stmt=new Statement(this.db,s);
            statements.Add(stmt);
            return stmt;
        }

        /// <summary>
        /// Registers a handler that receives every query passed to Prepare
        /// </summary>
        public void AddTraceHandler(TraceHandler handler)
        {
            trace_handlers+=handler;
        }
    }
}
