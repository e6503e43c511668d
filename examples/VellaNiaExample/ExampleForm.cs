using System;
using System.Windows.Forms;
using VellaNia;

namespace VellaNiaExample
{
    /// <summary>
    /// Hosts TelrifenScanControlExtended and feeds it a moving on/off beam pattern from a timer.
    /// With the argument "trigger" the special beam falls to 0 after a few seconds, so the plot
    /// freezes once the trigger window has passed.
    /// </summary>
    public class ExampleForm : Form
    {
        private const int BEAM_COUNT = 40;
        private const ushort SPECIAL_BEAM = 1;         // 1-based
        private const double SPECIAL_BEAM_FALLS = 3.0; // seconds after start

        private TelrifenScanControlExtended scanControl = new TelrifenScanControlExtended();
        private Timer feedTimer = new Timer();
        private DateTime start = DateTime.Now;
        private bool trigger;
        private int step = 0;

        public ExampleForm(bool trigger)
        {
            this.trigger = trigger;
            Text = trigger ? "VellaNia example (trigger)" : "VellaNia example";
            ClientSize = scanControl.Size;
            Controls.Add(scanControl);

            scanControl.BeamCount = BEAM_COUNT;
            scanControl.RefreshTimer = 100;
            scanControl.EnabledSliders = true;
            scanControl.ModeLineScan = TelrifenScanControlExtended.eModeLineScan.eWork;
            scanControl.ZoomingInfo += (sender, e) => Console.WriteLine("ZoomingInfo");
            if (trigger)
            {
                scanControl.SpecialBeam = SPECIAL_BEAM;
                scanControl.Trigger = true;
            }

            feedTimer.Interval = 50;
            feedTimer.Tick += FeedTimer_Tick;
            feedTimer.Start();
        }

        private void FeedTimer_Tick(object sender, EventArgs e)
        {
            // Bands of five beams, on and off, moving up by one beam per tick.
            byte[] data = new byte[BEAM_COUNT];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = (byte)(((i + step) / 5) % 2 == 0 ? 255 : 0);
            }
            step++;

            if (trigger)
            {
                bool fallen = (DateTime.Now - start).TotalSeconds >= SPECIAL_BEAM_FALLS;
                data[SPECIAL_BEAM - 1] = (byte)(fallen ? 0 : 255);
                if (step % 20 == 0)
                {
                    Console.WriteLine("TriggerData.Count: {0}", scanControl.TriggerData.Count);
                }
            }
            scanControl.UpdateBeamstreamData(data, DateTime.Now);
        }

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ExampleForm(args.Length > 0 && args[0] == "trigger"));
        }
    }
}
