namespace UdpServerDemo
{
    partial class ColorRangeForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private VellaNia.VisualControl ucTimeView;
        private System.Windows.Forms.Button btnTest;        
        private System.Windows.Forms.TextBox txtColorRange;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
           this.ucTimeView = new VellaNia.VisualControl();
           this.btnTest = new System.Windows.Forms.Button();
           this.txtColorRange = new System.Windows.Forms.TextBox();
           this.SuspendLayout();
           // 
           // ucTimeView
           // 
           this.ucTimeView.AutoSize = true;
           this.ucTimeView.BackColor = System.Drawing.SystemColors.Window;
           this.ucTimeView.BeamCount = ((ushort)(0));
           this.ucTimeView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
           this.ucTimeView.ColorRange = ((byte)(32));
           this.ucTimeView.DrawSeconds = ((byte)(5));
           this.ucTimeView.ForeColor = System.Drawing.SystemColors.ControlText;
           this.ucTimeView.Location = new System.Drawing.Point(24, 11);
           this.ucTimeView.Margin = new System.Windows.Forms.Padding(15, 2, 15, 15);
           this.ucTimeView.ModeLineScan = VellaNia.VisualControl.eModeLineScan.eStop;
           this.ucTimeView.Name = "ucTimeView";
           this.ucTimeView.RefreshTimer = 1000;
           this.ucTimeView.Size = new System.Drawing.Size(676, 571);
           this.ucTimeView.SpecialBeam = ((ushort)(0));
           this.ucTimeView.TabIndex = 5;
           this.ucTimeView.Teach = ((byte)(200));
           this.ucTimeView.Trigger = false;
           this.ucTimeView.Zoom = true;
           this.ucTimeView.ZoomAreaHeight = 0;
           this.ucTimeView.ZoomAreaWidth = 0;
           this.ucTimeView.ZoomAreaX = 0;
           this.ucTimeView.ZoomAreaY = 0;
           // 
           // btnTest
           // 
           this.btnTest.Location = new System.Drawing.Point(718, 47);
           this.btnTest.Name = "btnTest";
           this.btnTest.Size = new System.Drawing.Size(100, 23);
           this.btnTest.TabIndex = 6;
           this.btnTest.Text = "Test";
           this.btnTest.UseVisualStyleBackColor = true;
           this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
           // 
           // txtColorRange
           // 
           this.txtColorRange.Location = new System.Drawing.Point(718, 12);
           this.txtColorRange.Name = "txtColorRange";
           this.txtColorRange.Size = new System.Drawing.Size(100, 20);
           this.txtColorRange.TabIndex = 7;
           // 
           // ColorRangeForm
           // 
           this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
           this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
           this.ClientSize = new System.Drawing.Size(843, 606);
           this.Controls.Add(this.txtColorRange);
           this.Controls.Add(this.btnTest);
           this.Controls.Add(this.ucTimeView);
           this.Name = "ColorRangeForm";
           this.Text = "ColorRangeForm";
           this.ResumeLayout(false);
           this.PerformLayout();

        }

        #endregion
    }
}
