using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Test.SpecificTests
{
    /// <summary>
    /// Shows the per-paper usage counters of an HP printer.
    /// </summary>
    public class HpCounterList : Form
    {
        public HpCounterList(List<HpPaper> papers)
        {
            Text = "HP Papers";
            ClientSize = new Size(640, 400);
            StartPosition = FormStartPosition.CenterParent;

            ListView lvPapers = new ListView { View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill };
            lvPapers.Columns.Add("OID", 260);
            lvPapers.Columns.Add("Paper", 90);
            lvPapers.Columns.Add("Media", 90);
            lvPapers.Columns.Add("Color", 80);
            lvPapers.Columns.Add("Value", 90);
            foreach (HpPaper paper in papers)
            {
                lvPapers.Items.Add(new ListViewItem(new[] { paper.OID, paper.PaperType, paper.MediaType, paper.Color, paper.Value }));
            }
            Controls.Add(lvPapers);
        }
    }
}
