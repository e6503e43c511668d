/*
 * Shows how the VisualControl renders a colour range by streaming a fixed ramp of beam values for
 * a set time. The constructor configures the control for 256 beams and wires a BackgroundWorker.
 * The Test button applies the typed colour range, sets line scan to working mode and starts the
 * worker. Completion sets the mode back to stop.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using VellaNia;

namespace UdpServerDemo
{
    public partial class ColorRangeForm : Form
    {
        #region Fields

        Stopwatch stopwatch = new Stopwatch();
        BackgroundWorker bgWorkerData;
        DateTime dt;
        #endregion

        #region Constructor

        public ColorRangeForm()
        {
            InitializeComponent();
            ucTimeView.BeamCount = 256;
            ucTimeView.ColorRange = VisualControl.COLOR_RANGE_DEF;
            ucTimeView.Zoom = false;
            ucTimeView.RefreshTimer = 100;    
            ucTimeView.DrawSeconds = 5;
            ucTimeView.ModeLineScan = VisualControl.eModeLineScan.eStop;
            bgWorkerData = new System.ComponentModel.BackgroundWorker();
            bgWorkerData.WorkerReportsProgress = false;
            bgWorkerData.WorkerSupportsCancellation = false;
            bgWorkerData.DoWork += new System.ComponentModel.DoWorkEventHandler(bgWorkerData_DoWork);
            bgWorkerData.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bgWorkerData_RunWorkerCompleted);

            txtColorRange.Text = ucTimeView.ColorRange.ToString();
        }
        #endregion

        #region BackgroundWorker event handlers

        private void bgWorkerData_DoWork(object sender, DoWorkEventArgs e)
        {
            // Each beam's value is its index, so 256 beams give 0..255, a full ramp.
            byte[] data = new byte[ucTimeView.BeamCount];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = (byte)i;
            }

            //Add a "peak" value for "synchronize eye"            
            if (data.Length > 200) data[200] = 0;

            dt = DateTime.Now;
            stopwatch.Start();
            // With DrawSeconds 5 this runs about 5000 ms, pushing a frame about every 10 ms,
            // stamped with start time plus elapsed time.
            while (stopwatch.ElapsedMilliseconds < (ucTimeView.DrawSeconds * 1000))
            {
                ucTimeView.UpdateAnalogData(data, dt.AddMilliseconds(stopwatch.ElapsedMilliseconds));
                Thread.Sleep(10);
            }
            // Resetting lets the next run count from zero.
            stopwatch.Reset();
        }
        private void bgWorkerData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ucTimeView.ModeLineScan = VisualControl.eModeLineScan.eStop;
        }
        #endregion 

        #region Event Handling        
        private void btnTest_Click(object sender, EventArgs e)
        {
            // A busy worker would throw on RunWorkerAsync, so repeated clicks are ignored during a
            // run.
            if (bgWorkerData.IsBusy) return;
            // The text must parse to 0..255, or Convert.ToByte throws before the run starts.
            ucTimeView.ColorRange = Convert.ToByte(txtColorRange.Text);
            ucTimeView.ModeLineScan = VisualControl.eModeLineScan.eWork;
            bgWorkerData.RunWorkerAsync();
        }

        #endregion
    }
}
