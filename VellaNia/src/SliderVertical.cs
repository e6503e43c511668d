/*
 * Draws a vertical slider with two arrow marks and keeps each mark in two forms: a pixel Y (posL
 * for the lower mark, posR for the upper) and a value on a 0 to Maximum scale (rangeMax,
 * rangeMin). Property setters, mouse drags and +/- key presses change one form, and the other is
 * rebuilt from it by PosToRange or RangeToPos. RecreateSlider then paints the whole frame into an
 * off-screen buffer and invalidates, and OnPaint only copies that buffer to the screen. Drags, key
 * presses and resizes with a positive Maximum raise LowerMarkPosChanging or UpperMarkPosChanging;
 * the property setters raise neither.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VellaNia
{

	/// <summary>
	/// Summary description for SliderVertical.
	/// </summary>
	public class SliderVertical : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Raised while the lower mark is dragged (after the redraw), when a key press changes it
		/// (before the redraw), and on resize when Maximum is positive.
		/// </summary>
		public delegate void LowerMarkPosChangingEventHandler(object sender, System.EventArgs e);
		public event LowerMarkPosChangingEventHandler LowerMarkPosChanging;
		/// <summary>
		/// Counterpart for the upper mark, raised from the same three places.
		/// </summary>
		public delegate void UpperMarkPosChangingEventHandler(object sender, System.EventArgs e);
		public event UpperMarkPosChangingEventHandler UpperMarkPosChanging;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// RecreateSlider enlarges the control to at least this size on every redraw.
		/// </summary>
		private const int MIN_HEIGHT = 150;
		private const int MIN_WIDTH = 60;
		/// <summary>
		/// Track geometry in control pixels. RecreateSlider recomputes sliderHeight and sliderX,
		/// while sliderY is a fixed top margin, so YPosMin is 10 after the first redraw.
		/// </summary>
		private int sliderHeight = 0;
		private int sliderWidth = 6;
		private int sliderX = 0;
		private int sliderY = 10;
		/// <summary>
		/// Half the vertical extent of a mark, and also the least pixel gap that the setters and
		/// drags keep between the two marks.
		/// </summary>
		private int markHalfW = 4;
		/// <summary>
		/// Only its thirds and quarters are used, as horizontal offsets of the mark outline: with
		/// 24 they are 8 and 6 pixels.
		/// </summary>
		private int markHeight = 24;
		private int tickHeight = 4;
		/// <summary>
		/// Gives numAxisDivision + 1 tick lines, so 11 with the value 10.
		/// </summary>
		private int numAxisDivision = 10;
		/// <summary>
		/// Pixel Y of the lower (posL) and upper (posR) marks; the drag and setter code keeps posR
		/// above posL because screen Y grows downward.
		/// </summary>
		private int posL = 0;
		private int posR = 0;
		/// <summary>
		/// Pixel bounds that mark positions are clamped to, the top and bottom ends of the track.
		/// </summary>
		private int YPosMin = 0;
		private int YPosMax = 0;
		/// <summary>
		/// Outline points of each mark, rebuilt on every redraw and reused by the mouse handlers
		/// for hit testing.
		/// </summary>
		private System.Drawing.Point[] ptnMarkL=new System.Drawing.Point[5];
		private System.Drawing.Point[] ptnMarkR=new System.Drawing.Point[5];
		/// <summary>
		/// Drag flags, set by a mouse press on a mark or by a key press and cleared on mouse or key
		/// release.
		/// </summary>
		private bool  bMoveMarkL=false;
		private bool  bMoveMarkR=false;
		private System.Drawing.Color colorInner=Color.LemonChiffon;
		private System.Drawing.SolidBrush brushOuter=new SolidBrush(Color.FromKnownColor(KnownColor.Control));
		private System.Drawing.SolidBrush brushShadowLight=new SolidBrush(Color.FromKnownColor(KnownColor.ControlLightLight));
		private System.Drawing.SolidBrush brushShadowDark=new SolidBrush(Color.FromKnownColor(KnownColor.ControlDarkDark));
		private int sizeShadow=1;
		private System.Drawing.SolidBrush brushMark=new SolidBrush(Color.FromKnownColor(KnownColor.ControlLight));
		private System.Drawing.SolidBrush brushBlack=new SolidBrush(Color.Black);
		private System.Drawing.Pen penShadowLight=new Pen(Color.FromKnownColor(KnownColor.ControlLightLight));
		private System.Drawing.Pen penShadowDark=new Pen(Color.FromKnownColor(KnownColor.ControlDarkDark));
		/// <summary>
		/// The mark last touched. While it is none, RecreateSlider parks the lower mark at the
		/// bottom and sets rangeMax to Maximum instead of placing marks from the range values.
		/// </summary>
		private eActiveMarkType activeMark=eActiveMarkType.none;
		public enum eActiveMarkType
		{
			none,
			left,
			right
		}
		
        /// <summary>
        /// Value scale. Minimum is only read, so the scale starts at 0, and Maximum is set through
        /// MaximumRange. rangeMin belongs to the upper mark and rangeMax to the lower one, since
        /// values grow downward along the track.
        /// </summary>
        private double Minimum = 0;
        private double Maximum = 1;
        private double rangeMin = 0;
        private double rangeMax = 0;
		#region DoubleBufferingControls
		/// <summary>
		/// initializationComplete makes RecreateSlider return early until the constructor has a
		/// buffer context, and isDisposing stops redraws and painting once disposal starts.
		/// </summary>
		private bool											initializationComplete;
		private bool											isDisposing;
		private System.Drawing.BufferedGraphicsContext			backbufferContext;
		private System.Drawing.BufferedGraphics					backbufferGraphics;
		private System.Drawing.Graphics							drawingGraphics;
		#endregion
		/// <summary>
		/// Scratch values for the tick loop in RecreateSlider.
		/// </summary>
		private double dtick=0;
		private int tickpos=0;
		/// <summary>
		/// Replaced on every redraw: the light fill when enabled, the inactive caption colour when
		/// disabled.
		/// </summary>
		private System.Drawing.SolidBrush brushInner;
		System.Drawing.Font fontMark=new Font("Arial", 8);
		
		System.Drawing.StringFormat strMark=new System.Drawing.StringFormat();

		/// <summary>
		/// InitializeComponent runs first and may resize the control; RecreateSlider ignores that
		/// because initializationComplete is still false. InitializeComponent also leaves the
		/// control disabled, so the mouse and key handlers do nothing until a caller enables it.
		/// </summary>
		public SliderVertical()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Avoid calling the OnPaint() method twice, this solves the flicker problems
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, false);
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			
			// Nothing is drawn here; the first buffer is allocated by the first RecreateSlider
			// call, for example on resize.
			backbufferContext = BufferedGraphicsManager.Current;
			initializationComplete = true;
			strMark.Alignment=StringAlignment.Near;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SliderVertical
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "SliderVertical";
			this.Size = new System.Drawing.Size(MIN_WIDTH, 148);
			this.MouseDown+=new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.MouseMove+=new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.MouseUp +=new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.KeyPress+=new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			this.KeyUp+=new KeyEventHandler(this.OnKeyUp);
			this.Enabled=false;
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Lower mark position. The setter takes the value as posL itself, clamps it into the track
		/// and below the upper mark, stores the matching rangeMax and redraws, without raising
		/// LowerMarkPosChanging.
		/// </summary>
		public int LowerMarkPos
		{
			get
			{
				RangeToPos();
				// The getter first recomputes posL from the stored range. It then returns the
				// position relative to the top of the track.
				return posL - sliderY;
			}
			set
			{
				// A changed value makes the lower mark active, so the redraw places it from
				// rangeMax rather than parking it at the bottom.
				if (posL!=value)
				{
					activeMark=eActiveMarkType.left;
				}
				posL=value;
				if (posL<YPosMin)
					posL=YPosMin;
				if(posL>YPosMax)
					posL=YPosMax;
				// This keeps the lower mark at least markHalfW below the upper one. The test runs
				// after the min/max clamp, so the bottom end is checked once more.
				if (posR>posL-markHalfW)
					posL=posR+markHalfW;
				if(posL>YPosMax)
					posL=YPosMax;
				PosToRange();
				RecreateSlider();
			}
		}

		/// <summary>
		/// Upper mark position, handled like LowerMarkPos: clamped into the track, pulled up to
		/// stay markHalfW above the lower mark, converted to rangeMin and redrawn, with no event.
		/// </summary>
		public int UpperMarkPos
		{
			get
			{
				RangeToPos();
				// Offset from the top of the track; for example posR 38 with sliderY 10 gives 28.
				return posR - sliderY;
			}
			set
			{
				if (posR!=value)
				{
					activeMark=eActiveMarkType.right;
				}
				posR=value;
				if(posR>YPosMax)
					posR=YPosMax;
				if (posR<YPosMin)
					posR=YPosMin;
				if (posL<posR+markHalfW)
					posR=posL-markHalfW;
				PosToRange();
				RecreateSlider();
			}
		}
		/// <summary>
		/// Top of the value scale; the getter truncates the stored double to int.
		/// </summary>
		public int MaximumRange
		{
			get
			{
				return (int) Maximum;
			}
			set
			{
				// Setting Maximum to 0 resets activeMark, so the next redraw parks the lower mark
				// again. Range values beyond the new maximum are brought back to it.
				Maximum = value;
				// Only values above the new maximum change, so a larger maximum leaves both range
				// values as they were, and with an active mark both marks shift up the track on
				// the next redraw.
				if (rangeMax > Maximum)
					rangeMax = Maximum;
				if (rangeMin > Maximum)
					rangeMin = Maximum;
				if (Maximum == 0)
				{
					activeMark = eActiveMarkType.none;
				}
				RecreateSlider();
			}
		}
		/// <summary>
		/// Rebuilds the buffer at the new size. RecreateSlider re-places active marks from their
		/// range values, so listeners are told that both marks may have moved.
		/// </summary>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			RecreateSlider();
			if (Maximum > 0)
			{
				OnLowerMarkPosChanging(System.EventArgs.Empty);
				OnUpperMarkPosChanging(System.EventArgs.Empty);
			}
		}
		protected override void Dispose(bool disposing)
		{
			// Set before anything is released, so RecreateSlider and OnPaint stop touching the
			// back buffer.
			isDisposing = true;

			if( disposing )
			{
				if(components != null)
					components.Dispose();
				if (backbufferGraphics != null)
					backbufferGraphics.Dispose();
				// The brushes, pens, font and string format belong to this control.
				brushOuter.Dispose(); brushShadowLight.Dispose(); brushShadowDark.Dispose(); brushMark.Dispose(); brushBlack.Dispose();
				penShadowLight.Dispose(); penShadowDark.Dispose(); fontMark.Dispose(); strMark.Dispose();
				if (brushInner != null)
					brushInner.Dispose();
			}
			base.Dispose(disposing);

		}
		/// <summary>
		/// Rebuilds the whole frame in the back buffer: enforces the minimum size, recomputes the
		/// track geometry, reallocates the buffer, and draws the track, ticks, both marks, their
		/// labels and the filled range between them before invalidating. It returns without drawing
		/// before construction completes and during disposal, and any exception inside is caught
		/// and dropped.
		/// </summary>
		private void RecreateSlider()
		{
			
			int i;
			if		( !initializationComplete	|| isDisposing			)
				return;			
			 

			try{
				if (this.Height<MIN_HEIGHT)
					this.Height =MIN_HEIGHT;
				if (this.Width<MIN_WIDTH)
					this.Width =MIN_WIDTH;
			// The buffer context is sized one pixel larger than the control in each direction.
			backbufferContext.MaximumBuffer = new System.Drawing.Size(this.Width + 1, this.Height + 1);

			// The previous buffer is released before a new one is allocated at the current size.
			if(backbufferGraphics != null)			
			{
					backbufferGraphics.Dispose();
			}
			// Centres the track, then shifts it 18 pixels left to leave room for ticks and labels;
			// with width 60 this gives (60 - 6) / 2 - 18 = 9.
			sliderX=(this.Width-sliderWidth)/2-18;
			// The track leaves 10 pixels above and 30 below, so at the minimum height of 150 it
			// runs from YPosMin 10 to YPosMax 120, 110 pixels long.
			sliderHeight=this.Height - sliderY-30;
			YPosMin=sliderY;
			YPosMax=sliderHeight + sliderY;
			// The screen Graphics serves only to allocate a compatible buffer and is disposed
			// straight after.
			using (System.Drawing.Graphics targetGraphics = this.CreateGraphics())
				backbufferGraphics = backbufferContext.Allocate(targetGraphics, new System.Drawing.Rectangle(0, 0, System.Math.Max(this.Width, 1), System.Math.Max(this.Height, 1)));

			// The previous brush is released before the new one is made.
			if (brushInner != null)
				brushInner.Dispose();
			if (this.Enabled)
			{
				brushInner =new System.Drawing.SolidBrush(colorInner);
			}
			else
			{
				brushInner =new System.Drawing.SolidBrush(System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.InactiveCaption));
			}
			drawingGraphics = backbufferGraphics.Graphics;

			drawingGraphics.Clear			(SystemColors.Control);

			// draw outer slider
			drawingGraphics.FillRectangle	(brushOuter,sliderX,sliderY,sliderWidth,sliderHeight);
			// draw shadow
			drawingGraphics.FillRectangle	(brushShadowDark,sliderX,sliderY,sliderWidth-1,sizeShadow);
			// Dark top and left edges with light bottom and right edges make the track look
			// sunken.
			drawingGraphics.FillRectangle	(brushShadowDark,sliderX,sliderY,sizeShadow,sliderHeight-1);
			drawingGraphics.FillRectangle	(brushShadowLight,sliderX,sliderY+sliderHeight-sizeShadow,sliderWidth-1,sizeShadow);
			drawingGraphics.FillRectangle	(brushShadowLight,sliderX+sliderWidth-sizeShadow,sliderY+1,sizeShadow,sliderHeight-1);

			// draw tick
			dtick=(double)(YPosMax-YPosMin)/numAxisDivision;
			for (i = 0; i < numAxisDivision+1; i++)
			{
				// Each tick is rounded from its own index rather than by adding rounded steps, so
				// rounding errors do not build up toward the bottom.
				tickpos=(int)(Math.Round(i*dtick)+sliderY);
				drawingGraphics.DrawLine(penShadowDark,sliderX+sliderWidth+10,tickpos,sliderX+sliderWidth+10+tickHeight,tickpos);
			}

			// check mark pos
			if (posR<YPosMin)
				posR=YPosMin;
			if (posR>YPosMax)
				posR=YPosMax;
			if (posL>YPosMax)
				posL=YPosMax;
			if (posL<YPosMin)
				posL=YPosMin;
			// With no active mark, the lower mark is parked at the bottom with the full value.
			// Otherwise both positions are rebuilt from the range values, overriding the clamped
			// pixels just set, so the marks keep their values across a resize.
			if (activeMark==eActiveMarkType.none)
			{
                posL = YPosMax;
                rangeMax = Maximum;
			}
			else
			{
				RangeToPos();
			}

			// draw mark left
			ptnMarkL[0].X=sliderX-markHeight/3;
			ptnMarkL[1].X=sliderX-markHeight/3;
			ptnMarkL[2].X=sliderX +2*(markHeight/4);
			ptnMarkL[3].X=sliderX +2*(markHeight/3);
			ptnMarkL[4].X=sliderX +2*(markHeight/4);
			ptnMarkL[0].Y=posL+markHalfW;
			ptnMarkL[1].Y=posL-markHalfW;
			ptnMarkL[2].Y=posL-markHalfW;
			ptnMarkL[3].Y=posL;
			ptnMarkL[4].Y=posL+markHalfW;

			drawingGraphics.FillPolygon(brushMark,ptnMarkL);
		
			// Dark lower and right edges with light upper and left edges make the mark look
			// raised.
			drawingGraphics.DrawLine(penShadowDark,ptnMarkL[0].X,ptnMarkL[0].Y,ptnMarkL[4].X,ptnMarkL[4].Y);
			drawingGraphics.DrawLine(penShadowDark,ptnMarkL[3].X,ptnMarkL[3].Y,ptnMarkL[4].X,ptnMarkL[4].Y);
			drawingGraphics.DrawLine(penShadowDark,ptnMarkL[2].X,ptnMarkL[2].Y,ptnMarkL[3].X,ptnMarkL[3].Y);
			drawingGraphics.DrawLine(penShadowLight,ptnMarkL[0].X,ptnMarkL[0].Y,ptnMarkL[1].X,ptnMarkL[1].Y);
			drawingGraphics.DrawLine(penShadowLight,ptnMarkL[1].X,ptnMarkL[1].Y,ptnMarkL[2].X,ptnMarkL[2].Y);

			// draw mark right
			ptnMarkR[0].X=sliderX-markHeight/3;
			ptnMarkR[1].X=sliderX-markHeight/3;
			ptnMarkR[2].X=sliderX +2*(markHeight/4);
			ptnMarkR[3].X=sliderX +2*(markHeight/3);
			ptnMarkR[4].X=sliderX +2*(markHeight/4);
			ptnMarkR[0].Y=posR+markHalfW;
			ptnMarkR[1].Y=posR-markHalfW;
			ptnMarkR[2].Y=posR-markHalfW;
			ptnMarkR[3].Y=posR;
			ptnMarkR[4].Y=posR+markHalfW;

			drawingGraphics.FillPolygon(brushMark,ptnMarkR);
		
			drawingGraphics.DrawLine(penShadowDark,ptnMarkR[0].X,ptnMarkR[0].Y,ptnMarkR[4].X,ptnMarkR[4].Y);
			drawingGraphics.DrawLine(penShadowDark,ptnMarkR[3].X,ptnMarkR[3].Y,ptnMarkR[4].X,ptnMarkR[4].Y);
			drawingGraphics.DrawLine(penShadowDark,ptnMarkR[2].X,ptnMarkR[2].Y,ptnMarkR[3].X,ptnMarkR[3].Y);
			drawingGraphics.DrawLine(penShadowLight,ptnMarkR[0].X,ptnMarkR[0].Y,ptnMarkR[1].X,ptnMarkR[1].Y);
			drawingGraphics.DrawLine(penShadowLight,ptnMarkR[1].X,ptnMarkR[1].Y,ptnMarkR[2].X,ptnMarkR[2].Y);

			// draw range
			if (ptnMarkL[0].Equals(ptnMarkR[0]) || Maximum==0)
			{
				drawingGraphics.DrawString("0",fontMark,brushBlack,sliderX + sliderWidth+12+tickHeight,posL-markHalfW*2,strMark);
				drawingGraphics.DrawString("0",fontMark,brushBlack,sliderX + sliderWidth+12+tickHeight,posR-markHalfW*2,strMark);
			}
			else
			{
				// Labels count from the bottom. The lower label is Maximum - rangeMax, plus 1 when
				// rangeMax is positive. The upper label is Maximum - rangeMin, or 1 once rangeMin
				// reaches Maximum. With Maximum 100, rangeMax 100 and rangeMin 25, the lower label
				// reads 1 and the upper 75.
				drawingGraphics.DrawString((Maximum-rangeMax+(Maximum-rangeMax<Maximum?1:0)).ToString(),fontMark,brushBlack,sliderX + sliderWidth+12+tickHeight,posL-markHalfW*2,strMark);
				drawingGraphics.DrawString((Maximum-rangeMin+(Maximum-rangeMin>0?0:1)).ToString(),fontMark,brushBlack,sliderX + sliderWidth+12+tickHeight,posR-markHalfW*2,strMark);
			}
			// fill inner mark range
		    drawingGraphics.FillRectangle(brushInner,sliderX + 1,ptnMarkR[0].Y+1,sliderWidth-2,ptnMarkL[1].Y-ptnMarkR[0].Y-1);
		    
			
			// Only requests a repaint; OnPaint copies the finished buffer to the screen.
			this.Invalidate();

			}
			catch(Exception) {}
		}

		/// <summary>
		/// Copies the back buffer to the screen and draws nothing itself. It paints nothing before
		/// the first buffer exists or during disposal, and shows errors in a message box.
		/// </summary>
		protected override void OnPaint(PaintEventArgs paintEvtArgs)
		{
			try
			{
				if(isDisposing || backbufferGraphics == null)
					return;

				backbufferGraphics.Render(paintEvtArgs.Graphics);

			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message, "OnPaint");
			}
		}

		/// <summary>
		/// Starts a drag when the left button goes down inside a mark's rectangle, which is its
		/// flat part without the tip: 20 by 8 pixels from the upper-left outline point. When the
		/// marks overlap both tests can pass. Both flags are then set and activeMark ends as right,
		/// but OnMouseMove moves only the lower mark because it checks bMoveMarkL first.
		/// </summary>
		private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)

		{
			if(this.Enabled)	// if not disable
			{
				if(e.Button == System.Windows.Forms.MouseButtons.Left)
				{
					Rectangle recL=new System.Drawing.Rectangle(ptnMarkL[1].X,ptnMarkL[1].Y,Math.Abs(ptnMarkL[2].X-ptnMarkL[1].X),Math.Abs(ptnMarkL[0].Y-ptnMarkL[1].Y));
					Rectangle recR=new System.Drawing.Rectangle(ptnMarkR[1].X,ptnMarkR[1].Y,Math.Abs(ptnMarkR[2].X-ptnMarkR[1].X),Math.Abs(ptnMarkR[0].Y-ptnMarkR[1].Y));
					
					if (recL.Contains(e.X,e.Y))
					{
						// Capturing the mouse keeps move events coming when the pointer leaves the
						// control during a drag.
						this.Capture=true;
						bMoveMarkL=true;
						activeMark=eActiveMarkType.left;
						RecreateSlider();
					}
					if (recR.Contains(e.X,e.Y))
					{
						this.Capture=true;
						bMoveMarkR=true;
						activeMark=eActiveMarkType.right;
						RecreateSlider();
					}
				}
			}

		}

		/// <summary>
		/// Switches to the up-down cursor over either mark. While a drag flag is set, it moves that
		/// mark to the pointer's Y with the same clamping as the position setters, stores the new
		/// range value, redraws and raises the mark's event.
		/// </summary>
		private void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{			
			if(this.Enabled)	// if not disable
			{
				Rectangle recL=new System.Drawing.Rectangle(Math.Min(ptnMarkL[0].X,ptnMarkL[1].X),Math.Min(ptnMarkL[0].Y,ptnMarkL[1].Y),Math.Abs(ptnMarkL[2].X-ptnMarkL[1].X),Math.Max(Math.Abs(ptnMarkL[0].Y-ptnMarkL[1].Y),Math.Abs(ptnMarkL[4].Y-ptnMarkL[2].Y)));
				Rectangle recR=new System.Drawing.Rectangle(Math.Min(ptnMarkR[0].X,ptnMarkR[2].X),Math.Min(ptnMarkR[0].Y,ptnMarkR[1].Y),Math.Abs(ptnMarkR[2].X-ptnMarkR[1].X),Math.Max(Math.Abs(ptnMarkR[0].Y-ptnMarkR[1].Y),Math.Abs(ptnMarkR[4].Y-ptnMarkR[2].Y)));
					
				
				if (recL.Contains(e.X,e.Y) || recR.Contains(e.X,e.Y))
				{							
					this.Cursor=Cursors.SizeNS;
				}
				else
				{
					this.Cursor=Cursors.Arrow;
				}
				if (bMoveMarkL)
				{
					posL=e.Y;
					if(posL>YPosMax)
						posL=YPosMax;
					if (posL<YPosMin)
						posL=YPosMin;
					if (posR>posL-markHalfW)
						posL=posR+markHalfW;
					if(posL>YPosMax)
						posL=YPosMax;
					PosToRange();
					activeMark=eActiveMarkType.left;
					RecreateSlider();
					OnLowerMarkPosChanging(System.EventArgs.Empty);
				}
				else
				{
					if (bMoveMarkR)
					{
						posR=e.Y;
						if (posR<YPosMin)
							posR=YPosMin;
						if(posR>YPosMax)
							posR=YPosMax;
						if (posL<posR+markHalfW)
							posR=posL-markHalfW;
						PosToRange();
						activeMark=eActiveMarkType.right;
						RecreateSlider();
						OnUpperMarkPosChanging(System.EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Ends any drag and releases capture. The redraw re-places the marks from their range
		/// values, which snaps them to the nearest whole step.
		/// </summary>
		private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(this.Enabled)	// if not disable
			{
				this.Capture=false;
				bMoveMarkL=false;
				bMoveMarkR=false;
				RecreateSlider();
			}
		}

		/// <summary>
		/// Moves the active mark by one value step: '+' raises its value, moving it down the track,
		/// and '-' lowers it. rangeMax stays within rangeMin to Maximum and rangeMin within Minimum
		/// to rangeMax, so unlike dragging, the two values may become equal and the marks then
		/// share a pixel. Any key also sets the drag flag and capture, which OnKeyUp clears, and
		/// the redraw places the marks from the new values.
		/// </summary>
		private void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			if (this.Enabled)
			{
				if (activeMark==eActiveMarkType.left)
				{
					bMoveMarkL=true;										
					if (e.KeyChar=='+')
					{
						rangeMax++;
						if (rangeMax>Maximum)
							rangeMax=Maximum; 
						// Listeners are told before the redraw, yet LowerMarkPos still reads the
						// new position because its getter calls RangeToPos.
						OnLowerMarkPosChanging(System.EventArgs.Empty);
					}
					else if (e.KeyChar=='-')	
					{
						rangeMax--;
						if (rangeMax<Minimum)
							rangeMax=Minimum;	
						if (rangeMax<rangeMin)
							rangeMax=rangeMin;
						OnLowerMarkPosChanging(System.EventArgs.Empty);
					}
				}
				else if (activeMark==eActiveMarkType.right)
				{
					bMoveMarkR=true;
					if (e.KeyChar=='+')
					{
						rangeMin++;
						if (rangeMin>Maximum)
							rangeMin=Maximum;
						if (rangeMax<rangeMin)
							rangeMin=rangeMax;
						OnUpperMarkPosChanging(System.EventArgs.Empty);
					}
					else if (e.KeyChar=='-')	
					{
						rangeMin--;
						if (rangeMin<Minimum)
							rangeMin=Minimum;		
						OnUpperMarkPosChanging(System.EventArgs.Empty);
					}
				}
				this.Capture=true;
				RecreateSlider();
			}
						
		}

		/// <summary>
		/// Runs even while the control is disabled: releases capture, clears both drag flags and
		/// redraws.
		/// </summary>
		private void OnKeyUp(object sender, KeyEventArgs e)
		{
			this.Capture=false;
			bMoveMarkL=false;
			bMoveMarkR=false;
			RecreateSlider();
		}

		/// <summary>
		/// Maps range values to pixels in proportion along the track, using the same height formula
		/// as RecreateSlider. With a 110 pixel track, Maximum 100 and rangeMin 25, the offset 27.5
		/// rounds to 28, so posR becomes 38.
		/// </summary>
		private void RangeToPos()
		{
			int trackHeight = this.Height - sliderY-30;
			posR = YPosMin + (int)Math.Round(trackHeight * (rangeMin - Minimum) / (Maximum - Minimum));
			posL = YPosMin + (int)Math.Round(trackHeight * (rangeMax - Minimum) / (Maximum - Minimum));
		}

		private void PosToRange()
		{
			// With Maximum 0, both values become 0 whatever the positions are.
			int trackHeight = this.Height - sliderY-30;
			// This is the inverse of RangeToPos, and it rounds to whole steps. With a 110 px
			// track, Maximum 100 and a mark 55 px below YPosMin, the value comes out as 50.
			rangeMin = Minimum + (int)Math.Round((Maximum - Minimum) * (posR - YPosMin) / trackHeight);
			rangeMax = Minimum + (int)Math.Round((Maximum - Minimum) * (posL - YPosMin) / trackHeight);
		}
		/// <summary>
		/// Public and virtual, so a subclass can override how the event is raised; it does nothing
		/// when no handler is attached.
		/// </summary>
		public virtual void OnLowerMarkPosChanging(System.EventArgs e)
		{
			if(LowerMarkPosChanging != null) LowerMarkPosChanging(this,e);
		}

		/// <summary>
		/// Same pattern for UpperMarkPosChanging.
		/// </summary>
		public virtual void OnUpperMarkPosChanging(System.EventArgs e)
		{
			if(UpperMarkPosChanging != null) UpperMarkPosChanging(this,e);
		}
	}
}
