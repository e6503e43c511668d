using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs test bodies the way a Windows Forms program runs: on one STA thread that pumps its
    /// messages (Mono posts background completions to the first thread that used Windows Forms).
    /// Message boxes that open meanwhile are closed and their texts kept, so none blocks the run.
    /// </summary>
    internal sealed class FormsHelper
    {
        public readonly List<string> MessageBoxTexts = new List<string>();

        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static FormsHelper()
        {
            var thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable()) action();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action<FormsHelper> body)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        var helper = new FormsHelper();
                        using (var closer = new System.Windows.Forms.Timer { Interval = 50 })
                        {
                            closer.Tick += (sender, e) => helper.CloseMessageBoxes();
                            closer.Start();
                            try { body(helper); }
                            finally
                            {
                                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray()) form.Dispose();
                            }
                        }
                    }
                    catch (Exception ex) { error = ex; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null) throw new Exception(error.Message, error);
        }

        private void CloseMessageBoxes()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (form.GetType().Name != "MessageBoxForm") continue;
                MessageBoxTexts.Add(form.Text + ": " + Field(form, "msgbox_text"));
                form.Close();
            }
        }

        /// <summary>Pumps messages until done() holds or the time runs out; returns done().</summary>
        public static bool PumpUntil(Func<bool> done, int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return done();
        }

        public static void Pump(int milliseconds)
        {
            PumpUntil(() => false, milliseconds);
        }

        public static Form Show(Control content)
        {
            var form = new Form { ClientSize = content.Size };
            form.Controls.Add(content);
            form.Show();
            Pump(100);
            return form;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static void SetField(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        /// <summary>Raises a control's protected On... event method, as the message loop does.</summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        /// <summary>The colours of the samples a VisualControl keeps, oldest first.</summary>
        public static List<Color[]> Samples(Control visualControl)
        {
            var samples = new List<Color[]>();
            foreach (object item in (IList)Field(visualControl, "objList"))
            {
                var brushes = (SolidBrush[])item.GetType().GetProperty("Data").GetValue(item);
                samples.Add(brushes.Select(b => b.Color).ToArray());
            }
            return samples;
        }
    }
}
