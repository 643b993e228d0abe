using System;
using System.Collections;

namespace Sqlite3CLR
{
    /// <summary>
    /// Represents a prepared statement
    /// </summary>
    public unsafe partial class Statement : IDisposable
    {
        /// <summary>
        /// Connection handle, used only to fetch the error text after a failed call; the statement
        /// never closes it.
        /// </summary>
        private sqlite3* db;
        /// <summary>
        /// Null once finalized; accessors check it and throw DatabaseException rather than pass a
        /// null handle to the engine.
        /// </summary>
        private sqlite3_stmt* stmt;
        /// <summary>
        /// Maps each result column name to its 0-based index. Hashtable's default comparer makes
        /// lookups case-sensitive, matching the name SQLite reports, such as an AS alias.
        /// </summary>
        private Hashtable column_names;
        /// <summary>
        /// Cached at construction; the column accessors check indices against this value, not
        /// against a fresh engine count.
        /// </summary>
        private int column_count;

        //----------------------------------------------------------------
        // Copying is not allowed
        //----------------------------------------------------------------
        private Statement(Statement s)
            : base()
        {
        }

        //----------------------------------------------------------------
        // Construction
        //----------------------------------------------------------------
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="d">Database handle</param>
        /// <param name="s">Statement handle</param>
        public Statement(sqlite3* d,sqlite3_stmt* s)
        {
            this.db   = d;
            this.stmt = s;
            // Names are read once here; later lookups never call the engine for names.
            GetColumnNames();
        }

        ~Statement()
        {
            // Finalizer path: releases only the native handle.
            Dispose(false);
        }

        //----------------------------------------------------------------
        // Error checks
        //----------------------------------------------------------------
        /// <summary>
        /// Checks that the statement is valid
        /// </summary>
        private void CheckStatement()
        {
            if(this.stmt==null)
                throw new DatabaseException("Invalid statement.");
        }

        /// <summary>
        /// Checks that the column index is valid
        /// </summary>
        /// <param name="index">Column index</param>
        private void CheckColumnIndex(int index)
        {

            // Column indices are 0-based: with 3 columns, 0 to 2 are accepted and 3 throws.
            if((index<0)||(index>=this.column_count))
                throw new DatabaseException("Invalid column index.");
        }

        //----------------------------------------------------------------
        // Column names
        //----------------------------------------------------------------

        /// <summary>
        /// Builds the table of column names
        /// </summary>
        private void  GetColumnNames()
        {
            if(this.stmt==null)
                throw new DatabaseException("Invalid statement.");

            // Zero for statements that return no data, such as INSERT, which leaves the name table
            // empty.
            this.column_count=NativeMethods.sqlite3_column_count(this.stmt);

            this.column_names=new Hashtable();

            for(int i=0;i<this.column_count;i++)
            {
                // sqlite3_column_name16 returns NUL-terminated UTF-16, which matches .NET char, so
                // the String constructor copies up to the terminator. The copy matters because the
                // native pointer lives only as long as the statement.
                string cname=new String((char*)NativeMethods.sqlite3_column_name16(this.stmt,i));
                // A name repeated in the result, as in a join, keeps the first column's index.
                if(!this.column_names.ContainsKey(cname))
                    this.column_names.Add(cname,i);
            }
        }

        /// <summary>
        /// Finds the column index of a column name
        /// </summary>
        /// <param name="name">Column name</param>
        /// <returns>Column index</returns>
        private int GetColumnIndex(string name)
        {
            // Unknown names throw DatabaseException rather than returning a sentinel index.
            if(!this.column_names.ContainsKey(name))
                throw new DatabaseException("Invalid column name.");
            return (int)this.column_names[name];
        }

        /// <summary>
        /// Releases the statement handle during finalization
        /// </summary>
        private void FinalizeFunc()
        {
            sqlite3_stmt* s=this.stmt;
            if(s!=null)
            {
                NativeMethods.sqlite3_finalize(s);
                // Nulling the handle makes any later Dispose or finalizer call do nothing.
                this.stmt=null;
            }
        }

