using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using TestSysE;

// Forms are created on the test's thread, one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Answers the program's modal dialogs from a timer on the test's thread, as a user would.
/// </summary>
static class Ui
{
    static readonly List<Timer> pending = new List<Timer>();

    /// <summary>
    /// Runs act on the next visible form that matches, a tick after it shows, so that it has
    /// handled its Shown event as it would before a user could act.
    /// </summary>
    public static void When(Func<Form, bool> match, Action<Form> act)
    {
        Timer timer = new Timer();
        timer.Interval = 50;
        HashSet<Form> shown = new HashSet<Form>();
        timer.Tick += delegate
        {
            Form[] forms = new Form[Application.OpenForms.Count];
            ((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0);
            foreach (Form f in forms)
            {
                if (f.Visible && match(f))
                {
                    if (shown.Add(f)) return;
                    timer.Stop();
                    pending.Remove(timer);
                    try
                    {
                        act(f);
                    }
                    catch
                    {
                        // A failed check leaves no dialog open behind it.
                        f.Close();
                        throw;
                    }
                    return;
                }
            }
        };
        pending.Add(timer);
        timer.Start();
    }

    public static void When<T>(Action<T> act) where T : Form
    {
        When(f => f is T, f => act((T)f));
    }

    /// <summary>
    /// Answers the next message box, and hands its text to the caller.
    /// </summary>
    public static void Answer(DialogResult result, Action<string> text = null)
    {
        When(f => f.GetType().Name == "MessageBoxForm", f =>
        {
            if (text != null) text(Field<string>(f, "msgbox_text"));
            f.DialogResult = result;
        });
    }

    /// <summary>
    /// Types a path into the next file dialog and presses its Save or Open button.
    /// </summary>
    public static void ChooseFile(string path)
    {
        When(f => f.GetType().Name == "DialogForm", f =>
        {
            foreach (Control c in f.Controls)
            {
                ComboBox box = c as ComboBox;
                if (box != null && box.DropDownStyle == ComboBoxStyle.DropDown && !(c.GetType().Name == "DirComboBox")) box.Text = path;
            }
            foreach (Control c in f.Controls)
            {
                if (c is Button && (c.Text == "Save" || c.Text == "Open")) ((Button)c).PerformClick();
            }
        });
    }

    public static void CancelPending()
    {
        foreach (Timer t in pending) t.Stop();
        pending.Clear();
    }

    public static T Field<T>(object o, string name)
    {
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return (T)f.GetValue(o);
        }
        throw new MissingFieldException(o.GetType().Name, name);
    }

    public static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true)[0];
    }
}

/// <summary>
/// Records the test that the model last showed its views.
/// </summary>
class Recorder : TestSysView
{
    public TestData Data;
    public void ShowTestData(TestData data) { Data = data; }
    public void SetQuestionTypes(Dictionary<int, string> labels, Dictionary<int, string> statements) { }
    public void SetWaiting(bool waiting) { }
}

/// <summary>
/// The program started on the sample book, its main window and model joined as Main joins them.
/// Each starts with no stored user settings.
/// </summary>
class App : IDisposable
{
    public const string BOOK_TITLE = "サンプル英単語集";
    public static readonly string Folder = Path.GetDirectoryName(typeof(App).Assembly.Location);

    public readonly MainForm Form = new MainForm();
    public readonly TestSysModel Model = new TestSysModel();
    private readonly Recorder recorder = new Recorder();

    static App()
    {
        // The sample bank, made by the README's example.
        MakeSampleBank.Main(new string[] { Path.Combine(Folder, "questions.tsv"), Path.Combine(Folder, "data", "testsyse.db") });
    }

    public static void ForgetUserSettings()
    {
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\MellaDex\TestSysE\" + BOOK_TITLE, false);
    }

    /// <summary>
    /// Starts the program; setup answers the question setup dialog that opens at the start.
    /// </summary>
    public App(Action<QuestionSetupDialog> setup, bool keep_settings = false)
    {
        if (!keep_settings) ForgetUserSettings();
        Form.SetModel(Model);
        Model.AddView(recorder);
        if (setup != null) Ui.When(setup);
        Form.Show();
        Application.DoEvents();
    }

    public TestData Data { get { return recorder.Data; } }

    public void Dispose()
    {
        Ui.CancelPending();
        Ui.Answer(DialogResult.No);
        Form.Close();
        Form.Dispose();
        Ui.CancelPending();
    }
}
