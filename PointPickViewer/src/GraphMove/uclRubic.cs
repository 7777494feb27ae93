/*
 * A small WinForms control that shows a wireframe cube, seen from a point on a sphere around it,
 * and turns that view when the mouse is dragged over its picture box. clsRubic holds the current
 * view as polar angles, plus a copy taken at each press. A left drag turns the pixel offset from
 * the press point into angle changes, which clsThreeD clamps to the limits it was built with.
 * clsThreeD then projects every corner of the single clsBond to screen points. DrawRubic fills one
 * face, draws the twelve edges and marks one edge in magenta. Labels show "---" until given
 * values, and angles are radians throughout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GraphMove
{
    public partial class uclRubic : UserControl
    {
        #region 定数
        /// <summary>
        /// Matches the eight corners built by clsBond.InitVertex.
        /// </summary>
        private const int VERTEX_NUM = 8;
        #endregion // 定数

        #region メンバ変数
        /// <summary>
        /// クラス
        /// </summary>
        private clsRubic m_pRubic;
        //クリック時フラグ
        private bool nFlags = false;

        public int Inclination { get; private set; }
        public int Rotation { get; private set; }


        /// <summary>
        /// Placeholder text the label helpers write when asked for the default instead of a value.
        /// </summary>
        private const String DEF_STR = "---";
        #endregion // メンバ変数

        #region Diagnosis
        /// <summary>
        /// When true, angle labels also show the raw double after the integer, for example "45
        /// (0.785)".
        /// </summary>
        private bool _bDebug = true;
        #endregion // Diagnosis


        #region コンストラクタ
        public uclRubic()
        {
            // Controls must exist before Init runs, because InitControl writes to the labels.
            InitializeComponent();
            Init();
        }
        #endregion // コンストラクタ

        #region 初期化
        /// <summary>
        /// 初期化
        /// </summary>
        private void Init()
        {
            InitControl();
            InitEvent();
        }

        /// <summary>
        /// Control 初期化
        /// </summary>
        private void InitControl()
        {
            // Labels start as "---" because the default flag is passed, so the numbers given here
            // are not shown.
            lblInt_SetText(this.lblR, 0, true);

            lblAngle_SetText(this.lblInclination, 0, 0.0f, true);
            lblAngle_SetText(this.lblRotation, 0, 0.0f, true);

        }

        /// <summary>
        /// Event 初期化
        /// </summary>
        private void InitEvent()
        {
            this.Load += uclRubic_Load;
        }
        #endregion // 初期化


        #region ビュー処理
        /// <summary>
        /// Onドロー
        /// </summary>
        private void ondraw()
        {
        }

        private void SetInfo()
        {
        }

        private void SetIncRot()
        {
        }
        #endregion // ビュー処理

        /// <summary>
        /// Converts a degree value to radians: 90 gives PI/2 and 180 gives PI.
        /// </summary>
        private double GetRadianToDegree(double dDegree)
        {
            return (dDegree / 180.0f) * Math.PI;
        }

        /// <summary>
        /// Converts a radian value to degrees: PI gives 180 and PI/2 gives 90.
        /// </summary>
        private double GetDegreeToRadian(double dRadian)
        {
            return (dRadian * 180.0f) / Math.PI;
        }

        #region PictureBox マウスイベント処理
        /// <summary>
        /// MouseDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Point point = new Point();
            point.X = e.X;
            point.Y = e.Y;

            if (null != m_pRubic)
            {
                // Either button starts a drag and stores the press point; SetClickPoint also
                // freezes the current view, so later moves are measured from the view at the
                // press.
                if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
                {
                    this.nFlags = true;
                    m_pRubic.SetClickPoint(point);
                }
                else if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
                {
                    this.nFlags = true;
                    m_pRubic.SetClickPoint(point);
                }
                ondraw();

                SetInfo();
            }

            // Stored even when there is no model, so MouseMove compares its first position against
            // the press point.
            _pBefPoint = new Point(point.X, point.Y);
        }

        /// <summary>
        /// MouseUp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pictBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Point point = new Point();
            point.X = e.X;
            point.Y = e.Y;

            // Releasing the left or right button ends the drag, so MouseMove stops turning the
            // view.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                this.nFlags = false;
            }
            else if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
            {
                this.nFlags = false;
            }

            ondraw();

            SetIncRot();
            SetInfo();
        }

        public void SetIncRot(double dDegInc, double dDegRot)
        {
        }

        /// <summary>
        /// MouseMove
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// 
        private Point _pBefPoint;
        /// <summary>
        /// Turns the view while the left button is held after a press. A move that reports the same
        /// position as the last one is dropped, so the cube is not projected again for nothing.
        /// </summary>
        private void pictBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Point point = new Point();
            point.X = e.X;
            point.Y = e.Y;

            if (_pBefPoint == point)
            {
                return;
            }

            _pBefPoint = new Point(point.X, point.Y);

            if (null != m_pRubic)
            {
                // A right press sets the flag too, but only a held left button turns the view
                // here.
                if ((this.nFlags) && (e.Button & MouseButtons.Left) == MouseButtons.Left)
                {
                    m_pRubic.TurnViewPoint(point);
                    ondraw();

                    SetIncRot();
                    SetInfo();
                }
            }
        }

        private void pictureBox1_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }
        #endregion // PictureBox マウスイベント処理

        private void uclRubic_Load(object sender, EventArgs e)
        {
        }

        #region Utility
        /// <summary>
        /// Writes the integer, or DEF_STR when bDef is true; iValue is ignored in that case.
        /// </summary>
        private void lblInt_SetText(Label lbl, int iValue, Boolean bDef = false)
        {
            String strValue = DEF_STR;
            if (!bDef)
            {
                strValue = String.Format("{0}", iValue);
            }
            lbl.Text = strValue;
        }

        /// <summary>
        /// Writes the integer and, while _bDebug is set, the double to three decimals: 12 and
        /// 0.2094 give "12 (0.209)". With bDef it writes DEF_STR only.
        /// </summary>
        private void lblAngle_SetText(Label lbl, int iValue, double dValue, Boolean bDef = false)
        {
            String strValue = DEF_STR;
            if (!bDef)
            {
                strValue = String.Format("{0}", iValue);

                if (_bDebug)
                {
                    strValue += String.Format(" ({0:0.000})", dValue);
                }
            }
            lbl.Text = strValue;
        }
        #endregion // Utility

        #region ビュー処理
        /// <summary>
        /// Screen origin in picture box pixels that TransferVertex adds to every projected point;
        /// being static, a change affects every instance.
        /// </summary>
        public static int RUBIC_X = 35;
        public static int RUBIC_Y = 35;
        private const int SCALE = 800;
        private int _iMaxRot;
        private int _iMinRot;
        private int _iMaxInc;
        private int _iMinInc;
        /// <summary>
        /// 立方体クラス
        /// </summary>
        private class clsBond
        {
            /// <summary>
            /// 構造体３D
            /// </summary>
            public clsThreeD m_pThreeD;

            /// <summary>
            /// 頂点群
            /// </summary>
            private List<Vertex> m_Vertex = new List<Vertex>();

            /// <summary>
            /// Lists of indices into m_Vertex. DrawBond fills the polygon given by
            /// m_ColorStdSurfase and draws consecutive m_ColorStdVar entries as a thick magenta
            /// path.
            /// </summary>
            private List<int> m_ColorStdHor = new List<int>();
            private List<int> m_ColorStdVar = new List<int>();
            private List<int> m_ColorStdSurfase = new List<int>();

            public int mGroup_num;
            /// <summary>
            /// Pixel offset added to edge end points in DrawBond; MoveCubes sets it.
            /// </summary>
            public Vertex m_Center = new Vertex();

            /// <summary>
            /// コンストラク
            /// </summary>
            /// <param name="x">キューブ構成座標 (中心が 0、単位：キューブ数）</param>
            /// <param name="y">キューブ構成座標 (中心が 0、単位：キューブ数）</param>
            /// <param name="z">キューブ構成座標 (中心が 0、単位：キューブ数）</param>
            public clsBond(int x, int y, int z, ref clsThreeD pThreeD)
            {
                // InitBond runs before m_pThreeD is set, which works because only TransferScreen
                // needs that object.
                InitBond(x, y, z);
                this.m_pThreeD = pThreeD;
            }

            /// <summary>
            /// 輪郭点の座標登録
            /// </summary>
            public void InitBond(int x, int y, int z)
            {
                InitVertex(x - 1, y - 1, z - 1);
            }

            public void InitVertex(int x, int y, int z)
            {
                // Each call resets the offset and group, then appends a fresh set of eight corners
                // and index entries. The lists are not cleared, so a second call doubles them.
                this.m_Center.x = 0;
                this.m_Center.y = 0;
                this.m_Center.z = 0;

                int X = 0;
                int Y = 0;
                int Z = 0;

                this.mGroup_num = 0;

                MyPoint3D[] vertex = new MyPoint3D[8];
                // Corners of a cube of side 100 centred on the origin. Corners 0 to 3 go round the
                // face at z = +50, and 4 to 7 repeat them at z = -50.
                vertex[0] = new MyPoint3D(X + 50, Y + 50, Z + 50);
                vertex[1] = new MyPoint3D(X + -50, Y + 50, Z + 50);
                vertex[2] = new MyPoint3D(X + -50, Y + -50, Z + 50);
                vertex[3] = new MyPoint3D(X + 50, Y + -50, Z + 50);
                vertex[4] = new MyPoint3D(X + 50, Y + 50, Z + -50);
                vertex[5] = new MyPoint3D(X + -50, Y + 50, Z + -50);
                vertex[6] = new MyPoint3D(X + -50, Y + -50, Z + -50);
                vertex[7] = new MyPoint3D(X + 50, Y + -50, Z + -50);

                // Each of the twelve edges is stored once, on one end only, so DrawBond draws it
                // once: four edges round the z = +50 face, four round the z = -50 face, and four
                // joining i to i + 4.
                vertex[0].bond.Add(1);
                vertex[1].bond.Add(2);
                vertex[2].bond.Add(3);
                vertex[3].bond.Add(0);
                vertex[4].bond.Add(5);
                vertex[5].bond.Add(6);
                vertex[6].bond.Add(7);
                vertex[7].bond.Add(4);
                vertex[0].bond.Add(4);
                vertex[1].bond.Add(5);
                vertex[2].bond.Add(6);
                vertex[3].bond.Add(7);

                // Vertices 3 and 7 are (50, -50, 50) and (50, -50, -50), so the magenta path is
                // the vertical edge joining them.
                m_ColorStdVar.Add(3);
                m_ColorStdVar.Add(7);

                m_ColorStdHor.Add(1);
                m_ColorStdHor.Add(2);

                // Corners 0 to 3 in order give the z = +50 face as the filled polygon.
                m_ColorStdSurfase.Add(0);
                m_ColorStdSurfase.Add(1);
                m_ColorStdSurfase.Add(2);
                m_ColorStdSurfase.Add(3);

                List<MyPoint3D> pvertex = new List<MyPoint3D>();
                for (int i = 0; i < 8; i++)
                {
                    pvertex.Add(vertex[i]);
                }
                for (int i = 0; i < pvertex.Count; i++)
                {
                    // All corners go into group 0, and each bond list is copied rather than
                    // shared.
                    SetVertex(0, i, pvertex[i].bond, pvertex[i].x, pvertex[i].y, pvertex[i].z);
                }
            }



            public void SetVertex(int group, int n, List<int> bond, int x, int y, int z)
            {
                Vertex pVertex = new Vertex();
                pVertex.group = group;
                // Copies the indices, so later changes to the source MyPoint3D do not reach the
                // stored vertex.
                for (int i = 0; i < bond.Count; i++) pVertex.bond.Add(bond[i]);
                pVertex.x = x;
                pVertex.y = y;
                pVertex.z = z;
                m_Vertex.Add(pVertex);
            }

            /// <summary>
            /// 座標の位置をビューに合わせて修正
            /// </summary>
            /// <param name="ViewPolar">視点極座標</param>
            public void TransferScreen(Polar ViewPolar)
            {
                // Updates only each vertex's screen point. World coordinates stay as built, so
                // repeated turns never drift them.
                for (int i = 0; i < m_Vertex.Count; i++)
                {
                    if (m_Vertex[i] != null)
                    {
                        Vertex pVertex = m_Vertex[i];
                        m_pThreeD.TransferScreen(ViewPolar, ref pVertex);
                        m_Vertex[i] = pVertex;
                    }
                }
            }

            /// <summary>
            /// キューブ描画
            /// １．キューブの面の色描画
            /// ２．キューブの辺の描画
            /// ３．キューブの縦線の描画
            /// </summary>
            /// <param name="gra">グラフィックス</param>
            /// <param name="pen">ペン</param>
            /// <param name="ViewVertex">ビュー座標（ビューポータル）</param>
            public void DrawBond(Graphics gra, Pen pen, Vertex ViewVertex)
            {
                int i, j;
                Point[] point = new Point[2];

                i = 0;

                // The fill comes first so the edges drawn next lie on top of it.
                if (0 != m_ColorStdSurfase.Count)
                {
                    List<Point> rectCube = new List<Point>();
                    i = 0;
                    for (; i < m_ColorStdSurfase.Count; i++)
                    {
                        Point rectG = new Point(m_Vertex[m_ColorStdSurfase[i]].point.X, m_Vertex[m_ColorStdSurfase[i]].point.Y);

                        rectCube.Add(rectG);
                    }
                    SolidBrush brush = new SolidBrush(Color.Aqua);
                    gra.FillPolygon(brush, rectCube.ToArray());
                    brush.Dispose(); brush = null;
                }

                i = 0;
                for (; i < m_Vertex.Count; i++)
                {
                    if (m_Vertex[i] != null)
                    {
                        for (j = 0; j < m_Vertex[i].bond.Count; j++)
                        {
                            int nBond = m_Vertex[i].bond[j];
                            // Only edges are shifted by m_Center. End points come from the last
                            // TransferScreen, so the view must be projected before drawing.
                            point[0].X = m_Center.x + m_Vertex[i].point.X;
                            point[0].Y = m_Center.y + m_Vertex[i].point.Y;
                            point[1].X = m_Center.x + m_Vertex[nBond].point.X;
                            point[1].Y = m_Center.y + m_Vertex[nBond].point.Y;
                            gra.DrawLine(pen, point[0], point[1]);
                        }
                    }
                }
                
                if (0 != m_ColorStdVar.Count)
                {
                    Pen pen2 = new Pen(Color.Magenta, 2);
                    i = 0;
                    // Draws a line between each consecutive pair of indices: two entries give one
                    // line, and a single entry draws nothing.
                    for (; i < m_ColorStdVar.Count - 1; i++)
                    {
                        point[0].X = m_Vertex[m_ColorStdVar[i]].point.X;
                        point[0].Y = m_Vertex[m_ColorStdVar[i]].point.Y;
                        point[1].X = m_Vertex[m_ColorStdVar[i + 1]].point.X;
                        point[1].Y = m_Vertex[m_ColorStdVar[i + 1]].point.Y;
                        gra.DrawLine(pen2, point[0], point[1]);
                    }
                    pen2.Dispose(); pen2 = null;
                }
            }
        }

        /// <summary>
        /// 輪郭点構造体
        /// </summary>
        public class MyPoint3D
        {
            public int x, y, z;
            public int num;
            public List<int> bond = new List<int>();

            public MyPoint3D() { }
            public MyPoint3D(int _x, int _y, int _z)
            {
                this.x = _x; this.y = _y; this.z = _z;
            }
        }

        /// <summary>
        /// 座標情報構造体
        /// </summary>
        public class Vertex
        {
            /// <summary>
            /// World coordinates are ints. point holds the projected pixel position, and bond holds
            /// indices of the vertices this one joins in the same list.
            /// </summary>
            public int group;
            public int x, y, z;
            public Point point;
            public List<int> bond = new List<int>();
        }

        /// <summary>
        /// 極座標情報構造体
        /// </summary>
        public class Polar
        {
            /// <summary>
            /// r is the eye's distance from the origin. Both angles are radians: rotation turns
            /// about the z axis, and inclination rises above the x-y plane.
            /// </summary>
            public int r;
            public double rotation, inclination;
        }

        /// <summary>
        /// 結合情報構造体
        /// </summary>
        public class Bond
        {
            public Vertex vertex;
            public Vertex center = new Vertex();
        }

        /// <summary>
        /// 面情報構造体
        /// </summary>
        public class Face
        {
            public Vertex[] vertex = new Vertex[4];
            public Vertex center = new Vertex();
        }

        /// <summary>
        /// 描画消去用クラス
        /// </summary>
        private class clsRubic
        {
            /// <summary>
            /// 描画用（現在座標から画面座標としている）
            /// </summary>
            private Vertex m_ViewVertex;
            /// <summary>
            /// Current view; TurnViewPoint replaces this object rather than changing it.
            /// </summary>
            public Polar ViewPolar { get; private set; } = new Polar();
            /// <summary>
            /// Copy of ViewPolar taken on each press; drags add their offset to this copy, not to
            /// the running view.
            /// </summary>
            private Polar m_OldViewPolar = new Polar();
            private clsThreeD m_pThreeD;
            /// <summary>
            /// Three slots, but only slot 0 is created and used here.
            /// </summary>
            private clsBond[] m_pBond = new clsBond[3];

            private int m_scale;
            private Point m_ClickPoint;

            /// <summary>
            /// キューブ描写
            /// </summary>
            /// <param name="gra">グラフィックス</param>
            /// <param name="pen">ペン</param>
            /// <param name="scale">描画倍率</param>
            public void DrawRubic(Graphics gra, Pen pen, int scale)
            {
                // The new radius is stored but not projected, so points drawn now still come from
                // the last TransferScreen.
                this.m_scale = scale;
                this.ViewPolar.r = this.m_scale;

                {
                    this.m_pBond[0].DrawBond(gra, pen, this.m_ViewVertex);
                }
            }

            public clsRubic(int iScale, double dMaxRot, double dMinRot, double dMaxInc, double dMinInc)
            {
                int X = 0;
                int Y = 0;
                int Z = 0;

                this.m_pThreeD = new clsThreeD(dMaxRot, dMinRot, dMaxInc, dMinInc);
                this.m_scale = iScale;
                // The bond keeps the same clsThreeD object, so both share the rotation limits.
                m_pBond[0] = new clsBond(X, Y, Z, ref m_pThreeD);
                // Order matters: InitWorld sets r before TransferScreen, otherwise the corners
                // would be projected from an eye at the origin.
                InitWorld();
                TransferScreen();
            }

            /// <summary>
            /// キューブ初期化
            /// </summary>
            public void InitWorld()
            {
                this.ViewPolar.r = m_scale;
                this.ViewPolar.rotation = 0.0f;
                this.ViewPolar.inclination = 0.0f;
                // For example, r 800 with both angles 0 puts the eye at (800, 0, 0).
                m_pThreeD.PolarToVertex(this.ViewPolar, ref this.m_ViewVertex);
            }

            /// <summary>
            /// キューブの面色と境界線の座標変換
            /// </summary>
            public void TransferScreen()
            {
                this.m_pBond[0].TransferScreen(this.ViewPolar);
            }

            /// <summary>
            /// マウスの座標取得
            /// </summary>
            /// <param name="point"></param>
            public void SetClickPoint(Point point)
            {
                // The snapshot is taken first, so the drag that follows measures from the view at
                // the press.
                this.SetViewPolar();

                this.m_ClickPoint.X = point.X;
                this.m_ClickPoint.Y = point.Y;
            }

            /// <summary>
            /// 3D回転による視点位置変換処理
            /// </summary>
            /// <param name="point">回転座標</param>
            public void TurnViewPoint(Point point)
            {
                // Pixel offset from the press, where 3000 pixels make one radian. Dragging 300
                // pixels left gives deltaRotation 300, which adds 0.1 rad to the rotation at the
                // press.
                double deltaRotation = m_ClickPoint.X - point.X;
                double deltaInclination = m_ClickPoint.Y - point.Y;

                // マウスクリックの動きに合わせて3Dを動かす
                Polar new_polar = new Polar();
                new_polar.r = this.ViewPolar.r;

                //視点の位置(回転)
                m_pThreeD.TurnPolar(ref new_polar, this.m_OldViewPolar, deltaRotation / 3000.0f, deltaInclination / 3000.0f);
                this.ViewPolar = new_polar;
                // The eye position must follow the new angles before TransferScreen projects the
                // corners again.
                m_pThreeD.PolarToVertex(ViewPolar, ref this.m_ViewVertex);

                // 3Dを動かした変化を画面のポイントデータに反映させる
                TransferScreen();
            }

            /// <summary>
            /// キューブの移動
            /// </summary>
            public void MoveCubes(Point point)
            {
                // m_Center becomes the pointer's offset from the press point: click (10, 10) and
                // point (30, 15) give (20, 5).
                double deltaX = m_ClickPoint.X - point.X;
                double deltaY = m_ClickPoint.Y - point.Y;


                m_pBond[0].m_Center.x = (int)-deltaX;
                m_pBond[0].m_Center.y = (int)-deltaY;

                TransferScreen();

            }

            public void SetPolar(double dRot, double dInc)
            {
                // Angles are taken as given, in radians, without the limits TurnPolar applies.
                this.ViewPolar.rotation = dRot;
                this.ViewPolar.inclination = dInc;

                m_pThreeD.PolarToVertex(ViewPolar, ref this.m_ViewVertex);

                // 3Dを動かした変化を画面のポイントデータに反映させる
                TransferScreen();
            }

            /// <summary>
            /// 視点位置の取得
            /// </summary>
            public void SetViewPolar()
            {
                m_OldViewPolar.r = ViewPolar.r;
                m_OldViewPolar.rotation = ViewPolar.rotation;
                m_OldViewPolar.inclination = ViewPolar.inclination;
            }
        }

        public class clsThreeD
        {
            /// <summary>
            /// Angle limits in radians. TurnPolar applies a pair only when its Max value is above
            /// -2π, so a lower Max turns that limit off.
            /// </summary>
            public Double MaxRot { get; private set; }
            public Double MinRot { get; private set; }
            public Double MaxInc { get; private set; }
            public Double MinInc { get; private set; }

            public clsThreeD(double dMaxRot, double dMinRot, double dMaxInc, double dMinInc)
            {
                MaxRot = dMaxRot;
                MinRot = dMinRot;
                MaxInc = dMaxInc;
                MinInc = dMinInc;
            }

            /// <summary>
            /// 座標の変換
            /// </summary>
            /// <param name="ViewPolar">視点極座標</param>
            /// <param name="pVertex">座標</param>
            public void TransferScreen(Polar ViewPolar, ref Vertex pVertex)
            {
                // The rows are the screen x axis, the screen y axis and the direction from the eye
                // toward the origin, each of unit length for any angles.
                double[,] matrix = new double[3, 3];

                matrix[0, 0] = -Math.Sin(ViewPolar.rotation);
                matrix[0, 1] = Math.Cos(ViewPolar.rotation);
                matrix[0, 2] = 0;
                matrix[1, 0] = -Math.Sin(ViewPolar.inclination) * Math.Cos(ViewPolar.rotation);
                matrix[1, 1] = -Math.Sin(ViewPolar.inclination) * Math.Sin(ViewPolar.rotation);
                matrix[1, 2] = Math.Cos(ViewPolar.inclination);
                matrix[2, 0] = -Math.Cos(ViewPolar.inclination) * Math.Cos(ViewPolar.rotation);
                matrix[2, 1] = -Math.Cos(ViewPolar.inclination) * Math.Sin(ViewPolar.rotation);
                matrix[2, 2] = -Math.Sin(ViewPolar.inclination);

                TransferVertex(matrix, ViewPolar, ref pVertex);
            }

            /// <summary>
            /// 頂点と変換マトリクスから取得した画面位置を取得
            /// 画面位置の登録
            /// </summary>
            /// <param name="matrix">回転 x 傾き計算用マトリックス</param>
            /// <param name="ViewPolar">視点極座標</param>
            /// <param name="pVertex">回転座標</param>
            public void TransferVertex(double[,] matrix, Polar ViewPolar, ref Vertex pVertex)
            {
                double orgx, orgy, orgz;
                Vertex pVertex2 = new Vertex();

                //視点の位置
                PolarToVertex(ViewPolar, ref pVertex2);

                // Projects the vertex, taken relative to the eye, onto those three axes; orgz is
                // its depth in front of the eye.
                orgx = matrix[0, 0] * (pVertex.x - pVertex2.x) + matrix[0, 1] * (pVertex.y - pVertex2.y) + matrix[0, 2] * (pVertex.z - pVertex2.z);
                orgy = matrix[1, 0] * (pVertex.x - pVertex2.x) + matrix[1, 1] * (pVertex.y - pVertex2.y) + matrix[1, 2] * (pVertex.z - pVertex2.z);
                orgz = matrix[2, 0] * (pVertex.x - pVertex2.x) + matrix[2, 1] * (pVertex.y - pVertex2.y) + matrix[2, 2] * (pVertex.z - pVertex2.z);

                //画面に表示する位置
                orgz /= 300;
                // Perspective divide, with depth scaled down by 300, then truncated to int. With r
                // 800 and both angles 0, corner (50, 50, 50) is 750 deep, so orgz is 2.5 and it
                // lands at (55, 55). Because GDI y grows downward, larger z shows lower on screen.
                pVertex.point.X = (int)(RUBIC_X + (orgx / orgz));
                pVertex.point.Y = (int)(RUBIC_Y + (orgy / orgz));
            }

            /// <summary>
            /// 座標の極座標値を座標値に変換
            /// </summary>
            /// <param name="polar">極座標</param>
            /// <param name="pVertex">座標</param>
            public void PolarToVertex(Polar polar, ref Vertex pVertex)
            {
                // Replaces the caller's object with a new Vertex, and coordinates are truncated to
                // int. For example, r 800 at rotation 0.1 and inclination 0 gives (796, 79, 0).
                pVertex = new Vertex();
                pVertex.x = (int)(polar.r * Math.Cos(polar.inclination) * Math.Cos(polar.rotation));
                pVertex.y = (int)(polar.r * Math.Cos(polar.inclination) * Math.Sin(polar.rotation));
                pVertex.z = (int)(polar.r * Math.Sin(polar.inclination));
            }

            /// <summary>
            /// 極座標の回転
            /// </summary>
            /// <param name="new_polar">新しい極座標</param>
            /// <param name="old_polar">元の極座標</param>
            /// <param name="dRotation">回転角の変化量</param>
            /// <param name="dInclination">傾き角の変化量</param>
            public void TurnPolar(ref Polar new_polar, Polar old_polar, double dRotation, double dInclination)
            {
                // old_polar is the view at the press and stays as it is; only new_polar is limited
                // below.
                new_polar.rotation = old_polar.rotation + dRotation;
                new_polar.inclination = old_polar.inclination + dInclination;

                // Only Max is compared with -2π, and Min is checked only when Max turns the limit
                // on. For example, an old rotation of 0.5 plus 0.2, with MaxRot 0.6, gives 0.6.
                if (this.MaxRot > -2 * Math.PI)
                {
                    if (new_polar.rotation > this.MaxRot)
                    {
                        new_polar.rotation = this.MaxRot;
                    }
                    else if (new_polar.rotation < this.MinRot)
                    {
                        new_polar.rotation = this.MinRot;
                    }
                }
                // Inclination is limited the same way, gated on MaxInc alone.
                if (this.MaxInc > -2 * Math.PI)
                {
                    if (new_polar.inclination > this.MaxInc)
                    {
                        new_polar.inclination = this.MaxInc;
                    }
                    else if (new_polar.inclination < this.MinInc)
                    {
                        new_polar.inclination = this.MinInc;
                    }
                }

            }
        }
        #endregion // ビュー処理
    }
}
