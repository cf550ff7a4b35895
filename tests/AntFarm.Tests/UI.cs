using System.Runtime.ExceptionServices;
using AntFarmIO.UI.Views;
using Eto.Forms;
using Rhino;

namespace AntFarm.Tests
{
    /// <summary>
    /// Eto's Gtk application on a thread of its own, as the host runs it, with the plug-in loaded.
    /// </summary>
    internal static class UI
    {
        static readonly Application application;

        static UI()
        {
            using ManualResetEventSlim running = new ManualResetEventSlim();
            Thread thread = new Thread(() =>
            {
                Application app = new Application(Eto.Platforms.Gtk);
                app.Initialized += (sender, e) => running.Set();
                app.Run();
            })
            {
                IsBackground = true
            };
            thread.Start();
            running.Wait();
            application = Application.Instance;
            Run(() => new AntFarmIO.AntFarmIO());
        }

        /// <summary>
        /// Runs the action on the UI thread; what it throws is thrown here.
        /// </summary>
        internal static void Run(Action action)
        {
            Exception error = null;
            application.Invoke(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            if (error != null)
            {
                ExceptionDispatchInfo.Throw(error);
            }
        }

        /// <summary>
        /// Does the action with the window of that type as soon as one shows.
        /// </summary>
        internal static void WhenShown<T>(Func<IEnumerable<T>> windows, Action<T> action)
        {
            application.AsyncInvoke(() =>
            {
                T window = windows().FirstOrDefault();
                if (window == null)
                {
                    WhenShown(windows, action);
                    return;
                }

                action(window);
            });
        }

        /// <summary>
        /// The host's Import of the file, with the dialog handled by the action; returns what was
        /// printed on the command line.
        /// </summary>
        internal static string Import(RhinoDoc doc, string path, Action<ImportDialog> action)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Exception failure = null;
            Console.SetOut(output);
            try
            {
                Run(() =>
                {
                    WhenShown(() => application.Windows.OfType<ImportDialog>().Where(d => d.ViewModel.FileInfo.FullName == path), dialog =>
                    {
                        try
                        {
                            action(dialog);
                        }
                        catch (Exception e)
                        {
                            failure = e;
                            dialog.Close();
                        }
                    });
                    doc.Import(path);
                });
            }
            finally
            {
                Console.SetOut(console);
            }

            if (failure != null)
            {
                ExceptionDispatchInfo.Throw(failure);
            }

            return output.ToString();
        }
    }
}
