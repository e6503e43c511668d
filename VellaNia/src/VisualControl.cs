using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

/// <summary>
/// 
/// this user control displays BeamSteam-data 
/// </summary>
/// 
namespace VellaNia
{
    public class VisualControl : UserControl
    {
        //*** Constans ***
        private const int     MIN_HEIGHT = 150;
        private const int     MIN_WIDTH  = 210;
        private const ushort  MAX_BEAM_COUNT = 1800;      // max beam count
        private const ushort  TABLE_SIZE = 512;

        public const  byte    COLOR_RANGE_DEF = 32;
        public const  byte    COLOR_RANGE_MIN = 0;
        public const  byte    COLOR_RANGE_MAX = 255;

        private const byte    TEACH_VALUE_DEF = 200;


        //*** Enums ***

        public enum eModeLineScan // used in ModeLineScan Def
        {
            eStop,                // when ModeLineScan=eStop no beams must be shown
            eWork
        }

        // *** Events ***
        public delegate void ZoomAreaChangingEventHandler(object sender, EventArgs e);
        public event ZoomAreaChangingEventHandler ZoomAreaChanging; 
        public delegate void ZoomingEventHandler(object sender, EventArgs e);
        public event ZoomingEventHandler Zooming;

        // *** Design = Property for Development ****
        private IContainer components = null;

        private bool initializationComplete;            // constructor finished
        private bool isDisposing;                       // control is being disposed
        private BufferedGraphicsContext backbufferContext; // context for background buffer
        private BufferedGraphics bgBeams;               // background buffer
        private Graphics gDrawingBeams;                 // graphics of background buffer
        private static int drawH;                       // Height of Draw-Area
        private static int drawW;                       // Width of Draw-Area
        private System.Windows.Forms.Timer refreshTimer; // Timer for refresh

        private int drawY = 10;                         // absolute Y-Point for Draw-Form
        private int drawX = 10;                         // absolute X-Point for Draw-Form

        private int timeScalaH = 30;                    // Height of Time-Rail

        private float beamHW = 0;                       // Height & Width of Beam
	    private ushort usBeamCount = 0;                 // count of Beams in Beamstream
	    private Pen penBlack = new Pen( Brushes.Black, 1.0F );  // pen for draw rectangle 
        private SolidBrush brushGreen = new SolidBrush(Color.Green);        // Green Brush
        private SolidBrush brushDarkGray = new SolidBrush(Color.DarkGray);  // DarkGray Brush
        private SolidBrush brushWhite = new SolidBrush(Color.White);        // White Brush
        private SolidBrush[] brushColorTable = new SolidBrush[TABLE_SIZE];  // Table Link to Brushes for Analog
	    private byte colorRange = COLOR_RANGE_DEF;      // range of color from black to red
	    private byte[] beamTeachValue = new byte[MAX_BEAM_COUNT];       // Values of Masterbeam
        private byte teachValue = TEACH_VALUE_DEF;      // value of master-beam
        private byte drawSeconds = 5;
        private eModeLineScan mode = eModeLineScan.eStop; // Mode of LineScan
        private Rectangle rectZoom = new Rectangle(0, 0, 0, 0); // Rectangle for Mouse Selection
        private Rectangle rectSource = new Rectangle(0, 0, 0, 0); // Rectangle for full source draw
        private bool bZoom = false;                     // Zoom true : no LineScanmode allowed
        private Point pointStart = new Point(0, 0);     // starting Point:  MouseDown
        private long moveTime = 0;                      // Time after TimerRefresh
        private bool bDraw = false;                     // first draw after buffer-allocation

        private Rectangle rectBeams;    		        // Rectangle for draw in backgroung
	    private RectangleF[] rectsDrawBeam;	            // Rectangle for collecting rect's for draw-beam
        private RectangleF[] rectsDrawBeamZ;            // Rectangle for collecting rect's for draw-beam in zoom mode

        private static object thisLock = new Object();  // lock for threads
	    private List<ListItem> objList = new List<ListItem>(); // List of SteamBeam-Data and timestamp
        private List<ListItemTrigger> objListTrigger = new List<ListItemTrigger>(); // List of SteamBeam-Data and timestamp with trigger

