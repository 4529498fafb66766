/*
 * Draws a rotatable 3D scatter plot inside a WinForms user control using Managed Direct3D. A
 * TranslationRealData turns point data into colored vertices, which are drawn as a point list
 * inside a centered box of axis lines with extruded text labels. InitializeGraphics must run
 * first: it creates the device, the vertex buffers, the label meshes and a slider dialog, and
 * hooks Application.Idle, after which Render runs on every idle pass and on every Paint message.
 * The camera's rotation can come from the two sliders, from mouse messages passed on by WndProc,
 * or from an optional timer. Default-pool buffers, meshes, sprite and font are released on
 * DeviceLost and rebuilt on DeviceReset, and a resize resets the device to the new client size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Quavito.Hematology.CustomControls.Common;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using Device = Microsoft.DirectX.Direct3D.Device;
using Font = Microsoft.DirectX.Direct3D.Font;
using Point = System.Drawing.Point;
using CustomVertex = Microsoft.DirectX.Direct3D.CustomVertex;
using System.ComponentModel;

namespace Quavito.Hematology.CustomControls
{
    /// <summary>
    /// XHD 3D 图
    /// </summary>
    public class XHD3DPicBox : UserControl, IVntGraph3D
    {
        /// <summary>
        /// 滑块H id
        /// </summary>
        private readonly int sliderH;
        /// <summary>
        /// 滑块V id
        /// </summary>
        private readonly int sliderV;
        /// <summary>
        /// 滑块H v 的宽度
        /// </summary>
        private readonly int sliderWidth;
        /// <summary>
        /// 观察窗口旋转信息
        /// </summary>
        private ModelViewerCamera modelCamera = new ModelViewerCamera();
        /// <summary>
        /// 旋转世界坐标
        /// </summary>
        private Matrix worldCenter;
        /// <summary>
        /// 显示设备
        /// </summary>
        private Device directxDevice;
        /// <summary>
        /// 设备掉了
        /// </summary>
        private bool isDeviceLost;
        /// <summary>
        /// 自定义 gui 绘制实例
        /// </summary>
        private Dialog directxUIDlg;
        /// <summary>
        /// 滑块最大值
        /// </summary>
        private int maxSliderRange;
        /// <summary>
        /// 上次 H 滑块的值
        /// </summary>
        private int lastHValue;
        /// <summary>
        /// 上次V滑块值
        /// </summary>
        private int lastVValue;
        /// <summary>
        /// 滑块隐藏状态
        /// </summary>
        private bool isDlgControlVisible;
        /// <summary>
        /// 使用的字体
        /// </summary>
        private System.Drawing.Font currentFont;
        /// <summary>
        /// 顶点缓存
        /// </summary>
        private CustomVertex.PositionColored[] scatterVertBuf = null;
        /// <summary>
        /// 指定的顶点缓存
        /// </summary>
        private VertexBuffer scatterPointList;
        /// <summary>
        /// 数据绘制接口
        /// </summary>
        private TranslationRealData transInterface;
        /// <summary>
        /// 世界坐标位置
        /// </summary>
        private Vector3 vecViewPos = new Vector3(0, 0, -12);
        /// <summary>
        /// 是否暂停绘制图
        /// </summary>
        private bool isStopRender;
        /// <summary>
        /// DirectX 设置
        /// </summary>
        private XHD3DSetting dirctSetting;
        /// <summary>
        /// 坐标缓存
        /// </summary>
        private CustomVertex.PositionColored[] coordinateBuffer;
        /// <summary>
        /// 坐标顶点数据
        /// </summary>
        private VertexBuffer coordinateVertexBuffer;
        /// <summary>
        /// 文本绘制
        /// </summary>
        private Sprite textSprite;
        /// <summary>
        /// Graphic3D 用的字体
        /// </summary>
        private Microsoft.DirectX.Direct3D.Font statsFont;
        /// <summary>
        /// 是否显示文本
        /// </summary>
        private bool showHitText;
        /// <summary>
        /// 是否自动旋转
        /// </summary>
        private bool autoRotary;
        /// <summary>
        /// 计时器
        /// </summary>
        private System.Windows.Forms.Timer timmer;
        /// <summary>
        /// 刻度缓存
        /// </summary>
        private Dictionary<string, Microsoft.DirectX.Direct3D.Mesh> meshScale;
        /// <summary>
        /// 初始点
        /// </summary>
        private Mesh meshOrgPoint;
        /// <summary>
        /// X的名字
        /// </summary>
        private Mesh meshNameX;
        /// <summary>
        /// Y的名字
        /// </summary>
        private Mesh meshNameY;
        /// <summary>
        /// Z的名字
        /// </summary>
        private Mesh meshNameZ;
        /// <summary>
        /// X 坐标上的信息
        /// </summary>
        private CoordinateLineInfo coordXLine;
        /// <summary>
        /// Y 坐标上的信息
        /// </summary>
        private CoordinateLineInfo coordYLine;
        /// <summary>
        /// Z 坐标上的信息
        /// </summary>
        private CoordinateLineInfo coordZLine;
        /// <summary>
        /// 坐标刻度显示信息
        /// </summary>
        private TextDrawInfo scalesDrawInfo;
        /// <summary>
        /// 坐标名称显示信息
        /// </summary>
        private TextDrawInfo coordLineNameDrawInfo;
        /// <summary>
        /// 表型类型
        /// </summary>
        private DataName scatterType;

        /// <summary>
        /// Initializes a new instance of the <see cref="XHD3DPicBox"/> class.
        /// </summary>
        public XHD3DPicBox()
        {
            // The constructor only prepares settings and axis descriptions; no Direct3D object
            // exists until InitializeGraphics, which is why Render, Save and OnSizeChanged return
            // early while the device is null.
            directxDevice = null;
            // Translating by the negated zero vector gives the identity matrix, so worldCenter
            // leaves the camera world matrix unchanged when SetupCamera multiplies them.
            worldCenter = Matrix.Translation(-new Vector3(0, 0, 0));
            sliderWidth = 16;
            scalesDrawInfo = new TextDrawInfo(0.3f, 0.4f, 0.4f);
            coordLineNameDrawInfo = new TextDrawInfo(0.3f, 0.4f, 0.4f);
            currentFont = new System.Drawing.Font("Microsoft YaHei", 5.25f, FontStyle.Italic, GraphicsUnit.Point, 0);
            // OnSizeChanged writes back-buffer sizes into this clone's PresentParam rather than
            // into XHD3DSetting.Instance directly.
            dirctSetting = XHD3DSetting.Instance.Clone();
            meshScale = new Dictionary<string, Mesh>();
            // These default names FS, SS and FL stay in effect for any scatter type that the
            // switch in InitMeshScales does not list.
            coordXLine = new CoordinateLineInfo("FS");
            coordXLine.LineColor = Color.Yellow;
            coordYLine = new CoordinateLineInfo("SS");
            coordYLine.LineColor = Color.Red;
            coordZLine = new CoordinateLineInfo("FL");
            coordZLine.LineColor = Color.Green;

            BackColor = Color.Black;
            // Slider ids 1 and 2 are the keys under which InitControls adds the sliders and by
            // which GetControl and GetSlider find them later.
            sliderH = 1;
            sliderV = 2;
            // A range of 360 makes one slider step equal one degree of rotation in SH_ValueChanged
            // and SV_ValueChanged.
            maxSliderRange = 360;
            isDlgControlVisible = true;
            DoubleBuffered = true;
        }

        /// <summary>
        /// Gets the 3 D device.
        /// </summary>
        /// <value>The 3 D device.</value>
        public Device Graphic3DDevice
        {
            // Null until InitializeGraphics, and set back to null by Dispose.
            get
            { return directxDevice; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show diff text].
        /// </summary>
        /// <value><c>true</c> if [show diff text]; otherwise, <c>false</c>.</value>
        [Description("是否显示细胞分类名")]
        public bool ShowDiffText
        {
            get
            { return showHitText; }
            // Render reads this flag every frame; when it is true, DrawCellText labels the pixel
            // under the cursor.
            set
            { showHitText = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [auto rotary].
        /// </summary>
        /// <value><c>true</c> if [auto rotary]; otherwise, <c>false</c>.</value>
        [Description("是否自动旋转")]
        public bool AutoRotary
        {
            get
            { return autoRotary; }
            // Setting this directly only changes the flag that Timmer_Tick checks. It neither
            // creates nor stops the timer, and setting it to true stops StartRolate from creating
            // one.
            set
            { autoRotary = value; }
        }

        /// <summary>
        /// Gets or sets the scale text draw info.
        /// </summary>
        /// <value>The scale text draw info.</value>
        [Description("坐标刻度值绘制细节")]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TextDrawInfo ScaleTextDrawInfo
        {
            get
            { return scalesDrawInfo; }
            // Only OffsetDown is read from this object, when the three label draws compute their
            // base position; a null value would make those draws throw on every frame.
            set
            { scalesDrawInfo = value; }
        }

        /// <summary>
        /// Gets or sets the coordinate text offset info.
        /// </summary>
        /// <value>The coordinate text offset info.</value>
        [Description("坐标名称绘制细节")]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TextDrawInfo CoordLineNameDrawInfo
        {
            get
            { return coordLineNameDrawInfo; }
            // OffsetLeft, OffsetDown and Zoom are read on every frame by the three label draws, so
            // a change takes effect on the next Render without rebuilding anything.
            set
            { coordLineNameDrawInfo = value; }
        }

        /// <summary>
        /// Gets or sets the X line.
        /// </summary>
        /// <value>The X line.</value>
        [Description("X 坐标信息")]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CoordinateLineInfo XLine
        {
            get
            { return coordXLine; }
            set
            {
                // Null is rejected because the drawing code reads XLine on every frame. A new
                // Length reaches the axis lines only when BuildCoordinateBuffer runs, which is
                // once in InitializeGraphics, while the label and box translations read it on each
                // frame.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                coordXLine = value;
            }
        }

        /// <summary>
        /// Gets or sets the Y line.
        /// </summary>
        /// <value>The Y line.</value>
        [Description("Y 坐标信息")]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CoordinateLineInfo YLine
        {
            get
            { return coordYLine; }
            set
            {
                // Same rule as XLine: Length feeds both the coordinate buffer and the per-frame
                // translations.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                coordYLine = value;
            }
        }

        /// <summary>
        /// Gets or sets the Z line.
        /// </summary>
        /// <value>The Z line.</value>
        [Description("Z 坐标信息")]
        [NotifyParentProperty(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CoordinateLineInfo ZLine
        {
            get
            { return coordZLine; }
            set
            {
                // Same rule as XLine; ZLine.Length also sets the depth of the box and the position
                // of the Z label.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                coordZLine = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is slider visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is slider visible; otherwise, <c>false</c>.
        /// </value>
        [Description("滑块控件是否可见")]
        public bool IsSliderVisible
        {
            get
            { return isDlgControlVisible; }
            set
            {
                // Before InitializeGraphics the dialog is null, so SetControlVisible does nothing;
                // InitControls applies the stored flag once the sliders exist.
                isDlgControlVisible = value;
                //控制 ui 控件可见性
                SetControlVisible(isDlgControlVisible);
            }
        }

        /// <summary>
        /// Determines whether this instance [use hardware].
        /// </summary>
        /// <returns>
        /// <c>true</c> 如果硬件可用; 否则，<c>false</c>.
        /// </returns>
        public bool CanUseHardware()
        {
            // Delegates to this control's own clone of the settings.
            return dirctSetting.CanUseHardware();
        }

        /// <summary>
        /// 初始化 3D 绘图环境
        /// </summary>
        /// <param name="trans">数据变换</param>
        /// <param name="initScatterType">初始表型类型</param>
        public void InitializeGraphics(TranslationRealData trans, DataName initScatterType)
        {
            // scatterType must be set before InitMeshScales, which picks the axis names from it.
            scatterType = initScatterType;

            #region 初始化摄影机信息
            // Turned off before the device is constructed. Release and rebuild of resources are
            // instead driven by the DeviceLost and DeviceReset handlers hooked below.
            Device.IsUsingEventHandlers = false;
            // The camera is set up before the device so its projection uses the current control
            // size; InitCamera does not touch the device.
            InitCamera();
            //创建绘图设备
            directxDevice = new Device(0, dirctSetting.DeviceType, this,
                        dirctSetting.BehaviorFlags, dirctSetting.PresentParam);
            #endregion
            // Without a translator, RenderScatter ignores incoming data and the plot stays empty.
            transInterface = trans;

            // The coordinate array must exist before CreateVertexBufferCoordLine, which sizes the
            // vertex buffer from its length.
            BuildCoordinateBuffer();
            InitMeshScales(Graphic3DDevice);

            //创建对话框对象
            directxUIDlg = new Dialog(this);
            // The dialog's device resources are created and reset before InitControls adds sliders
            // to it.
            directxUIDlg.DlgResourceManager.OnCreateDevice(Graphic3DDevice);
            directxUIDlg.DlgResourceManager.OnResetDevice(Graphic3DDevice);

            #region 初始化控件
            InitControls();
            #endregion

            // On a first call scatterVertBuf is still null, because RenderScatter only fills it
            // once transInterface is set, so no point buffer is created yet.
            CreateVertexBufferCoordLine();
            CreateVertexBufferPointList();

            #region 添加事件
            // DeviceLost releases the default-pool objects, DeviceReset recreates them, and
            // Disposing lets the dialog free its device-bound resources.
            Graphic3DDevice.DeviceReset += new EventHandler(Device_DeviceReset);
            Graphic3DDevice.DeviceLost += new EventHandler(Device_DeviceLost);
            Graphic3DDevice.Disposing += new EventHandler(Device_Disposing);
            #endregion

            // Parent.Font is read here and again in Device_DeviceReset, so the control must have a
            // parent before InitializeGraphics or this line throws.
            statsFont = new Font(Graphic3DDevice, Parent.Font);
            textSprite = new Sprite(Graphic3DDevice);

            // Frames are driven by Application.Idle, and the direct call draws the first frame at
            // once; OnHandleDestroyed removes this handler again.
            Application.Idle += new EventHandler(Application_Idle);
            Application_Idle(this, EventArgs.Empty);
        }

        /// <summary>
        /// 画图
        /// </summary>
        /// <param name="dataBuffer">数据缓存</param>
        /// <param name="renderScatterType">分类图的类型，取决于数据计算模块</param>
        public void RenderScatter(ScatterData[] dataBuffer, DataName renderScatterType, CellType[] filterCells, CellType[] grayCells)
        {
            // The type is stored even without a translator, but the axis names only change when
            // InitMeshScales runs, which is at initialization or after a device reset.
            scatterType = renderScatterType;

            SuspendLayout();
            // Without a translator nothing is converted, and the previous points stay as they
            // were.
            if (transInterface != null)
            {
                if (dataBuffer != null)//有数据时
                {
                    // The translator turns the samples into colored vertices using the filter and
                    // gray cell lists, and the point buffer is then rebuilt to the new vertex
                    // count.
                    scatterVertBuf = transInterface.TranslateToVectors(dataBuffer, renderScatterType, filterCells, grayCells);
                    CreateVertexBufferPointList();
                }
                else//没有数据时
                {
                    // With null data the array is cleared. CreateVertexBufferPointList then skips
                    // creation, and Render skips the point pass because the array is null, so the
                    // old buffer stays in place but is not drawn.
                    scatterVertBuf = null;
                    CreateVertexBufferPointList();
                }
            }
            ResumeLayout();
        }

        /// <summary>
        /// 重新设置图，所有参数返回默认
        /// </summary>
        public void ResetPic()
        {
            // The sliders are set back to zero only when the dialog exists; before
            // InitializeGraphics, only the fields and the camera are reset.
            if (directxUIDlg != null)
            {
                Slider slider = directxUIDlg.GetControl(sliderH) as Slider;
                slider.Value = 0;

                SliderH sliderV = directxUIDlg.GetControl(this.sliderV) as SliderH;
                sliderV.Value = 0;
            }

            // The last values are cleared so that the next slider change measures its angle from
            // zero.
            lastHValue = 0;
            lastVValue = 0;
            StopRolate();
            //隐藏文本
            ShowDiffText = false;

            // Resetting the camera and rerunning InitCamera restores radius, projection and view
            // from vecViewPos. This undoes any rotation from the sliders, the mouse or the timer.
            this.modelCamera.Reset();
            this.InitCamera();
        }

        /// <summary>
        /// 保存图片
        /// </summary>
        public void Save(string fileName)
        {
            // Does nothing before InitializeGraphics. The file is a BMP of back buffer 0 as it
            // stands at the call, and the surface is released in finally even if saving throws.
            if (Graphic3DDevice != null)
            {
                Surface s = null;
                try
                {
                    s = Graphic3DDevice.GetBackBuffer(0, 0, BackBufferType.Mono);
                    SurfaceLoader.Save(fileName, ImageFileFormat.Bmp, s);
                }
                finally
                {
                    if (s != null)
                    {
                        s.Dispose(); s = null;
                    }
                }
            }
        }

        /// <summary>
        /// 暂停渲染
        /// </summary>
        public void SuspendRender()
        {
            // Render checks this flag before anything else, so while it is set neither drawing nor
            // device-loss recovery takes place.
            isStopRender = true;
        }

        /// <summary>
        /// 继续渲染
        /// </summary>
        public void ResumeRender()
        {
            // OnSizeChanged also calls this after a successful reset, so a suspension set by the
            // caller ends at the next resize.
            isStopRender = false;
        }

        /// <summary>
        /// 开始自动转动
        /// </summary>
        public void StartRolate()
        {
            // The guard keeps a second call from creating a second timer. At 100 ms per tick and
            // 0.01 rad per tick the plot turns 0.1 rad per second, about one full turn every 63
            // seconds.
            if (!AutoRotary)
            {
                timmer = new System.Windows.Forms.Timer();
                timmer.Tick += new EventHandler(Timmer_Tick);
                autoRotary = true;
                timmer.Interval = 100;
                timmer.Start();
            }
        }

        /// <summary>
        /// 停止自动转动
        /// </summary>
        public void StopRolate()
        {
            if (timmer != null)
            {
                // Unsubscribing with a new delegate works because delegates for the same method
                // and target compare equal. AutoRotary is cleared even when no timer existed, such
                // as when it was only set through the property.
                timmer.Tick -= new EventHandler(Timmer_Tick);
                timmer.Stop(); timmer.Dispose(); timmer = null;
            }
            AutoRotary = false;
        }

        /// <summary>
        /// 根据给定的角度，旋转图
        /// </summary>
        /// <param name="angle">角度值</param>
        /// <param name="forward">旋转方向</param>
        public void RotateX(int angle, bool forward)
        {
            // RotateX acts only by changing the Value of the vertical slider; SV_ValueChanged is
            // the code that turns slider values into rotation about X, at one degree per step.
            // directxUIDlg is null before InitializeGraphics, so this must not be called earlier.
            Slider slider = directxUIDlg.GetSlider(sliderV);
            if (forward)
            {
                slider.Value = slider.Value + angle;
            }
            else
            {
                slider.Value = slider.Value - angle;
            }
        }

        /// <summary>
        /// 根据给定的角度，旋转图
        /// </summary>
        /// <param name="angle">角度值</param>
        /// <param name="forward">旋转方向</param>
        public void RotateY(int angle, bool forward)
        {
            // Mirrors RotateX on the horizontal slider, whose handler SH_ValueChanged rotates
            // about Y.
            Slider slider = directxUIDlg.GetSlider(sliderH);
            if (forward)
            {
                slider.Value = slider.Value + angle;
            }
            else
            {
                slider.Value = slider.Value - angle;
            }
        }

        /// <summary>
        /// 设置大小改变时处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(EventArgs e)
        {
            //根据当前大小设置摄像机参数
            modelCamera.SetWindow(Width, Height);

            // The camera window size is updated even before a device exists. Default-pool objects
            // have to be released before a device Reset and rebuilt after it, which is the work of
            // the DeviceLost and DeviceReset handlers.
            if (Graphic3DDevice != null)
            {
                // A zero width or height suspends rendering until a later resize with a positive
                // size resets the device and resumes it.
                if (ClientSize.Height > 0 && ClientSize.Width > 0)
                {
                    // Example: a 400×300 client area gives a 400×300 back buffer, and InitCamera
                    // recomputes the aspect as 400/300 ≈ 1.33 before Reset.
                    dirctSetting.PresentParam.BackBufferWidth = ClientSize.Width;
                    dirctSetting.PresentParam.BackBufferHeight = ClientSize.Height;
                    try
                    {
                        InitCamera();
                        Graphic3DDevice.Reset(dirctSetting.PresentParam);
                        ResumeRender();
                    }
                    catch (DeviceLostException)
                    {
                        // If the device is lost during Reset, the recovery path in Render tries
                        // the reset again on later frames.
                        isDeviceLost = true;
                    }
                }
                else
                {
                    SuspendRender();
                }
            }
        }

        /// <summary>
        /// 处理消息
        /// </summary>
        /// <param name="m"></param>
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            // The base handler runs first. Paint then triggers a frame, and any other message goes
            // first to the dialog and reaches the camera's mouse handling only when MessageProc
            // returns false. Before InitializeGraphics, the camera receives every message.
            base.WndProc(ref m);
            NativeMethods.WindowMessage msg = (NativeMethods.WindowMessage)m.Msg;

            if (msg == NativeMethods.WindowMessage.Paint)
            {
                Render();
            }
            else
            {
                bool chainMsg = false;
                if (directxUIDlg != null)
                {
                    chainMsg = directxUIDlg.MessageProc(m.HWnd, msg, m.WParam, m.LParam);
                }

                if (!chainMsg)
                {
                    modelCamera.HandleMessages(Handle, msg, m.WParam, m.LParam);
                }
            }
        }

        /// <summary>
        /// 控件句柄销毁时释放设备与计时器
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            //销毁设备
            base.OnHandleDestroyed(e);
            // The device was created on this control's window, so it is disposed when the handle
            // goes away, and the Idle handler is removed so that Render is no longer called.
            if (Graphic3DDevice != null)
            {
                Graphic3DDevice.Dispose();
            }

            if (timmer != null)
            {
                timmer.Dispose();
                timmer = null;
            }

            Application.Idle -= new EventHandler(Application_Idle);
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The device is disposed whether or not disposing is true, and the field is nulled so
            // Render and Save stop. The other DirectX objects and the font are released only on
            // explicit disposal.
            base.Dispose(disposing);
            if (Graphic3DDevice != null)
            {
                Graphic3DDevice.Dispose();
                directxDevice = null;
            }

            if (disposing)
            {
                if (directxUIDlg != null)
                {
                    directxUIDlg.Dispose();
                    directxUIDlg = null;
                }

                if (currentFont != null)
                {
                    currentFont.Dispose();
                    currentFont = null;
                }

                if (scatterPointList != null)
                {
                    scatterPointList.Dispose();
                    scatterPointList = null;
                }

                if (coordinateVertexBuffer != null)
                {
                    coordinateVertexBuffer.Dispose();
                    coordinateVertexBuffer = null;
                }

                if (textSprite != null)
                {
                    textSprite.Dispose();
                    textSprite = null;
                }

                if (statsFont != null)
                {
                    statsFont.Dispose();
                    statsFont = null;
                }

                if (meshNameX != null)
                {
                    meshNameX.Dispose(); meshNameX = null;
                }

                if (meshNameY != null)
                {
                    meshNameY.Dispose(); meshNameY = null;
                }

                if (meshNameZ != null)
                {
                    meshNameZ.Dispose(); meshNameZ = null;
                }
                if (meshOrgPoint != null)
                {
                    meshOrgPoint.Dispose(); meshOrgPoint = null;
                }
            }
        }

        /// <summary>
        /// 当应用程序没有其他消息要处理时发生
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Application_Idle(object sender, EventArgs e)
        {
            // Runs whenever the message queue empties; Render does its own checks for a missing
            // device, a suspension or a lost device.
            Render();
        }

        /// <summary>
        /// 计时器
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Timmer_Tick(object sender, EventArgs e)
        {
            // Each tick passes an incremental rotation of -0.01 rad about Y to SetRolation, the
            // same call the sliders use.
            if (AutoRotary)
            {
                Matrix m = Matrix.RotationY(-0.01f);
                modelCamera.SetRolation(m);
            }
        }

        /// <summary>
        /// 设备掉了
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Device_DeviceLost(object sender, EventArgs e)
        {
            //释放所有托管资源
            if (coordinateVertexBuffer != null)
            {
                // These vertex buffers live in Pool.Default, which Direct3D requires to be
                // released before a device reset; nulling them lets the create methods build new
                // ones in Device_DeviceReset.
                coordinateVertexBuffer.Dispose();
                coordinateVertexBuffer = null;
            }

            if (scatterPointList != null)
            {
                scatterPointList.Dispose();
                scatterPointList = null;
            }

            if (textSprite != null)
            {
                textSprite.Dispose();
                textSprite = null;
            }

            if (statsFont != null)
            {
                statsFont.Dispose();
                statsFont = null;
            }

            // The text meshes are released as well, and InitMeshScales builds them again on reset.
            DisposeFontMesh();

            // directxUIDlg is not checked for null here; this handler is hooked only after
            // InitializeGraphics has created the dialog.
            directxUIDlg.DlgResourceManager.OnLostDevice();
        }

        /// <summary>
        /// 与设备的连接重置
        /// </summary>
        /// <param name="sender">发送对象</param>
        /// <param name="e">事件参数</param>
        private void Device_DeviceReset(object sender, EventArgs e)
        {
            // Rebuilds what Device_DeviceLost released. CreateVertexBufferCoordLine finds a null
            // buffer and refills it from coordinateBuffer, the point buffer returns only if points
            // exist, and InitMeshScales also refreshes the axis names from the current
            // scatterType.
            CreateVertexBufferCoordLine();
            CreateVertexBufferPointList();
            InitMeshScales(Graphic3DDevice);

            directxUIDlg.DlgResourceManager.OnResetDevice(Graphic3DDevice);

            // The resize that led to the reset may have changed the control size, so slider
            // positions and sizes are recomputed.
            ResetControls();

            textSprite = new Sprite(this.Graphic3DDevice);
            statsFont = new Microsoft.DirectX.Direct3D.Font(Graphic3DDevice, Parent.Font);
        }

        /// <summary>
        /// 释放设备资源
        /// </summary>
        /// <param name="sender">发送对象</param>
        /// <param name="e">事件参数</param>
        private void Device_Disposing(object sender, EventArgs e)
        {
            // Runs when the device is disposed, from OnHandleDestroyed or Dispose, and lets the
            // dialog release the resources it created for that device.
            if (directxUIDlg != null)
            {
                directxUIDlg.DlgResourceManager.OnDestroyDevice();
            }
        }

        /// <summary>
        /// 创建坐标顶点
        /// </summary>
        private void CreateVertexBufferCoordLine()
        {
            // The buffer is created only when it is null, so repeated calls keep the existing one.
            // After DeviceLost nulls it, the next call builds a new buffer of
            // coordinateBuffer.Length vertices, which is 24.
            if (coordinateVertexBuffer == null)
            {
                coordinateVertexBuffer = new VertexBuffer(typeof(CustomVertex.PositionColored),
                   coordinateBuffer.Length, Graphic3DDevice, Usage.None,
                    CustomVertex.PositionColored.Format, Pool.Default);

                // Created is subscribed and the handler is also called directly, so the vertices
                // are written now and again whenever the buffer raises Created.
                coordinateVertexBuffer.Created += OnVertexBufferCreated;
                OnVertexBufferCreated(coordinateVertexBuffer, null);
            }
        }

        /// <summary>
        /// 动态创建点图片顶点
        /// </summary>
        private void CreateVertexBufferPointList()
        {
            // Null or empty data leaves any existing buffer untouched. Otherwise the old buffer is
            // disposed and a new one is made to the exact vertex count; for example, 5000 points
            // give a 5000-vertex buffer.
            if (scatterVertBuf != null && scatterVertBuf.Length > 0)
            {
                if (scatterPointList != null)
                {
                    scatterPointList.Dispose();
                    scatterPointList = null;
                }

                scatterPointList = new VertexBuffer(typeof(CustomVertex.PositionColored), scatterVertBuf.Length,
                    Graphic3DDevice, Usage.Points,
                   CustomVertex.PositionColored.Format, Pool.Default);
                scatterPointList.Created += OnVertexBufferCreatePoint;
                OnVertexBufferCreatePoint(scatterPointList, null);
            }
        }

        /// <summary>
        /// 动态创建坐标顶点
        /// </summary>
        /// <param name="sender">发送对象</param>
        /// <param name="e">事件参数</param>
        private void OnVertexBufferCreated(object sender, EventArgs e)
        {
            // Casting a null sender yields null, which is ignored; otherwise the whole coordinate
            // array is copied in from offset 0.
            VertexBuffer vb = (VertexBuffer)sender;
            if (vb == null)
                return;
            vb.SetData(coordinateBuffer, 0, LockFlags.None);
        }

        /// <summary>
        /// 动态创建点图片顶点
        /// </summary>
        /// <param name="sender">发送对象</param>
        /// <param name="e">事件参数</param>
        private void OnVertexBufferCreatePoint(object sender, EventArgs e)
        {
            // scatterVertBuf is null after RenderScatter is given no data; in that case nothing is
            // copied.
            VertexBuffer vb = (VertexBuffer)sender;

            if (scatterVertBuf != null && vb != null)
			{
				vb.SetData(scatterVertBuf, 0, LockFlags.None);
            }
        }

        /// <summary>
        /// 初始化摄像机参数
        /// </summary>
        private void InitCamera()
        {
            // FOV is 45 degrees in radians, about 0.785. The orbit radius is |vecViewPos.Z| = 12,
            // with a minimum of 1 and float.MaxValue as the maximum.
            const float FOV = ((float)Math.PI / 180) * 45.0f;
            modelCamera.SetRadius(Math.Abs(vecViewPos.Z), 1.0f, System.Single.MaxValue);

            // Width / (float)Height is a float division, so a zero Height gives Infinity instead
            // of an exception, while 800×600 gives 1.33.
            double aspect = this.Width / (float)this.Height;
            modelCamera.SetButtonMasks(1, 8, 0);
            // The near plane at 0.1 and the far plane at 200 enclose the plot as seen from
            // distance 12.
            modelCamera.SetProjectionParameters(FOV, (float)aspect, 0.1f, 200.0f);
            // The eye sits at (0, 0, -12) looking at the origin, which is where DrawCoordinate
            // centers the box.
            modelCamera.SetViewParameters(vecViewPos, Vector3.Empty);
            modelCamera.SetWindow(this.Width, this.Height);
        }

        /// <summary>
        /// 初始用户界面对话框
        /// </summary>
        private void InitControls()
        {
            // Slider positions are computed from Width and Height with negative Y values. For a
            // 400×300 control, the horizontal slider gets (10, -300) and width 368, and the
            // vertical one gets (380, -290) and height 280; both are 16 thick.
            directxUIDlg.SetLocation(0, Height);

            const int X = 10;
            int Y = -Height;

            Slider hSlider;
            hSlider = directxUIDlg.AddSlider(sliderH, X, Y, Width - 32, sliderWidth, 0, maxSliderRange, 0, true);
            SliderH vSlider;
            vSlider = directxUIDlg.AddSliderH(sliderV, Width - 20, 10 - Height, sliderWidth, Height - 20, 0, maxSliderRange, 0, true);

            // Both sliders feed rotation through their handlers, and SetControlVisible then
            // applies the visibility that may have been stored before the dialog existed.
            hSlider.ValueChanged += new EventHandler(SH_ValueChanged);
            vSlider.ValueChanged += new EventHandler(SV_ValueChanged);
            SetControlVisible(isDlgControlVisible);
        }
        /// <summary>
        /// 重新设置控件
        /// </summary>
        private void ResetControls()
        {
            // Repeats the geometry of InitControls for the current size, writing 16 where
            // InitControls uses sliderWidth, so the two must be kept in step.
            if (directxUIDlg != null)
            {
                directxUIDlg.SetLocation(0, Height);
                directxUIDlg.GetControl(sliderH).SetLocation(10, -Height);
                directxUIDlg.GetControl(sliderH).SetSize(this.Width - 32, 16);

                directxUIDlg.GetControl(sliderV).SetLocation(Width - 20, 10 - Height);
                directxUIDlg.GetControl(sliderV).SetSize(16, Height - 20);
            }
        }

        /// <summary>
        /// 垂直划块改变事件
        /// </summary>
        /// <param name="sender">发送对象</param>
        /// <param name="e">事件参数</param>
        private void SV_ValueChanged(object sender, EventArgs e)
        {
            // Only the change since the last value is applied. Moving from 30 to 45 gives
            // 2π·15/360 = π/12 ≈ 0.2618 rad, and lastVValue becomes 45 so the next change starts
            // from there.
            SliderH slider = sender as SliderH;
            float angle = 2.0f * (float)Math.PI * (slider.Value - lastVValue) / maxSliderRange;
            lastVValue = slider.Value;
            // The negated angle goes to SetRolation as a rotation about X, so moving the slider
            // back by the same amount rotates the opposite way.
            Matrix m = Matrix.RotationX(-angle);
            modelCamera.SetRolation(m);
        }

        /// <summary>
        /// 水平划块改变事件
        /// </summary>
        /// <param name="sender">发送对象</param>
        /// <param name="e">事件参数</param>
        private void SH_ValueChanged(object sender, EventArgs e)
        {
            // Same scheme about Y: moving from 90 to 80 gives a delta of -10 and an angle of -π/18
            // ≈ -0.1745, so RotationY(0.1745) is applied.
            Slider slider = sender as Slider;
            float angle = 2.0f * (float)Math.PI * (slider.Value - lastHValue) / maxSliderRange;
            lastHValue = slider.Value;
            Matrix m = Matrix.RotationY(-angle);
            modelCamera.SetRolation(m);
        }

        /// <summary>
        /// 设置控件可见性
        /// </summary>
        /// <param name="visible">true 可见；否则，为 false</param>
        private void SetControlVisible(bool visible)
        {
            // Does nothing before InitializeGraphics; IsSliderVisible still stores the flag, and
            // InitControls applies it later.
            if (directxUIDlg != null)
            {
                directxUIDlg.GetControl(sliderH).IsVisible = visible;
                directxUIDlg.GetControl(sliderV).IsVisible = visible;
            }
        }

        /// <summary>
        /// 设置摄像机
        /// </summary>
        private void SetupCamera()
        {
            // FrameworkTimer is started on the first frame, so the first elapsed time is measured
            // from that start; the same elapsed time drives camera motion and dialog rendering.
            if (FrameworkTimer.IsStopped)
            {
                FrameworkTimer.Start();
            }

            double elapesdTime = FrameworkTimer.GetElapsedTime;
            modelCamera.FrameMove((float)elapesdTime);
            // Culling is off, so faces are drawn whichever way they turn as the plot rotates.
            // Lighting is off, so the PositionColored vertex colors appear unchanged.
            Graphic3DDevice.RenderState.CullMode = Cull.None;
            // Because worldCenter is the identity, this equals the camera's world matrix; Render
            // and DrawCoordinate overwrite World again for each object they draw.
            Graphic3DDevice.Transform.World = worldCenter * modelCamera.WorldMatrix;
            Graphic3DDevice.Transform.View = modelCamera.ViewMatrixCamera;
            Graphic3DDevice.Transform.Projection = modelCamera.ProjectionMatrix;

            //光照
            Graphic3DDevice.RenderState.Lighting = false;

            //抗锯齿
            if (dirctSetting.IsCanAntiAlias)
            {
                // When the settings report anti-aliasing, multisampling is switched off here
                // before the point pass, and Render switches it back on before the axes are drawn.
                Graphic3DDevice.RenderState.MultiSampleAntiAlias = false;
            }

            if (directxUIDlg != null)
            {
                // Dialog rendering happens here, after Clear and before the point and axis passes.
                directxUIDlg.OnRender((float)elapesdTime);
            }
        }

        /// <summary>
        /// 绘制图像
        /// </summary>
        private void Render()
        {
            // Order: return if there is no device or rendering is suspended, poll a lost device
            // for recovery, then clear, set up the camera and dialog, draw points, axes and the
            // optional cursor label, and finally Present.
            if (Graphic3DDevice == null)
            {
                return;
            }
            if (isStopRender)
            {
                return;
            }

            if (isDeviceLost)//设备错误
            {
                // When CheckCooperativeLevel fails with DeviceLostCode, the device cannot be reset
                // yet, so the thread sleeps 10 ms and the frame is skipped. Any other failure code
                // leads to Reset, which clears the flag.
                const int DeviceLostCode = -2005530520;
                int error;
                if (!Graphic3DDevice.CheckCooperativeLevel(out error))
                {
                    if (error == DeviceLostCode)
                    {
                        Thread.Sleep(10);
                    }
                    else
                    {
                        Graphic3DDevice.Reset(dirctSetting.PresentParam);
                        isDeviceLost = false;
                    }
                }
            }

            if (isDeviceLost)
            {
                return;
            }

            // Only the color target is cleared, to BackColor, which is black by default; no depth
            // clear is requested.
            Graphic3DDevice.Clear(ClearFlags.Target, BackColor, 1.0f, 0);
            SetupCamera();

            // The point pass runs only when vertices exist. Its World is the camera world without
            // the centering offset of the box, so the translator's coordinates are drawn as given.
            if (scatterVertBuf != null && scatterVertBuf.Length > 0)
            {
                Graphic3DDevice.BeginScene();

                Graphic3DDevice.VertexFormat = CustomVertex.PositionColored.Format;
                Graphic3DDevice.Transform.World = modelCamera.WorldMatrix;
                Graphic3DDevice.SetStreamSource(0, scatterPointList, 0);
                // For a PointList, the primitive count equals the vertex count, so each vertex
                // becomes one point.
                Graphic3DDevice.DrawPrimitives(PrimitiveType.PointList, 0, scatterVertBuf.Length);

                Graphic3DDevice.EndScene();
            }

            if (dirctSetting.IsCanAntiAlias)
            {
                Graphic3DDevice.RenderState.MultiSampleAntiAlias = true;
            }

            // Axes are drawn after the points. The label read-back then samples a back buffer that
            // already contains both.
            DrawCoordinate();

            if (ShowDiffText)
            {
                DrawCellText();
            }

            try
            {
                // A lost device at Present sets isDeviceLost, so the next Render enters the
                // recovery path.
                Graphic3DDevice.Present();
            }
            catch (DeviceLostException)
            {
                isDeviceLost = true;
            }
        }

        /// <summary>
        /// 绘制点文本
        /// </summary>
        private void DrawCellText()
        {
            // The back buffer is read before Present, so it holds this frame's drawing; using
            // disposes the surface even if reading throws.
            using (Surface surf = Graphic3DDevice.GetBackBuffer(0, 0, BackBufferType.Mono))
            {
                //获得光标的位置
                Point pt = Cursor.Position;
                // Cursor.Position is in screen coordinates; PointToClient maps it to the control,
                // which lines up with back-buffer pixels while the buffer has the client size set
                // in OnSizeChanged.
                pt = PointToClient(pt);

                SurfaceDescription surfDesc = surf.Description;
                // The sampled area leaves out sliderWidth pixels at the right and bottom; a
                // 400×300 buffer gives a 384×284 rectangle.
                Rectangle rect = new Rectangle(0, 0, surfDesc.Width - sliderWidth, surfDesc.Height - sliderWidth);
                int pitch;
                int color = 0;

                if (rect.Contains(pt))
                {
                    // A 4×4 area at the cursor is locked read-only, but only its first four bytes,
                    // the pixel under the cursor, are read and combined into an int in the
                    // machine's byte order.
                    GraphicsStream s = surf.LockRectangle(new Rectangle(pt, new Size(4, 4)), LockFlags.ReadOnly | LockFlags.NoDirtyUpdate, out pitch);
                    byte[] data = new byte[4];
                    s.Read(data, 0, data.Length);
                    color = BitConverter.ToInt32(data, 0);
                    surf.UnlockRectangle();

                    // The translator maps that color back to a cell type, whose name is drawn in
                    // white just below the cursor, offset by the cursor's height.
                    TextHelper txtHelper = new TextHelper(statsFont, textSprite, 30);

                    txtHelper.Begin();
                    txtHelper.SetInsertionPoint(pt.X, pt.Y + Cursor.Current.Size.Height);
                    txtHelper.SetForegroundColor(Color.White);
                    CellType type = transInterface.GetCellTypeFromColor(color);
                    txtHelper.DrawTextLine(type.ToString());
                    txtHelper.End();
                }
            }
        }

        /// <summary>
        /// 产生坐标缓存
        /// </summary>
        private void BuildCoordinateBuffer()
        {
            /*
             * 3 条坐标轴 + 9 条边框线，共 12 条线段
             * 每条线段 2 个顶点
             */
            const int VERTICE_COUNT = 12 * 2;

            //坐标轴起点与终点位置偏移
            const float L_Offset = 0.2f;

            // Vertices 0 to 5 are the three white axes from the origin, each 0.2 longer than its
            // Length, so with Length 5 the X axis runs from 0 to 5.2. Vertices 6 to 23 pair into
            // the nine gray edges of the box that do not lie on an axis.
            int lineCount;
            lineCount = VERTICE_COUNT;

            coordinateBuffer = new CustomVertex.PositionColored[lineCount];
            //x
            coordinateBuffer[0] = new CustomVertex.PositionColored(Vector3.Empty,
                Color.White.ToArgb());

            coordinateBuffer[1] = new CustomVertex.PositionColored(XLine.Length + L_Offset, 0, 0,
                Color.White.ToArgb());

            //y
            coordinateBuffer[2] = new CustomVertex.PositionColored(Vector3.Empty,
                Color.White.ToArgb());

            coordinateBuffer[3] = new CustomVertex.PositionColored(0, YLine.Length + L_Offset, 0,
                Color.White.ToArgb());

            //z
            coordinateBuffer[4] = new CustomVertex.PositionColored(Vector3.Empty,
               Color.White.ToArgb());

            coordinateBuffer[5] = new CustomVertex.PositionColored(0, 0, ZLine.Length + L_Offset,
                Color.White.ToArgb());

            // The gray pairs are (6,7), (8,9) and (10,11) along X, then (12,13), (14,15) and
            // (16,17) along Y, then (18,19), (20,21) and (22,23) along Z.
            coordinateBuffer[6] = new CustomVertex.PositionColored(0, YLine.Length, 0,
                Color.Gray.ToArgb());

            coordinateBuffer[7] = new CustomVertex.PositionColored(XLine.Length, YLine.Length, 0,
                Color.Gray.ToArgb());

            coordinateBuffer[8] = new CustomVertex.PositionColored(0, 0, ZLine.Length,
                Color.Gray.ToArgb());

            coordinateBuffer[9] = new CustomVertex.PositionColored(XLine.Length, 0, ZLine.Length,
                Color.Gray.ToArgb());

            coordinateBuffer[10] = new CustomVertex.PositionColored(0, YLine.Length, ZLine.Length,
                Color.Gray.ToArgb());

            coordinateBuffer[11] = new CustomVertex.PositionColored(XLine.Length, YLine.Length, ZLine.Length,
                Color.Gray.ToArgb());

            coordinateBuffer[12] = new CustomVertex.PositionColored(XLine.Length, 0, 0,
                Color.Gray.ToArgb());

            coordinateBuffer[13] = new CustomVertex.PositionColored(XLine.Length, YLine.Length, 0,
                Color.Gray.ToArgb());

            coordinateBuffer[14] = new CustomVertex.PositionColored(XLine.Length, 0, ZLine.Length,
                Color.Gray.ToArgb());

            coordinateBuffer[15] = new CustomVertex.PositionColored(XLine.Length, YLine.Length, ZLine.Length,
                Color.Gray.ToArgb());

            coordinateBuffer[16] = new CustomVertex.PositionColored(0, 0, ZLine.Length,
                Color.Gray.ToArgb());

            coordinateBuffer[17] = new CustomVertex.PositionColored(0, YLine.Length, ZLine.Length,
                Color.Gray.ToArgb());

            coordinateBuffer[18] = new CustomVertex.PositionColored(XLine.Length, 0, 0,
                Color.Gray.ToArgb());

            coordinateBuffer[19] = new CustomVertex.PositionColored(XLine.Length, 0, ZLine.Length,
                Color.Gray.ToArgb());

            coordinateBuffer[20] = new CustomVertex.PositionColored(XLine.Length, YLine.Length, 0,
                Color.Gray.ToArgb());

            coordinateBuffer[21] = new CustomVertex.PositionColored(XLine.Length, YLine.Length, ZLine.Length,
                Color.Gray.ToArgb());

            coordinateBuffer[22] = new CustomVertex.PositionColored(0, YLine.Length, 0,
                Color.Gray.ToArgb());

            coordinateBuffer[23] = new CustomVertex.PositionColored(0, YLine.Length, ZLine.Length,
                Color.Gray.ToArgb());
        }

        /// <summary>
        /// 绘制坐标轴
        /// </summary>
        private void DrawCoordinate()
        {
            //位置变换
            Device d = Graphic3DDevice;
            // Each pass below sits in its own BeginScene and EndScene pair.
            d.SetStreamSource(0, coordinateVertexBuffer, 0);

            d.BeginScene();

            Matrix translation;
            // Translating by minus half of each length centers the box on the origin the camera
            // looks at; lengths of 5 place it from -2.5 to 2.5. The camera world is multiplied on
            // the right, so rotation happens around that center.
            translation = Matrix.Translation(new Vector3(-XLine.Length / 2, -YLine.Length / 2, -ZLine.Length / 2));

            d.Transform.World = Matrix.Multiply(translation, modelCamera.WorldMatrix);
            d.VertexFormat = CustomVertex.PositionColored.Format;

            // Twelve LineList draws of one primitive each, starting at vertex 2i, consume the 24
            // vertices pairwise.
            for (int i = 0; i < 12; i++)
                d.DrawPrimitives(PrimitiveType.LineList, 2 * i, 1);

            d.EndScene();

            d.BeginScene();
            // The position is multiplied by 2.5 and the matrix is then scaled by 0.4. Because the
            // scaling follows the translation it also scales the offset, and 2.5 × 0.4 = 1.
            // Lengths of 5 give (-6.875, -6.875, -6.25) before scaling and (-2.75, -2.75, -2.5)
            // after it, with the "0" mesh at 0.4 size.
            Vector3 vec = new Vector3(-XLine.Length / 2 - 0.25f, -YLine.Length / 2 - 0.25f, -ZLine.Length / 2);
            vec *= 2.5f;
            translation = Matrix.Translation(vec);
            translation *= Matrix.Scaling(0.4f, 0.4f, 0.4f);
            d.Transform.World = Matrix.Multiply(translation, modelCamera.WorldMatrix);
            meshOrgPoint.DrawSubset(0);
            d.EndScene();

            d.BeginScene();
            DrawXScales();
            d.EndScene();
            d.BeginScene();
            DrawYScales();
            d.EndScene();
            d.BeginScene();
            DrawZScales();
            d.EndScene();
        }

        /// <summary>
        /// 绘制X上的刻度
        /// </summary>
        private void DrawXScales()
        {
            // The base point is the origin corner of the box, lowered by
            // ScaleTextDrawInfo.OffsetDown. The name goes at the X end, pulled back by OffsetLeft
            // and down by OffsetDown. Dividing by Zoom before scaling by Zoom cancels out, so Zoom
            // sets only the text size, not where the text lands.
            Vector3 vec = new Vector3(-XLine.Length / 2, -YLine.Length / 2 - ScaleTextDrawInfo.OffsetDown, -ZLine.Length / 2);
            Vector3 vecName = vec;
            vecName.X += XLine.Length - CoordLineNameDrawInfo.OffsetLeft;
            vecName.Y += -CoordLineNameDrawInfo.OffsetDown;
            vecName *= 1 / CoordLineNameDrawInfo.Zoom;
            Matrix translation = Matrix.Translation(vecName);
            translation *= Matrix.Scaling(CoordLineNameDrawInfo.Zoom, CoordLineNameDrawInfo.Zoom, CoordLineNameDrawInfo.Zoom);
            Graphic3DDevice.Transform.World = Matrix.Multiply(translation, modelCamera.WorldMatrix);
            meshNameX.DrawSubset(0);
        }

        /// <summary>
        /// 绘制Y上的刻度
        /// </summary>
        private void DrawYScales()
        {
            // Here the base point is moved left along X instead of down, and the name is placed at
            // the top of the Y axis, a further OffsetDown to the left.
            Vector3 vec = new Vector3(-XLine.Length / 2 - ScaleTextDrawInfo.OffsetDown, -YLine.Length / 2, -ZLine.Length / 2);
            Vector3 vecName = vec;
            vecName.Y += YLine.Length;
            vecName.X -= CoordLineNameDrawInfo.OffsetDown;
            vecName *= 1 / CoordLineNameDrawInfo.Zoom;
            Matrix translation = Matrix.Translation(vecName);
            translation *= Matrix.Scaling(CoordLineNameDrawInfo.Zoom, CoordLineNameDrawInfo.Zoom, CoordLineNameDrawInfo.Zoom);
            // The -90° Z rotation is multiplied in first, so the text turns about its own origin
            // before scaling and translation and runs along the Y axis.
            translation = Matrix.Multiply(Matrix.RotationZ(-(float)Math.PI / 2), translation);
            Graphic3DDevice.Transform.World = Matrix.Multiply(translation, modelCamera.WorldMatrix);
            meshNameY.DrawSubset(0);
        }

        /// <summary>
        /// 绘制Z上的刻度
        /// </summary>
        private void DrawZScales()
        {
            // Same base point as the X label; the name is placed at the far Z end and lowered by
            // OffsetDown.
            Vector3 vec = new Vector3(-XLine.Length / 2, -YLine.Length / 2 - ScaleTextDrawInfo.OffsetDown, -ZLine.Length / 2);
            Vector3 vecName = vec;
            vecName.Z += ZLine.Length;
            vecName.Y -= CoordLineNameDrawInfo.OffsetDown;
            vecName *= 1 / CoordLineNameDrawInfo.Zoom;
            Matrix translation = Matrix.Translation(vecName);
            translation *= Matrix.Scaling(CoordLineNameDrawInfo.Zoom, CoordLineNameDrawInfo.Zoom, CoordLineNameDrawInfo.Zoom);
            // The +90° Y rotation is applied first, so the text turns to run along the Z axis.
            translation = Matrix.Multiply(Matrix.RotationY((float)Math.PI / 2), translation);
            Graphic3DDevice.Transform.World = Matrix.Multiply(translation, modelCamera.WorldMatrix);
            meshNameZ.DrawSubset(0);
        }

        /// <summary>
        /// 初始化坐标刻度
        /// </summary>
        /// <param name="device">The device.</param>
        private void InitMeshScales(Device device)
        {
            // Old meshes are disposed first, so repeated calls on each device reset do not keep
            // the previous meshes alive.
            DisposeFontMesh();
            // Axis names follow the scatter type. A type that is not listed keeps the names
            // already set: FS, SS and FL from the constructor, or those of an earlier call.
            switch (scatterType)
            {
                case DataName.Baso:
                    coordXLine.Name = "SS";
                    coordYLine.Name = "FS";
                    coordZLine.Name = "FL";
                    break;
                case DataName.Diff:
                    coordXLine.Name = "SS";
                    coordYLine.Name = "FL";
                    coordZLine.Name = "FS";
                    break;
                case DataName.Ret:
                case DataName.Nrbc:
                case DataName.PltO:
                case DataName.RetExt:
                case DataName.Wnb:
                    coordXLine.Name = "FL";
                    coordYLine.Name = "FS";
                    coordZLine.Name = "SS";
                    break;
                case DataName.RbcVhf:
                    coordXLine.Name = "HC";
                    coordYLine.Name = "VOL";
                    coordZLine.Name = "FL";
                    break;
            }

            // TextFromFont builds extruded 3D text on this device with a deviation of 0.001 and an
            // extrusion depth of 0.05; the origin label is the literal "0".
            meshNameX = Mesh.TextFromFont(device, currentFont, XLine.Name, 0.001f, 0.05f);
            meshNameY = Mesh.TextFromFont(device, currentFont, YLine.Name, 0.001f, 0.05f);
            meshNameZ = Mesh.TextFromFont(device, currentFont, ZLine.Name, 0.001f, 0.05f);
            meshOrgPoint = Mesh.TextFromFont(device, currentFont, "0", 0.001f, 0.05f);
        }

        /// <summary>
        /// 释放字体网格
        /// </summary>
        private void DisposeFontMesh()
        {
            // Each mesh is nulled after disposal, so later calls and the drawing code see it as
            // gone; this runs from Device_DeviceLost and at the start of InitMeshScales.
            if (meshNameX != null)
            {
                meshNameX.Dispose(); meshNameX = null;
            }

            if (meshNameY != null)
            {
                meshNameY.Dispose(); meshNameY = null;
            }

            if (meshNameZ != null)
            {
                meshNameZ.Dispose(); meshNameZ = null;
            }
            if (meshOrgPoint != null)
            {
                meshOrgPoint.Dispose(); meshOrgPoint = null;
            }
        }
    }
}
