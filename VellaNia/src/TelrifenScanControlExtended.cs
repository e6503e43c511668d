/*
 * Wraps a scan display with a vertical slider and a horizontal slider that set its zoom area, and
 * passes display settings and incoming data through to the inner display. Slider mark changes are
 * written into the display's zoom-area properties, and zoom-area changes inside the display are
 * copied back onto the marks, so both sides stay in step. Each slider change and each Zooming
 * event from the display is raised again as ZoomingInfo.
 */
namespace VellaNia {
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
    public class TelrifenScanControlExtended : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Every resize enforces this minimum size; for example, resizing to 200x100 becomes
        /// 275x227 before the control repaints.
        /// </summary>
        private const int MIN_HEIGHT = 227;       
        private const int MIN_WIDTH = 275;
        private VisualControl visualControl1;
        private SliderHorizontal sliderHorizontal1;
        private SliderVertical sliderVertical1;
        private System.ComponentModel.IContainer components = null;
        public enum eModeLineScan : int
        {
            eStop,
            eWork
        }
        public TelrifenScanControlExtended()
        {
            InitializeComponent();
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize (e);
            if (Height < MIN_HEIGHT) Height = MIN_HEIGHT;
            if (Width < MIN_WIDTH) Width = MIN_WIDTH;
            Refresh();
        }
        /// <summary>
        /// The display receives the value cast to ushort, while both sliders receive the unchanged
        /// int as the top of their range.
        /// </summary>
        public int BeamCount
        {
            set 
            {
                visualControl1.BeamCount = (ushort)value;
                sliderVertical1.MaximumRange = value;
                sliderHorizontal1.MaximumRange = value;
            }
        }
        /// <summary>
        /// The setter casts to byte, so only the low 8 bits are kept; for example, 300 becomes 44.
        /// </summary>
        public int Teach
        {
            get{ return visualControl1.Teach; }
            set { visualControl1.Teach = (byte)value; }
        }
        public int ColorRange
        {
            get{ return visualControl1.ColorRange; }
            set { visualControl1.ColorRange = (byte)value; }
        }
        public bool Zoom
        {
            get{ return visualControl1.Zoom; }
            set { visualControl1.Zoom = value; }
        }
        /// <summary>
        /// Converts between this enum and the display's enum by numeric value, so eStop (0) and
        /// eWork (1) map to the display members that have those values.
        /// </summary>
        public eModeLineScan ModeLineScan
        {
            get { return (eModeLineScan)visualControl1.ModeLineScan; }
            set { visualControl1.ModeLineScan = (VisualControl.eModeLineScan)value; }
        }