        private GridAdministration Grid = new GridAdministration(); // Verwaltung Time-Raster

        //Zoom Parameter
        private int startBeamZ = 0;                     // dirst beam to show
        private int endBeamZ = 0;                       // last beam to show
        private float secToDraw = 0;                    // sec to draw per refresh
        private int objListIdxEndZ = 0;                 // last Index of objList to show
        private int objListIdxStartZ = 0;               // first Index of objList to show
        private float beamHWZ = 0;                      // Height of beam Height
        private bool bTrigger = false;                  // draw in trigger mode

        //-- Trigger-Mode Beamstream ---
        private DateTime endTrigger = DateTime.MaxValue;// till time from trigger

        // ---- common property & methods ----
        private ushort usSpecialBeam = 0;               // trigger & flow-beam

        public VisualControl()
        {
            InitializeComponent();

            components = new Container();
            refreshTimer = new System.Windows.Forms.Timer(components);
            refreshTimer.Enabled = false;
            refreshTimer.Interval = 1000;
            refreshTimer.Tick += new EventHandler(RefreshTimer_Tick);

            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // The control owns its buffer context, so disposing it leaves the shared one alone.
            backbufferContext = new BufferedGraphicsContext();
            initializationComplete = true;

            penBlack.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            // The colour table and the teach values start from their defaults, so analog data can
            // be drawn before ColorRange or Teach is set.
            SetColorRange();
            SetTeach();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VisualControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = SystemColors.Window;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.DoubleBuffered = true;
            this.ForeColor = SystemColors.ControlText;
            this.Name = "VisualControl";
            this.Size = new Size(148, 148);
            this.MouseDown += new MouseEventHandler(this.VisualControl_MouseDown);
            this.MouseMove += new MouseEventHandler(this.VisualControl_MouseMove);
            this.MouseUp += new MouseEventHandler(this.VisualControl_MouseUp);
            this.ResumeLayout(false);
        }

        // Properties declarations
        public int RefreshTimer
        {
            get
            {
                return refreshTimer.Interval;
            }
            set
            {
                refreshTimer.Interval = value;
                // Setting the interval also starts the timer.
                refreshTimer.Enabled = true;
            }
        }

        public byte DrawSeconds
        {
            get
            {
                return drawSeconds;
            }
            set
            {
                drawSeconds = value;                // set Seconds: time till beginning
            }
        }

        /// <summary>
        /// Is called when Form Resizes...
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RecreateBuffers();
        }

