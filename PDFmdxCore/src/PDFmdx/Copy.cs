/*
 * Shows the given jobs as a checklist, leaving out the current job crt and ticking those already
 * in selected. Names are compared ignoring case. GetSelected reads back the ticked names in list
 * order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PDFmdx
{
    public partial class Copy : Form
    {
        public Copy(string[] jobs, string[] selected, string crt)
        {
            InitializeComponent();
            foreach (string job in jobs)
            {
                // crt is compared lowercased, so "Job1" is hidden when crt is "JOB1". Duplicates
                // in jobs each get their own row, and each is ticked when it matches selected.
                if (job.ToLower() != crt.ToLower())
                {
                    int i = checkedListBoxJobs.Items.Add(job);

                    foreach (string s in selected)
                    {
                        if (job.ToLower() == s.ToLower())
                        {
                            checkedListBoxJobs.SetItemChecked(i, true);
                            break;
                        }
                    }
                }
            }
        }

        public string [] GetSelected()
        {
            List<string> list = new List<string>();

            for (int i = 0; i < checkedListBoxJobs.Items.Count; i++)
            {
                if (checkedListBoxJobs.GetItemChecked(i))
                {
                    list.Add(checkedListBoxJobs.Items[i].ToString());
                }
            }

            return list.ToArray();
        }
    }
}
