// Stand-in for the DirectX SDK sample framework (DXUT) classes the 3-D scatter view used: its
// dialog with sliders, model-viewer camera, frame timer, text helper and colour blending. They
// draw only through Direct3D, which cannot be had here, so they keep their state and draw
// nothing. Only the members the view calls are here.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Quavito.Hematology.CustomControls.Common
{
    public static class NativeMethods
    {
        public enum WindowMessage
        {
            Paint = 0x000F,
        }
    }

    public static class ManagedUtility
    {
        /// <summary>
        /// Bits per colour channel of a pixel format.
        /// </summary>
        public static uint GetColorChannelBits(Format format)
        {
            // Only these three formats are known here, and any other, such as A8R8G8B8, gives 0,
            // whereas DXUT returns the real channel width for every format it lists.
            switch (format)
            {
                case Format.X8R8G8B8:
                case Format.A8B8G8R8:
                    return 8;
                case Format.R5G6B5:
                    return 5;
                default:
                    return 0;
            }
        }
    }

    public static class FrameworkTimer
    {
        private static readonly Stopwatch watch = new Stopwatch();
        private static double lastElapsed;

        public static bool IsStopped
        {
            get { return !watch.IsRunning; }
        }

        public static void Start()
        {
            watch.Start();
        }

        /// <summary>
        /// Seconds since the previous read.
        /// </summary>
        public static double GetElapsedTime
        {
            get
            {
                double now = watch.Elapsed.TotalSeconds;
                double elapsed = now - lastElapsed;
                lastElapsed = now;
                return elapsed;
            }
        }
    }

    public class BlendColor
    {
        public ColorValue[] States { get; set; }

        public ColorValue Current { get; set; }

        /// <summary>
        /// Every control state starts with the given colour.
        /// </summary>
        public void Initialize(ColorValue defaultColor)
        {
            States = new ColorValue[] { defaultColor, defaultColor, defaultColor, defaultColor, defaultColor, defaultColor };
            Current = defaultColor;
        }

        public BlendColor Clone()
        {
            return new BlendColor
            {
                States = States == null ? null : (ColorValue[])States.Clone(),
                Current = Current
            };
        }
    }

    public class DialogResourceManager
    {
        public void OnCreateDevice(Device device)
        {
        }

        public void OnResetDevice(Device device)
        {
        }

        public void OnLostDevice()
        {
        }

        public void OnDestroyDevice()
        {
        }
    }

    public class DialogControl
    {
        public bool IsVisible { get; set; }

        public Point Location { get; private set; }

        public Size Size { get; private set; }

        public void SetLocation(int x, int y)
        {
            Location = new Point(x, y);
        }

        public void SetSize(int width, int height)
        {
            Size = new Size(width, height);
        }
    }

    public class Slider : DialogControl
    {
        private int value;

        public event EventHandler ValueChanged;

        public int Minimum { get; set; }

        public int Maximum { get; set; }

        /// <summary>
        /// Kept within Minimum and Maximum; a change raises ValueChanged.
        /// </summary>
        public int Value
        {
            get { return this.value; }
            set
            {
                int newValue = Math.Max(Minimum, Math.Min(Maximum, value));
                if (newValue != this.value)
                {
                    this.value = newValue;
                    EventHandler handler = ValueChanged;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Slider laid out vertically.
    /// </summary>
    public class SliderH : Slider
    {
    }

    public class Dialog : IDisposable
    {
        private readonly Dictionary<int, DialogControl> controls = new Dictionary<int, DialogControl>();
        private readonly DialogResourceManager resourceManager = new DialogResourceManager();

        public Dialog(System.Windows.Forms.Control parent)
        {
        }

        public static ColorValue WhiteColorValue
        {
            get { return new ColorValue(1f, 1f, 1f, 1f); }
        }

        public DialogResourceManager DlgResourceManager
        {
            get { return resourceManager; }
        }

        public Point Location { get; private set; }

        public void SetLocation(int x, int y)
        {
            Location = new Point(x, y);
        }

        public Slider AddSlider(int id, int x, int y, int w, int h, int min, int max, int initialValue, bool isDefault)
        {
            return AddSlider(new Slider(), id, x, y, w, h, min, max, initialValue);
        }

        public SliderH AddSliderH(int id, int x, int y, int w, int h, int min, int max, int initialValue, bool isDefault)
        {
            return (SliderH)AddSlider(new SliderH(), id, x, y, w, h, min, max, initialValue);
        }

        public DialogControl GetControl(int id)
        {
            DialogControl control;
            return controls.TryGetValue(id, out control) ? control : null;
        }

        public Slider GetSlider(int id)
        {
            return GetControl(id) as Slider;
        }

        /// <summary>
        /// Nothing is drawn, so no message is taken.
        /// </summary>
        public bool MessageProc(IntPtr hWnd, NativeMethods.WindowMessage msg, IntPtr wParam, IntPtr lParam)
        {
            return false;
        }

        public void OnRender(float elapsedTime)
        {
        }

        public void Dispose()
        {
            controls.Clear();
        }

        private Slider AddSlider(Slider slider, int id, int x, int y, int w, int h, int min, int max, int initialValue)
        {
            slider.Minimum = min;
            slider.Maximum = max;
            slider.Value = initialValue;
            slider.IsVisible = true;
            slider.SetLocation(x, y);
            slider.SetSize(w, h);
            controls[id] = slider;
            return slider;
        }
    }

    public class ModelViewerCamera
    {
        private Matrix world = Matrix.Identity;
        private Matrix view = Matrix.Identity;
        private Matrix projection = Matrix.Identity;

        public Matrix WorldMatrix
        {
            get { return world; }
        }

        public Matrix ViewMatrixCamera
        {
            get { return view; }
        }

        public Matrix ProjectionMatrix
        {
            get { return projection; }
        }

        public void SetWindow(int width, int height)
        {
        }

        public void SetRadius(float defaultRadius, float minRadius, float maxRadius)
        {
        }

        public void SetButtonMasks(int rotateModel, int zoom, int rotateCamera)
        {
        }

        /// <summary>
        /// The arguments are ignored, so ProjectionMatrix stays the identity, unlike DXUT, which
        /// builds a perspective matrix from these values.
        /// </summary>
        public void SetProjectionParameters(float fieldOfView, float aspectRatio, float near, float far)
        {
        }

        /// <summary>
        /// Only eye is used, and the view becomes a plain translation by -eye with lookAt ignored,
        /// whereas DXUT builds a look-at matrix from both.
        /// </summary>
        public void SetViewParameters(Vector3 eye, Vector3 lookAt)
        {
            view = Matrix.Translation(-eye);
        }

        /// <summary>
        /// Turns the model by the given rotation.
        /// </summary>
        public void SetRolation(Matrix rotation)
        {
            world = Matrix.Multiply(world, rotation);
        }

        public void Reset()
        {
            world = Matrix.Identity;
        }

        public void FrameMove(float elapsedTime)
        {
        }

        public bool HandleMessages(IntPtr hWnd, NativeMethods.WindowMessage msg, IntPtr wParam, IntPtr lParam)
        {
            return false;
        }
    }

    public class TextHelper
    {
        public TextHelper(Microsoft.DirectX.Direct3D.Font font, Sprite sprite, int lineHeight)
        {
        }

        public void Begin()
        {
        }

        public void SetInsertionPoint(int x, int y)
        {
        }

        public void SetForegroundColor(Color color)
        {
        }

        public void DrawTextLine(string text)
        {
        }

        public void End()
        {
        }
    }
}
