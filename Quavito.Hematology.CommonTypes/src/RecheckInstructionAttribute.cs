/*
 * Carries the metadata for one recheck instruction constant: its group, IDS string, two rerun
 * flags, the serials it applies to and the serials that must be active, plus dilution,
 * multi-quantity and device-policy settings. The constructor fixes the first group of values.
 * NeedDilute, NeedMultiQuantity, DevicePolicy and RequestedInstrumentSerials also have setters, so
 * a declaration can give them as named arguments. RecheckInstructionWords reads these instances
 * into a dictionary and answers its queries from them.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
	[AttributeUsage(AttributeTargets.Field)]
	internal class RecheckInstructionAttribute : Attribute
	{
		private RecheckInstructionGroup group;

		private string ids = string.Empty;

		private bool sameModeRerun;

		private InstrumentSerialAlias[] instrumentSerials;

		/// <summary>
		/// The constructor replaces this default with a non-null array; an empty array counts as no
		/// active-instrument requirement.
		/// </summary>
		private InstrumentSerialAlias[] requestedInstrumentSerials = new InstrumentSerialAlias[0];

		private bool needDilute;

		private bool needMultiQuantity;

		/// <summary>
		/// Stays Invalid unless a declaration names DevicePolicy.
		/// </summary>
		private RerunDevicePolicy devicePolicy = RerunDevicePolicy.Invalid;

		/// <summary>
		/// Comes from the third constructor argument and is independent of Group, so a word in
		/// another group can still count as a rerun.
		/// </summary>
		private bool isRerunGroupInstruction;

		public RecheckInstructionGroup Group
		{
			get
			{
				return this.group;
			}
		}

		public string IDS
		{
			get
			{
				return this.ids;
			}
		}

		public bool SameModeRerun
		{
			get
			{
				return this.sameModeRerun;
			}
		}

		public InstrumentSerialAlias[] InstrumentSerials
		{
			get
			{
				return this.instrumentSerials;
			}
		}

		public InstrumentSerialAlias[] RequestedInstrumentSerials
		{
			get
			{
				return this.requestedInstrumentSerials;
			}
			set
			{
				this.requestedInstrumentSerials = value;
			}
		}

		public bool NeedDilute
		{
			get
			{
				return this.needDilute;
			}
            set
            {
                this.needDilute = value;
            }
		}

		public bool NeedMultiQuantity
		{
			get
			{
				return this.needMultiQuantity;
			}
			set
			{
				this.needMultiQuantity = value;
			}
		}

        public RerunDevicePolicy DevicePolicy
		{
			get
			{
				return this.devicePolicy;
			}
			set
			{
				this.devicePolicy = value;
			}
		}

		public bool IsRerunGroupInstruction
		{
			get
			{
				return this.isRerunGroupInstruction;
			}
		}

		/// <summary>
		/// Empty or null IDS and null serial arrays throw ArgumentNullException; this runs when the
		/// attribute is instantiated, so a bad declaration fails when the attributes are read, not
		/// at compile time.
		/// </summary>
		public RecheckInstructionAttribute(RecheckInstructionGroup srcGroup, string srcIDS, bool srcIsRerunGroupInstruction, bool srcSameModeRerun, InstrumentSerialAlias[] srcInstrumentSerials, InstrumentSerialAlias[] srcRequestedInstrumentSerials)
		{
			if (string.IsNullOrEmpty(srcIDS))
			{
				throw new ArgumentNullException("srcIDS");
			}
			if (srcInstrumentSerials == null)
			{
				throw new ArgumentNullException("srcInstrumentSerials");
			}
			if (srcRequestedInstrumentSerials == null)
			{
				throw new ArgumentNullException("srcRequestedInstrumentSerials");
			}
			this.group = srcGroup;
			this.ids = srcIDS;
			this.sameModeRerun = srcSameModeRerun;
			this.instrumentSerials = srcInstrumentSerials;
			this.requestedInstrumentSerials = srcRequestedInstrumentSerials;
			this.isRerunGroupInstruction = srcIsRerunGroupInstruction;
		}
	}
}