        //----------------------------------------------------------------
        // Disposal
        //----------------------------------------------------------------
        protected virtual void Dispose(bool disposing) 
        {
            if(disposing)
            {
                if(this.stmt!=null)
                {
                    NativeMethods.sqlite3_finalize(this.stmt);
                    // Nulling the handle makes a second Dispose, including one from the owning
                    // Database, do nothing.
                    this.stmt=null;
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
            // The handle is already released, so the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        //----------------------------------------------------------------
        // Public
        //----------------------------------------------------------------

        /// <summary>
        /// Clears all bindings
        /// </summary>
        public void Clear()
        {
            if(this.stmt==null)
                throw new DatabaseException("Invalid statement.");

            // Sets every parameter back to NULL; Reset alone keeps the bound values.
            NativeMethods.sqlite3_clear_bindings(this.stmt);
        }

        /// <summary>
        /// Binds a blob value to a named parameter
        /// </summary>
        /// <param name="name">Parameter name</param>
        /// <param name="value">Blob value</param>
        public void Bind(string name,byte[] value)
        {
            int index=GetParameterIndex(name);
            Bind(index,value);
        }

        /// <summary>
        /// Binds a real value to a named parameter
        /// </summary>
        /// <param name="name">Parameter name</param>
        /// <param name="value">Real value</param>
        public void Bind(string name,double value)
        {
            int index=GetParameterIndex(name);
            Bind(index,value);
        }

        /// <summary>
        /// Binds a real value to a parameter index
        /// </summary>
        /// <param name="index">Parameter index</param>
        /// <param name="value">Real value</param>
        public void Bind(int index,double value)
        {
            if(this.stmt==null)
                throw new DatabaseException("Invalid statement.");

            // Parameter indices start at 1 in SQLite, unlike the 0-based column indices; an
            // out-of-range index fails with SQLITE_RANGE and throws.
            int rc=NativeMethods.sqlite3_bind_double(this.stmt,index,value);
            if(rc!=Constant.SQLITE_OK)
                throw new DatabaseException(NativeMethods.ErrMsg(db));
        }

        /// <summary>
        /// Binds a string value to a named parameter
        /// </summary>
        /// <param name="name">Parameter name</param>
        /// <param name="value">String value</param>
        public void Bind(string name,string value)
        {
            int index=GetParameterIndex(name);
            Bind(index,value);
        }

        /// <summary>
        /// Binds an integer value to a named parameter
        /// </summary>
        /// <param name="name">Parameter name</param>
        /// <param name="value">Integer value</param>
        public void Bind(string name,int value)
        {
            int index=GetParameterIndex(name);
            Bind(index,value);
        }

        /// <summary>
        /// Binds an integer value to a parameter index
        /// </summary>
        /// <param name="index">Parameter index</param>
        /// <param name="value">Integer value</param>
        public void Bind(int index,int value)
        {
            if(this.stmt==null)
                throw new DatabaseException("Invalid statement.");

            int rc=NativeMethods.sqlite3_bind_int(this.stmt,index,value);
            if(rc!=Constant.SQLITE_OK)
                throw new DatabaseException(NativeMethods.ErrMsg(db));
        }

        /// <summary>
        /// Resets the statement
        /// </summary>
        public void Reset()
        {
            if(this.stmt==null) 
                throw new DatabaseException("Invalid statement.");
            // Rewinds the statement so it can be stepped again with its current bindings.
            NativeMethods.sqlite3_reset(this.stmt);
        }

        /// <summary>
        /// Executes one step of the statement
        /// </summary>
        /// <returns>Step result</returns>
        public StepResult Step()
        {
            if(this.stmt==null) 
                throw new DatabaseException("Invalid statement.");
            int result=NativeMethods.sqlite3_step(this.stmt);
            switch(result)
            {
                // Busy is returned, not thrown, so callers such as Database.ExecLoop can retry.
                case Constant.SQLITE_BUSY: return StepResult.srBusy;
                case Constant.SQLITE_ROW:  return StepResult.srRow;
                case Constant.SQLITE_DONE: return StepResult.srDone;
            }
            // Any other code, including errors, throws with the connection's current error
            // message.
            throw new DatabaseException(NativeMethods.ErrMsg(db));
        }

        /// <summary>
        /// Gets the number of result columns
        /// </summary>
        /// <returns>Number of columns</returns>
        public int GetColumnCount()
        {
            // Queries the engine on each call instead of using the cached count.
            return NativeMethods.sqlite3_column_count(this.stmt);
        }

        /// <summary>
        /// Gets the value of the named column as an integer
        /// </summary>
        /// <param name="name">Column name</param>
        /// <returns>Column value</returns>
        public int GetColumnAsInt(string name)
        {
            // The name is resolved through the table built at construction.
            return GetColumnAsInt(GetColumnIndex(name));
        }

        /// <summary>
        /// Gets the value of the indexed column as an integer
        /// </summary>
        /// <param name="index">Column index</param>
        /// <returns>Column value</returns>
        public int GetColumnAsInt(int index)
        {
            if(this.stmt==null)
                throw new DatabaseException("Invalid statement.");

            if((index<0)||(index>=this.column_count))
                throw new DatabaseException("Invalid column index.");

            // sqlite3_column_int returns 0 for SQL NULL.
            return NativeMethods.sqlite3_column_int(this.stmt,index);
        }

        /// <summary>
        /// Gets the value of the named column as a string
        /// </summary>
        /// <param name="name">Column name</param>
        /// <returns>Column value</returns>
        public string GetColumnAsString(string name)
        {
            return GetColumnAsString(GetColumnIndex(name));
        }

        /// <summary>
        /// Gets the value of the indexed column as a string
        /// </summary>
        /// <param name="index">Column index</param>
        /// <returns>Column value</returns>
        public string GetColumnAsString(int index)
        {
            if(this.stmt==null)
                throw new DatabaseException("Invalid statement.");

            if((index<0)||(index>=this.column_count))
                throw new DatabaseException("Invalid column index.");

            char* sqlchr=(char*)NativeMethods.sqlite3_column_text16(this.stmt,index);
            // SQL NULL yields a null pointer and comes back as an empty string, so NULL and ''
            // read the same.
            if(sqlchr!=null) return new String(sqlchr);
            return "";
        }

        /// <summary>
        /// Gets the value of the named column as a real
        /// </summary>
        /// <param name="name">Column name</param>
        /// <returns>Column value</returns>
        public double GetColumnAsDouble(string name)
        {
            return GetColumnAsDouble(this.GetColumnIndex(name));
        }

        /// <summary>
        /// Gets the value of the indexed column as a real
        /// </summary>
        /// <param name="index">Column index</param>
        /// <returns>Column value</returns>
        public double GetColumnAsDouble(int index)
        {
            if(this.stmt==null)
                throw new DatabaseException("Invalid statement.");

            if((index<0)||(index>=this.column_count))
                throw new DatabaseException("Invalid column index.");

            // Returns 0.0 for SQL NULL.
            return NativeMethods.sqlite3_column_double(this.stmt,index);
        }

        /// <summary>
        /// Gets the value of the named column as a blob
        /// </summary>
        /// <param name="name">Column name</param>
        /// <returns>Column value</returns>
        public byte[] GetColumnAsBlob(string name)
        {
            return GetColumnAsBlob(GetColumnIndex(name));
        }

        //----------------------------------------------------------------
        // Properties
        //----------------------------------------------------------------
        /// <summary>
        /// Whether the statement is valid
        /// </summary>
        public bool Valid
        {
            // False after Dispose or finalization.
            get { return this.stmt!=null; }
        }
    }
}
