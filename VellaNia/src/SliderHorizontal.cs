/*
 * Draws and drives a horizontal range slider with two marks, mapping pixel positions posL and posR
 * on a track to whole-number values rangeMin and rangeMax on the scale Minimum to Maximum.
 * RecreateSlider rebuilds the geometry from the control size, draws the track, ticks, marks and
 * labels into a back buffer, and invalidates; OnPaint only copies that buffer to the screen. Mouse
 * drags move pixel positions and convert them with PosToRange, while + and - keys move values and
 * convert them with RangeToPos; both paths then redraw and raise the matching changing event.
 * While activeMark is none, each redraw pins the right mark to the track end; otherwise the redraw
 * rebuilds both positions from the values. Drawing is skipped until the constructor finishes and
 * once disposal starts, and input is ignored while the control is disabled, which
 * InitializeComponent sets.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace VellaNia
{
	/// <summary>
	/// RangeSlider.
	/// </summary>
	public class SliderHorizontal : UserControl
	{
		#region 定数

		/// <summary>
		/// RecreateSlider grows the control to at least this size before laying out the track.
		/// </summary>
		private const int MIN_HEIGHT = 46;
		private const int MIN_WIDTH = 210;
		#endregion

		/// <summary> Required designer variable. </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 左側マークの移動を通知するイベントデリゲート
		/// </summary>
		public delegate void LeftMarkPosChangingEventHandler(object sender, System.EventArgs e);
			
		/// <summary>
		/// 右側マークの移動を通知するイベントデリゲート
		/// </summary>
		public delegate void RightMarkPosChangingEventHandler(object sender, System.EventArgs e);
			

		/// <summary>
		/// マークの移動を通知するイベント
		/// </summary>
		public event LeftMarkPosChangingEventHandler LeftMarkPosChanging;
		/// <summary>
		/// These events are raised by mouse drags, by the + and - keys, and after each resize while
		/// Maximum is above 0. The LeftMarkPos and RightMarkPos setters do not raise them.
		/// </summary>
		public event RightMarkPosChangingEventHandler RightMarkPosChanging;


		/// <summary>
		/// 使用可能なスライダー、どちらのマークがアクティブかを示す列挙型
		/// </summary>
		public enum eActiveMarkType
		{
			/// <summary>
			/// With none, each RecreateSlider pins the right mark to the track end and rangeMax to
			/// Maximum.
			/// </summary>
			none = 0,
			/// <summary>
			/// left or right selects the mark that the + and - keys change, and makes
			/// RecreateSlider rebuild positions from the values.
			/// </summary>
			left = 1,
			right = 2
		}


		/// <summary> 縦の長さの計測に使用 </summary>
		private	int sliderHeight = 6;

		/// <summary> ホイールから取得したサイズを横軸に対応させるための変数 </summary>
		private int sliderWidth = 0;

		/// <summary> 横軸の長さを調節 </summary>
		private	int sliderX = 10;

		/// <summary> 縦軸の長さを調節 </summary>
		private	int sliderY = 0;

		/// <summary> マークの左右の長さ </summary>
		private int markHalfW = 4;

		/// <summary> マークの上下の長さ </summary>
		private int markHeight = 24;

		/// <summary> 目盛りの上下の長さ </summary>
		private int tickHeight = 4;

		/// <summary> 目盛の間の区切りの数 </summary>
		private int numAxisDivision = 10;

		/// <summary>
		/// マーク位置を決定
		/// </summary>
		private int posL = 0;
		/// <summary>
		/// posL and posR hold each mark's centre as an x coordinate in control pixels.
		/// </summary>
		private int posR = 0;
		/// <summary>
		/// These are the track ends set by RecreateSlider. With the minimum width of 210 they are
		/// 10 and 200, and both stay 0 until the first layout.
		/// </summary>
		private int XPosMin = 0;
		private int XPosMax = 0;

		/// <summary>
		/// マーク描画
		/// </summary>
		private System.Drawing.Point [] ptnMarkL = new Point[5];
		/// <summary>
		/// Each array holds five vertices, rebuilt on every redraw and reused by the mouse handlers
		/// for hit testing, so a hit test uses the marks as last drawn.
		/// </summary>
		private System.Drawing.Point [] ptnMarkR = new Point[5];
		/// <summary>
		/// Drag flags are set by a mouse down on a mark or by a key press, and cleared by mouse up
		/// or key up.
		/// </summary>
		private bool bMoveMarkL = false;
		private bool bMoveMarkR = false;

		/// <summary>
		/// 塗る色
		/// </summary>
		private System.Drawing.Color colorInner = Color.LemonChiffon;
		private System.Drawing.SolidBrush brushOuter = new SolidBrush(Color.FromKnownColor(KnownColor.Control));
		private System.Drawing.SolidBrush brushShadowLight = new SolidBrush(Color.FromKnownColor(KnownColor.ControlLightLight));
		private System.Drawing.SolidBrush brushShadowDark = new SolidBrush(Color.FromKnownColor(KnownColor.ControlDarkDark));
		/// <summary>
		/// This is the pixel thickness of the bevel edges drawn around the track.
		/// </summary>
		private int sizeShadow = 1;
		private System.Drawing.SolidBrush brushMark = new SolidBrush(Color.FromKnownColor(KnownColor.ControlLight));
		private System.Drawing.SolidBrush brushBlack = new SolidBrush(Color.Black);
		private System.Drawing.Pen penShadowLight = new Pen(Color.FromKnownColor(KnownColor.ControlLightLight));
		private System.Drawing.Pen penShadowDark = new Pen(Color.FromKnownColor(KnownColor.ControlDarkDark));
		/// <summary>
		/// This field is shared by drawing, dragging and keyboard handling.
		/// </summary>
		private eActiveMarkType activeMark = eActiveMarkType.none;


		/// <summary>
		/// スライダの値
		/// </summary>
		private double Minimum = 0;
		/// <summary>
		/// Minimum stays 0 in this class, and the value mappings divide by Maximum minus Minimum.
		/// </summary>
		private double Maximum = 255;
		/// <summary>
		/// rangeMax starts at 0, but the first redraw with no active mark sets it to Maximum.
		/// </summary>
		private double rangeMin = 0;
		private double rangeMax = 0;
		private System.Drawing.Font fontMark = new Font ("Arial", 8);
		private System.Drawing.StringFormat strMark = new StringFormat();
		/// <summary>
		/// A resize raised while InitializeComponent sets Size reaches RecreateSlider before
		/// backbufferContext exists, so this flag holds drawing off until the constructor ends.
		/// </summary>
		private bool initializationComplete = false;
		/// <summary>
		/// Once set, RecreateSlider and OnPaint stop touching the buffers that Dispose releases.
		/// </summary>
		private bool isDisposing = false;

		/// <summary>
		/// ダブルバッファリング用
		/// </summary>
		private BufferedGraphicsContext backbufferContext = null;
		/// <summary>
		/// This buffer is reallocated on every RecreateSlider for the current size, and OnPaint
		/// renders it.
		/// </summary>
		private BufferedGraphics backbufferGraphics = null;
		private Graphics drawingGraphics = null;

		/// <summary> 目盛り作成時に一目盛りの値を保存する </summary>
		private double dtick;

		/// <summary>
		/// This holds the x coordinate of the tick being drawn in the tick loop.
		/// </summary>
		private int tickpos;

		/// <summary>
		/// 内部のマーク間を塗る色
		/// </summary>
		private SolidBrush brushInner;


		/// <summary>
		/// スライダのコンストラクタ
		/// </summary>
		public SliderHorizontal()
		{
			//
			// Windows Form の設定
			//
			InitializeComponent();


			//
			// ここにサイズが不明な初期化処理を追加します
			//
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
			// With UserPaint and AllPaintingInWmPaint, OnPaint does all the painting, and the
			// buffer fully covers the control.
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			
			// 描画用オブジェクトを初期化して、初回の描画の準備をする
			backbufferContext = BufferedGraphicsManager.Current;

			// コンストラクタが完了したのでフラグを立てる
			initializationComplete = true;

			// 文字列として出力する位置を中央の下部に設定
			strMark.Alignment = StringAlignment.Center;
			// Near puts the label's top at the given y, so each value hangs below the ticks,
			// centred on its mark.
			strMark.LineAlignment = StringAlignment.Near;
		}


		/// <summary>
		/// 左側マークの値を示すプロパティ
		/// </summary>
		public int LeftMarkPos
		{
			// The getter returns the offset from the track start. For example, posL 48 with
			// sliderX 10 gives 38.
			get
			{
				// 横軸の長さと左マークの長さを減じて左マークの値を取得
				return posL - sliderX;
			}
			set
			{
				// The value is taken in control pixel coordinates, the same space as posL, and
				// then clamped to the track.
				posL = value;

				// 左マークの値に制約をつける
				if (posL < XPosMin) posL = XPosMin;	// 左マークの値が左端を越えない
				// The left mark is kept at least markHalfW left of the right mark. With posR 100,
				// a value of 98 becomes 96.
				if (posL > XPosMax) posL = XPosMax;	// 左マークの値が右端を越えない

				// 左から右へドラッグ＆ドロップした場合を想定して、値を調整する
				if (posR < posL + markHalfW) posL = posR - markHalfW;

				// マーク位置から値を計算する
				PosToRange();

				// 左マークをアクティブ化
				activeMark = eActiveMarkType.left;

				// Reflect Valuse of LeftMarkPos, RightMarkPos
				RecreateSlider();
			}
		}

		/// <summary>
		/// 右側マークの値を示すプロパティ
		/// </summary>
		public int RightMarkPos
		{
			get
			{
				// 横軸の長さと右マークの長さを減じて右マークの値を取得
				return posR - sliderX;
			}
			set
			{
				// The right mark is clamped the same way and kept at least markHalfW right of the
				// left mark.
				posR = value;

				// 右マークの値に制約を付ける
				if (posR > XPosMax) posR = XPosMax;	// 右マークの値が右端を超えない
				if (posR < XPosMin) posR = XPosMin; // 右マークの値が左端を超えない
				
				// 右から左へドラッグ＆ドロップした場合を想定して、値を調整する
				if (posL > posR - markHalfW) posR = posL + markHalfW;

				// マーク位置から値を計算する
				PosToRange();

				// 右マークをアクティブ化
				activeMark = eActiveMarkType.right;
				
				// Reflect Valuse of LeftMarkPos, RightMarkPos
				RecreateSlider();
			}
		}

		/// <summary>
		/// スライダーの値域の最大値を示すプロパティ
		/// </summary>
		public int MaximumRange
		{
			get
			{
				// The int cast truncates any fractional part of Maximum.
				return (int) Maximum;
			}
			set
			{
				// Lowering Maximum below the current values pulls them down to it. For example,
				// setting 100 with rangeMax 200 gives rangeMax 100.
				Maximum = value;
				// 新しい最大値を超える値は最大値に戻し、マークをスライダー上に保つ
				if (rangeMax > Maximum) rangeMax = Maximum;
				if (rangeMin > Maximum) rangeMin = Maximum;
				// 読み込む値が0の時に、マークを無効にする
				if ( value == 0 ) activeMark = eActiveMarkType.none;
				// The redraw converts the clamped values to positions, or pins the right mark if
				// activeMark was just reset to none.
				RecreateSlider();
			}
		}


		/// <summary>
		/// ウィンドウのサイズ変更に合わせてスライダを再描画
		/// </summary>
		protected override void OnResize( System.EventArgs e )
		{
			// イベント登録
			base.OnResize( e );

			// オブジェクトサイズやスケールを設定する
			// MARK Window内のスライダのサイズの初期化
			RecreateSlider();

			// マックスの値がデフォルト値からセットされていた場合
			if ( Maximum > 0 )
			{
				// Listeners are told after each resize because the marks' pixel positions change
				// with the track width.
				OnLeftMarkPosChanging(System.EventArgs.Empty);
				OnRightMarkPosChanging(System.EventArgs.Empty);
			}
		}

		/// <summary>
		/// オブジェクト破棄時の処理
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// オブジェクトの廃棄中フラグを立てる
			// this.isDisposing が true のとき、アクセス不能になるのを回避するためのフラグ
			isDisposing = true;
			
			// オブジェクトの廃棄自体はここで行う
			if( disposing )
			{
				// デバイスを破棄する
				if( components != null ) components.Dispose();

				// バッファ領域を解放
				if( backbufferGraphics != null ) backbufferGraphics.Dispose();

				// ブラシ、ペン、フォント、文字列書式を解放
				brushOuter.Dispose(); brushShadowLight.Dispose(); brushShadowDark.Dispose(); brushMark.Dispose(); brushBlack.Dispose();
				// The brushes, pens, font and format are created by field initializers, so they
				// always exist here.
				penShadowLight.Dispose(); penShadowDark.Dispose(); fontMark.Dispose(); strMark.Dispose();
				if( brushInner != null ) brushInner.Dispose();
			}
			// The base class runs last, after this control's own resources are released.
			base.Dispose( disposing );
		}


		/// <summary>
		/// スライダを新規に作成（描画位置等を再計算）する。
		/// </summary>
		private void RecreateSlider()
		{
			// 初期化がまだ完了していない、あるいは initializeComponent の最中に以下の処理が
			// 来た場合は、まだ必要な情報が得られていないので処理はスキップされる
			if(!this.initializationComplete || this.isDisposing) {
				// This early exit keeps drawing away from a missing backbufferContext or disposed
				// buffers.
				return;
			}
			// Any failure during layout or drawing is shown in a message box titled
			// RecreateSliderH, and the exception is not rethrown.
			try
			{
				// Growing a control that is too small sets Height or Width, which raises OnResize
				// and comes back into this method. The later pass then works with the enforced
				// size.
				if(this.Height < MIN_HEIGHT)
					this.Height = MIN_HEIGHT;
				if(this.Width < MIN_WIDTH)
					this.Width = MIN_WIDTH;
						



				//
				// パネル描画用オブジェクトの作成
				//
				backbufferContext.MaximumBuffer = new System.Drawing.Size( this.Width + 1, this.Height + 1 );
				// A maximum one pixel larger than the control keeps the requested area within the
				// context's maximum buffer size.
				if( backbufferGraphics != null ) 
				{
					// The old buffer is released before a new one is allocated for the current
					// size.
					backbufferGraphics.Dispose();
				}

				// 縦の座標
				sliderY = (this.Height - sliderHeight)/2 - 11;

				// 横軸の長さ
				sliderWidth		= this.Width  - sliderX*2;
				// For example, width 210 gives sliderWidth 190, XPosMin 10 and XPosMax 200, and
				// height 46 gives sliderY (46-6)/2-11 = 9.
				XPosMin = sliderX;
				XPosMax = sliderWidth + sliderX;

				// 描画面の再確保
				// Graphicsをバッファリング
				using (Graphics targetGraphics = this.CreateGraphics())
					backbufferGraphics = backbufferContext.Allocate( targetGraphics, new Rectangle(0, 0, Math.Max( this.Width, 1), Math.Max( this.Height, 1)) );
				

				// 前のブラシを解放する
				if( brushInner != null ) brushInner.Dispose();

				// 作成したパネルが有効な時は
				if(this.Enabled)
				{
					// The fill colour follows Enabled at the time of this redraw, so an Enabled
					// change shows on the next RecreateSlider call.
					brushInner = new SolidBrush(colorInner);
				}
				else
				{
					brushInner = new SolidBrush(Color.FromKnownColor(KnownColor.InactiveCaption));
				}

				// 作成したパネルへの書き込みモード取得準備
				drawingGraphics  = backbufferGraphics.Graphics;
				// Clearing wipes the marks and labels left from the previous layout.
				drawingGraphics.Clear(Color.FromKnownColor(KnownColor.Control));


				//
				// スライダー描画
				//

				// 各目盛間のドットを作図する
				drawingGraphics.FillRectangle(brushOuter,			sliderX,				sliderY, sliderWidth,		sliderHeight);
				// The bevel is drawn one sizeShadow thick, dark on the top and left edges and
				// light on the bottom and right edges.
				drawingGraphics.FillRectangle(brushShadowDark,		sliderX,				sliderY, sliderWidth - 1,	sizeShadow);
				drawingGraphics.FillRectangle(brushShadowDark,		sliderX,				sliderY, sizeShadow,		sliderHeight - 1);
				drawingGraphics.FillRectangle(brushShadowLight,		sliderX,				sliderY+sliderHeight-sizeShadow, sliderWidth-1,   sizeShadow);
				drawingGraphics.FillRectangle(brushShadowLight,		sliderX+sliderWidth-sizeShadow,  sliderY+1,sizeShadow, sliderHeight-1);	


				// 目盛り
				dtick = (double)(XPosMax - XPosMin) / numAxisDivision;
				// The inclusive bound draws numAxisDivision+1 ticks, covering both track ends.
				// With a 190-pixel track, dtick is 19 and ticks fall at 10, 29, ... 200.
				for (int i = 0; i <= numAxisDivision; i ++)
				{
					tickpos = (int)(Math.Round (i * dtick) + sliderX);
					drawingGraphics.DrawLine(penShadowDark, tickpos, sliderY+sliderHeight+10, tickpos, sliderY + sliderHeight+10 + tickHeight);
				}


				//
				// スライダーのマークを描く
				//
				
				// 左マークの値の設定
				if (posL < XPosMin)		posL = XPosMin;
				// Stored positions are clamped into the new track, which may have shrunk since the
				// last layout.
				if (posL > XPosMax)		posL = XPosMax;
				// 右マークの値の設定
				if (posR > XPosMax)		posR = XPosMax;
				if (posR < XPosMin)		posR = XPosMin;

				// 左右マークを無効化して、端に配置する
				if (activeMark == eActiveMarkType.none)
				{
					// With no active mark the right mark is pinned to the track end and rangeMax
					// to Maximum, so after a resize or a MaximumRange set the span runs to the
					// full scale. posL keeps whatever clamped value it had.
					posR = XPosMax;
					rangeMax = Maximum;
				}
				else
				{
					// 現在の左右マークの値に沿って、領域の大きさからマーク位置を割り出す
					RangeToPos();
				}
				
				// 左マーク
				ptnMarkL[0].X = posL - markHalfW;
				// The points run top-left, top-right, right shoulder, bottom tip and left
				// shoulder, forming a downward-pointing pentagon. With sliderY 9 and integer
				// division (24/3=8, 24/4=6), the top is at y 1, the shoulders at 21 and the tip at
				// 25.
				ptnMarkL[1].X = posL + markHalfW;
				ptnMarkL[2].X = posL + markHalfW;
				ptnMarkL[3].X = posL;
				ptnMarkL[4].X = posL - markHalfW;
				ptnMarkL[0].Y = sliderY - markHeight / 3;
				ptnMarkL[1].Y = sliderY - markHeight / 3;
				ptnMarkL[2].Y = sliderY + 2 * (markHeight / 4);
				ptnMarkL[3].Y = sliderY + 2 * (markHeight / 3);
				ptnMarkL[4].Y = sliderY + 2 * (markHeight / 4);

				drawingGraphics.FillPolygon(brushMark, ptnMarkL);
				// The right-side edges are drawn dark, and the top and left-side edges are drawn
				// light.
				drawingGraphics.DrawLine(penShadowDark,  ptnMarkL[1].X, ptnMarkL[1].Y, ptnMarkL[2].X, ptnMarkL[2].Y);
				drawingGraphics.DrawLine(penShadowLight, ptnMarkL[0].X, ptnMarkL[0].Y, ptnMarkL[1].X, ptnMarkL[1].Y);
				drawingGraphics.DrawLine(penShadowLight, ptnMarkL[0].X, ptnMarkL[0].Y, ptnMarkL[4].X, ptnMarkL[4].Y);
				drawingGraphics.DrawLine(penShadowLight, ptnMarkL[3].X, ptnMarkL[3].Y, ptnMarkL[4].X, ptnMarkL[4].Y);
				drawingGraphics.DrawLine(penShadowDark,  ptnMarkL[2].X, ptnMarkL[2].Y, ptnMarkL[3].X, ptnMarkL[3].Y);

				// 右マーク
				ptnMarkR[0].X = posR - markHalfW;
				// The right mark uses the same shape around posR.
				ptnMarkR[1].X = posR + markHalfW;
				ptnMarkR[2].X = posR + markHalfW;
				ptnMarkR[3].X = posR;
				ptnMarkR[4].X = posR - markHalfW;
				ptnMarkR[0].Y = sliderY - markHeight / 3;
				ptnMarkR[1].Y = sliderY - markHeight / 3;
				ptnMarkR[2].Y = sliderY + 2 * (markHeight / 4);
				ptnMarkR[3].Y = sliderY + 2 * (markHeight / 3);
				ptnMarkR[4].Y = sliderY + 2 * (markHeight / 4);

				drawingGraphics.FillPolygon(brushMark, ptnMarkR);
				drawingGraphics.DrawLine(penShadowDark,  ptnMarkR[1].X, ptnMarkR[1].Y, ptnMarkR[2].X, ptnMarkR[2].Y);
				drawingGraphics.DrawLine(penShadowLight, ptnMarkR[0].X, ptnMarkR[0].Y, ptnMarkR[1].X, ptnMarkR[1].Y);
				drawingGraphics.DrawLine(penShadowLight, ptnMarkR[0].X, ptnMarkR[0].Y, ptnMarkR[4].X, ptnMarkR[4].Y);
				drawingGraphics.DrawLine(penShadowLight, ptnMarkR[3].X, ptnMarkR[3].Y, ptnMarkR[4].X, ptnMarkR[4].Y);
				drawingGraphics.DrawLine(penShadowDark,  ptnMarkR[2].X, ptnMarkR[2].Y, ptnMarkR[3].X, ptnMarkR[3].Y);


				// 左右マークの範囲を表示
				if ( ptnMarkL[0] == ptnMarkR[0] || Maximum == 0)
				{
					// Both labels read 0 when the marks sit at the same x or the scale is empty.
					drawingGraphics.DrawString("0",					fontMark, brushBlack, posL,	sliderY+sliderHeight+10+tickHeight, strMark);
					drawingGraphics.DrawString("0",					fontMark, brushBlack, posR,	sliderY+sliderHeight+10+tickHeight, strMark);
				}
				else
				{
					// The shown start value is raised by 1 only when rangeMin is 0 or less, so the
					// left label reads 1 at the left end. The end value is raised by 1 whenever
					// rangeMax is below Maximum.
					drawingGraphics.DrawString((rangeMin+ (rangeMin>0? 0:1) ).ToString(),	fontMark, brushBlack, posL,	sliderY+sliderHeight+10+tickHeight, strMark);
					// For example, with Maximum 255, rangeMin 0 shows 1, rangeMin 51 shows 51,
					// rangeMax 254 shows 255 and rangeMax 255 shows 255.
					drawingGraphics.DrawString((rangeMax+ (rangeMax<Maximum?1:0) ).ToString(),fontMark, brushBlack, posR,	sliderY+sliderHeight+10+tickHeight, strMark);
				}

				// 左右マークの間の色を変える
				drawingGraphics.FillRectangle(brushInner, ptnMarkL[1].X+1, sliderY+1, ptnMarkR[0].X-ptnMarkL[1].X-1, sliderHeight - 2);

				// パネルへ書き込む
				Invalidate();
			}
			catch (Exception e)
			{
				// The error is reported and the control is left as it was.
				MessageBox.Show( e.Message, "RecreateSliderH");
			}
		}


		/// <summary>
		/// 描画
		/// </summary>
		protected override void OnPaint( System.Windows.Forms.PaintEventArgs e )
		{
			// 実際の画面描画はここで行われる
			try
			{
				// 元データがありかつ、フラグが立っていない場合に描画する
				if(!this.isDisposing && this.backbufferGraphics != null)
					backbufferGraphics.Render( e.Graphics );
			}
			catch (Exception e2)
			{
				// A failed render is reported instead of ending the paint.
				MessageBox.Show( e2.Message, "OnPaint");
			}
		}


		/// <summary>
		/// マウスボタンクリックイベント(クリックイベント)
		/// </summary>
		private void OnMouseDown(object sender, MouseEventArgs e)
		{
			// スライダーが動作中で左クリックしたときに
			if (this.Enabled)
			{
				// Only the left button can start a drag.
				if ( e.Button == MouseButtons.Left)
				{
					// クリックしたマークの種類を確認する
					Rectangle  recL = new Rectangle (Math.Min(ptnMarkL[0].X ,ptnMarkL[1].X), 
						Math.Min(ptnMarkL[0].Y, ptnMarkL[3].Y), Math.Abs(ptnMarkL[2].X-ptnMarkL[0].X), 
						Math.Max(Math.Abs(ptnMarkL[0].Y - ptnMarkL[3].Y),Math.Abs(ptnMarkL[0].Y-ptnMarkL[1].Y)) );
					// This rectangle is built from points 0, 1 and 2, so it is 14 pixels tall
					// (sliderY-8 to sliderY+6), against 24 for the left mark's rectangle.
					Rectangle  recR = new Rectangle (Math.Min(ptnMarkR[0].X,ptnMarkR[2].X), 
						Math.Min(ptnMarkR[0].Y,ptnMarkR[1].Y), Math.Abs(ptnMarkR[0].X-ptnMarkR[2].X), 
						Math.Max(Math.Abs(ptnMarkR[2].Y-ptnMarkR[0].Y),Math.Abs(ptnMarkR[1].Y-ptnMarkR[0].Y)));

					// 左スライダマークがクリックしたら
					if (recL.Contains(e.X,e.Y))
					{

						// Capture keeps mouse moves coming while the pointer leaves the control,
						// until OnMouseUp or OnKeyUp releases it.
						this.Capture = true;	// 他のプロセスにカーソルの制御権を譲らない
						bMoveMarkL = true;
						
						// With the left mark active, the redraw rebuilds positions from the
						// values, and later + and - keys act on this mark.
						activeMark = eActiveMarkType.left;

						// パネルを更新する
						RecreateSlider();
					}
					
					// 右スライダマークがクリックしたら
					if (recR.Contains(e.X, e.Y))
					{
						// When the marks overlap, both hit tests can pass; both flags are then set
						// and the right mark ends up active.
						this.Capture = true;	// 他のプロセスにカーソルの制御権を譲らない
						bMoveMarkR = true;

						activeMark = eActiveMarkType.right;

						// パネルを更新する
						RecreateSlider();
					}
				}
			}
		}


		/// <summary>
		/// マウス位置をチェックしてカーソルを変形させる
		/// </summary>
		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			// While the control is disabled, the cursor does not change and no drag happens.
			if (this.Enabled)
			{
				//マークの範囲を決める
				Rectangle  recL = new Rectangle (Math.Min(ptnMarkL[0].X ,ptnMarkL[1].X), 
					Math.Min(ptnMarkL[0].Y, ptnMarkL[3].Y), Math.Abs(ptnMarkL[2].X-ptnMarkL[0].X), 
					Math.Max(Math.Abs(ptnMarkL[0].Y - ptnMarkL[3].Y),Math.Abs(ptnMarkL[0].Y-ptnMarkL[1].Y)) );
				Rectangle  recR = new Rectangle (Math.Min(ptnMarkR[0].X,ptnMarkR[2].X), 
					Math.Min(ptnMarkR[0].Y,ptnMarkR[1].Y), Math.Abs(ptnMarkR[0].X-ptnMarkR[2].X), 
					Math.Max(Math.Abs(ptnMarkR[2].Y-ptnMarkR[0].Y),Math.Abs(ptnMarkR[1].Y-ptnMarkR[0].Y)));

				// マウスカーソルのタイプ設定
				if (recL.Contains(e.X,e.Y) || recR.Contains(e.X, e.Y))
				{
					// The resize cursor appears over either mark's hit rectangle.
					this.Cursor = Cursors.SizeWE;
				}
				else
				{
					this.Cursor = Cursors.Arrow;
				}

				// マスカーソルが左マークの位置にあるか確認
				if (bMoveMarkL)
				{
					// e.X is in the same control coordinates as posL. It is clamped to the track
					// and kept markHalfW left of the right mark, so e.X 150 with posR 100 gives
					// posL 96.
					posL = e.X;
					if (posL < XPosMin)		posL = XPosMin;
					if (posL > XPosMax)		posL = XPosMax;
					if (posR < posL + markHalfW)	posL = posR - markHalfW;
					// The values must be updated before the redraw, because the redraw rebuilds
					// posL from rangeMin. Otherwise the mark would snap back. The drawn position
					// is the one recomputed from the rounded value.
					PosToRange();
					activeMark = eActiveMarkType.left;

					
					RecreateSlider();
					// The event fires after the redraw, so listeners read the new position.
					OnLeftMarkPosChanging(System.EventArgs.Empty);
				}
				else
				{
					// The left drag is checked first, so when both flags are set, only the left
					// mark moves.
					if (bMoveMarkR)
					{
						posR = e.X;
						if (posR > XPosMax)		posR = XPosMax;
						if (posR < XPosMin)		posR = XPosMin;
						if (posL > posR - markHalfW)	posR = posL + markHalfW;
						PosToRange();
						activeMark = eActiveMarkType.right;

						RecreateSlider();
						OnRightMarkPosChanging(System.EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// マウスを話した時のイベント
		/// </summary>
		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			// スライダ-当たり判定がアクティブかどうか
			if (this.Enabled)
			{
				// 0番目のプロセスがこのクラスが触れない部分を持つことを許可する
				this.Capture = false;
				// マウスの左クリックを押しているかどうか
				bMoveMarkL = false;
				// activeMark is left unchanged, so the keyboard keeps acting on the last mark
				// used.
				bMoveMarkR = false;

				// パネルを更新する
				RecreateSlider();
			}
		}

		/// <summary>
		/// キーボード入力
		/// </summary>
		private void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			if (this.Enabled)
			{
				// マークがアクティブ化されているか確認する
				if (activeMark == eActiveMarkType.left)
				{
					// Setting the move flag here means a mouse move before the key is released
					// drags this mark. OnKeyUp clears the flag.
					bMoveMarkL = true;
					// '+' raises the left value by one, capped at Maximum and at rangeMax. For
					// example, rangeMin 100 with rangeMax 100 stays 100.
					if ( e.KeyChar == '+' )
					{
						rangeMin ++;
						if (rangeMin > Maximum) rangeMin = Maximum;
						if (rangeMax < rangeMin) rangeMin = rangeMax;
						RangeToPos();
						OnLeftMarkPosChanging(System.EventArgs.Empty);
					}
					else
					{
						// 文字の入力の種類
						if ( e.KeyChar == '-' )
						{
							// 左マークの値
							rangeMin --;
							// Lowering the left value needs only the Minimum floor, since it moves
							// away from rangeMax.
							if (rangeMin < Minimum) rangeMin = Minimum;
							RangeToPos();
							OnLeftMarkPosChanging(System.EventArgs.Empty);
						}
					}
				}
				else					
				{
					if (activeMark == eActiveMarkType.right)
					{
						bMoveMarkR = true;
						if ( e.KeyChar == '+')
						{
							// The right value is capped at Maximum when raised. It is kept at or
							// above both Minimum and rangeMin when lowered.
							rangeMax ++;
							if (rangeMax > Maximum) rangeMax = Maximum;
							RangeToPos();
							OnRightMarkPosChanging(System.EventArgs.Empty);
						}
						else
						{
							if ( e.KeyChar == '-' )
							{
								rangeMax --;
								if (rangeMax < Minimum) rangeMax = Minimum;
								// For example, rangeMax 50 with rangeMin 50 goes to 49 and is
								// pulled back to 50.
								if (rangeMax < rangeMin) rangeMax = rangeMin;
								RangeToPos();
								OnRightMarkPosChanging(System.EventArgs.Empty);
							}
						}
					}
				}

				// マークの変更をパネルに反映する
				RecreateSlider();
			}
		}

		/// <summary>
		/// キーを離した時の挙動
		/// </summary>
		private void OnKeyUp(object sender, KeyEventArgs e)
		{
			// Every key release ends any drag and releases capture, including keys other than +
			// and -.
			this.Capture = false;
			bMoveMarkL = false;
			bMoveMarkR = false;
			RecreateSlider();
		}


		/// <summary>
		/// 左右マークの値から位置を計算
		/// </summary>
		private void RangeToPos()
		{
			// xMax is recomputed from Width and equals sliderWidth while the size has not changed
			// since the last layout.
			int xMax = this.Width - sliderX*2;
			// Values are mapped linearly and rounded to the nearest pixel. With Maximum 255 and
			// xMax 190, rangeMin 51 gives 10 + 38 = 48.
			posL = XPosMin + (int) Math.Round(xMax * (rangeMin - Minimum) / (Maximum - Minimum));
			posR = XPosMin + (int) Math.Round(xMax * (rangeMax - Minimum) / (Maximum - Minimum));
		}


		/// <summary>
		/// 左右マークの位置から値を計算
		/// </summary>
		private void PosToRange()
		{
			int xMax = this.Width - sliderX*2;
			// This is the inverse mapping, cast to int before Minimum is added, so values stay
			// whole. For example, posL 48 gives round(255*38/190) = 51, and posR 200 gives 255.
			rangeMin = Minimum + (int) Math.Round((Maximum - Minimum) * (posL - XPosMin) / xMax);
			rangeMax = Minimum + (int) Math.Round((Maximum - Minimum) * (posR - XPosMin) / xMax);
		}


		/// <summary>
		/// 左マークの位置が変更された時に発生するイベント
		/// </summary>

		public virtual void OnLeftMarkPosChanging(System.EventArgs e)
		{
			// マークの移動を通知する
			if(LeftMarkPosChanging != null) LeftMarkPosChanging(this, e);
		}


		/// <summary>
		/// 右マークの位置が変更された時に発生するイベント
		/// </summary>
		public virtual void OnRightMarkPosChanging(System.EventArgs e)
		{
			// マークの移動を通知する
			if(RightMarkPosChanging != null) RightMarkPosChanging(this, e);
		}

		/// <summary>
		/// Form の Initialize
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// SliderHorizontal
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "SliderHorizontal";
			this.Size = new System.Drawing.Size(148, 46);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
			this.Enabled = false;
			this.ResumeLayout(false);

		}
	}
} // End namespace
