using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace VellaNia
{
    /// <summary>
    ///  Class GridAdministration
    /// 
    /// Die Klasse ist für die Erstellung und Zeichnung des Rasters im TelrifenScan-Anzeigefeld verantwortlich.
    /// </summary>
    internal class GridAdministration
    {
        private static object thisLock = new object();

        private int drawY = 10;
        private int drawX = 10;
        private const byte GRID_SPACING_VERTICAL = 5;                //vierteloder fünfel der Breite der Anzeige in Hochrechnung auf die Zeitachse
        private const byte GRID_SPACING_HORIZONTAL = 10;             //Zehntel der Höhe der Anzeige bei maximalen Skalapunktwert

        private const long DRAWING_SECONDS_GRID_SPACE = 50000000;   //(wenn Bewegung) Zeitabstand der vertikalen Rasterlinien (5s)

        //soviele Zeilen bei: Breite der Anzeige
        private const byte BEAM_TO_5 = 1;       //1 bis 5 Zeilen
        private const byte BEAM_TO_100 = 5;     //6 bis 100 Zeilen
        private const byte BEAM_TO_200 = 15;    //101 bis 200 Zeilen
        private const byte BEAM_TO_300 = 25;    //201 bis 300 Zeilen
        private const byte BEAM_TO_400 = 35;    //301 bis 400 Zeilen
        private const byte BEAM_UP_400 = 50;    //alles darüber

        private int beamCount = 0;                  //Anzahl der horizontalen Rasterlinien
        private float moveGrid = 0;                 //Raster-Bewegungswert in Pixel für vertikale und horizontale Linien
        private float move = 0;                     //aktueller Gesamt-Bewegungswert in Pixel
        private long moveCnt = 0;                   //Bewegungszählvariable
        private long timeSpan = 0;                  //Bewegungswert an der Zeitachse (Basis moveGrid bzw. Breite des Anzeigefeldes)
        private long timeSpanBack = 0;              //Zeitdifferenz bei Überlauf moveGrid
        private long timeScalaStart = 600000000;    //Startwert für Zeitpunktanzeige im Raster

        //Grafikobjekte
        private Pen penGray = new Pen(Brushes.DarkGray, 1);
        private Pen penRed = new Pen(Brushes.Red, 1);
        private Pen penGrid = new Pen(Brushes.Black, 1);
        private Font fontScala = new Font("Arial Narrow", 8);

        private int timer = 0;
        private int timeFrame = 0;
        private float basis = 0;
        private int factor = 0;
        private float gridH;
        private float gridW;
        private int drawH;
        private int drawW;
        private long start = 0;

        PointF[] pointsGridVertical;          //vertikale Rasterlinien-Stützpunkte
        PointF[] pointsGridHorizontal;        //horizontale Rasterlinien-Stützpunkte


        public long CurrentTime
        {
            set
            {                
                // Drops the millisecond part of the tick value so labels start on a whole second;
                // e.g. 12:00:03.456 becomes 12:00:03.000.
                timeScalaStart = value - DateTime.FromBinary(value).Millisecond * TimeSpan.TicksPerMillisecond;
            }

        }

        #region Initalisierungsmethoden

        /// <summary>
        /// Initialisiert das Raster mit den Abmessungen und Zeitwerten des Anzeigefeldes
        /// </summary>
        /// <param name="drawW">Breite des Anzeigefeldes</param>
        /// <param name="drawH">Höhe des Anzeigefeldes</param>
        /// <param name="drawX">X-Versatz des Anzeigefeldes</param>
        /// <param name="drawY">Y-Versatz des Anzeigefeldes</param>
        /// <param name="timeFrame">angezeigter Zeitbereich in Sekunden</param>
        /// <param name="beamCount">Anzahl der Zeilen im Anzeigefeld</param>
        /// <param name="bMove">true wenn das Raster bewegt wird</param>
        /// <param name="timer">Aktualisierungsintervall in Millisekunden</param>
        public void Initialisation(int drawW, int drawH, int drawX, int drawY, float timeFrame, int beamCount, bool bMove, int timer)
        {
            this.drawW = drawW;
            this.drawH = drawH;
            this.drawX = drawX;
            this.drawY = drawY;
            this.timeFrame = (int)(timeFrame * 1000f);
            // Values below 100 ms truncate to 0 after rounding down to whole 100 ms, so they fall
            // back to 10; e.g. 2.35 s gives 2350, then 2300.
            this.timeFrame = this.timeFrame / 100 * 100 == 0 ? 10 : this.timeFrame / 100 * 100;
            this.beamCount = beamCount;
            this.timer = timer;
            this.timeSpanBack = 0;

            penGrid.DashStyle = DashStyle.Dash;
            // Replaces the dashed pen with the gray one, so the dash style set just before has no
            // effect on drawing.
            penGrid = penGray;

            // A static grid resets the scroll state and shows the fixed default start time; a
            // moving grid keeps its position across re-initialisation.
            if (!bMove)
            {
                moveGrid = 0;
                move = 0;
                moveCnt = 0;
                timeSpan = DRAWING_SECONDS_GRID_SPACE;
                timeScalaStart = 600000000;
            }

            Create();
        }

        #endregion

        #region Raster-Methoden

        /// <summary>
        /// Raster erstellen
        /// </summary>
        private void Create()
        {
            // Forces the next Draw to recompute the label start time and restart the scroll
            // offset.
            moveCnt = 0;
            gridH = (float)drawH / GRID_SPACING_HORIZONTAL;

            // A frame of exactly 1 ms or less leaves basis and factor as before, so factor may
            // still be 0 on first use and the divisions below would throw.
            if (timeFrame >= 1000)
            {
                basis = 1;
                factor = 1000;
            }
            else if (timeFrame > 100)
            {
                basis = 2;
                factor = 100;
            }
            else if (timeFrame > 1)
            {
                basis = 2;
                factor = 10;
            }            

            // Ticks between two vertical lines, one fifth of the frame (100 ns per tick); e.g.
            // 5000 ms gives 1000 * 10000 = 10,000,000 ticks.
            timeSpan = timeFrame / GRID_SPACING_VERTICAL * TimeSpan.TicksPerMillisecond;

            gridW = (float)drawW / GRID_SPACING_VERTICAL;
            // Pixels the grid shifts per refresh: width per frame unit divided by refreshes per
            // second, both in floating point, so a frame of 1.5 units or a 300 ms refresh keeps
            // its fraction.
            float units = (float)timeFrame / factor;
            moveGrid = drawW / units / (1000f / timer);
            // With a one-second refresh and a frame of 1 to under 5 units, each step would move a
            // whole grid spacing or more, so only the remainder is moved and the labels are
            // advanced by timeSpanBack instead.
            if (timer == 1000 && units >= 1 && units < GRID_SPACING_VERTICAL)
            {
                // Whole spacings only: a frame of 2 units gives 5 / 2 = 2.5, cut to 2, so the
                // labels advance by two spacings per refresh.
                timeSpanBack = timeSpan * (int)(GRID_SPACING_VERTICAL / units);
                moveGrid = (float)Math.Round(moveGrid % gridW, 4);                
            }


            // Twelve points give six vertical lines at offsets 5 down to 0 spacings from the right
            // edge, i.e. one spare line left of the visible area so scrolling never leaves a gap.
            pointsGridVertical = new PointF[12];
            int n = 0;
            for (int i = (pointsGridVertical.Length - 2) / 2; n < pointsGridVertical.Length; i--)
            {

                pointsGridVertical[n].X = drawW - (gridW * i) + drawX;
                pointsGridVertical[n].Y = drawY;
                pointsGridVertical[n + 1].X = drawW - (gridW * i) + drawX;
                pointsGridVertical[n + 1].Y = drawH + drawY;

                n += 2;
            }

            CreateHorizontalLines(beamCount, drawH, out pointsGridHorizontal);
        }

        /// <summary>
        /// Zeichnet das Anzeigenraster
        /// </summary>
        /// <param name="g">Grafikobjekt des Bildoberfläche</param>
        /// <param name="bMove">true wenn vertikale Linien animiert werden sollen</param>
        public void Draw(Graphics g, bool bMove)
        {
            // The lock is static, so all instances share it and draws of different grids also
            // exclude each other.
            lock (thisLock)
            {
                if (moveCnt == 0)
                {
                    // The first label lies one refresh interval before the current time (timer ms
                    // as ticks).
                    start = timeScalaStart - timer * TimeSpan.TicksPerMillisecond;
                    move = moveGrid;
                }                
                moveCnt++;


                // Rounding to 0.1 px avoids float drift keeping move just under a full spacing.
                if ((float)Math.Round(move, 1) >= gridW)
                {
                    move = (float)Math.Round(move, 1) % gridW;
                    // Converts the leftover pixel offset back into ticks so the labels match the
                    // shifted line positions; e.g. gridW 100, timeSpan 10,000,000, move 20 gives
                    // 2,000,000.
                    long time = (long)Math.Round(timeSpan / gridW * move);
                    start = timeScalaStart - time;
                }
                else
                {
                    start += timeSpanBack;
                }

                for (int i = 0; i < pointsGridVertical.Length; i += 2)
                {
                    g.DrawLine(penGrid, pointsGridVertical[i].X - move,
                                        pointsGridVertical[i].Y,
                                        pointsGridVertical[i + 1].X - move,
                                        pointsGridVertical[i + 1].Y);

                    // Labels are taken from the opposite end of the point array, so the rightmost
                    // line gets the newest time; each further line is one timeSpan older. The 30
                    // px shift roughly centres the text on the line.
                    g.DrawString(DateTime.FromBinary(start - timeSpan * (i / 2)).ToString("HH:mm:ss.fff"), fontScala, Brushes.Black,
                                                                        pointsGridVertical[pointsGridVertical.Length - 1 - i].X - 30 - move,
                                                                        pointsGridVertical[pointsGridVertical.Length - 1 - i].Y + drawY);
                                                                        
                }


                for (int i = 0; i < pointsGridHorizontal.Length; i += 2)
                {
                    g.DrawLine(penGrid, pointsGridHorizontal[i].X,
                                        pointsGridHorizontal[i].Y,
                                        pointsGridHorizontal[i + 1].X,
                                        pointsGridHorizontal[i + 1].Y);
                }

                // Advances after drawing, so the first frame uses exactly moveGrid as offset.
                move += moveGrid;
            }
        }

        /// <summary>
        /// Erstellt horizontalen Rasterlinien
        /// </summary>
        /// <param name="beamCnt">Anzahl der Zeilen im Anzeigefeld</param>
        /// <param name="drawH">Höhe des Anzeigefeldes</param>
        /// <param name="pointsGrid">stellt die Anfangs- und Endpunkte der Startlinien dar</param>
        private void CreateHorizontalLines(int beamCnt, int drawH, out PointF[] pointsGrid)
        {
            int factor;

            // Zero rows are treated as 50 so the divisions below cannot divide by zero.
            if (beamCnt == 0)
                beamCnt = 50;

            if (beamCnt <= 5)
                factor = BEAM_TO_5;         //                       1 Schrittweite                              5 Zeile
            else if (beamCnt <= 100)
                factor = BEAM_TO_100;       // bei 100 Zeilen        5 Schrittweite                              100 Zeilen
            else if (beamCnt <= 200)
                factor = BEAM_TO_200;       // bei 200 Zeilen       15 Schrittweite                              200 Zeilen
            else if (beamCnt <= 300)
                factor = BEAM_TO_300;       // bei 300 Zeilen       25 Schrittweite                              300 Zeilen
            else if (beamCnt <= 400)
                factor = BEAM_TO_400;       // bei 400 Zeilen       35 Schrittweite                              400 Zeilen
            else
                factor = BEAM_UP_400;       ////zB.: 600 Zeilen    50 Schrittweite                              600 Zeilen

            float lineHeight = (float)drawH / beamCnt * factor;
            // The array is sized from the real spacing, so that the lines reach the top also when
            // the rows exceed the height.
            int lineCount = (int)(drawH / lineHeight) + 1;

            // Two points per line plus one extra line for the top border, which the last pair is
            // overwritten with.
            pointsGrid = new PointF[lineCount * 2 + 2];

            int n = 0;
            for (int i = 0; n < pointsGrid.Length; i++)
            {
                pointsGrid[n].X = drawX;
                // Lines are drawn from the bottom edge upward, one row step of lineHeight apart;
                // e.g. height 400, 50 rows, step 5 gives 40 px.
                pointsGrid[n].Y = drawH - lineHeight * i + drawY;
                pointsGrid[n + 1].X = drawW + drawX;
                pointsGrid[n + 1].Y = drawH - lineHeight * i + drawY;

                n += 2;
            }

            pointsGrid[pointsGrid.Length - 2].X = drawX;
            pointsGrid[pointsGrid.Length - 2].Y = drawY;
            pointsGrid[pointsGrid.Length - 1].X = drawW + drawX;
            pointsGrid[pointsGrid.Length - 1].Y = drawY;
        }

        #endregion
    }
}
