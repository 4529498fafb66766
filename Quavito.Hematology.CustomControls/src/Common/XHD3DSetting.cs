/*
 * Holds one process-wide Direct3D device configuration that the static constructor builds on first
 * use. Building it picks the default adapter, sets up windowed present parameters with Discard,
 * and takes the adapter format from the current display mode. It then chooses a depth format and,
 * by probing hardware support, the device type and vertex-processing flags. Clone uses the private
 * constructor's non-probing path, then overwrites every field so the copy can be changed without
 * affecting Instance. If no adapter exists, the exception thrown during static construction
 * surfaces as a TypeInitializationException when the type is first used.
 */
using System;
using Microsoft.DirectX.Direct3D;

namespace Quavito.Hematology.CustomControls.Common
{
	public class XHD3DSetting : ICloneable
	{
		/// <summary>
		/// Created once by the static constructor and returned by Instance.
		/// </summary>
		private static XHD3DSetting direcxSetting;

		private bool canAntiAlias;
		private uint adaptNum;
		private DeviceType devType;
		private Format adaptFormat;
		private CreateFlags flags;
		private PresentParameters preParams;

		static XHD3DSetting()
		{
			direcxSetting = new XHD3DSetting(true);
		}

		/// <summary>
		/// With false no hardware is queried, and the placeholder values with a null PresentParam
		/// are expected to be overwritten, as Clone does.
		/// </summary>
		private XHD3DSetting(bool isGetValidInfo)
		{
			if (isGetValidInfo)
			{
				BuildDefaultDeviceSettings();
				// Must run after BuildDefaultDeviceSettings, because it reads AdapterOrdinal,
				// AdapterFormat and PresentParam that the default step sets.
				BuildValidDeviceSettings();
			}
			else
			{
				AdapterFormat = Format.A8B8G8R8;
				DeviceType = DeviceType.Hardware;
				BehaviorFlags = CreateFlags.SoftwareVertexProcessing;
				PresentParam = null;
			}
		}

		public static XHD3DSetting Instance
		{
			get
			{
				return direcxSetting;
			}
		}

		public PresentParameters PresentParam
		{
			get
			{
				return preParams;
			}
			set
			{
				preParams = value;
			}
		}

		public CreateFlags BehaviorFlags
		{
			get
			{
				return flags;
			}
			set
			{
				flags = value;
			}
		}

		public Format AdapterFormat
		{
			get
			{
				return adaptFormat;
			}
			set
			{
				adaptFormat = value;
			}
		}

		public DeviceType DeviceType
		{
			get
			{
				return devType;
			}
			set
			{
				devType = value;
			}
		}

		public uint AdapterOrdinal
		{
			get
			{
				return adaptNum;
			}
			set
			{
				adaptNum = value;
			}
		}

		public bool IsCanAntiAlias
		{
			get
			{
				return canAntiAlias;
			}
			set
			{
				canAntiAlias = value;
			}
		}

		public bool CanUseHardware()
		{
			// Checks for a windowed hardware device that uses AdapterFormat for both display and
			// back buffer on the configured adapter.
			return Microsoft.DirectX.Direct3D.Manager.CheckDeviceType((int)AdapterOrdinal, DeviceType.Hardware, AdapterFormat, AdapterFormat, true);
		}

		public XHD3DSetting Clone()
		{
			XHD3DSetting setting = new XHD3DSetting(false);
			// PresentParam is cloned rather than shared so the copy's changes stay separate, which
			// requires PresentParam to be non-null.
			setting.PresentParam = (Microsoft.DirectX.Direct3D.PresentParameters)this.PresentParam.Clone();
			setting.AdapterFormat = this.AdapterFormat;
			setting.AdapterOrdinal = this.AdapterOrdinal;
			setting.BehaviorFlags = this.BehaviorFlags;
			setting.DeviceType = this.DeviceType;
			setting.IsCanAntiAlias = this.IsCanAntiAlias;
			return setting;
		}

		#region ICloneable 成员
		
		object ICloneable.Clone()
		{
			throw new NotSupportedException();
		}

		#endregion

		private void BuildDefaultDeviceSettings()
		{
			int adapterCount = Microsoft.DirectX.Direct3D.Manager.Adapters.Count;
			if (adapterCount <= 0)
			{
				throw new InvalidOperationException();
			}

			this.AdapterOrdinal = (uint)Microsoft.DirectX.Direct3D.Manager.Adapters.Default.Adapter;
			this.DeviceType = DeviceType.Hardware;
			this.BehaviorFlags = CreateFlags.SoftwareVertexProcessing;

			this.PresentParam = new PresentParameters();
			this.PresentParam.Windowed = true;
			this.PresentParam.SwapEffect = SwapEffect.Discard;

			// Keeps the display mode format of adapter index 0 only when it has at least 8 bits
			// per color channel; a mode reporting 5 bits falls back to X8R8G8B8.
			AdapterInformation info = Microsoft.DirectX.Direct3D.Manager.Adapters[0];
			DisplayMode mode = info.CurrentDisplayMode;
			if (ManagedUtility.GetColorChannelBits(mode.Format) >= 8)
			{
				this.AdapterFormat = mode.Format;
			}
			else
			{
				this.AdapterFormat = Format.X8R8G8B8;
			}

			PresentParam.BackBufferFormat = AdapterFormat;
			uint depthBits = ManagedUtility.GetColorChannelBits(PresentParam.BackBufferFormat);
			// A back buffer with 8 or more bits per channel gets a 32-bit depth buffer, and any
			// other gets 16-bit.
			if (depthBits >= 8)
			{
				this.PresentParam.AutoDepthStencilFormat = DepthFormat.D32;
			}
			else
			{
				this.PresentParam.AutoDepthStencilFormat = DepthFormat.D16;
			}
		}

		private void BuildValidDeviceSettings() 
		{
			bool hardware = Microsoft.DirectX.Direct3D.Manager.CheckDeviceType((int)AdapterOrdinal, DeviceType.Hardware, AdapterFormat, AdapterFormat, true);

			if (hardware)
			{
				// Hardware transform and lighting support is read from the capabilities of adapter
				// 0.
				if (Microsoft.DirectX.Direct3D.Manager.GetDeviceCaps(0, DeviceType.Hardware).DeviceCaps.SupportsHardwareTransformAndLight)
				{
					// Setting one vertex-processing flag and clearing the other leaves exactly one
					// of them in BehaviorFlags.
					this.BehaviorFlags |= CreateFlags.HardwareVertexProcessing;
					this.BehaviorFlags &= ~CreateFlags.SoftwareVertexProcessing;
				}
				else
				{
					this.BehaviorFlags &= ~CreateFlags.HardwareVertexProcessing;
					this.BehaviorFlags |= CreateFlags.SoftwareVertexProcessing;
				}
			}
			else
			{
				// When no hardware device is available, the code falls back to a software device
				// with software vertex processing.
				this.BehaviorFlags &= ~CreateFlags.HardwareVertexProcessing;
				this.BehaviorFlags |= CreateFlags.SoftwareVertexProcessing;
				this.DeviceType = DeviceType.Software;
			}

			// FpuPreserve and a lockable back buffer are added whichever device type was chosen.
			this.BehaviorFlags |= CreateFlags.FpuPreserve;
			this.PresentParam.PresentFlag |= PresentFlag.LockableBackBuffer;
		}
	}
}
