using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace XGDExtract.Tests
{
    /// <summary>
    /// Runs windows on one STA thread with its message loop, as the program does (Mono's Windows
    /// Forms serves one such thread a run). Each step is tried on that thread every 100 ms, also
    /// inside the window's modal dialogs, until it returns true; then the next. After the last
    /// step the window closes. A step that opens a dialog the next steps answer must open it
    /// with BeginInvoke.
    /// </summary>
    public static class UI
    {
        private static readonly Control sLoop = StartLoop();

        private static Control StartLoop()
        {
            Control loop = null;
            var ready = new ManualResetEventSlim();
            Thread thread = new Thread(() =>
            {
                loop = new Control();
                loop.CreateControl();
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            return loop;
        }

        public static void Run(Func<Form> create, params Func<Form, bool>[] steps)
        {
            Exception error = null;
            var closed = new ManualResetEventSlim();
            sLoop.BeginInvoke((MethodInvoker)(() =>
            {
                try
                {
                    Form form = create();
                    int next = 0;
                    bool busy = false;
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                    form.FormClosed += (s, e) => { timer.Dispose(); closed.Set(); };
                    timer.Tick += (s, e) =>
                    {
                        if (busy)
                            return;
                        busy = true;
                        try
                        {
                            if (next == steps.Length)
                            {
                                timer.Stop();
                                form.Close();
                            }
                            else if (steps[next](form))
                            {
                                next++;
                            }
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                            next = steps.Length;
                        }
                        busy = false;
                    };
                    timer.Start();
                    form.Show();
                }
                catch (Exception ex)
                {
                    error = ex;
                    closed.Set();
                }
            }));
            Assert.True(closed.Wait(120000), "the window did not finish its steps");
            if (error != null)
                throw new Xunit.Sdk.XunitException(error.ToString());
        }

        /// <summary>
        /// Closes the message box open now and adds its text to said; false when none is open.
        /// </summary>
        public static bool CloseMessage(List<string> said)
        {
            Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
            if (message == null)
                return false;
            message.Close();
            said.Add(Get<string>(message, "msgbox_text"));
            return true;
        }

        /// <summary>
        /// A control or field of a window, by the name its designer gave it.
        /// </summary>
        public static T Get<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }
    }
}
