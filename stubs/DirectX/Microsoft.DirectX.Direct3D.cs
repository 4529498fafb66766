// Stand-in for Managed Direct3D (Microsoft.DirectX.Direct3D.dll), for builds where DirectX cannot
// be had. Only the members the 3-D scatter view calls are here. The manager reports one adapter
// and no hardware device type, so the view never asks for a device; creating a Device throws
// DirectXException. Enum values are Direct3D 9's.
using System;
using System.Drawing;
using Microsoft.DirectX;

namespace Microsoft.DirectX.Direct3D
{
    public enum DeviceType { Hardware = 1, Reference = 2, Software = 3 }

    [Flags]
    public enum CreateFlags { FpuPreserve = 0x2, SoftwareVertexProcessing = 0x20, HardwareVertexProcessing = 0x40 }

    public enum SwapEffect { Discard = 1, Flip = 2, Copy = 3 }

    public enum Format { Unknown = 0, X8R8G8B8 = 22, R5G6B5 = 23, A8B8G8R8 = 32 }

    public enum DepthFormat { D32 = 71, D16 = 80 }

    public enum BackBufferType { Mono = 0 }

    [Flags]
    public enum LockFlags { None = 0, ReadOnly = 0x10, NoDirtyUpdate = 0x8000 }

    [Flags]
    public enum Usage { None = 0, Points = 0x40 }

    public enum Pool { Default = 0 }

    public enum PrimitiveType { PointList = 1, LineList = 2 }

    public enum Cull { None = 1 }

    [Flags]
    public enum ClearFlags { Target = 1 }

    [Flags]
    public enum PresentFlag { None = 0, LockableBackBuffer = 1 }

    public enum ImageFileFormat { Bmp = 0 }

    [Flags]
    public enum DrawTextFormat { Center = 0x1, VerticalCenter = 0x4 }

    [Flags]
    public enum VertexFormats { Position = 0x2, Diffuse = 0x40 }

    public class DeviceLostException : DirectXException
    {
    }

    public struct ColorValue
    {
        public float Red;
        public float Green;
        public float Blue;
        public float Alpha;

        public ColorValue(float r, float g, float b, float a)
        {
            Red = r;
            Green = g;
            Blue = b;
            Alpha = a;
        }
    }

    public class DisplayMode
    {
        public Format Format { get; set; }
    }

    public class AdapterInformation
    {
        public int Adapter { get; set; }

        public DisplayMode CurrentDisplayMode { get; set; }
    }

    public class AdapterListCollection
    {
        private readonly AdapterInformation adapter = new AdapterInformation
        {
            Adapter = 0,
            CurrentDisplayMode = new DisplayMode { Format = Format.X8R8G8B8 }
        };

        public int Count
        {
            // The count is fixed at one, whatever the machine has, unlike Managed Direct3D, which
            // lists the installed adapters.
            get { return 1; }
        }

        public AdapterInformation Default
        {
            get { return adapter; }
        }

        /// <summary>
        /// Any index, even one out of range, gives the same adapter 0 with an X8R8G8B8 display
        /// mode.
        /// </summary>
        public AdapterInformation this[int index]
        {
            get { return adapter; }
        }
    }

    public class DeviceCaps
    {
        public bool SupportsHardwareTransformAndLight { get; set; }
    }

    public class Caps
    {
        private readonly DeviceCaps deviceCaps = new DeviceCaps();

        public DeviceCaps DeviceCaps
        {
            get { return deviceCaps; }
        }
    }

    public static class Manager
    {
        private static readonly AdapterListCollection adapters = new AdapterListCollection();

        public static AdapterListCollection Adapters
        {
            get { return adapters; }
        }

        /// <summary>
        /// No device type is available here.
        /// </summary>
        public static bool CheckDeviceType(int adapter, DeviceType checkType, Format displayFormat, Format backBufferFormat, bool windowed)
        {
            // Every argument is ignored, whereas Managed Direct3D reports whether the adapter
            // supports this type with these formats.
            return false;
        }

        public static Caps GetDeviceCaps(int adapter, DeviceType deviceType)
        {
            // Returns fresh caps with SupportsHardwareTransformAndLight false, rather than the
            // adapter's real capabilities.
            return new Caps();
        }
    }

