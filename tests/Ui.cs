using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace PublishingExplorer.Tests
{
    /// <summary>
    /// One STA thread with a message loop, as the host runs the add-in. Test code runs on it, and
    /// the modal dialogs it opens are answered there by <see cref="Answers"/>.
    /// </summary>
    static class Ui
    {
        static readonly Form anchor = Start();

        static Form Start()
        {
            // The thread must not touch this class's fields: they are set once this returns.
            Form form = null;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                form = new Form();
                IntPtr handle = form.Handle;
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
            return form;
        }

        /// <summary>The answers of the running test; without them every dialog is unexpected.</summary>
        internal static Answers Current;

        /// <summary>True on the UI thread.</summary>
        public static bool OnThread
        {
            get { return !anchor.InvokeRequired; }
        }

        public static void Run(Action action)
        {
            Exception error = null;
            anchor.Invoke(new MethodInvoker(() =>
            {
                try
                {
                    new Answers().While(action);
                }
                catch (Exception e)
                {
                    error = e;
                }
            }));
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>Holds a modifier key (xdotool's name, e.g. "ctrl") over the control while the action runs.</summary>
        public static void HoldKey(Control over, string key, Action action)
        {
            MoveOver(over);
            Xdotool("keydown " + key);
            try
            {
                action();
            }
            finally
            {
                Xdotool("keyup " + key);
            }
        }

        /// <summary>Types the text with the keyboard into the control under the mouse.</summary>
        public static void Type(Control over, string text)
        {
            MoveOver(over);
            over.Focus();
            Xdotool("type --delay 50 " + text);
        }

        /// <summary>Presses a key (xdotool's name, e.g. "Delete") in the control under the mouse.</summary>
        public static void Press(Control over, string key)
        {
            MoveOver(over);
            over.Focus();
            Xdotool("key " + key);
        }

        static void MoveOver(Control over)
        {
            System.Drawing.Point center = over.PointToScreen(new System.Drawing.Point(over.Width / 2, over.Height / 2));
            Xdotool("mousemove " + center.X + " " + center.Y);
        }

        static void Xdotool(string arguments)
        {
            System.Diagnostics.Process.Start("xdotool", arguments).WaitForExit();
            Pump(200);
        }

        /// <summary>Lets the message loop run, e.g. for the timers of a dialog.</summary>
        public static void Pump(int milliseconds = 200)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }

    /// <summary>
    /// Answers the modal dialogs and message boxes that open while a job runs, in the order
    /// given. A dialog nobody expected is closed and reported when this is disposed.
    /// </summary>
    sealed class Answers : IDisposable
    {
        readonly Queue<KeyValuePair<string, Action<Form>>> expected = new Queue<KeyValuePair<string, Action<Form>>>();
        readonly List<Form> seen = new List<Form>();
        readonly List<string> unexpected = new List<string>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };

        readonly Answers outer;

        public Answers()
        {
            outer = Ui.Current;
            Ui.Current = this;
            timer.Tick += delegate { if (Ui.Current == this) Answer(); };
            timer.Start();
        }

        /// <summary>The next dialog whose caption or text contains <paramref name="text"/> gets the action.</summary>
        public Answers Then(string text, Action<Form> action)
        {
            expected.Enqueue(new KeyValuePair<string, Action<Form>>(text, action));
            return this;
        }

        /// <summary>The next dialog whose caption or text contains <paramref name="text"/> gets a click on the button.</summary>
        public Answers Then(string text, string button)
        {
            return Then(text, form => Click(form, button));
        }

        public static void Click(Control form, string buttonText)
        {
            foreach (Control control in All(form))
            {
                if (control is Button && control.Text.Replace("&", "") == buttonText)
                {
                    ((Button)control).PerformClick();
                    return;
                }
            }
            throw new InvalidOperationException("No button " + buttonText + " in " + Describe((Form)form));
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                yield return control;
                foreach (Control child in All(control))
                    yield return child;
            }
        }

        public static string Describe(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return form.Text + (text != null ? ": " + text.GetValue(form) : "");
        }

        void Answer()
        {
            foreach (Form form in new List<Form>(EnumerateForms()))
            {
                // The field check's window closes itself when the backend answers.
                if (!form.Visible || !form.Modal || form.Name == "FieldChecker")
                    continue;
                // After an unexpected dialog every dialog is closed, so the job cannot hang.
                if (unexpected.Count > 0)
                {
                    form.Close();
                    continue;
                }
                if (seen.Contains(form))
                    continue;
                seen.Add(form);
                string description = Describe(form);
                if (expected.Count > 0 && description.Contains(expected.Peek().Key))
                {
                    // Posted, so that this tick ends before the answer opens the next dialog.
                    Action<Form> action = expected.Dequeue().Value;
                    form.BeginInvoke(new MethodInvoker(() =>
                    {
                        try
                        {
                            action(form);
                        }
                        catch (Exception e)
                        {
                            unexpected.Add(description + " (answer failed: " + e.Message + ")");
                            form.Close();
                        }
                    }));
                }
                else
                {
                    unexpected.Add(description);
                    form.Close();
                }
                return;
            }
            // A reused dialog is shown again later.
            seen.RemoveAll(form => !form.Visible);
        }

        static IEnumerable<Form> EnumerateForms()
        {
            foreach (Form form in Application.OpenForms)
                yield return form;
        }

        bool failed;

        /// <summary>Runs the action with these answers; an exception of the action wins over unanswered dialogs.</summary>
        public void While(Action action)
        {
            using (this)
            {
                try
                {
                    action();
                }
                catch
                {
                    failed = true;
                    throw;
                }
            }
        }

        public void Dispose()
        {
            Ui.Current = outer;
            timer.Stop();
            timer.Dispose();
            if (!failed && (unexpected.Count > 0 || expected.Count > 0))
                throw new Xunit.Sdk.XunitException("Unexpected dialogs: [" + string.Join(" | ", unexpected) + "]; not shown: [" + string.Join(" | ", ExpectedTexts()) + "]");
        }

        IEnumerable<string> ExpectedTexts()
        {
            foreach (KeyValuePair<string, Action<Form>> pair in expected)
                yield return pair.Key;
        }
    }
}
