using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace renteBex.Tests.CoreUI
{
    /// <summary>
    /// Answers the modal dialogs (message boxes, AddActionForm) that a click opens: a timer on the forms thread
    /// hands each newly shown modal form to the answer, which closes it. The texts of the boxes are kept.
    /// </summary>
    class Dialogs : IDisposable
    {
        readonly Timer timer = new Timer();
        readonly HashSet<Form> seen = new HashSet<Form>();
        public readonly List<string> Texts = new List<string>();

        public Dialogs(Action<Form> answer)
        {
            foreach (Form f in OpenForms())
                seen.Add(f);
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in OpenForms())
                {
                    if (!f.Visible || !seen.Add(f))
                        continue;
                    Texts.Add(string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text).ToArray()));
                    answer(f);
                }
            };
            timer.Start();
        }

        /// <summary>A copy of the open forms (the collection changes while forms open and close on other threads).</summary>
        public static Form[] OpenForms()
        {
            try
            {
                return System.Windows.Forms.Application.OpenForms.Cast<Form>().ToArray();
            }
            catch
            {
                return new Form[0];
            }
        }

        /// <summary>Clicks the button of the box whose text is the given one ("Yes", "No", "OK").</summary>
        public static void Click(Form box, string button)
        {
            Button b = All(box).OfType<Button>().First(x => x.Text.Replace("&", "") == button);
            b.PerformClick();
        }

        public static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control x in All(child))
                    yield return x;
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)All(parent).First(c => c.Name == name);
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