    public class PresentParameters : ICloneable
    {
        public bool Windowed { get; set; }
        public SwapEffect SwapEffect { get; set; }
        public Format BackBufferFormat { get; set; }
        public int BackBufferWidth { get; set; }
        public int BackBufferHeight { get; set; }
        public DepthFormat AutoDepthStencilFormat { get; set; }
        public PresentFlag PresentFlag { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    public class RenderStateManager
    {
        public Cull CullMode { get; set; }
        public bool Lighting { get; set; }
        public bool MultiSampleAntiAlias { get; set; }
    }

    public class Transforms
    {
        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
    }

    public class Device : IDisposable
    {
        public Device(int adapter, DeviceType deviceType, System.Windows.Forms.Control renderWindow,
            CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
        {
            // Managed Direct3D creates a device on the window here, but this stub throws whatever
            // the arguments.
            throw new DirectXException("Direct3D is not available.");
        }

        public static bool IsUsingEventHandlers { get; set; }

        public event EventHandler DeviceLost;
        public event EventHandler DeviceReset;
        public event EventHandler Disposing;

        public RenderStateManager RenderState { get; private set; }
        public Transforms Transform { get; private set; }
        public VertexFormats VertexFormat { get; set; }

        /// <summary>
        /// Always reports the device as usable with result 0, where Direct3D reports lost or
        /// not-reset states.
        /// </summary>
        public bool CheckCooperativeLevel(out int result)
        {
            result = 0;
            return true;
        }

        public void Reset(params PresentParameters[] presentationParameters)
        {
        }

        public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
        {
        }

        public void BeginScene()
        {
        }

        public void EndScene()
        {
        }

        public void Present()
        {
        }

        public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes)
        {
        }

        public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount)
        {
        }

        public Surface GetBackBuffer(int swapChain, int backBuffer, BackBufferType backBufferType)
        {
            return new Surface();
        }

        public void Dispose()
        {
            EventHandler handler = Disposing;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    public static class CustomVertex
    {
        public struct PositionColored
        {
            public Vector3 Position;
            public int Color;

            public PositionColored(Vector3 value, int c)
            {
                Position = value;
                Color = c;
            }

            public PositionColored(float xvalue, float yvalue, float zvalue, int c)
            {
                Position = new Vector3(xvalue, yvalue, zvalue);
                Color = c;
            }

            public static VertexFormats Format
            {
                get { return VertexFormats.Position | VertexFormats.Diffuse; }
            }
        }
    }

    public class VertexBuffer : IDisposable
    {
        public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
        {
        }

        public event EventHandler Created;

        public void SetData(object data, int lockAtOffset, LockFlags flags)
        {
        }

        public void Dispose()
        {
        }
    }

    public class Font : IDisposable
    {
        public Font(Device device, System.Drawing.Font font)
        {
        }

        public void Dispose()
        {
        }
    }

    public class Sprite : IDisposable
    {
        public Sprite(Device device)
        {
        }

        public void Dispose()
        {
        }
    }

    public class Mesh : IDisposable
    {
        public static Mesh TextFromFont(Device device, System.Drawing.Font font, string text, float deviation, float extrusion)
        {
            return new Mesh();
        }

        public void DrawSubset(int attributeID)
        {
        }

        public void Dispose()
        {
        }
    }

    public class SurfaceDescription
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }

    public class Surface : IDisposable
    {
        private readonly SurfaceDescription description = new SurfaceDescription();

        public SurfaceDescription Description
        {
            get { return description; }
        }

        public GraphicsStream LockRectangle(Rectangle rect, LockFlags flags, out int pitch)
        {
            // The pitch is fixed at four bytes per pixel and the stream is built over a new array
            // of pitch times height bytes, not the surface's pixels. Direct3D gives the driver's
            // pitch instead.
            pitch = rect.Width * 4;
            return new GraphicsStream(new byte[pitch * rect.Height]);
        }

        public void UnlockRectangle()
        {
        }

        public void Dispose()
        {
        }
    }

    public static class SurfaceLoader
    {
        /// <summary>
        /// Writes no file, unlike Managed Direct3D, which saves the surface to destFile.
        /// </summary>
        public static void Save(string destFile, ImageFileFormat destFormat, Surface srcSurface)
        {
        }
    }
}