        public bool EnabledSliders
        {
            // The getter reports only the vertical slider, while the setter keeps both sliders the
            // same; both sliders start disabled.
            get{ return sliderVertical1.Enabled; }
            set
            {
                sliderVertical1.Enabled = value;
                sliderHorizontal1.Enabled = value;
            }
        }
        /// <summary>
        /// Mark pairing: the left mark sets the zoom X, the right mark sets the width, the upper
        /// mark sets Y and the lower mark sets the height.
        /// </summary>
        private void OnHorizontalLeftMarkPosChanging(object sender, EventArgs e)
        {
            visualControl1.ZoomAreaX = sliderHorizontal1.LeftMarkPos;
            OnZoomingInfo(EventArgs.Empty);
        }
        private void OnHorizontalRightMarkPosChanging(object sender, EventArgs e)
        {
            visualControl1.ZoomAreaWidth = sliderHorizontal1.RightMarkPos;
            OnZoomingInfo (EventArgs.Empty);
        }
        private void OnVerticalLowerMarkPosChanging(object sender, EventArgs e)
        {
            visualControl1.ZoomAreaHeight = sliderVertical1.LowerMarkPos;
            OnZoomingInfo (EventArgs.Empty);
        }
        private void OnVerticalUpperMarkPosChanging(object sender, EventArgs e)
        {
            visualControl1.ZoomAreaY = sliderVertical1.UpperMarkPos;
            OnZoomingInfo (EventArgs.Empty);
        }
        /// <summary>
        /// Works in the opposite direction with the same pairing, so a zoom changed inside the
        /// display shows up on the sliders; it does not raise ZoomingInfo.
        /// </summary>
        private void OnZoomAreaChanging(object sender, EventArgs e)
        {
            sliderVertical1.LowerMarkPos = visualControl1.ZoomAreaHeight;
            sliderVertical1.UpperMarkPos = visualControl1.ZoomAreaY;
            sliderHorizontal1.LeftMarkPos = visualControl1.ZoomAreaX;
            sliderHorizontal1.RightMarkPos = visualControl1.ZoomAreaWidth;
        }
        private void OnZooming(object sender, EventArgs e)
        {
            OnZoomingInfo(EventArgs.Empty);
        }
        public delegate void ZoomingInfoEventHandler(object sender, EventArgs e);
        public event ZoomingInfoEventHandler ZoomingInfo;
        /// <summary>
        /// Raising this event with no subscribers does nothing.
        /// </summary>
        public virtual void OnZoomingInfo (EventArgs e)
        {
            ZoomingInfo?.Invoke( this, e); 
        }
        public void UpdateAnalogData(byte[] data, DateTime dt)
        {
            visualControl1.UpdateAnalogData(data, dt);
        }
        public void UpdateBeamstreamData(byte[] data, DateTime dt)
        {
            visualControl1.UpdateBeamstreamData(data, dt);
        }
        public int RefreshTimer
        {
            get { return visualControl1.RefreshTimer; }
            set { visualControl1.RefreshTimer = value; }
        }
        public byte DrawSeconds
        {
            get { return visualControl1.DrawSeconds; }
            set { visualControl1.DrawSeconds = value; }
        }
        public bool Trigger
        {
            set { visualControl1.Trigger = value; }
        }
        public ushort SpecialBeam
        {
            set { visualControl1.SpecialBeam = value; }
        }
        public System.Collections.Generic.List<ListItemTrigger> TriggerData
        {
            get { return visualControl1.TriggerData; }
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child controls are disposed by base.Dispose through the Controls collection, so only
            // designer components are handled here.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.sliderVertical1 = new SliderVertical();
			this.sliderHorizontal1 = new SliderHorizontal();
			this.visualControl1 = new VisualControl();
			this.SuspendLayout();
			// 
			// sliderVertical1
			// 
			this.sliderVertical1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left);
			this.sliderVertical1.Enabled = false;
			this.sliderVertical1.Location = new Point(0, 0);
			this.sliderVertical1.Name = "sliderVertical1";
			this.sliderVertical1.Size = new Size(60, 178);
			this.sliderVertical1.TabIndex = 2;
			this.sliderVertical1.LowerMarkPosChanging += new SliderVertical.LowerMarkPosChangingEventHandler(this.OnVerticalLowerMarkPosChanging);
			this.sliderVertical1.UpperMarkPosChanging += new SliderVertical.UpperMarkPosChangingEventHandler(this.OnVerticalUpperMarkPosChanging);
			// 
			// sliderHorizontal1
			// 
			this.sliderHorizontal1.Anchor = (((AnchorStyles.Bottom | AnchorStyles.Left) 
				| AnchorStyles.Right));
			this.sliderHorizontal1.Enabled = false;
			this.sliderHorizontal1.Location = new Point(61, 182);
			this.sliderHorizontal1.Name = "sliderHorizontal1";
			this.sliderHorizontal1.Size = new Size(213, 46);
			this.sliderHorizontal1.TabIndex = 1;
			this.sliderHorizontal1.LeftMarkPosChanging += new SliderHorizontal.LeftMarkPosChangingEventHandler(this.OnHorizontalLeftMarkPosChanging);
			this.sliderHorizontal1.RightMarkPosChanging += new SliderHorizontal.RightMarkPosChangingEventHandler(this.OnHorizontalRightMarkPosChanging);
			// 
			// visualControl1
			// 
			this.visualControl1.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right);
			this.visualControl1.AutoSize = true;
			this.visualControl1.BackColor = SystemColors.Window;
			this.visualControl1.BorderStyle = BorderStyle.FixedSingle;
			this.visualControl1.ColorRange = ((Byte)(32));
			this.visualControl1.ForeColor = SystemColors.ControlText;
			this.visualControl1.Location = new Point(61, 0);
			this.visualControl1.ModeLineScan = VisualControl.eModeLineScan.eStop;
			this.visualControl1.Name = "visualControl1";
			this.visualControl1.Size = new Size(213, 178);
			this.visualControl1.TabIndex = 0;
			this.visualControl1.Teach = ((Byte)(200));
			this.visualControl1.Trigger = false;
			this.visualControl1.Zoom = false;
			this.visualControl1.ZoomAreaChanging += new VisualControl.ZoomAreaChangingEventHandler(this.OnZoomAreaChanging);
			this.visualControl1.Zooming += new VisualControl.ZoomingEventHandler(this.OnZooming);
			// 
			// TelrifenScanControlExtended
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BorderStyle = BorderStyle.FixedSingle;
			this.Controls.Add(this.sliderVertical1);
			this.Controls.Add(this.sliderHorizontal1);
			this.Controls.Add(this.visualControl1);
			this.Name = "TelrifenScanControlExtended";
			this.Size = new Size(273, 225);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
    }
}
