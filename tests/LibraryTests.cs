/*
 * Checks the two libraries the program rests on: the SQLite wrapper in Sqlite3CLR and the
 * encryption wrapper in CryptLib. DatabaseTests opens a Database on a fresh temporary file in its
 * constructor and closes and deletes it in Dispose. xUnit makes a new instance for each test, so
 * no test sees the tables of another. CryptTests builds each Crypt over a RijndaelManaged with
 * fixed key and IV arrays, so the same input encrypts the same way on every run.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using CryptLib;
using Sqlite3CLR;
using Xunit;

public class DatabaseTests : IDisposable
{
    readonly string path = Path.GetTempFileName();
    readonly Database db = new Database();

    public DatabaseTests() { db.Open(path); }

    public void Dispose() { db.Dispose(); File.Delete(path); }

    /// <summary>
    /// Steps once to the single row that count(*) yields and reads column 0. Callers must create
    /// table t first.
    /// </summary>
    int Count()
    {
        Statement s = db.Prepare("SELECT count(*) FROM t");
        s.Step();
        return s.GetColumnAsInt(0);
    }

    [Fact]
    public void StoresAndReadsEachColumnKindInAFile()
    {
        db.Exec("CREATE TABLE t (i INTEGER, d REAL, s TEXT, b BLOB)");
        Statement insert = db.Prepare("INSERT INTO t VALUES (@I, @D, @S, @B)");
        insert.Bind("@I", 42);
        insert.Bind("@D", 2.5);
        insert.Bind("@S", "日本語");
        insert.Bind("@B", new byte[] { 1, 0, 255 });
        Assert.Equal(StepResult.srDone, insert.Step());
        // Closing and then opening the same path again shows that the row reached the file, not
        // only the open connection.
        db.Close();

        db.Open(path);
        Statement select = db.Prepare("SELECT i, d, s, b FROM t");
        Assert.Equal(StepResult.srRow, select.Step());
        // Columns are read both by name and by index. The Japanese text and the blob with a zero
        // byte in the middle must come back byte for byte.
        Assert.Equal(42, select.GetColumnAsInt("i"));
        Assert.Equal(2.5, select.GetColumnAsDouble(1));
        Assert.Equal("日本語", select.GetColumnAsString("s"));
        Assert.Equal(new byte[] { 1, 0, 255 }, select.GetColumnAsBlob("b"));
        Assert.Equal(StepResult.srDone, select.Step());

        // A join whose columns share a name reads the first of them by that name.
        Statement join = db.Prepare("SELECT a.i, b.i * 2 AS i FROM t a, t b");
        // Both columns are named i. Reading by name gives 42 from column 0, while index 1 gives 42
        // * 2 = 84.
        Assert.Equal(StepResult.srRow, join.Step());
        Assert.Equal(42, join.GetColumnAsInt("i"));
        Assert.Equal(84, join.GetColumnAsInt(1));
    }

    [Fact]
    public void NullReadsAsEmptyStringAndEmptyBlob()
    {
        // NULL is expected to come back as "" and as an empty array rather than as null.
        Statement s = db.Prepare("SELECT NULL AS s, NULL AS b");
        s.Step();
        Assert.Equal("", s.GetColumnAsString("s"));
        Assert.Empty(s.GetColumnAsBlob("b"));
    }

    [Fact]
    public void RollbackDiscardsAndCommitKeeps()
    {
        // The expected count after each block is 0 after a rollback and 1 after a commit. It stays
        // 1 after the named rollback and becomes 2 after the named commit.
        db.Exec("CREATE TABLE t (i INTEGER)");
        db.BeginTransaction();
        db.Exec("INSERT INTO t VALUES (1)");
        db.RollbackTransaction();
        Assert.Equal(0, Count());

        db.BeginTransaction();
        db.Exec("INSERT INTO t VALUES (1)");
        db.CommitTransaction();
        Assert.Equal(1, Count());

        db.BeginTransaction("named");
        db.Exec("INSERT INTO t VALUES (2)");
        db.RollbackTransaction("named");
        Assert.Equal(1, Count());

        db.BeginTransaction("named");
        db.Exec("INSERT INTO t VALUES (2)");
        db.CommitTransaction("named");
        Assert.Equal(2, Count());
    }

    [Fact]
    public void TraceHandlersReceiveEachPreparedQuery()
    {
        string traced = null;
        // Prepare itself hands the query text to the handler, so no Step is needed before the
        // check.
        db.AddTraceHandler(q => traced = q);
        db.Prepare("SELECT 1");
        Assert.Equal("SELECT 1", traced);
    }

    [Fact]
    public void ErrorsThrowDatabaseException()
    {
        // The cases, in order: a syntax error at Prepare, an unknown parameter name at Bind, an
        // unknown column name, index 1 when only column 0 exists, and both Step and Prepare after
        // Close.
        Assert.Throws<DatabaseException>(() => db.Prepare("SELEC 1"));
        Statement s = db.Prepare("SELECT @P AS a");
        Assert.Throws<DatabaseException>(() => s.Bind("@Q", 1));
        s.Step();
        Assert.Throws<DatabaseException>(() => s.GetColumnAsInt("b"));
        Assert.Throws<DatabaseException>(() => s.GetColumnAsString(1));
        db.Close();
        Assert.Throws<DatabaseException>(() => s.Step());
        Assert.Throws<DatabaseException>(() => db.Prepare("SELECT 1"));
    }
}

public class CryptTests
{
    static Crypt NewCrypt()
    {
        // The key and IV are fixed 16-byte arrays, so a Crypt made here encrypts the same input
        // the same way each time the test runs.
        RijndaelManaged rm = new RijndaelManaged();
        rm.Key = new byte[16];
        rm.IV = new byte[16];
        return new Crypt(rm);
    }

    [Fact]
    public void RoundTripsBytesAndStrings()
    {
        Crypt crypt = NewCrypt();
        byte[] data = { 1, 2, 3 };
        byte[] encrypted = crypt.EncryptData(data);
        // The ciphertext must differ from the input and decrypt back to it. The string pair checks
        // the same for non-ASCII text.
        Assert.NotEqual(data, encrypted);
        Assert.Equal(data, crypt.DecryptData(encrypted));
        Assert.Equal("次の英語を日本語に", crypt.DecryptString(crypt.EncryptString("次の英語を日本語に")));
    }

    [Fact]
    public void RoundTripsAFile()
    {
        string plain = Path.GetTempFileName(), encrypted = Path.GetTempFileName(), decrypted = Path.GetTempFileName();
        byte[] data = new byte[40000];
        // Random(1) gives the same 40000 bytes on each run, so a failure repeats.
        new Random(1).NextBytes(data);
        File.WriteAllBytes(plain, data);
        Crypt crypt = NewCrypt();
        crypt.EncryptFile(plain, encrypted);
        crypt.DecryptFile(encrypted, decrypted);
        Assert.NotEqual(data, File.ReadAllBytes(encrypted));
        Assert.Equal(data, File.ReadAllBytes(decrypted));
    }

    [Fact]
    public void EmptyDataAndMissingAlgorithmThrow()
    {
        // Encrypting zero bytes is refused, and a Crypt made with no algorithm cannot decrypt.
        // Both throw CryptException.
        Assert.Throws<CryptException>(() => NewCrypt().EncryptData(new byte[0]));
        Assert.Throws<CryptException>(() => new Crypt().DecryptData(new byte[] { 1 }));
    }
}
