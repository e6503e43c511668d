using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using UdpServerDemo;
using Xunit;

namespace Tests
{
    public class TeachFormTests
    {
        private static void StartTeach(Action<FormsHelper, TeachForm, Button, PictureBox> body)
        {
            FormsHelper.Run(helper =>
            {
                var form = new TeachForm();
                FormsHelper.SetField(form, "permittedTime", 1.0);
                form.Show();
                body(helper, form, FormsHelper.Find<Button>(form, "btnAutoTeach"), FormsHelper.Find<PictureBox>(form, "pbAnimateGif"));
            });
        }

        [Fact]
        public void AutomaticTeachShowsBusyPictureClearsStateAndEndsInTheTimeout()
        {
            StartTeach((helper, form, button, busy) =>
            {
                var state = FormsHelper.Find<TextBox>(form, "txtState");
                var errorCode = FormsHelper.Find<TextBox>(form, "txtErrorCode");
                state.Text = "old state";
                errorCode.Text = "old error";

                button.PerformClick();

                Assert.True(busy.Visible);
                Assert.Equal("", state.Text);
                Assert.Equal("", errorCode.Text);
                Assert.True(((BackgroundWorker)FormsHelper.Field(form, "bgWorkerTeachState")).IsBusy);
                Assert.True(FormsHelper.PumpUntil(() => !busy.Visible, 5000));
                Assert.Equal(new[] { "Error: Timeout executing teach command!" }, helper.MessageBoxTexts);
            });
        }

        [Fact]
        public void ClickDuringARunLeavesTheRunGoingAndLogsTheError()
        {
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UdpServerDemo.log");
            File.Delete(log);
            StartTeach((helper, form, button, busy) =>
            {
                button.PerformClick();
                button.PerformClick();
                Assert.True(busy.Visible);
                Assert.Contains("ERROR UdpServerDemo.TeachForm Error executing automatic teach! System.InvalidOperationException", File.ReadAllText(log));
                Assert.True(FormsHelper.PumpUntil(() => !busy.Visible, 5000));
                Assert.Equal(new[] { "Error: Timeout executing teach command!" }, helper.MessageBoxTexts);
            });
        }
    }
}
