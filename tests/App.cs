using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Tellenia.DeskList;
using Tellenia.DeskList.Data;
using Xunit;

[CollectionDefinition("App")]
public class AppCollection : ICollectionFixture<App>
{
}

/// <summary>
/// The program as a user starts it (Program.Main on its own UI thread), twice on one profile in
/// $XDG_CONFIG_HOME; the tests then run on the second start. Dialogs are driven from a timer.
/// </summary>
public sealed class App : IDisposable
{
    public class StartSeen
    {
        public bool DatabaseFile, SettingsFile, QuickStart, ToDoListsAfterGuide;
        public string[] Notes, Lists;
        public System.Drawing.Rectangle FirstNote;
    }

    public readonly StartSeen First, Second;

    /// <summary>Texts of the message boxes answered since the last Reset.</summary>
    public static readonly List<string> Messages = new List<string>();

    private static readonly Queue<DialogResult> answers = new Queue<DialogResult>();
    private static readonly Dictionary<Type, Queue<Action<Form>>> handlers = new Dictionary<Type, Queue<Action<Form>>>();
    private static readonly HashSet<Form> handled = new HashSet<Form>();
    private Process server;

    public App()
    {
        First = Start(closeGuide: true);
        Ui(() => Application.Exit());
        FormToDoLists.Instance = null; // Mono's Application.Exit raises no FormClosed
        FormMain.dbUpdated = false; // a new process starts with a database that exists
        Second = Start(closeGuide: false);
    }

    internal static FordaModel Model => Field<FordaModel>(FormMain.Instance, "Model");

    private StartSeen Start(bool closeGuide)
    {
        FormMain.Instance = null;
        Exception failure = null;
        var thread = new Thread(() => {
            try { typeof(FormMain).Assembly.EntryPoint.Invoke(null, null); }
            catch (Exception e) { failure = e; }
        }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        Until(() => failure != null || FormMain.Instance != null && FormMain.Instance.IsHandleCreated);
        if (failure != null) throw failure;
        Until(() => Ui(() => Field<ToolStripMenuItem>(FormMain.Instance, "tsmSwitchTodoList").DropDownItems.Count > 0));
        Ui(() => {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) => AnswerDialogs();
            timer.Start();
        });

        var seen = new StartSeen();
        seen.DatabaseFile = File.Exists(Path.Combine(FormMain.AppPath, "tasks.db"));
        seen.SettingsFile = File.Exists(Path.Combine(FormMain.AppPath, "settings.ini"));
        seen.Notes = Ui(() => Model.UxTaskLeaves.Select(l => l.Task.note).ToArray());
        seen.FirstNote = Ui(() => Model.UxTaskLeaves.Count > 0 ? Model.UxTaskLeaves[0].Bounds : default(System.Drawing.Rectangle));
        seen.Lists = Ui(() => Database.Instance.getAllTodoLists().Select(l => l.name).ToArray());
        seen.QuickStart = Ui(() => Open<FormQuickStart>() != null);
        if (closeGuide && seen.QuickStart)
        {
            Ui(() => Open<FormQuickStart>().Close());
            seen.ToDoListsAfterGuide = Ui(() => FormToDoLists.Instance != null || Open<FormToDoLists>() != null);
        }
        return seen;
    }

    public static T Open<T>() where T : Form => Application.OpenForms.OfType<T>().FirstOrDefault();

    /// <summary>Runs on the UI thread; fails instead of waiting for ever on a dialog no test answers.</summary>
    public static T Ui<T>(Func<T> f)
    {
        IAsyncResult call = FormMain.Instance.BeginInvoke(f);
        if (!call.AsyncWaitHandle.WaitOne(TimeSpan.FromMinutes(2))) throw new TimeoutException("the UI thread is held");
        return (T)FormMain.Instance.EndInvoke(call);
    }

    public static void Ui(Action a) => Ui(() => { a(); return 0; });