        protected override void Dispose(bool disposing)
        {
            // The flag is set before disposal, so resize and paint stop touching buffers that are
            // being released.
            isDisposing = true;

            if (disposing)
            {
                // background drawing variables
                if (components != null)
                {
                    components.Dispose();
                }
                if (bgBeams != null)
                {
                    bgBeams.Dispose();
                }
                if (backbufferContext != null)
                {
                    backbufferContext.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// (Re)allocates buffer(s)...
        /// </summary>
        private void RecreateBuffers()
        {
            if (!initializationComplete || isDisposing)
                return;

            try
            {
                // The control is held to at least 210×150 before the draw area is measured. This
                // keeps the beam and grid arithmetic from getting zero or negative sizes.
                if (this.Height < MIN_HEIGHT)
                    this.Height = MIN_HEIGHT;

                if (this.Width < MIN_WIDTH)
                    this.Width = MIN_WIDTH;


                // Rebuild Background-Graphic

                backbufferContext.MaximumBuffer = new Size(this.Width + 1, this.Height + 1);

                if (bgBeams != null)
                {
                    bgBeams.Dispose();
                }

                // Height & Width Draw-Area
                drawH = this.Height - drawY;
                drawW = this.Width - (drawX * 2);


                // Rectangle 
                rectBeams = new Rectangle(0, 0, drawW + 1, drawH);
                rectBeams.Offset(drawX, drawY);
          
                // Rectanglen for Beams
                if (BeamCount > 0)
                {
                    // Beams are square, sharing the height left above the time rail. Example: with
                    // a rail height of 140 - 30 and 11 beams, each beam is 10 px.
                    beamHW = (float)(rectBeams.Height - timeScalaH) / BeamCount;

                    rectsDrawBeam = new RectangleF[BeamCount];

                    for (int i = 0; i < rectsDrawBeam.Length; i++)
                    {
                        rectsDrawBeam[i].X = 0;
                        // Beam 0 is placed in the bottom row and the highest beam in the top row.
                        rectsDrawBeam[i].Y = (rectsDrawBeam.Length - i - 1) * beamHW;
                        rectsDrawBeam[i].Width = beamHW;
                        rectsDrawBeam[i].Height = beamHW;
                        rectsDrawBeam[i].Offset(drawX, drawY);
                    }
                }
                using (Graphics targetGraphics = this.CreateGraphics())
                    bgBeams = backbufferContext.Allocate(targetGraphics, rectBeams);
                gDrawingBeams = bgBeams.Graphics;
                gDrawingBeams.FillRectangle(brushWhite, rectBeams);

                Grid.Initialisation(drawW, (drawH - timeScalaH), drawX, drawY, DrawSeconds, BeamCount, bDraw, RefreshTimer);

                // While zoomed, the user's source rectangle is kept across resizes. Otherwise it
                // tracks the full beam area.
                if (!bZoom)
                {
                    rectSource.Width = drawW;
                    rectSource.Height = drawH - timeScalaH;
                }
            
            
                // Before any data arrives, only a repaint is needed. With data present, the next
                // timer tick redraws.
                if (!bDraw)
                {
                    this.Invalidate();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Recreate Buffer");
            }
        }

        /// <summary>
        /// Renders the buffer to the form...
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            lock (thisLock)
            {
                if (!isDisposing && bgBeams != null)
                {
                    bgBeams.Render(e.Graphics);
                    // The drag rectangle is drawn straight onto the screen after the buffer. It is
                    // never baked into the buffer.
                    if (!bZoom && rectZoom.Width > 0 && rectZoom.Height > 0)
                    {
                        e.Graphics.DrawRectangle(penBlack, rectZoom);
                    }
                }
            }
        }


        // Property BeamCount
        public ushort BeamCount
        {
            get
            {
                return usBeamCount;
            }
            set
            {
                usBeamCount = value;
                RecreateBuffers();
            }
        }

        // Property ModeLineScan: Characteristics to draw
        public eModeLineScan ModeLineScan
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
                if (mode == eModeLineScan.eStop)            // stop mode
                {
                    // Stop only halts the timer. Buffered samples are kept until work mode clears
                    // them.
                    bDraw = false;
                    refreshTimer.Enabled = false;
                }
                else // work-mode
                {
                    bDraw = false;
                    // Work mode rebuilds the buffers and clears the samples first, and only then
                    // restarts the timer. This way no stale samples get drawn.
                    RecreateBuffers();
                    moveTime = 0;
                    objList.Clear();                        // Clear List
                    refreshTimer.Enabled = true;
                }
            }
        }

        // Property Teach: Teachvalue for analog draw 
        public byte Teach
        {
            get
            {
                return teachValue;
            }
            set
            {
                // Setting it refills every teach slot, up to MAX_BEAM_COUNT.
                teachValue = value;
                SetTeach();
            }
        }

        // Property ColorRange: Colorrange for analog draw
        public byte ColorRange
        {
            get
            {
                return colorRange;
            }
            set
            {
                colorRange = value;
                SetColorRange();
            }
        }

        // Property Zoom: Zoom
        public bool Zoom
        {
            get
            {
                return bZoom;
            }
            set
            {
                bZoom = value;
                if (!bZoom)     // Zoom off
                {
                    // set rectangle for the whole area
                    rectSource.X = 0;
                    rectSource.Y = 0;
                    rectSource.Width = rectBeams.Width;
                    rectSource.Height = rectBeams.Height - timeScalaH;

                    // no arbitrary section
                    rectZoom = rectBeams;

                    // change property
                    OnZoomAreaChanging(EventArgs.Empty);

                    // in trigger mode no draw is allowed
                    if (bDraw)
                    {
                        Grid.Initialisation(drawW, (drawH - timeScalaH), drawX, drawY, DrawSeconds, BeamCount, bDraw, RefreshTimer);
                    }

                    // delete section
                    rectZoom = new Rectangle(0, 0, 0, 0);

                }
            }
        }
        // Property Zoom Area
        // X
        public int ZoomAreaX
        {
            get
            {
                return rectZoom.X;
            }
            set
            {
                if (value > 0)
                {
                    // Moving the left edge shrinks the width by the same amount, so the right edge
                    // stays fixed. A value of 0 or less is ignored.
                    rectSource.Width -= (value - rectSource.X);
                    rectSource.X = value;

                    // Zoom allowed when flow-start, else bZoom = false
                    if (bDraw)
                    {
                        bZoom = true;
                        ZoomBeams(rectSource);
                    }
                }
            }
        }
        // Width
        public int ZoomAreaWidth
        {
           get
           {
               return rectZoom.Width + rectZoom.X;
           }
           set
           {
               if (rectSource.Width != value)
               {
                   // The width is stored relative to X. The value passed in is the absolute right
                   // edge.
                   rectSource.Width = value - rectSource.X;

                   // Zoom allowed when flow-start, else bZoom = false
                   if (bDraw)
                   {
                       bZoom = true;
                       ZoomBeams(rectSource);
                   }
               }
           }
        }
        // Y
        public int ZoomAreaY
        {
            get
            {
                return rectZoom.Y;
            }
            set
            {
                if (value > 0)
                {
                    rectSource.Height -= (value - rectSource.Y);
                    rectSource.Y = value;

                    // Zoom allowed when flow-start, else bZoom = false
                    if (bDraw)
                    {
                        bZoom = true;
                        ZoomBeams(rectSource);
                    }
                }
            }
        }

        // Height
        public int ZoomAreaHeight
        {
            get
            {
                return rectZoom.Height + rectZoom.Y;
            }
            set
            {
                if (rectSource.Height != value)
                {
                    rectSource.Height = value - rectSource.Y;

                    // Zoom allowed when flow-start, else bZoom = false
                    if (bDraw)
                    {
                        bZoom = true;
                        ZoomBeams(rectSource);
                    }
                }
            }
        }

        // is called when zoom Rectangle changed
        public virtual void OnZoomAreaChanging(EventArgs e)
        { 
            if (ZoomAreaChanging != null) 
                ZoomAreaChanging(this, e);
        }


        //*********************************************************

        // Property Trigger: draw in trigger mode
        public bool Trigger
        {
            get
            {
                return bTrigger;
            }
            set
            {
                bTrigger = value;
                if (bTrigger)
                {
                    objListTrigger.Clear();
                    endTrigger = DateTime.MaxValue;
                }
                else
                {
                    endTrigger = DateTime.MaxValue;
                    refreshTimer.Enabled = true;
                }
            }
        }

        // Property SpecialBeam: Beam for trigger & flow
        public ushort SpecialBeam
        {
            get
            {
                return usSpecialBeam;
            }
            set 
            {
                usSpecialBeam = value;
            }
        }

        // draw in trigger mode is called when zooms completed
        public virtual void OnZooming(EventArgs e)
        {
            if (Zooming != null)
                Zooming(this, e);
        }

        // ***************************************
        // Beamstreamdaten aktualisieren

        /// <summary>
        /// Adds a sample of digital beam states (free / interrupted)
        /// </summary>

        public void UpdateBeamstreamData(byte[] data, DateTime dt)
        {
            // The sample stores a brush per beam instead of raw bytes, so drawing needs no
            // lookups. data must hold at least BeamCount entries.
            SolidBrush[] streamRects = new SolidBrush[BeamCount];
            // Any incoming sample enables drawing and zoom. Trigger mode turns drawing off again
            // once the window has ended.
            bDraw = true;

            try
            {
                if (bTrigger)   // Mode trigger:
                {
                    if (endTrigger == DateTime.MaxValue) // first trigger start
                    {
                        // The trigger window opens on the first sample where the special beam
                        // reads 0 or 1. SpecialBeam is 1-based; while it is 0 no beam is chosen
                        // and the window stays closed.
                        if (SpecialBeam > 0 && (data[SpecialBeam - 1] == 0x00 || data[SpecialBeam - 1] == 0x01))
                        {
                            // Capture ends 90% of DrawSeconds after the trigger. Example: with 5
                            // s, samples up to 4.5 s after the trigger are kept.
                            endTrigger = dt.AddSeconds(DrawSeconds * 0.9); // after 90% trigger
                        }
                    }
                    // data in trigger time: must be saved
                    if (dt <= endTrigger)
                    {
                        objListTrigger.Add(new ListItemTrigger(dt.ToBinary(), data));
                    }
                    else // no data draw!!!
                    {
                        bDraw = false;
                        refreshTimer.Enabled = false;   // stop refreshtimer
                        return;                         // no action
                    }
                }

                for (int i = 0; i < BeamCount; i++)
                {
                    if (data[i] == 0x00)
                    {
                        streamRects[i] = brushDarkGray;
                    }
                    else
                    {
                        streamRects[i] = brushGreen;
                    }
                }

                // Collection mot DateTime
                objList.Add(new ListItem(dt.ToBinary(), streamRects));
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "UpdateBeamstream");
            }
        }

