// Test helpers: the stand-ins the program reaches (started as processes), a local site to grab,
// and a way to answer the message boxes the program shows.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebHelper.Tests
{
    [CollectionDefinition("stand-ins")]
    public class StandInsCollection : ICollectionFixture<StandIns> { }

    /// <summary>
    /// Starts the SQL Server and web stand-ins on free ports, makes a working folder with app.xml
    /// (pointing at the SQL stand-in), explorer.exe and Updater.exe, and points the desktop, the
    /// working directory and the default proxy there, as stubs/start.sh does for a real run.
    /// </summary>
    public sealed class StandIns : IDisposable
    {
        public static readonly string Root = FindRoot();
        public readonly string WorkDir = Path.Combine(Path.GetTempPath(), "webhelper-tests-" + Guid.NewGuid().ToString("N"));
        public readonly string ConnectionString;
        public readonly string WebProxyAddress;
        public readonly LocalSite Site = new LocalSite();
        private readonly List<Process> processes = new List<Process>();

        public StandIns()
        {
            Directory.CreateDirectory(WorkDir);
            int sqlPort = FreePort(), webPort = FreePort();
            Start("SqlServer/bin/Debug/net10.0/SqlServerStandIn.dll", "--port " + sqlPort + " --db \"" + Path.Combine(WorkDir, "test.db") + "\"");
            Start("WebSites/bin/Debug/net10.0/WebSitesStandIn.dll", "--port " + webPort);
            ConnectionString = "Data Source=127.0.0.1," + sqlPort + ";Initial Catalog=appTest;User ID=App;Password=x";
            File.WriteAllText(Path.Combine(WorkDir, "app.xml"),
                "<app><version>1.0.0</version><connectionString>" + ConnectionString + "</connectionString></app>");
            foreach (string exe in new[] { "explorer.exe", "Updater.exe" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe), Path.Combine(WorkDir, exe));
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.Combine(WorkDir, "Desktop"));
            Environment.CurrentDirectory = WorkDir;
            WebProxyAddress = "http://127.0.0.1:" + webPort;
            WebRequest.DefaultWebProxy = new WebProxy(WebProxyAddress, true);
            // WebHelper.exe.config allows as many connections; the test host does not read it.
            ServicePointManager.DefaultConnectionLimit = 64;
        }

        public DataTable Query(string sql, params object[] values)
        {
            using (var con = new SqlConnection(ConnectionString))
            using (var cmd = new SqlCommand(sql, con))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                var table = new DataTable();
                new SqlDataAdapter(cmd).Fill(table);
                return table;
            }
        }

        public string ReadLog(string name, Func<string, bool> done)
        {
            string path = Path.Combine(WorkDir, name);
            Ui.WaitUntil(() => File.Exists(path) && done(File.ReadAllText(path)));
            return File.ReadAllText(path);
        }

        private void Start(string dll, string args)
        {
            var p = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(Root, "stubs", dll) + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            processes.Add(p);
            string line = p.StandardOutput.ReadLine();
            if (line == null || !line.StartsWith("listening on"))
                throw new InvalidOperationException(dll + " did not start: " + line + p.StandardError.ReadToEnd());
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "WebHelper.sln")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        public void Dispose()
        {
            Site.Dispose();
            foreach (var p in processes)
                p.Kill();
        }
    }

    /// <summary>
    /// Serves tests/data/site on 127.0.0.1, the "local site" the grab jobs fetch; "/" is index.html.
    /// </summary>
    public sealed class LocalSite : IDisposable
    {
        public readonly string Url;
        private readonly HttpListener listener = new HttpListener();

        public LocalSite()
        {
            Url = "http://127.0.0.1:" + StandIns.FreePort() + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            string root = Path.Combine(StandIns.Root, "tests", "data", "site");
            while (listener.IsListening)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); } catch (Exception) { return; }
                string path = c.Request.Url.AbsolutePath == "/" ? "index.html" : c.Request.Url.AbsolutePath.TrimStart('/');
                string file = Path.GetFullPath(Path.Combine(root, path));
                if (File.Exists(file))
                {
                    byte[] body = File.ReadAllBytes(file);
                    c.Response.OutputStream.Write(body, 0, body.Length);
                }
                else
                    c.Response.StatusCode = 404;
                c.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    public static class Ui
    {
        /// <summary>
        /// Runs the UI thread's queue until done holds; fails after 60 seconds.
        /// </summary>
        public static void WaitUntil(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed.TotalSeconds < 60, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Runs action on this thread and answers each message box it shows with the next of
        /// answers; returns the texts of the boxes shown.
        /// </summary>
        public static List<string> Answering(Action action, params DialogResult[] answers)
        {
            var shown = new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.GetType().Name != "MessageBoxForm" || !f.Visible)
                        continue;
                    shown.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                    f.DialogResult = shown.Count <= answers.Length ? answers[shown.Count - 1] : DialogResult.OK;
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return shown;
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>
        /// Raises a control's event as the user would cause it, through its protected On… method.
        /// </summary>
        public static void Raise(Control control, string onMethod, EventArgs e)
        {
            typeof(Control).GetMethod(onMethod, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// The main window with its handle made, so that its worker threads can post to it.
        /// </summary>
        public static Main NewMain()
        {
            var main = new Main();
            IntPtr handle = main.Handle;
            return main;
        }
    }
}
