/*
 * Checks three rules of the question bank: the order in which QuestionsOrder hands out question
 * types, how TestDataDb reads stored statements back as text, and that TestDataDb throws
 * TestSysException when a commit or a delete fails.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Sqlite3CLR;
using TestSysE;
using Xunit;

public class RuleTests
{
    [Fact]
    public void TypesComeInOrderWithThirtyAfterTen()
    {
        QuestionsOrder order = new QuestionsOrder();
        List<int> types = new List<int>();
        // Pop returns -1 once no type is left, so the loop collects every type in the order given.
        for (int type = order.Pop(); type != -1; type = order.Pop()) types.Add(type);
        // The expected order is 1 to 10, then 30, then Range(11, 19), which runs from 11 to 29.
        Assert.Equal(Enumerable.Range(1, 10).Concat(new[] { 30 }).Concat(Enumerable.Range(11, 19)), types);
        // Once exhausted, the order keeps returning -1.
        Assert.Equal(-1, order.Pop());
    }

    [Fact]
    public void TheBankKeepsStatementsEncrypted()
    {
        string path = Path.Combine(App.Folder, "data", "testsyse.db");
        using (Database db = new Database())
        {
            db.Open(path);
            Statement s = db.Prepare("SELECT question FROM questions WHERE word=@WORD AND type=@TYPE");
            s.Bind("@WORD", "apple");
            s.Bind("@TYPE", 2);
            s.Step();
            // The raw blob must differ from the UTF-16 bytes of the text it stands for.
            Assert.NotEqual(Encoding.Unicode.GetBytes("りんご"), s.GetColumnAsBlob("question"));
        }
        using (TestDataDb bank = new TestDataDb())
        {
            bank.Open(path);
            bank.PageBegin = 1;
            bank.PageEnd = 1;
            bank.QType = QuestionType.W_JE_Kijutsu;
            Assert.Equal("りんご", bank.GetQuestions()[0].QuestionStatement);
        }
    }

    [Fact]
    public void AFailedCommitOrDeleteThrows()
    {
        string path = Path.GetTempFileName();
        using (TestDataDb bank = new TestDataDb())
        {
            bank.CreateNewDb(path);
            // No transaction was begun, so there is nothing to commit.
            Assert.Throws<TestSysException>(() => bank.CommitTransaction());
            bank.Close();
            // Close leaves no open database, so the delete is expected to fail.
            Assert.Throws<TestSysException>(() => bank.DeleteQuestionByWord("apple", 2));
        }
        // The temporary file is removed only after the using block has disposed the bank.
        File.Delete(path);
    }
}
