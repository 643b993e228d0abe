/*
 * Drives the TestSysE program end to end through its own forms and model. Each test builds an App
 * whose construction runs the given callback on the question setup dialog. The test then works on
 * app.Form, app.Model and app.Data and checks grids, messages, saved files, the registry and print
 * documents. Replies to dialogs, message boxes and file choosers are arranged before the call that
 * brings them up. Setup turns a page range and type counts into such callbacks. A second App built
 * with keep_settings: true sees the settings an earlier one left behind.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.C1Preview;
using Microsoft.Win32;
using TestSysE;
using Xunit;

static class Setup
{
    /// <summary>
    /// Answers the question setup as a teacher would: a page range, counts for some types
    /// (type, count pairs; the rest 0), then the create button.
    /// </summary>
    public static Action<QuestionSetupDialog> Create(int begin, int end, params int[] type_counts)
    {
        // For example, Create(1, 10, 2, 3) selects pages 1 to 10, gives type 2 three questions and
        // leaves every other type at 0.
        return dlg =>
        {
            Ui.Find<NumericUpDown>(dlg, "pageBeginEdit").Value = begin;
            Ui.Find<NumericUpDown>(dlg, "pageEndEdit").Value = end;
            NumericUpDown[] counts = Ui.Field<NumericUpDown[]>(dlg, "question_counts_control");
            // Every box is zeroed first, because counts kept from an earlier run would otherwise
            // add questions of other types. Entries are null where a type has no box, since the
            // array is indexed by type number.
            foreach (NumericUpDown c in counts) if (c != null) c.Value = 0;
            // type_counts is read in pairs: counts[type_counts[i]] receives type_counts[i + 1]. An
            // odd-length array would index past its end.
            for (int i = 0; i < type_counts.Length; i += 2) counts[type_counts[i]].Value = type_counts[i + 1];
            Ui.Find<Button>(dlg, "createTestButton").PerformClick();
        };
    }

    /// <summary>
    /// Setting DialogResult on a modal form closes it, so setup ends with nothing selected.
    /// </summary>
    public static void Cancel(QuestionSetupDialog dlg) { dlg.DialogResult = DialogResult.Cancel; }
}

public class StartTests
{
    [Fact]
    public void StartShowsTheBookAndItsTypesAndOpensTheSetup()
    {
        // The callback runs while App is being built, so these flags are already set when the
        // asserts below run.
        bool setup_shown = false, rate_misplaced = false;
        using (App app = new App(dlg =>
        {
            setup_shown = true;
            // The plus rate covers no count box, and the preview does not cover it.
            GroupBox rate = Ui.Find<GroupBox>(dlg, "DifficultyGroup");
            foreach (NumericUpDown c in Ui.Field<NumericUpDown[]>(dlg, "question_counts_control"))
                if (c != null && rate.Bounds.IntersectsWith(c.Bounds)) rate_misplaced = true;
            Control.ControlCollection panel = rate.Parent.Controls;
            // A lower child index is nearer the front in WinForms z-order, so a preview panel with
            // a smaller index than the rate group would be drawn over it.
            if (panel.GetChildIndex(Ui.Find<Panel>(dlg, "PreviewPicBoxPanel")) < panel.GetChildIndex(rate)) rate_misplaced = true;
            Setup.Cancel(dlg);
        }))
        {
            Assert.True(setup_shown);
            Assert.False(rate_misplaced);
            // The window title ends with a dash and the book title.
            Assert.EndsWith(" - " + App.BOOK_TITLE, app.Form.Text);
            ComboBox types = Ui.Find<ComboBox>(app.Form, "QuestionTypesComboBox");
            // Ten question types, checked by the text of the first and the last.
            Assert.Equal(10, types.Items.Count);
            Assert.Equal("単語 日→英 記述式", types.Items[0]);
            Assert.Equal("例文 英→日 下線部の和訳", types.Items[9]);
            // The right grid shows the selected type's questions of the whole book.
            Assert.Equal(40, Ui.Find<DataGridView>(app.Form, "AllQuestionsGrid").RowCount);
        }
    }

    [Fact]
    public void AMissingBankEndsInAnErrorMessage()
    {
        // The question bank is moved aside so start-up cannot find it. The finally block puts it
        // back, and first removes whatever file may now stand at that path; File.Delete does not
        // throw when there is none.
        string bank = Path.Combine(App.Folder, "data", "testsyse.db");
        File.Move(bank, bank + ".away");
        try
        {
            string message = null;
            // The error message is captured while App is being built. After that the main form is
            // expected never to become visible.
            Ui.Answer(DialogResult.OK, text => message = text);
            using (App app = new App(null))
            {
                Assert.Contains("データベースエラー", message);
                Assert.False(app.Form.Visible);
            }
        }
        finally
        {
            File.Delete(bank);
            File.Move(bank + ".away", bank);
        }
    }

    [Fact]
    public void AboutShowsTheVersionAndTheNotice()
    {
        string cwd = Environment.CurrentDirectory;
        // The program folder becomes the current directory, as the About box is to find notice.txt
        // there. The finally block restores the old directory so later tests see the usual one.
        Environment.CurrentDirectory = App.Folder;
        try
        {
            using (App app = new App(Setup.Cancel))
            {
                string version = null, notice = null;
                Ui.When<AboutForm>(f => { version = Ui.Find<Label>(f, "VersionLabel").Text; notice = Ui.Find<TextBox>(f, "NoticeMemo").Text; f.Close(); });
                app.Model.ShowAbout();
                Assert.Equal("Version 2.2.9", version);
                // The notice box must show the whole file text unchanged.
                Assert.Equal(File.ReadAllText(Path.Combine(App.Folder, "notice.txt")), notice);
            }
        }
        finally
        {
            Environment.CurrentDirectory = cwd;
        }
    }

    [Fact]
    public void HelpContentsHandsTheHelpFileToTheViewer()
    {
        // GetTempFileName creates the file, so it is deleted at once; its reappearance then
        // signals that the viewer ran.
        string given = Path.GetTempFileName();
        File.Delete(given);
        // The viewer is the script in the program folder, and HELP_VIEWER_OUT names the file where
        // the script is expected to write the path it got.
        Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", Path.Combine(App.Folder, "helpviewer.sh"));
        Environment.SetEnvironmentVariable("HELP_VIEWER_OUT", given);
        using (App app = new App(Setup.Cancel))
        {
            Ui.Field<ToolStripMenuItem>(app.Form, "HelpContentToolStripMenuItem").PerformClick();
            // Polls for at most 100 × 50 ms = 5 seconds while the viewer runs outside the test.
            for (int i = 0; i < 100 && !File.Exists(given); i++) System.Threading.Thread.Sleep(50);
        }
        string path = File.ReadAllText(given);
        File.Delete(given);
        Assert.Equal("testsyse.chm", Path.GetFileName(path));
        // A compiled HTML Help file begins with "ITSF".
        Assert.Equal("ITSF", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(path), 0, 4));
    }

    [Fact]
    public void DroppingAModifiedTestAsksFirstAndClosingSavesTheWindowSize()
    {
        // Three type 2 questions are selected, so the new test starts out modified.
        using (App app = new App(Setup.Create(1, 10, 2, 3)))
        {
            TestData test = app.Data;
            Assert.True(test.Modified);

            // Cancelling the question about the modified test keeps the same TestData.
            Ui.Answer(DialogResult.Cancel);
            app.Model.NewTest(false);
            Assert.Same(test, app.Data);

            // Cancelling at close keeps the window open.
            Ui.Answer(DialogResult.Cancel);
            app.Form.Close();
            Assert.True(app.Form.Visible);

            app.Form.Size = new Size(700, 500);
            // No drops the changes without saving, so the form closes. The 700 × 500 size set just
            // before must then be in the registry under the book title.
            Ui.Answer(DialogResult.No);
            app.Form.Close();
            Assert.False(app.Form.Visible);
        }
        RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\MellaDex\TestSysE\" + App.BOOK_TITLE);
        Assert.Equal(700, key.GetValue("WindowWidth"));
        Assert.Equal(500, key.GetValue("WindowHeight"));
    }
}

public class SetupTests
{
    [Fact]
    public void SetupSelectsTheCountsWithoutRepeatingAWordAndShowsThem()
    {
        // Pages 1 to 10 hold 20 words: type 2 takes 15 of them, so type 5 finds only 5 left.
        using (App app = new App(Setup.Create(1, 10, 2, 15, 5, 15)))
        {
            // Fifteen type 2 and five type 5 questions are expected, with no word used twice and
            // every page within 1 to 10.
            TestData test = app.Data;
            Assert.Equal(15, test[2].Count);
            Assert.Equal(5, test[5].Count);
            HashSet<string> words = new HashSet<string>();
            foreach (Question q in test[2].Concat(test[5]))
            {
                Assert.True(words.Add(q.Word), q.Word);
                Assert.InRange(q.Page, 1, 10);
            }

            DataGridView grid = Ui.Find<DataGridView>(app.Form, "SelectedQuestionsGrid");
            // Each type adds one heading row before its questions. Row 0 is the type 2 heading,
            // row 16 = 1 + 15 is the type 5 heading, and row 17 holds the first type 5 word
            // followed by two spaces.
            Assert.Equal(15 + 1 + 5 + 1, grid.RowCount);
            Assert.Equal("次の日本語に当たる英語を書きなさい。", grid.Rows[0].Cells[1].Value);
            Assert.Equal("次の英語の意味を日本語で書きなさい。", grid.Rows[16].Cells[1].Value);
            Assert.Equal(test[5][0].Word + "  ", grid.Rows[17].Cells[1].Value);
        }
    }

    [Fact]
    public void ThePlusRateDecidesTheShareOfLevelOneQuestions()
    {
        // Pages 11 to 20 hold 10 plus (level 1) and 10 normal words.
        Action<QuestionSetupDialog> create = Setup.Create(11, 20, 2, 4);
        // At a plus rate of 100, all four questions are level 1.
        using (App app = new App(dlg => { dlg.SetDifficulty(100); create(dlg); }))
        {
            Assert.All(app.Data[2], q => Assert.Equal(1, q.Level));
            // Running setup again at rate 50 replaces the selection: 2 of the 4 questions are
            // level 1, and the count stays 4.
            Ui.When<QuestionSetupDialog>(dlg => { dlg.SetDifficulty(50); create(dlg); });
            app.Model.QuestionSetup();
            Assert.Equal(2, app.Data[2].FindAll(q => q.Level == 1).Count);
            Assert.Equal(4, app.Data[2].Count);
        }
    }

    [Fact]
    public void AReversedRangeTurnsRedAndCancelChangesNothing()
    {
        using (App app = new App(dlg =>
        {
            // A begin page after the end page disables the create button and colours the begin box
            // red. Cancelling then leaves PageBegin at 0 and type 2 empty.
            Ui.Find<NumericUpDown>(dlg, "pageBeginEdit").Value = 10;
            Ui.Find<NumericUpDown>(dlg, "pageEndEdit").Value = 5;
            Assert.False(Ui.Find<Button>(dlg, "createTestButton").Enabled);
            Assert.Equal(Color.Red, Ui.Find<NumericUpDown>(dlg, "pageBeginEdit").BackColor);
            Setup.Cancel(dlg);
        }))
        {
            Assert.Equal(0, app.Data.PageBegin);
            Assert.Empty(app.Data[2]);
        }
    }

    [Fact]
    public void APhraseBookKeepsTheCountOfTheChosenVariant()
    {
        // Page 1 of a phrase book holds three questions of type 30 and one of type 10, which
        // share a count box; "選択肢あり" gives it to type 30.
        string tsv = Path.GetTempFileName(), path = Path.GetTempFileName();
        string[] lines = new string[4];
        for (int i = 0; i < 4; i++)
            lines[i] = string.Join("\t", "word" + i, "1", i.ToString(), "0", i < 3 ? "30" : "10", "statement" + i, "a", "b", "c", "d", "a", i.ToString());
        File.WriteAllLines(tsv, lines);
        MakeSampleBank.Main(new string[] { tsv, path });
        int count = 0;
        using (TestDataDb bank = new TestDataDb())
        using (QuestionSetupDialog dlg = new QuestionSetupDialog())
        {
            bank.Open(path);
            dlg.SetTestDataDb(bank);
            dlg.SetBookType(BookType.btPhrase);
            // The count of 3 is set before the dialog shows. The callback reads it back while the
            // dialog is up, so the dialog's loading must not reset it.
            dlg.SetQuestionCount(30, 3);
            Ui.When<QuestionSetupDialog>(d => { count = d.GetQuestionCount(30); Setup.Cancel(d); });
            dlg.ShowDialog();
        }
        File.Delete(tsv);
        File.Delete(path);
        Assert.Equal(3, count);
    }

    [Fact]
    public void TheValuesSetComeBackAtTheNextStart()
    {
        // The first run stores pages 3 to 8, four type 3 questions and a plus rate of 30. The
        // second run only reads those values back.
        using (App app = new App(dlg => { dlg.SetDifficulty(30); Setup.Create(3, 8, 3, 4)(dlg); }))
        {
        }
        int begin = 0, end = 0, count = 0, rate = 0;
        using (App app = new App(dlg =>
        {
            begin = (int)Ui.Find<NumericUpDown>(dlg, "pageBeginEdit").Value;
            end = (int)Ui.Find<NumericUpDown>(dlg, "pageEndEdit").Value;
            count = (int)Ui.Field<NumericUpDown[]>(dlg, "question_counts_control")[3].Value;
            rate = Ui.Find<TrackBar>(dlg, "DifficultyTrackBar").Value;
            Setup.Cancel(dlg);
        }, keep_settings: true))
        {
        }
        Assert.Equal(new[] { 3, 8, 4, 30 }, new[] { begin, end, count, rate });
    }

    [Fact]
    public void AProgressStoppedAtOnceClosesItsDialog()
    {
        // As when the selection returns before the progress thread has begun.
        for (int i = 0; i < 10; i++)
        {
            // Start followed at once by Stop, ten times, must leave no progress dialog open.
            ProgressThread progress = new ProgressThread();
            progress.Start();
            progress.Stop();
        }
        // Messages are pumped for about half a second, so that dialogs closed on their own thread
        // have time to go.
        for (int i = 0; i < 10; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
        Assert.Empty(Application.OpenForms.OfType<ProgressDialog>());
    }

    [Fact]
    public void AProgressDialogHandlesItsMessagesWhileItShows()
    {
        ProgressThread progress = new ProgressThread();
        progress.Start();
        ProgressDialog dialog = null;
        // Waits until the progress dialog has appeared on its thread.
        while (dialog == null)
        {
            System.Threading.Thread.Sleep(10);
            dialog = Application.OpenForms.OfType<ProgressDialog>().FirstOrDefault();
        }
        // An empty delegate completes only if the dialog's thread is pumping messages. The test
        // waits at most 2 seconds for it.
        IAsyncResult handled = dialog.BeginInvoke(new MethodInvoker(delegate { }));
        bool answered = handled.AsyncWaitHandle.WaitOne(2000);
        progress.Stop();
        Assert.True(answered);
    }
}

public class EditTests
{
    static Question Find(List<Question> questions, string word)
    {
        // Gives null when no question has that word.
        return questions.Find(q => q.Word == word);
    }

    [Fact]
    public void AddFollowsTheDuplicateRulesAndARefusedAddSaysWhy()
    {
        // Pages 1 to 3 hold six words, all of which type 5 now asks.
        using (App app = new App(Setup.Create(1, 3, 5, 6)))
        {
            // Type 2 may not ask them again: marked ×, and the add button says why.
            ComboBox types = Ui.Find<ComboBox>(app.Form, "QuestionTypesComboBox");
            types.SelectedItem = "単語 日→英 記述式";
            DataGridView right = Ui.Find<DataGridView>(app.Form, "AllQuestionsGrid");
            // Row 0 is apple, already asked by type 5, so it is marked × and adding it is refused
            // with a message naming it.
            Assert.Equal("×", right.Rows[0].Cells[0].Value);
            right.Rows[0].Selected = true;
            string message = null;
            Ui.Answer(DialogResult.OK, text => message = text);
            Ui.Find<Button>(app.Form, "AddQuestionButton").PerformClick();
            Assert.Equal("テスト作成システムエラー : 「apple」はすでに出題されているため追加できません。", message);
            Assert.Empty(app.Data[2]);

            // A copy of a question already in the test is refused with TestSysException even when
            // its word is changed.
            Question same = (Question)app.Data[5][0].Clone();
            same.Word = "other";
            Assert.Throws<TestSysException>(() => app.Model.AddQuestion(same));

            // A related word (6) may repeat a word of type 5: marked △, then × once it is in.
            Assert.Equal(DupCheckResult.dcExistOtherQType, app.Model.WordDupCheck("happy", 6));
            // Once happy is in type 6, a further check for type 6 finds it in the same type. The
            // new last row of the left grid shows △ for a word also asked by another type.
            app.Model.AddQuestion(Find(app.Model.GetQuestions(6), "happy"));
            Assert.Equal(DupCheckResult.dcExistSameQType, app.Model.WordDupCheck("happy", 6));
            DataGridView left = Ui.Find<DataGridView>(app.Form, "SelectedQuestionsGrid");
            Assert.Equal("△", left.Rows[left.RowCount - 1].Cells[0].Value);
        }
    }

    [Fact]
    public void EachPronunciationQuestionGoesInOnce()
    {
        // No question is selected, so none can share a word with those added.
        using (App app = new App(Setup.Cancel))
        {
            Ui.Find<ComboBox>(app.Form, "QuestionTypesComboBox").SelectedItem = "単語 発音";
            DataGridView right = Ui.Find<DataGridView>(app.Form, "AllQuestionsGrid");
            Button add = Ui.Find<Button>(app.Form, "AddQuestionButton");
            string message = null;
            Ui.Answer(DialogResult.OK, text => message = text);
            // Two different pronunciation questions go in without a message; clicking Add with the
            // same row selected again is refused.
            right.Rows[0].Selected = true;
            add.PerformClick();
            right.Rows[1].Selected = true;
            add.PerformClick();
            Assert.Null(message);
            Assert.Equal(2, app.Data[8].Count);

            // The same question again is refused.
            add.PerformClick();
            Assert.NotNull(message);
            Assert.Equal(2, app.Data[8].Count);
        }
    }

    [Fact]
    public void DeleteReorderSortAndClearChangeTheLeftGrid()
    {
        using (App app = new App(Setup.Create(1, 10, 2, 5)))
        {
            DataGridView grid = Ui.Find<DataGridView>(app.Form, "SelectedQuestionsGrid");
            List<Question> list = app.Data[2];
            Question last = list[4];

            // Moving the last question to index 0 moves it in the list and in the grid. The grid
            // shows it at row 1 because row 0 is the type heading, and column 3 holds the answer.
            app.Model.ReOrderQuestion(last, 0);
            Assert.Same(last, list[0]);
            Assert.Equal(last.Answer, grid.Rows[1].Cells[3].Value);

            app.Model.SortSelectedQuestion();
            // After sorting, each neighbouring pair must be in CompareTo order.
            for (int i = 1; i < list.Count; i++) Assert.True(list[i - 1].CompareTo(list[i]) <= 0);

            Question first = list[0];
            app.Model.DelQuestion(first);
            Assert.DoesNotContain(first, list);
            // Deleting a question also frees its word, so the duplicate check finds it nowhere.
            // The grid keeps four questions plus the heading, which makes five rows.
            Assert.Equal(DupCheckResult.dcNotExist, app.Model.WordDupCheck(first.Word, 2));
            Assert.Equal(5, grid.RowCount);

            // Modified is cleared first, so the next asserts show that DelAllQuestion sets it.
            // With no questions left, not even a heading row remains.
            app.Data.Modified = false;
            app.Model.DelAllQuestion();
            Assert.Empty(list);
            Assert.True(app.Data.Modified);
            Assert.Equal(0, grid.RowCount);
        }
    }

    [Fact]
    public void EditPutsTheEditedCopyInPlaceAndCancelLeavesIt()
    {
        using (App app = new App(Setup.Create(1, 10, 2, 3)))
        {
            Question q = app.Data[2][1];
            // EditQuestion works on a copy. Cancel leaves the very same object in the list.
            Ui.When<EditQuestionDialog>(dlg => { Ui.Find<TextBox>(dlg, "StatementEdit").Text = "変えた"; dlg.DialogResult = DialogResult.Cancel; });
            app.Model.EditQuestion(q);
            Assert.Same(q, app.Data[2][1]);

            Ui.When<EditQuestionDialog>(dlg => { Ui.Find<TextBox>(dlg, "StatementEdit").Text = "変えた"; Ui.Find<Button>(dlg, "OkButton").PerformClick(); });
            // OK puts the edited copy at the same index, keeping the word, while the original q
            // keeps its old statement.
            app.Model.EditQuestion(q);
            Assert.Equal("変えた", app.Data[2][1].QuestionStatement);
            Assert.Equal(q.Word, app.Data[2][1].Word);
            Assert.NotEqual("変えた", q.QuestionStatement);
        }
    }

    [Fact]
    public void TestCountAndTrainingSheetMarkModifiedOnlyWhenTheyChange()
    {
        using (App app = new App(Setup.Cancel))
        {
            ToolStripItem count = Ui.Find<ToolStrip>(app.Form, "MainToolStrip").Items["TestCountEdit"];
            Assert.False(app.Data.Modified);
            // The test expects 1 and false to be the current values, so setting them again must
            // not mark the test modified. Changing the count to 3 must mark it.
            count.Text = "1";
            app.Model.SetTrainingSheetMode(false);
            Assert.False(app.Data.Modified);

            count.Text = "3";
            Assert.Equal(3, app.Data.TestCount);
            Assert.True(app.Data.Modified);
            Ui.Find<CheckBox>(app.Form, "TrainingSheetCheck").Checked = true;
            Assert.True(app.Data.IsTrainingSheet);
        }
    }
}

public class FileTests
{
    [Fact]
    public void ASavedTestOpensAgainAfterARestart()
    {
        // A Guid in the name keeps the file from clashing with other runs.
        string path = Path.Combine(Path.GetTempPath(), "saved" + Guid.NewGuid() + ".tse");
        List<string> words;
        using (App app = new App(Setup.Create(2, 9, 2, 4, 22, 2)))
        {
            // Pages 2 to 9, four type 2 and two type 22 questions, a test count of 4, a training
            // sheet, B5 paper and no answers are all to survive the save and the restart.
            app.Model.SetTestCount(4);
            app.Model.SetTrainingSheetMode(true);
            app.Data.PrintPageSize = PageSize.psB5;
            app.Data.PrintAnswer = false;
            words = app.Data[2].Concat(app.Data[22]).Select(q => q.Word).ToList();
            Ui.ChooseFile(path);
            app.Model.SaveTest();
            Assert.Equal(path, app.Data.Filename);
            Assert.False(app.Data.Modified, "modified after saving");
        }
        using (App app = new App(Setup.Cancel, keep_settings: true))
        {
            Ui.ChooseFile(path);
            app.Model.OpenTest();
            TestData test = app.Data;
            Assert.Equal(path, test.Filename);
            Assert.Equal(words, test[2].Concat(test[22]).Select(q => q.Word).ToList());
            // Checks the page range, the question counts of types 2 and 22, and the test count,
            // compared in one array.
            Assert.Equal(new[] { 2, 9, 4, 2, 4 }, new[] { test.PageBegin, test.PageEnd, test.GetQuestionsCount(2), test.GetQuestionsCount(22), test.TestCount });
            Assert.True(test.IsTrainingSheet);
            Assert.Equal(PageSize.psB5, test.PrintPageSize);
            Assert.False(test.PrintAnswer, "answers");
            Assert.False(test.Modified, "modified after opening");
            // The loaded words are in the duplicate checker again.
            Assert.Equal(DupCheckResult.dcExistSameQType, app.Model.WordDupCheck(words[0], 2));
        }
        File.Delete(path);
    }

    [Fact]
    public void ABrokenFileShowsTheErrorAndKeepsTheOpenTest()
    {
        string path = Path.GetTempFileName();
        // The root and questions elements are present, but the single question has only a page
        // attribute.
        File.WriteAllText(path, "<testsys-savedata><questions><question page=\"1\"/></questions></testsys-savedata>");
        using (App app = new App(Setup.Create(1, 10, 2, 3)))
        {
            TestData test = app.Data;
            string message = null;
            // The replies follow the order in which OpenTest asks: first about the modified test,
            // then which file to open, then the error message.
            Ui.Answer(DialogResult.No);
            Ui.ChooseFile(path);
            Ui.Answer(DialogResult.OK, text => message = text);
            app.Model.OpenTest();
            Assert.Contains("問題データの読み込みでエラーが発生しました。", message);
            // The failed open keeps the same TestData with its three questions.
            Assert.Same(test, app.Data);
            Assert.Equal(3, app.Data[2].Count);
        }
        File.Delete(path);
    }
}

public class PrintTests
{
    /// <summary>
    /// Opens the print preview and hands back the text of its pages.
    /// </summary>
    static string[] Preview(App app, out C1PrintDocument document)
    {
        C1PrintDocument shown = null;
        // The preview dialog is closed as soon as it shows, and its document is kept.
        Ui.When<TestSysPrintPreviewDialog>(dlg => { shown = dlg.Document; dlg.Close(); });
        app.Model.PrintPreview();
        string path = Path.GetTempFileName();
        shown.Export(path, false);
        document = shown;
        // The exported text is split on form feeds, one piece per page.
        string[] pages = File.ReadAllText(path).Split('\f');
        File.Delete(path);
        return pages;
    }

    [Fact]
    public void PageSetupChangesShowInThePreview()
    {
        using (App app = new App(Setup.Create(1, 10, 2, 3)))
        {
            C1PrintDocument document;
            string[] pages = Preview(app, out document);
            // The default layout gives two pages, the questions and then the answers: a word
            // appears only on the answer page, after its number.
            Assert.Equal(2, pages.Length);
            Assert.Contains("サンプル英単語集　　第1回　確認テスト", pages[0]);
            Assert.Contains("P.1～10", pages[0]);
            Assert.Contains("[1] 次の日本語に当たる英語を書きなさい。", pages[0]);
            Assert.Contains("(3)", pages[0]);
            Assert.DoesNotContain(app.Data[2][0].Word, pages[0]);
            Assert.Contains(" 1　" + app.Data[2][0].Word, pages[1]);
            Assert.Equal(PaperKind.A4, document.PageLayout.PageSettings.PaperKind);

            // Paper index 1 gives B5 and font index 4 gives 14 points. With answers off, the
            // preview has a single page.
            Ui.When<PrintPageSetupDialog>(dlg =>
            {
                Ui.Find<ComboBox>(dlg, "PaperSizeCombo").SelectedIndex = 1;
                Ui.Find<ComboBox>(dlg, "FontSizeCombo").SelectedIndex = 4;
                Ui.Find<CheckBox>(dlg, "AnswerCheck").Checked = false;
                Ui.Find<Button>(dlg, "OkButton").PerformClick();
            });
            app.Model.PrintPageSetup();
            pages = Preview(app, out document);
            Assert.Single(pages);
            Assert.Equal(PaperKind.B5, document.PageLayout.PageSettings.PaperKind);
            Assert.Equal(14f, document.Style.Font.Size);

            // The answer box ticked before Cancel must not reach the data.
            Ui.When<PrintPageSetupDialog>(dlg => { Ui.Find<CheckBox>(dlg, "AnswerCheck").Checked = true; dlg.DialogResult = DialogResult.Cancel; });
            app.Model.PrintPageSetup();
            Assert.False(app.Data.PrintAnswer);
        }
    }

    /// <summary>
    /// The underlined paragraphs: the answer boxes and the header's name line.
    /// </summary>
    static int AnswerBoxes(C1PrintDocument document)
    {
        int boxes = 0;
        // The delegate is declared as null first so that the lambda can call itself on the
        // children of each RenderArea.
        Action<RenderObject> count = null;
        count = o =>
        {
            // Only paragraphs with a bottom border are counted.
            if (o is RenderParagraph && o.Style.Borders.Bottom != null) boxes++;
            if (o is RenderArea) ((RenderArea)o).Children.ForEach(count);
        };
        document.Body.Children.ForEach(count);
        return boxes;
    }

    [Fact]
    public void AHalfAnswerBoxEndsAtTheRightMargin()
    {
        // A type 21 question has its text on a whole row and a half-width box on the next row,
        // at the right.
        TestData data = new TestData();
        // Layout is used on its own here, without App, and the data holds a single type 21
        // question with answers off.
        data.BookTitle = App.BOOK_TITLE;
        Question q = new Question();
        q.Word = "apple";
        q.Type = QuestionType.SW_EJ_Anaume;
        q.QuestionStatement = "I ate an apple.";
        data[21].Add(q);
        data.PrintAnswer = false;
        C1PrintDocument document = null;
        using (Layout layout = new Layout())
        {
            layout.SetQuestionTypes(new Dictionary<int, string> { { 21, "和訳の空所補充" } }, new Dictionary<int, string> { { 21, "和訳を完成させなさい。" } });
            layout.Data = data;
            Ui.When<TestSysPrintPreviewDialog>(dlg => { document = dlg.Document; dlg.Close(); });
            layout.PrintPreview();
        }
        C1PageSettings page = document.PageLayout.PageSettings;
        // The last child of the body's last area is the row that holds the answer box.
        RenderArea row = (RenderArea)((RenderArea)document.Body.Children.Last()).Children.Last();
        // The box ends at the row's left padding plus the box width. That sum must equal the page
        // width less both margins, to 3 decimal places.
        double box_end = row.Style.Padding.Left.Value + row.Children[0].Width.Value;
        Assert.Equal(page.Width.Value - page.LeftMargin.Value - page.RightMargin.Value, box_end, 3);
    }

    [Fact]
    public void ATrainingSheetHasThreeAnswerBoxesAQuestion()
    {
        // Two type 2 and two type 5 questions make four, so the preview shows 4 boxes plus the
        // name line, and a training sheet shows 4 × 3 + 1 = 13.
        using (App app = new App(Setup.Create(1, 10, 2, 2, 5, 2)))
        {
            app.Data.PrintAnswer = false;
            C1PrintDocument document;
            Preview(app, out document);
            Assert.Equal(4 + 1, AnswerBoxes(document));
            app.Model.SetTrainingSheetMode(true);
            Preview(app, out document);
            Assert.Equal(4 * 3 + 1, AnswerBoxes(document));
        }
    }
}
