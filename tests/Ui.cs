using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The tests share pos.ini, the run folder and the program's static state (signed-in user, print template cache).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Reaches a form's private controls and handlers, as its own events do.</summary>
    static class Ui
    {
        public static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static void Call(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }
    }

    /// <summary>
    /// While in use, closes the program's message boxes (MessageUtil) as soon as they show and keeps their
    /// texts, so that a box that would wait forever cannot hang a test.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        public readonly List<string> Shown = new List<string>();
        private readonly Timer timer = new Timer { Interval = 100 };

        public Dialogs()
        {
            timer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().FullName == "PosCommons.UI.MessageUtil+MessageForm").ToList())
                {
                    Shown.Add(string.Join(" ", box.Controls.OfType<Label>().Select(l => l.Text)));
                    box.Close();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