        /// <summary>
        /// Adds a sample of analog beam values, colored by deviation from the teach value
        /// </summary>

        public void UpdateAnalogData(byte[] data, DateTime dt)
        {
            short teach = 0;
            short deviation = 0;
            SolidBrush[] streamRects = new SolidBrush[BeamCount];
            bDraw = true;

            try
            {
                if (bTrigger)   // Mode trigger:
                {
                    if (endTrigger == DateTime.MaxValue) // first trigger start
                    {
                        if (SpecialBeam > 0 && (data[SpecialBeam - 1] == 0x00 || data[SpecialBeam - 1] == 0x01))
                        {
                            endTrigger = dt.AddSeconds(DrawSeconds * 0.9); // after 90% trigger
                        }
                    }
                    // data in trigger time: must be saved
                    if (dt <= endTrigger)
                    {
                        objListTrigger.Add(new ListItemTrigger(dt.ToBinary(), data));
                    }
                    else // no data draw!!!
                    {
                        bDraw = false;
                        refreshTimer.Enabled = false;   // stop refreshtimer
                        return;                         // no action
                    }
                }

                for (int i = 0; i < BeamCount; i++)
                {
                    teach = beamTeachValue[i];
                    // A teach value of 0 is replaced by 100. This keeps the percentage division
                    // from dividing by zero.
                    if (teach == 0)
                    {
                        teach = 100;
                    }

                    // deviation in percent
                    deviation = (short)((data[i] - teach) * 100 / teach);
                    if (deviation < -255)
                    {
                        deviation = -255;
                    }
                    else if (deviation > 255)
                    {
                        deviation = 255;
                    }

                    // The table index is 256 plus the clamped deviation, so it runs from 1 to 511
                    // and always stays inside the 512 entries. Index 256 means no deviation, lower
                    // indices mean the value fell below teach and higher ones mean it rose above
                    // it.
                    streamRects[i] = brushColorTable[256 + deviation];
                }

                // Collection with DateTime
                objList.Add(new ListItem(dt.ToBinary(), streamRects));
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "UpdateAnalog");
            }
        }

        /// <summary>
        /// SetColorTable... 
        ///  Setup the color range for the beam display analog
        /// </summary>

        private void SetColorRange()
        {
            ushort i = 0;
            short red = 0;
            short green = 0;
            byte colorsAdd = 0;

            // Calc Add-On Colors Red-Yellow
            if (colorRange > 0)
            {
                // The step is 512 divided by the range, with integer division. Example: a range of
                // 32 gives a step of 16, so green rises 0, 16, 32 and so on across the entries
                // just below 256. A range of 0 leaves the step at 0, and the gradient loops below
                // then write no entries.
                colorsAdd = (byte)(TABLE_SIZE / colorRange);
            }

            // Entries with RED
            for (i = 0; i < 256; i++)
            {
                // Red
                brushColorTable[i] = new SolidBrush(Color.FromArgb(255, 0, 0));

            }
            // Entry with Green
            brushColorTable[256] = new SolidBrush(Color.FromArgb(0, 255, 0));

            // Entries with Blue
            for (i = 257; i < TABLE_SIZE; i++)
            {
                brushColorTable[i] = new SolidBrush(Color.FromArgb(0, 0, 255));
            }

            // Colors RED <-> YELLOW
            red = 255;
            green = 0;

            // The gradient fills the colorRange - 1 entries just below 256, running from red
            // toward yellow. Entries further below keep pure red. A range of 0 makes the start
            // 257, so this loop does nothing.
            for (i = (ushort)(256 - colorRange + 1); i < 256; i++)
            {
                brushColorTable[i] = new SolidBrush(Color.FromArgb(red, green, 0));
                green += colorsAdd;
                // Green stops at 255, and after that red falls by the same step. The gradient
                // therefore runs red, then yellow, then toward green for wide ranges.
                if (green > 255)
                {
                    green = 255;
                    red -= colorsAdd;
                    if (red < 0)
                    {
                        red = 0;
                    }
                }
            }

            // Colors GREEN <-> BLUE 
            green = 255;
            red = 0;
            // This pass fills colorRange entries starting at 256. It overwrites the pure green at
            // 256 with (0,255,0) again, and then blends toward blue above it. Entries above 256 +
            // colorRange keep pure blue.
            for (i = 256; i < 256 + colorRange; i++)
            {
                brushColorTable[i] = new SolidBrush(Color.FromArgb(0, green, red));
                red += colorsAdd;
                if (red > 255)
                {
                    red = 255;
                    green -= colorsAdd;
                    if (green < 0)
                    {
                        green = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Insert the value of all Beams by Teachvalue
        /// </summary>

        private void SetTeach()
        {
            for (ushort i = 0; i < MAX_BEAM_COUNT; i++)
            {
                beamTeachValue[i] = teachValue;
            }
        }

        private void VisualControl_MouseDown(object sender, MouseEventArgs e)
        {
            // A drag only starts inside the beam area, with coordinates relative to drawX/drawY,
            // and only once beams have a size.
            if (e.Button == MouseButtons.Left && rectSource.Contains(e.X - drawX, e.Y - drawY) && beamHW > 0)
            {
                bZoom = false;
                pointStart.X = e.X;
                pointStart.Y = e.Y;
                rectZoom = new Rectangle(new Point(e.X, e.Y), new Size(0, 0));
            }
        }

        private void VisualControl_MouseMove(object sender, MouseEventArgs e)
        {
            // Bereich festlegen
            if (e.Button == MouseButtons.Left && beamHW > 0
                && pointStart.X > 0 && pointStart.Y > 0 && rectSource.Contains(e.X - drawX, e.Y - drawY))
            {
                rectZoom.X = (e.X < pointStart.X) ? e.X : pointStart.X;
                rectZoom.Y = (e.Y < pointStart.Y) ? e.Y : pointStart.Y;
                rectZoom.Width = Math.Abs(pointStart.X - e.X);
                rectZoom.Height = Math.Abs(pointStart.Y - e.Y);

                // change property
                OnZoomAreaChanging(EventArgs.Empty);

            }
        }

        private void VisualControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && beamHW > 0 && rectZoom.Width > 0 && rectZoom.Height > 0)
            {
                // Rest von Draw
                bZoom = true;
                // The selection is stored in control coordinates. The draw offset is subtracted so
                // the source rectangle is in draw-area coordinates.
                rectSource.X = rectZoom.X - drawX;
                rectSource.Y = rectZoom.Y - drawY;
                rectSource.Width = rectZoom.Width;
                rectSource.Height = rectZoom.Height;
                rectZoom = new Rectangle(0, 0, 0, 0);
                pointStart.X = 0;
                pointStart.Y = 0;

                if (bDraw)
                {
                    OnZooming(EventArgs.Empty);
                    ZoomBeams(rectSource);
                }
            }
        }


        /// <summary>
        /// Refresh timer: draws the beams and the time grid
        /// </summary>

        private void RefreshTimer_Tick(object sender, EventArgs e)
        {
            lock (thisLock)
            {
                if (bDraw)
                {
                    if (!bZoom)
                    {
                        DrawBeams();
                    }
                    else // Zoom Beams
                    {
                        DrawBeamsZoom();
                    }
                    // moveTime counts the ticks drawn since work mode was entered.
                    moveTime++;

                    Grid.Draw( gDrawingBeams, bDraw );
                }
            }
            // Invalidate runs outside the lock, so OnPaint, which takes the same lock, can
            // proceed.
            this.Invalidate();
        }

        /// <summary>
        /// Displays the beam stream
        /// </summary>

        private void DrawBeams()
        {
            long endTime;
            long startTime;

            lock (thisLock)
            {
                try
                {
		            float step;
		            float startValue;

		            gDrawingBeams.Clear(Color.White);

                    RemoveObjListItem();
                    // The newest sample sets the right edge and the grid time. With an empty list
                    // this throws, and the catch reports it.
                    endTime = objList[objList.Count - 1].Date;
                    startTime = endTime - (DrawSeconds * TimeSpan.TicksPerSecond); // 1 Sec = 10E+07 Ticks

                    Grid.CurrentTime = endTime;

                    step = 0;
                    // The oldest kept sample is placed at its real age inside the DrawSeconds
                    // window. Example: with drawW 500, DrawSeconds 5 and the oldest sample 4 s
                    // older than the newest, it lands at x = 100.
                    startValue = ((float)drawW / DrawSeconds) * (((objList[0].Date - startTime) / (float)TimeSpan.TicksPerSecond));

                    if (objList.Count > 1)
                    {
                        // The columns after it are spaced evenly by count, not by timestamp.
                        // Uneven sample timing therefore does not change the spacing.
                        step = (drawW - startValue) / objList.Count;
                    }

                    for (int j = 0; j < objList.Count; j++)
                    {
                        for (int i = 0; i < rectsDrawBeam.Length; i++)
                        {
                            gDrawingBeams.FillRectangle(objList[j].Data[i],
                                                        rectsDrawBeam[i].X + startValue, rectsDrawBeam[i].Y,
                                                        rectsDrawBeam[i].Width, rectsDrawBeam[i].Height);
                        }
                        startValue += step;
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message, "DrawBeams");
                }
            }
        }

        /// <summary>
        /// New limit for draw
        /// </summary>
        /// <param name="rectZoom"></param>
        private void ZoomBeams(Rectangle rectZoom)
        {
            RemoveObjListItem();

            // startValue is the x offset in pixels of the oldest kept sample within the
            // DrawSeconds window, minus one beam width. It matches the left edge used by
            // DrawBeams.
            float startValue = ((float)drawW / DrawSeconds) * (((objList[0].Date - (objList[objList.Count - 1].Date - (DrawSeconds * TimeSpan.TicksPerSecond))) / (float)TimeSpan.TicksPerSecond)) - beamHW;

            // A selection that starts left of the first drawn sample cannot be mapped onto list
            // indices. In that case the zoom is dropped through the Zoom property instead.
            if (rectZoom.X < startValue)
            {
                Zoom = false;
            }
            else
            {
                if (rectsDrawBeam != null)
                {
                    // The beam count comes from the selection's top and bottom rows, rounded to
                    // whole beams. Example: with beamHW 10 and Y 20 to Bottom 75, the result is 8
                    // - 2 = 6 beams.
                    int count = (int)Math.Round(rectZoom.Bottom / beamHW)
                                - (int)Math.Round(rectZoom.Y / beamHW);

                    // Beam rows are drawn bottom up, so row index 0 is the bottom. That is why the
                    // first zoomed beam is counted down from BeamCount using the selection's
                    // bottom edge.
                    startBeamZ = BeamCount - (int)Math.Round(rectZoom.Bottom / beamHW);

                    rectsDrawBeamZ = new RectangleF[count];

                    beamHWZ = (float)(drawH - timeScalaH) / count;

                    // The selection width is turned into seconds at drawW/DrawSeconds pixels per
                    // second, rounded to 0.1 s. Example: with drawW 500, DrawSeconds 5 and a width
                    // of 150, the result is 1.5 s.
                    secToDraw = (float)Math.Round(rectZoom.Width / ((float)drawW / DrawSeconds), 1);

                    // The list indices come from the same even per-sample step that DrawBeams
                    // uses, (drawW - startValue) / Count pixels per sample.
                    objListIdxEndZ = Math.Min((int)((rectZoom.Right - startValue) / ((drawW - startValue) / objList.Count)), objList.Count - 1);
                    objListIdxStartZ = (int)((rectZoom.X - startValue) / ((drawW - startValue) / objList.Count));

                    for (int i = 0; i < rectsDrawBeamZ.Length; i++)
                    {
                        rectsDrawBeamZ[i].X = 0;
                        rectsDrawBeamZ[i].Y = (rectsDrawBeamZ.Length - i - 1) * beamHWZ;
                        rectsDrawBeamZ[i].Width = beamHWZ;
                        rectsDrawBeamZ[i].Height = beamHWZ;
                        rectsDrawBeamZ[i].Offset(drawX, drawY);
                    }

                    Grid.Initialisation(drawW, (drawH - timeScalaH), drawX, drawY, secToDraw, rectsDrawBeamZ.Length, bDraw, RefreshTimer);
                }
            }
        }

        /// <summary>
        /// Draw steam in zoom mode
        /// follow-up beams draw in bitmap, wait & draw at refresh-timer displays
        /// </summary>
        private void DrawBeamsZoom()
        {
            try
            {
	            long endTime;
	            long startTime;
                gDrawingBeams.Clear(Color.White);

                endTime = objList[objListIdxEndZ].Date;       // last Item
                startTime = endTime - (long)(secToDraw * TimeSpan.TicksPerSecond);   // secToDraw * 10E+07 Ticks

                if (endTime != startTime)
                {
                    float step = 0;

                    // As in DrawBeams, "startValue" is the running x position. It starts at the
                    // pixel offset of the first selected sample. "step" is the spacing between
                    // samples.
                    float startValue = drawW / secToDraw * (((objList[objListIdxStartZ].Date - startTime) / (float)TimeSpan.TicksPerSecond)) - beamHWZ;

                    // The spacing is computed when at least three samples span start to end;
                    // with fewer it stays 0.
                    if ((objListIdxEndZ - objListIdxStartZ - 1) > 0)
                    {
                        step = (drawW - beamHWZ - startValue) / (objListIdxEndZ - objListIdxStartZ - 1);
                    }

                    for (int j = objListIdxStartZ; j <= objListIdxEndZ; j++)
                    {
                        if (objList[j].Date >= startTime)
                        {
                            for (int i = 0, k = startBeamZ; i < rectsDrawBeamZ.Length; i++, k++)
                            {
                                gDrawingBeams.FillRectangle(objList[j].Data[k],
                                                            rectsDrawBeamZ[i].X + startValue, rectsDrawBeamZ[i].Y,
                                                            rectsDrawBeamZ[i].Width, rectsDrawBeamZ[i].Height);
                            }
                            startValue += step;
                        }
                    }
                }

                Grid.CurrentTime = endTime;

                // Old items are pruned after drawing, so the indices used above still point at the
                // items that were drawn. Pruning shifts the list down, so the zoom indices move
                // down with it; a window whose first item was pruned starts at the first kept item
                // and keeps its length, up to the last item.
                int countBefore = objList.Count;
                RemoveObjListItem();
                int removed = Math.Min(countBefore - objList.Count, objListIdxStartZ);
                objListIdxEndZ = Math.Min(objListIdxEndZ - removed, objList.Count - 1);
                objListIdxStartZ -= removed;

                // Draw follow-up beams
                if (objListIdxEndZ + 1 < objList.Count) // count of useable beams
                {
                    objListIdxEndZ++;                   // end beam (last position)
                    objListIdxStartZ++;                 // step beam++
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "DrawBeamsZoom");
            }
        }

        /// <summary>
        /// Remove old Itels from the list (which are not in the displayed time period)
        /// </summary>

        private void RemoveObjListItem()
        {
            try
            {
		        long startTime = objList[objList.Count - 1].Date - (DrawSeconds * TimeSpan.TicksPerSecond);
                // The loop always keeps at least one item, so later reads of objList[0] and the
                // last item have something to read. An empty list makes the first index throw, and
                // the catch reports it.
                while (objList[0].Date < startTime && objList.Count > 1)
                {
                    objList.Remove(objList[0]);
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "RemoveObjListItem");
            }
        }

        /// <summary>
        /// Liste ObjListTrigger von außen aufrufbar
        /// als lesbar
        /// </summary>
        public List<ListItemTrigger> TriggerData
        {
            get
            {
                return this.objListTrigger;
            }
        }
	}
}
