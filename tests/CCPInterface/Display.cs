using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Backend.Tests.CCPInterface
{
    /// <summary>
    /// The tests that open windows (on the display in DISPLAY) run one at a time.
    /// </summary>
    [CollectionDefinition("Display", DisableParallelization = true)]
    public class DisplayCollection
    {
    }

    internal static class Display
    {
        /// <summary>
        /// Runs act while a timer hands every window it opens, once, to answer (which closes it
        /// by default); returns the windows' type names in the order they opened.
        /// </summary>
        internal static List<string> Answering(Action act, Action<Form> answer = null)
        {
            List<string> seen = new List<string>();
            HashSet<Form> handled = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && handled.Add(f)).ToArray())
                {
                    seen.Add(f.GetType().Name);
                    (answer ?? (x => x.Close()))(f);
                }
            };
            timer.Start();
            try { act(); }
            finally { timer.Dispose(); }
            return seen;
        }

        internal static void Click(Form f, string sButton)
        {
            ((Button)f.Controls.Find(sButton, true)[0]).PerformClick();
        }
    }
}
