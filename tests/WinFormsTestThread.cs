using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Tests;
using Xunit.Sdk;

[assembly: WinFormsTestThread]

namespace Tests
{
    /// <summary>
    /// Before and after every test, on the test's thread (xunit runs the tests on changing threads), when a screen is there:
    /// - Mono's WindowsFormsSynchronizationContext posts (BackgroundWorker's RunWorkerCompleted, which closes the consoles'
    ///   progress dialogs and ends the object picker's search) to one control, made on the thread that made the domain's
    ///   first control; the message loop of another thread never sees them, and a dialog waiting for them stays open.
    ///   That control is made anew on the test's thread.
    /// - An exception in an event handler (Mono would show it in a modal ThreadExceptionDialog, and end the process at a
    ///   second one) fails the test.
    /// - A modal dialog still open after <see cref="Seconds"/> is closed, so that the test ends, and the test fails.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class WinFormsTestThreadAttribute : BeforeAfterTestAttribute
    {
        public const int Seconds = 120;
        static readonly FieldInfo invokeControl = typeof(WindowsFormsSynchronizationContext).GetField("invoke_control", BindingFlags.NonPublic | BindingFlags.Static);
        System.Windows.Forms.Timer watchdog;
        string closed;
        Exception failure;

        public override void Before(MethodInfo methodUnderTest)
        {
            if (Environment.GetEnvironmentVariable("DISPLAY") == null)
            {
                return;
            }
            if (((Control)invokeControl.GetValue(null)).InvokeRequired)
            {
                Control control = new Control();
                control.CreateControl();
                invokeControl.SetValue(null, control);
            }
            closed = "";
            failure = null;
            Application.ThreadException += Record;
            watchdog = new System.Windows.Forms.Timer { Interval = Seconds * 1000 };
            watchdog.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    closed += dialog.GetType().Name + " \"" + dialog.Text + "\" ";
                    dialog.DialogResult = DialogResult.Cancel;
                }
            };
            watchdog.Start();
        }

        void Record(object sender, ThreadExceptionEventArgs e)
        {
            failure = failure ?? e.Exception;
        }

        public override void After(MethodInfo methodUnderTest)
        {
            if (watchdog == null)
            {
                return;
            }
            watchdog.Dispose();
            watchdog = null;
            Application.ThreadException -= Record;
            if (closed != "")
            {
                throw new TimeoutException(methodUnderTest.Name + ": still open after " + Seconds + " s, closed: " + closed, failure);
            }
            if (failure != null)
            {
                throw new InvalidOperationException(methodUnderTest.Name + ": an event handler failed", failure);
            }
        }
    }
}