    /// <summary>Lets the UI thread run its timers and queued calls for a while.</summary>
    public static void Pump(int milliseconds = 300) => Thread.Sleep(milliseconds);

    public static void Until(Func<bool> condition, int seconds = 30)
    {
        var watch = Stopwatch.StartNew();
        while (!condition()) {
            if (watch.Elapsed.TotalSeconds > seconds) throw new TimeoutException("condition not met");
            Thread.Sleep(50);
        }
    }

    /// <summary>The next message box is answered with this result (else OK, or Yes).</summary>
    public static void Answer(DialogResult result)
    {
        lock (answers) answers.Enqueue(result);
    }

    /// <summary>The next modal T is handed to this handler, which fills and closes it.</summary>
    public static void OnDialog<T>(Action<T> handler) where T : Form
    {
        lock (handlers) {
            if (!handlers.ContainsKey(typeof(T))) handlers[typeof(T)] = new Queue<Action<Form>>();
            handlers[typeof(T)].Enqueue(f => handler((T)f));
        }
    }

    public static void Reset()
    {
        lock (answers) answers.Clear();
        lock (handlers) handlers.Clear();
        lock (Messages) Messages.Clear();
    }

    private static void AnswerDialogs()
    {
        foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) {
            if (!form.Modal || !form.Visible || handled.Contains(form)) continue;
            string text = Field<string>(form, "msgbox_text");
            if (text != null) {
                handled.Add(form);
                lock (Messages) Messages.Add(text);
                DialogResult result;
                lock (answers) result = answers.Count > 0 ? answers.Dequeue() : DialogResult.None;
                if (result == DialogResult.None) result = Field<MessageBoxButtons>(form, "msgbox_buttons") == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
                form.BeginInvoke((Action)(() => form.DialogResult = result));
                continue;
            }
            Action<Form> handler = null;
            lock (handlers) {
                if (handlers.TryGetValue(form.GetType(), out var queue) && queue.Count > 0) handler = queue.Dequeue();
            }
            if (handler != null) {
                handled.Add(form);
                form.BeginInvoke((Action)(() => handler(form)));
            }
        }
    }

    /// <summary>A private field of an object, by name, or default when it has none.</summary>
    public static T Field<T>(object target, string name)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType) {
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (field != null) return (T)field.GetValue(target);
        }
        return default(T);
    }

    /// <summary>Calls a private method, such as a click handler, by name.</summary>
    public static object Call(object target, string name, params object[] args)
    {
        MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
            .First(m => m.Name == name && m.GetParameters().Length == args.Length);
        try {
            return method.Invoke(target, args);
        }
        catch (TargetInvocationException e) {
            throw e.InnerException;
        }
    }

    public static void Click(object form, string handler) => Call(form, handler, null, EventArgs.Empty);

    /// <summary>
    /// Starts stubs/sync_server.py on a free port and points the program's proxy setting at it.
    /// </summary>
    public void StartSyncServer()
    {
        if (server != null) return;
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "stubs", "sync_server.py"))) dir = Path.GetDirectoryName(dir);
        server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(dir, "stubs", "sync_server.py") + "\" --port " + port) {
            UseShellExecute = false, RedirectStandardOutput = true,
        });
        server.OutputDataReceived += (s, e) => { if (e.Data != null) lock (ServerOutput) ServerOutput.Add(e.Data); };
        server.BeginOutputReadLine();
        Until(() => {
            try { using (new System.Net.Sockets.TcpClient("127.0.0.1", port)) return true; }
            catch (System.Net.Sockets.SocketException) { return false; }
        });
        My.Settings.Proxy.UseCustomProxy = true;
        My.Settings.Proxy.CustomProxyHost = "127.0.0.1";
        My.Settings.Proxy.CustomProxyPort = port;
    }

    /// <summary>What the sync stand-in printed: the codes of the invitations it "mailed".</summary>
    public static readonly List<string> ServerOutput = new List<string>();

    public void Dispose()
    {
        if (server != null && !server.HasExited) server.Kill();
    }
}
