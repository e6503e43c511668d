/*
 * Runs a timed wait on a background worker while an animated busy indicator is shown, then reports
 * how the wait ended. Clicking the teach button shows the animation, clears the state and error
 * boxes, and starts the worker. The worker polls until it is cancelled or permittedTime has
 * passed, and hands its final TBgWorkerState back as the result. The completion handler runs on
 * the UI thread, hides the animation, and shows a message box for a timeout or for any state other
 * than done.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using NLog;

namespace UdpServerDemo
{
	public partial class TeachForm : Form
	{
		private static Logger logger = LogManager.GetCurrentClassLogger();
		double permittedTime = 30.0; //Maximum time for automatic teach process in seconds
		ushort timerInterval = 100; //Time interval in miliseconds
		
		
		/// <summary>
		/// The worker waits on this event with timerInterval as the timeout, so it wakes at least
		/// every 100 ms to check for cancellation and elapsed time. Calling Set on the event wakes
		/// the worker early.
		/// </summary>
		AutoResetEvent autoEventTeachState = new AutoResetEvent(false);
		/// <summary>
		/// Outcome of the worker. The worker starts in Busy and stays in its loop only while the
		/// state is Busy.
		/// </summary>
		public enum TBgWorkerState
		{
			eBgWorkerStateBusy = 0,
			eBgWorkerStateDone,
			eBgWorkerStateTimeout,
			eBgWorkerStateError
		}
		
		public TeachForm()
		{
			InitializeComponent();

            // The worker is created after InitializeComponent and wired to its two handlers.
            // Cancellation is enabled, and DoWork checks for it on every pass of its loop.
            bgWorkerTeachState = new System.ComponentModel.BackgroundWorker();
		    bgWorkerTeachState.WorkerReportsProgress = true;
		    bgWorkerTeachState.WorkerSupportsCancellation = true;
		    bgWorkerTeachState.DoWork += bgWorkerTeachState_DoWork;
		    bgWorkerTeachState.RunWorkerCompleted += bgWorkerTeachState_RunWorkerCompleted;
		}

		private void btnAutoTeach_Click(object sender, EventArgs e)
		{
			// start background worker for monitoring
			pbAnimateGif.Visible = true;
			try
			{
				txtState.Text = string.Empty;
				txtErrorCode.Text = string.Empty;
				// Calling this while the worker is still running throws InvalidOperationException,
				// which is logged here. The running worker keeps going and later hides the
				// animation itself.
				bgWorkerTeachState.RunWorkerAsync();  // Start "automatic teach process" timer
			}
			catch(Exception ex)
			{
				logger.ErrorException("Error executing automatic teach!", ex);
			}
		}
		
		private void bgWorkerTeachState_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker worker = sender as BackgroundWorker;
			DateTime start = DateTime.Now;
			TBgWorkerState bgWorkerState = TBgWorkerState.eBgWorkerStateBusy;
			
			// With permittedTime 30 and timerInterval 100, an event that is never set gives about
			// 300 waits before the elapsed time reaches 30 s and the state turns to Timeout.
			while(!worker.CancellationPending && bgWorkerState == TBgWorkerState.eBgWorkerStateBusy)
			{
				if((DateTime.Now - start).TotalSeconds >= permittedTime)
				{
					bgWorkerState = TBgWorkerState.eBgWorkerStateTimeout;
				}
				else
				{
					autoEventTeachState.WaitOne(timerInterval);
				}
			}
			
			if(worker.CancellationPending)
			{
				// Setting Cancel marks the run as cancelled, and the completion handler then skips
				// reading the result.
				e.Cancel = true;
			}
			
			e.Result = bgWorkerState;
		}

		private void bgWorkerTeachState_RunWorkerCompleted(object sender, 
		                                                   System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			pbAnimateGif.Visible = false;
			
			// By checking the Cancelled  property of the RunWorkerCompletedEventArgs 
			// object you can determine whether the operation was cancelled or not, 
			// without having to check methods outside the scope of this event handler.
			if (!e.Cancelled)
			{
				// Result is read only inside this branch because
				// RunWorkerCompletedEventArgs.Result throws when the work was cancelled.
				TBgWorkerState bgWorkerState = (TBgWorkerState) e.Result;
				if (bgWorkerState == TBgWorkerState.eBgWorkerStateTimeout)
				{
					MessageBox.Show("Timeout executing teach command!", "Error");
				}
				else if (bgWorkerState == TBgWorkerState.eBgWorkerStateDone)
				{
					try
					{
					}
					catch(Exception ex)
					{
						logger.ErrorException("Executing calibration abnormally terminated!", ex);
					}
				}
				else
				{
					MessageBox.Show("Executing calibration abnormally terminated!", "Error");
				}
			}			
		}
	}
}
