/*
 * Provides helpers for UI-thread work and reflection. The static constructor starts one background
 * STA thread that runs queued actions in order. Run queues an action, blocks until it ends and
 * rethrows any exception on the caller. Answer uses a WinForms timer to watch for a modal form,
 * records its text and closes it with a result, while Field and Call reach non-public members
 * declared anywhere up the base type chain.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

// Every test that makes a control runs it on this one UI thread.
static class Ui
{
    /// <summary>
    /// Actions wait here until the UI thread takes them one at a time.
    /// </summary>
    static readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();

    static Ui()
    {
        Thread thread = new Thread(() => { foreach (Action action in Queue.GetConsumingEnumerable()) action(); });
        // WinForms controls and dialogs need a single-threaded apartment.
        thread.SetApartmentState(ApartmentState.STA);
        // As a background thread it does not keep the test process alive.
        thread.IsBackground = true;
        thread.Start();
    }

    public static void Run(Action action)
    {
        Exception error = null;
        using (ManualResetEventSlim done = new ManualResetEventSlim())
        {
            Queue.Add(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
                finally { done.Set(); }
            });
            // The caller blocks until the action ends, so error is set before it is checked.
            done.Wait();
        }
        if (error != null)
            ExceptionDispatchInfo.Capture(error).Throw();
    }

    public static void Pump(int milliseconds)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        while (DateTime.Now < end)
        {
            // Processes pending messages on the current thread, so it only pumps the UI thread
            // when run there.
            Application.DoEvents();
            Thread.Sleep(5);
        }
    }

    /// <summary>
    /// Answers the next modal dialog (a message box or a form) with the given result, and
    /// tells what its text was.
    /// </summary>
    public static Func<string> Answer(DialogResult result)
    {
        string seen = null;
        DateTime until = DateTime.Now.AddSeconds(5);
        // A WinForms timer ticks on the thread that created it, so Answer must run on the UI
        // thread before the dialog opens, and the dialog's modal loop then delivers the ticks.
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += delegate
        {
            // After five seconds the timer stops, though this tick still checks the open forms.
            if (DateTime.Now > until)
                timer.Stop();
            foreach (Form form in Application.OpenForms)
            {
                if (!form.Modal)
                    continue;
                timer.Stop();
                // The form title is followed by each control's text and a bar, depth first.
                seen = form.Text + "|" + Texts(form);
                // Setting DialogResult on a modal form closes it with that result.
                form.DialogResult = result;
                return;
            }
        };
        timer.Start();
        // The returned function gives null until a modal form has been seen.
        return () => seen;
    }

    static string Texts(Control control)
    {
        string text = "";
        foreach (Control child in control.Controls)
            text += child.Text + "|" + Texts(child);
        return text;
    }

    public static T Field<T>(object target, string name)
    {
        // DeclaredOnly on each type in turn finds private fields declared on a base class, which
        // GetField on the derived type alone does not return.
        for (Type type = target.GetType(); ; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (field != null)
                return (T)field.GetValue(target);
        }
    }

    public static object Call(object target, string name, params object[] args)
    {
        // Takes the first method of that name found from the derived type upward, and throws
        // MissingMethodException when none exists.
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (method != null)
                return method.Invoke(target, args);
        }
        throw new MissingMethodException(name);
    }
}
