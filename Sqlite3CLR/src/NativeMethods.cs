/*
 * Declares the P/Invoke entry points into the native sqlite3 library that Database and Statement
 * call, plus empty structs used only as pointer targets for connection and statement handles. SQL,
 * file names and bound text cross as UTF-16 through the "16" functions with LPWStr marshalling,
 * while parameter names cross as LPStr. Small wrappers turn managed strings and arrays into bind
 * calls and native error text into managed strings.
 */
using System;
using System.Runtime.InteropServices;

namespace Sqlite3CLR
{
    /// <summary>
    /// Opaque connection handle of the SQLite library
    /// </summary>
    public struct sqlite3 { }

    /// <summary>
    /// Opaque prepared statement handle of the SQLite library
    /// </summary>
    public struct sqlite3_stmt { }

    /// <summary>
    /// The SQLite C functions used by Database and Statement
    /// </summary>
    internal static unsafe class NativeMethods
    {
        /// <summary>
        /// DllImport probes platform-specific file names, such as a .dll or .so extension, built
        /// from this base name.
        /// </summary>
        private const string LIB = "sqlite3";

        // Tells SQLite to copy bound text and blobs before the call returns.
        private static readonly IntPtr SQLITE_TRANSIENT = new IntPtr(-1);

        [DllImport(LIB)]
        public static extern int sqlite3_open16([MarshalAs(UnmanagedType.LPWStr)] string filename, out sqlite3* db);
        [DllImport(LIB)]
        public static extern int sqlite3_close(sqlite3* db);
        /// <summary>
        /// An nbyte of -1, as Prepare passes, makes SQLite read the SQL up to its terminator; a
        /// zero tail pointer discards any SQL after the first statement.
        /// </summary>
        [DllImport(LIB)]
        public static extern int sqlite3_prepare16_v2(sqlite3* db, [MarshalAs(UnmanagedType.LPWStr)] string sql, int nbyte, out sqlite3_stmt* stmt, IntPtr tail);
        [DllImport(LIB)]
        public static extern int sqlite3_step(sqlite3_stmt* stmt);
        [DllImport(LIB)]
        public static extern int sqlite3_reset(sqlite3_stmt* stmt);
        [DllImport(LIB)]
        public static extern int sqlite3_finalize(sqlite3_stmt* stmt);
        [DllImport(LIB)]
        public static extern int sqlite3_clear_bindings(sqlite3_stmt* stmt);
        [DllImport(LIB)]
        public static extern int sqlite3_bind_int(sqlite3_stmt* stmt, int index, int value);
        [DllImport(LIB)]
        public static extern int sqlite3_bind_double(sqlite3_stmt* stmt, int index, double value);
        [DllImport(LIB)]
        private static extern int sqlite3_bind_text16(sqlite3_stmt* stmt, int index, [MarshalAs(UnmanagedType.LPWStr)] string value, int nbyte, IntPtr destructor);
        [DllImport(LIB)]
        private static extern int sqlite3_bind_blob(sqlite3_stmt* stmt, int index, byte[] value, int nbyte, IntPtr destructor);
        /// <summary>
        /// SQLite offers this lookup only for 8-bit text, so the name is marshalled as LPStr; a
        /// result of 0 means no parameter has that name.
        /// </summary>
        [DllImport(LIB)]
        public static extern int sqlite3_bind_parameter_index(sqlite3_stmt* stmt, [MarshalAs(UnmanagedType.LPStr)] string name);
        [DllImport(LIB)]
        public static extern int sqlite3_column_count(sqlite3_stmt* stmt);
        [DllImport(LIB)]
        public static extern void* sqlite3_column_name16(sqlite3_stmt* stmt, int index);
        [DllImport(LIB)]
        public static extern int sqlite3_column_int(sqlite3_stmt* stmt, int index);
        [DllImport(LIB)]
        public static extern double sqlite3_column_double(sqlite3_stmt* stmt, int index);
        /// <summary>
        /// Pointers returned by these column functions belong to SQLite and stay valid only until
        /// the statement steps, resets or is finalized, so callers copy the data out at once.
        /// </summary>
        [DllImport(LIB)]
        public static extern void* sqlite3_column_text16(sqlite3_stmt* stmt, int index);
        [DllImport(LIB)]
        public static extern void* sqlite3_column_blob(sqlite3_stmt* stmt, int index);
        [DllImport(LIB)]
        public static extern int sqlite3_column_bytes(sqlite3_stmt* stmt, int index);
        [DllImport(LIB)]
        public static extern int sqlite3_sleep(int ms);
        [DllImport(LIB)]
        private static extern void* sqlite3_errmsg16(sqlite3* db);

        /// <summary>
        /// Binds a string; a null string binds SQL NULL.
        /// </summary>
        public static int sqlite3_bind_text(sqlite3_stmt* stmt, int index, string value)
        {
            // The -1 length reads up to the terminator the marshaller appends, and
            // SQLITE_TRANSIENT matters because that marshalled buffer is freed when the call
            // returns.
            return sqlite3_bind_text16(stmt, index, value, -1, SQLITE_TRANSIENT);
        }

        /// <summary>
        /// Binds a byte array; a null array binds SQL NULL.
        /// </summary>
        public static int sqlite3_bind_blob(sqlite3_stmt* stmt, int index, byte[] value)
        {
            // Blobs have no terminator, so the array length supplies the byte count.
            return sqlite3_bind_blob(stmt, index, value, (value != null) ? value.Length : 0, SQLITE_TRANSIENT);
        }

        /// <summary>
        /// The connection's last error text
        /// </summary>
        public static string ErrMsg(sqlite3* db)
        {
            // The text belongs to the connection and can be replaced by its next call, so it is
            // copied into a managed string up to the first null character.
            return new String((char*)sqlite3_errmsg16(db));
        }
    }
}
