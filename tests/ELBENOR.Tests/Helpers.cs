/*
 * Starts a stub service and the app under test as separate dotnet processes, then drives the app
 * by writing one command per line to its input and reading its output up to each prompt. Build
 * finds a project's built DLL or a stub file by walking up from the test's output folder. One
 * Service is shared by every test class in the "app" collection and gathers the stub's printed
 * lines so tests can filter them by kind. Each RunningApp gets its own HOME folder, and each Do
 * call returns the screen printed for that command. Parallel test runs are turned off for the
 * whole assembly because Service sets a process-wide environment variable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ELBENOR.Tests
{
    static class Build
    {
        // The repository, and the built output of one of its projects in this test's configuration.
        static readonly DirectoryInfo Output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/'));
        /// <summary>
        /// Five levels up from the output folder, such as
        /// tests/ELBENOR.Tests/bin/&lt;configuration&gt;/&lt;framework&gt;/, is the repository
        /// root.
        /// </summary>
        static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
        /// <summary>
        /// The configuration and framework folder names of the test's own output are reused, so the
        /// app and stub are loaded from the same kind of build as the tests.
        /// </summary>
        public static string Dll(string project, string name) => Path.Combine(Root, project, "bin", Output.Parent.Name, Output.Name, name + ".dll");
        public static string Stubs(string path) => Path.Combine(Root, "stubs", path);
    }

    // The service replacement on a free loopback port, with the lines it records (audit:, email:).
    public class Service : IDisposable
    {
        readonly Process process;
        /// <summary>
        /// Written by the output event handler on another thread and read by Records, so every
        /// access holds a lock on it.
        /// </summary>
        readonly List<string> lines = new List<string>();
        public string Url { get; }

        public Service()
        {
            // Port 0 lets the OS pick a free port. The listener is stopped right away so the stub
            // can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
            start.ArgumentList.Add(Build.Dll("stubs/ElbeNorApi", "ElbeNorApi"));
            start.ArgumentList.Add("--urls");
            start.ArgumentList.Add(Url);
            process = Process.Start(start);
            // The handler is attached before BeginOutputReadLine so no line is missed. A null Data
            // marks the end of the stream and is not stored.
            process.OutputDataReceived += (s, e) => { lock (lines) if (e.Data != null) lines.Add(e.Data); };
            process.BeginOutputReadLine();
            // The test process itself also points at this stub. The app processes are given the
            // URL explicitly instead.
            Environment.SetEnvironmentVariable("ELBENOR_SERVICE_URL", Url);
            // Waits until the stub answers a POST. Any HTTP response ends the loop, and only
            // connection failures surfacing as AggregateException are retried, every 200 ms. After
            // 101 failed attempts the exception escapes the constructor.
            using (var client = new HttpClient())
                for (var tries = 0; ; tries++)
                    try { client.PostAsync(Url + "/m/au/", new StringContent("")).Wait(); break; }
                    catch (AggregateException) when (tries < 100) { Thread.Sleep(200); }
        }

        public List<string> Records(string kind)
        {
            // For the line "audit: {...}" and kind "audit", the prefix is 7 characters long, so
            // Substring(7) leaves "{...}". The result is a copy taken under the lock.
            lock (lines) return lines.Where(l => l.StartsWith(kind + ": ")).Select(l => l.Substring(kind.Length + 2)).ToList();
        }

        public void Dispose() => process.Kill();
    }

    /// <summary>
    /// xUnit creates one Service for all classes marked [Collection("app")] and disposes it after
    /// the last of them has run.
    /// </summary>
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<Service> { }

    // The app started as the head starts it, on its own phone with its own storage, driven by the phone's commands.
    public class RunningApp : IDisposable
    {
        readonly Process process;
        public string Home { get; }
        public string Screen { get; private set; }

        public RunningApp(Service service, string home = null, string notification = null, string serviceUrl = null)
        {
            // A caller passes an existing home to start the app again on the same storage, as
            // Reopened does.
            Home = home ?? Directory.CreateTempSubdirectory().FullName;
            var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.ArgumentList.Add(Build.Dll("src/ELBENOR.Droid", "ELBENOR.Droid"));
            // The notification text goes to the app as its single command-line argument.
            if (notification != null) start.ArgumentList.Add(notification);
            start.Environment["ELBENOR_SERVICE_URL"] = serviceUrl ?? service.Url;
            // HOME points at this phone's folder and XDG_DATA_HOME is removed, so storage paths
            // built from these variables fall under Home. Tests read Home/Downloads.
            start.Environment["HOME"] = Home;
            start.Environment.Remove("XDG_DATA_HOME");
            process = Process.Start(start);
            // The app prints a first screen before its first prompt. It is read here so the first
            // Do gets the answer to its own command.
            Screen = Read();
        }

        public static RunningApp SignedIn(Service service, string user, string password, string group)
        {
            var phone = new RunningApp(service);
            phone.Do("type usernameEntry " + user);
            phone.Do("type passwordEntry " + password);
            phone.Do("tap Login");
            phone.Do("pick SplashGroupPicker " + group);
            return phone;
        }

        // Signed in as anna once, then started again on the same phone, as a notification would start it.
        public static RunningApp Reopened(Service service, string notification = null, string serviceUrl = null)
        {
            string home;
            // The first phone quits before the second one starts, so the two never share the home
            // at the same time.
            using (var phone = SignedIn(service, "anna", "north-star", "North")) home = phone.Home;
            return new RunningApp(service, home, notification, serviceUrl);
        }

        public string Do(string command)
        {
            process.StandardInput.WriteLine(command);
            return Screen = Read();
        }

        // Everything printed up to the next prompt.
        string Read()
        {
            // Reads one character at a time because the prompt "> " has no newline after it, so a
            // ReadLine would block. Reading stops at "\n> ", at the bare "> " of an empty screen,
            // or at end of stream, which returns whatever was read. Running on a task lets a
            // silent app be cut off by the 60-second wait.
            var reading = Task.Run(() =>
            {
                var text = new StringBuilder();
                while (!text.ToString().EndsWith("\n> ") && text.ToString() != "> ")
                {
                    var c = process.StandardOutput.Read();
                    if (c < 0) break;
                    text.Append((char)c);
                }
                return text.ToString();
            });
            Assert.True(reading.Wait(TimeSpan.FromSeconds(60)), "the phone did not answer");
            return reading.Result;
        }

        public void Dispose()
        {
            process.StandardInput.WriteLine("quit");
            // If the app does not exit within 5 seconds after "quit", it is killed.
            if (!process.WaitForExit(5000)) process.Kill();
        }

        public static void Eventually(Func<bool> condition, string what)
        {
            // Polls up to 100 times, 100 ms apart (about 10 seconds). The final Assert checks the
            // condition once more, so a condition that becomes true at the last moment still
            // passes.
            for (var i = 0; i < 100 && !condition(); i++) Thread.Sleep(100);
            Assert.True(condition(), what);
        }
    }
}
