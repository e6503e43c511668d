using System.Drawing;
using System.Windows.Forms;
using UdpServerDemo;
using VellaNia;
using Xunit;

namespace Tests
{
    public class ColorRangeFormTests
    {
        [Fact]
        public void TestDrawsTheRampColouredByDeviationAndIgnoresAClickDuringTheRun()
        {
            FormsHelper.Run(helper =>
            {
                var form = new ColorRangeForm();
                form.Show();
                var view = FormsHelper.Find<VisualControl>(form, "ucTimeView");
                var range = FormsHelper.Find<TextBox>(form, "txtColorRange");
                var test = FormsHelper.Find<Button>(form, "btnTest");

                range.Text = "64";
                test.PerformClick();
                Assert.Equal(VisualControl.eModeLineScan.eWork, view.ModeLineScan);
                range.Text = "16";
                test.PerformClick();   // ignored: the run is busy

                Assert.True(FormsHelper.PumpUntil(() => view.ModeLineScan == VisualControl.eModeLineScan.eStop, 10000));
                Assert.Empty(helper.MessageBoxTexts);
                Assert.Equal(64, view.ColorRange);
                var samples = FormsHelper.Samples(view);
                Assert.InRange(samples.Count, 50, 600);
                Color[] last = samples[samples.Count - 1];
                Assert.Equal(256, last.Length);
                // Teach 200: beam 0 lies 100 % below, beam 200 is forced to 0, beam 199 deviates
                // by less than 1 %, beam 255 by 27 % above, which a range of 64 blends toward blue.
                Assert.Equal(Color.FromArgb(255, 0, 0), last[0]);
                Assert.Equal(Color.FromArgb(255, 0, 0), last[200]);
                Assert.Equal(Color.FromArgb(0, 255, 0), last[199]);
                Assert.Equal(Color.FromArgb(0, 255, 27 * 8), last[255]);
                form.Close();
            });
        }
    }
}
