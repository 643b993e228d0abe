using System;
using System.Collections.Generic;

namespace Sqlite3CLR
{
    /// <summary>
    /// Result of a statement step
    /// </summary>
    public enum StepResult
    {
        /// <summary>
        /// The database is busy
        /// </summary>
        srBusy=0,

        /// <summary>
        /// A result row is ready
        /// </summary>
        srRow=2,

        /// <summary>
        /// Execution has finished
        /// </summary>
        srDone=1
    };

    /// <summary>
    /// Handler for traced queries
    /// </summary>
    /// <param name="query">Query text</param>
    public delegate void TraceHandler(string query);

    /// <summary>
    /// Represents a database connection
    /// </summary>
    public unsafe partial class Database : IDisposable
    {
        /// <summary>
        /// Shared by every connection; DoTrace calls all registered handlers.
        /// </summary>
        private static TraceHandler trace_handlers=null;
        /// <summary>
        /// Busy retries per statement, shared by all connections. With a 100 ms wait, a statement
        /// gives up after 100 sleeps, about 10 seconds.
        /// </summary>
        private static int busy_loop_max=100;
        private static int busy_wait=100;

        /// <summary>
        /// Null while closed; CheckDb, IsOpen and Close all rely on this.
        /// </summary>
        private sqlite3* db;
        private List<Statement> statements;

        //----------------------------------------------------------------
        // Helpers
        //----------------------------------------------------------------
        /// <summary>
        /// Checks that the database is connected
        /// </summary>
        private void CheckDb() 
        {
            if(this.db==null)
                throw new DatabaseException("Database not connected.");
        }

        /// <summary>
        /// Executes a statement
        /// </summary>
        /// <param name="stmt">Statement</param>
        /// <remarks>
        /// Retries while the database is busy
        /// </remarks>
        private void ExecLoop(Statement stmt)
        {
            // Only the first step is taken; for a statement that returns rows, execution stops at
            // the first row and nothing is read.
            StepResult result=stmt.Step();
            if(result==StepResult.srBusy)
            {
                for(int i=0;;i++)
                {
                    // Checked before sleeping: with busy_loop_max at 100 there are up to 100
                    // sleeps and 101 steps in all before the exception.
                    if(i>=busy_loop_max)
                        throw new DatabaseException("Database busy.");
                    // Wait 100ms
                    NativeMethods.sqlite3_sleep(busy_wait);

                    // A row, completion or a thrown error ends the loop.
                    if(stmt.Step()!=StepResult.srBusy)
                        break;
                }
            }
        }

        /// <summary>
        /// Disposes all statements
        /// </summary>
        private void FinalizeStatements()
        {
            if(this.db==null) return;
            // Statement.Dispose does nothing on an already finalized statement, so entries
            // disposed by their owners can stay in the list; null entries are skipped.
            foreach(Statement st in statements)
            { if(st!=null) st.Dispose(); }
        }

        /// <summary>
        /// Closes the connection during finalization
        /// </summary>
        private void FinalizeFunc()
        {
            if(this.db!=null)
            {
                FinalizeStatements();
                // Statements are finalized first because sqlite3_close returns SQLITE_BUSY and
                // leaves the connection open while prepared statements remain.
                NativeMethods.sqlite3_close(this.db);
                this.db=null;
            }
        }

        //----------------------------------------------------------------
        // Construction
        //----------------------------------------------------------------
        public Database()
            : base()
        {
            this.db=null;
            this.statements=new List<Statement>();
        }

        ~Database()
        {
            Dispose(false);
        }

        //----------------------------------------------------------------
        // Disposal
        //----------------------------------------------------------------
        protected virtual void Dispose(bool disposing) 
        {
            if(disposing)
            {
                if(this.db!=null)
                {
                    // Same order as Close: statements before the connection.
                    FinalizeStatements();
                    NativeMethods.sqlite3_close(this.db);
                    // Nulling the handle turns a repeated Close or Dispose into a no-op.
                    this.db=null;
                }
            }
            else
            {
                FinalizeFunc();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        //----------------------------------------------------------------
        // Public
        //----------------------------------------------------------------

        /// <summary>
        /// Opens an in-memory database
        /// </summary>
        public void Open()
        {
            // Each open of this special name creates a new private database that vanishes when the
            // connection closes.
            Open(":memory:");
        }

        /// <summary>
        /// Closes the database
        /// </summary>
        public void Close()
        {
            if(this.db!=null)
            {
                FinalizeStatements();
                NativeMethods.sqlite3_close(this.db);
                this.db=null;
            }
        }

        /// <summary>
        /// Checks whether the database is open.
        /// </summary>
        public bool IsOpen()
        {
            return this.db!=null;
        }

        /// <summary>
        /// Executes an SQL statement
        /// </summary>
        /// <param name="query">SQL statement</param>
        public void Exec(string query)
        {
            Statement stmt=Prepare(query);
            ExecLoop(stmt);
            // Disposed straight away, so Exec suits statements whose results are not needed.
            if(stmt!=null) stmt.Dispose();
        }

        /// <summary>
        /// Begins a named transaction
        /// </summary>
        public void BeginTransaction(string name)
        {
            // A name is an identifier, which no parameter can stand for, so it is quoted.
            Exec("BEGIN TRANSACTION \""+name.Replace("\"","\"\"")+"\"");
        }

        /// <summary>
        /// Begins a transaction
        /// </summary>
        public void BeginTransaction()
        {
            string query="BEGIN TRANSACTION";
            Statement stmt=Prepare(query);
            ExecLoop(stmt);
            if(stmt!=null) stmt.Dispose();
        }

        /// <summary>
        /// Commits a named transaction
        /// </summary>
        public void CommitTransaction(string name)
        {
            // A name is an identifier, which no parameter can stand for, so it is quoted.
            Exec("COMMIT TRANSACTION \""+name.Replace("\"","\"\"")+"\"");
        }

        /// <summary>
        /// Commits the transaction
        /// </summary>
        public void CommitTransaction()
        {
            string query="COMMIT TRANSACTION";
            Statement stmt=Prepare(query);
            ExecLoop(stmt);
            if(stmt!=null) stmt.Dispose();
        }

        /// <summary>
        /// Rolls back a named transaction
        /// </summary>
        public void RollbackTransaction(string name)
        {
            // A name is an identifier, which no parameter can stand for, so it is quoted.
            Exec("ROLLBACK TRANSACTION \""+name.Replace("\"","\"\"")+"\"");
        }

        /// <summary>
        /// Rolls back the transaction
        /// </summary>
        public void RollbackTransaction()
        {
            string query="ROLLBACK TRANSACTION";
            Statement stmt=Prepare(query);
            ExecLoop(stmt);
            if(stmt!=null) stmt.Dispose();
        }

        /// <summary>
        /// Every handler registered on the shared delegate receives the query.
        /// </summary>
        public static void DoTrace(string query) { trace_handlers(query); }
    }
}
