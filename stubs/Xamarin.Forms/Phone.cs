// Stand-in for the phone: a text screen that shows the app's page, and touches typed as commands.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Plugin.Connectivity;

namespace Xamarin.Forms.Platform
{
    public class Phone
    {
        static TextWriter screen = Console.Out;
        Application app;

        static Phone() { DiagnosticListener.AllListeners.Subscribe(new HttpWatch()); }

        public Phone(TextWriter output) { screen = TextWriter.Synchronized(output); }

        /// <summary>
        /// The size is fixed at 360 by 640 here, whereas a real Android phone reports its own
        /// screen size. MainActivity.OnCreate copies these values into App.ScreenWidth and
        /// App.ScreenHeight.
        /// </summary>
        public int Width => 360;
        public int Height => 640;

        internal static void Print(string line) => screen.WriteLine(line);

        public void Run(Application application, TextReader commands)
        {
            Start(application);
            for (string line; (line = commands.ReadLine()) != null && line.Trim() != "quit";) Do(line);
        }

        public string Start(Application application)
        {
            app = application;
            app.SendStart();
            return Settle();
        }

        public string Do(string command)
        {
            var m = Regex.Match(command.Trim(), "^(\\w*)\\s*(\"[^\"]*\"|\\S*)\\s*(.*)$");
            string verb = m.Groups[1].Value, target = m.Groups[2].Value.Trim('"'), text = m.Groups[3].Value;
            var page = Shown(out var modal);
            switch (verb)
            {
                case "tap":
                    target = (target + " " + text).Trim();
                    if (!page.Visible().Any(e => e.Tap(target))) Print("nothing to tap: " + target);
                    break;
                case "type":
                    var input = page.Visible().OfType<InputView>().FirstOrDefault(i => i.Name == target || i.Placeholder == target);
                    if (input == null) Print("nothing to type into: " + target);
                    else { input.Focus(); input.Text = text; }
                    break;
                case "pick":
                    var picker = page.Visible().OfType<Picker>().FirstOrDefault(p => p.Name == target && p.Items.Contains(text));
                    if (picker == null) Print("nothing to pick: " + target + " " + text);
                    else { picker.SelectedIndex = picker.Items.IndexOf(text); picker.Unfocus(); }
                    break;
                case "menu":
                    if (app.MainPage is MasterDetailPage withMenu) withMenu.IsPresented = true;
                    else Print("no menu on this page");
                    break;
                case "back":
                    if (modal == null && app.MainPage is MasterDetailPage md && md.IsPresented) md.IsPresented = false;
                    else if (!page.SendBackButtonPressed())
                        if (modal != null) app.MainPage.Navigation.PopModalAsync();
                        else (page.Parent as NavigationPage)?.Pop();
                    break;
                case "offline":
                case "online":
                    ((ConnectivityImplementation)CrossConnectivity.Current).IsConnected = verb == "online";
                    break;
                default:
                    Print("commands: tap, type, pick, menu, back, offline, online, quit");
                    break;
            }
            return Settle();
        }

        Page Shown(out Page modal)
        {
            var root = app.MainPage;
            lock (root.ModalStack) modal = root.ModalStack.LastOrDefault();
            return (modal ?? root).Shown;
        }

        // Prints the screen once it has stayed the same for half a second with no request under way.
        string Settle()
        {
            string last = null;
            var quiet = Stopwatch.StartNew();
            var total = Stopwatch.StartNew();
            while (total.Elapsed.TotalSeconds < 30)
            {
                string now = null;
                try
                {
                    var lines = new List<string>();
                    Shown(out _).Show(lines);
                    now = string.Join("\n", lines);
                }
                catch (Exception) { }
                if (now == null || now != last || HttpWatch.Busy > 0) { last = now ?? last; quiet.Restart(); }
                else if (quiet.ElapsedMilliseconds >= 500) break;
                Thread.Sleep(50);
            }
            screen.Write(last + "\n> ");
            screen.Flush();
            return last;
        }

        class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public static int Busy;

            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener") listener.Subscribe(this);
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "System.Net.Http.Request") Interlocked.Increment(ref Busy);
                if (e.Key == "System.Net.Http.Response") Interlocked.Decrement(ref Busy);
            }

            public void OnCompleted() { }
            public void OnError(Exception error) { }
        }
    }
}
