using System;
using System.Runtime.InteropServices;

namespace Sqlite3CLR
{
    public unsafe partial class Statement
    {
        /// <summary>
        /// Finds the 1-based index of a named parameter
        /// </summary>
        /// <param name="name">Parameter name with its prefix, such as "@NAME"</param>
        /// <returns>Parameter index</returns>
        public int GetParameterIndex(string name)
        {
            CheckStatement();
            int index=NativeMethods.sqlite3_bind_parameter_index(this.stmt,name);
            if(index==0)
                throw new DatabaseException("Invalid parameter name.");
            return index;
        }

        /// <summary>
        /// Binds a string value to a parameter index
        /// </summary>
        /// <param name="index">Parameter index</param>
        /// <param name="value">String value</param>
        public void Bind(int index,string value)
        {
            CheckStatement();
            if(NativeMethods.sqlite3_bind_text(this.stmt,index,value)!=Constant.SQLITE_OK)
                throw new DatabaseException(NativeMethods.ErrMsg(db));
        }

        /// <summary>
        /// Binds a blob value to a parameter index
        /// </summary>
        /// <param name="index">Parameter index</param>
        /// <param name="value">Blob value</param>
        public void Bind(int index,byte[] value)
        {
            CheckStatement();
            if(NativeMethods.sqlite3_bind_blob(this.stmt,index,value)!=Constant.SQLITE_OK)
                throw new DatabaseException(NativeMethods.ErrMsg(db));
        }

        /// <summary>
        /// Gets the value of the indexed column as a blob
        /// </summary>
        /// <param name="index">Column index</param>
        /// <returns>Column value; SQL NULL gives an empty array</returns>
        public byte[] GetColumnAsBlob(int index)
        {
            CheckStatement();
            CheckColumnIndex(index);

            // The pointer is fetched before the size, as SQLite asks.
            void* p=NativeMethods.sqlite3_column_blob(this.stmt,index);
            byte[] value=new byte[(p!=null)?NativeMethods.sqlite3_column_bytes(this.stmt,index):0];
            if(value.Length>0) Marshal.Copy((IntPtr)p,value,0,value.Length);
            return value;
        }
    }
}
