/*
 * Declares the recheck instruction words as string constants and puts a
 * RecheckInstructionAttribute and a ConcernResolveStateCalculateAttribute on each. At type
 * initialization the attributes are read into two static dictionaries keyed by instruction word.
 * Every public query uses those dictionaries, whether it filters a caller's list by group, picks
 * the words that fit the given instruments, or reads one flag, IDS string or device policy. The
 * GetEffective… filters share one rule: if any word in the list is in the ManualCheck group, they
 * return an empty array. Words not declared here are skipped by the filters and give empty, false
 * or Invalid from the single-word lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
	/// <summary>
	/// A field without a RecheckInstructionAttribute is invisible to every query that reads
	/// instructionAttributes.
	/// </summary>
	public static class RecheckInstructionWords
	{
		/// <summary>
		/// Arguments in order: group, IDS string, rerun-group flag, same-mode flag, applicable
		/// serials, required active serials; an empty required array means no active-instrument
		/// check.
		/// </summary>
		[RecheckInstruction(RecheckInstructionGroup.MicroCheck, "IDS_STATE_SMEARING", false, false, new[]
		{
            InstrumentSerialAlias.BloodRoutine
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string Smear = "Smear";

		/// <summary>
		/// The two ManualCheck words are what NeedManualCheck looks for; either one in a list makes
		/// the GetEffective… filters return nothing.
		/// </summary>
		[RecheckInstruction(RecheckInstructionGroup.ManualCheck, "IDS_CHECK_SAMPLE", false, false, new[]
		{
            InstrumentSerialAlias.BloodRoutine
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string ManualCheckSample = "ManualCheckSample";

		[RecheckInstruction(RecheckInstructionGroup.ManualCheck, "IDS_STATE_CONFIRM", false, false, new[]
		{
            InstrumentSerialAlias.BloodRoutine
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string CheckInstrumentStatus = "CheckInstrumentStatus";

		/// <summary>
		/// Both rerun flags are true for the words from here through
		/// DifferentInstrumentMultiQuantity. The mode words from C onward set only the rerun-group
		/// flag, so IsSameModeRerun is false for them.
		/// </summary>
		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_SOURCE_MODE_NOLIMIT", true, true, new[]
		{
			InstrumentSerialAlias.BloodRoutine
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string SameModeRerun = "SameModeRerun";

		/// <summary>
		/// DevicePolicy, NeedDilute and NeedMultiQuantity are given as named arguments through the
		/// attribute's setters; a word that omits DevicePolicy reports Invalid.
		/// </summary>
		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_SOURCE_MODE_LOCAL", true, true, new[]
		{
			InstrumentSerialAlias.BC6800,
			InstrumentSerialAlias.BC6800Plus,
			InstrumentSerialAlias.BC7500
		}, new InstrumentSerialAlias[0], DevicePolicy = RerunDevicePolicy.SameDevice)]
		[ConcernResolveStateCalculate(true)]
		public const string SameInstrumentRerun = "SameInstrumentRerun";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_SOURCE_MODE_ALIEN", true, true, new[]
		{
			InstrumentSerialAlias.BC6800,
			InstrumentSerialAlias.BC6800Plus,
			InstrumentSerialAlias.BC7500
		}, new InstrumentSerialAlias[0], DevicePolicy = RerunDevicePolicy.DiffrentDevice)]
		[ConcernResolveStateCalculate(true)]
		public const string DifferentInstrumentRerun = "DifferentInstrumentRerun";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_REANALYSIS_DILUENT_NOLIMIT", true, true, new[]
		{
			InstrumentSerialAlias.BC6800,
			InstrumentSerialAlias.BC6800Plus
		}, new InstrumentSerialAlias[0], NeedDilute = true)]
		[ConcernResolveStateCalculate(true)]
		public const string RerunAfterDilution = "RerunAfterDilution";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_REANALYSIS_DILUENT_LOCAL", true, true, new[]
		{
			InstrumentSerialAlias.BC6800,
			InstrumentSerialAlias.BC6800Plus
		}, new InstrumentSerialAlias[0], NeedDilute = true, DevicePolicy = RerunDevicePolicy.SameDevice)]
		[ConcernResolveStateCalculate(true)]
		public const string SameInstrumentRerunAfterDilution = "SameInstrumentRerunAfterDilution";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_REANALYSIS_DILUENT_ALIEN", true, true, new[]
		{
			InstrumentSerialAlias.BC6800,
			InstrumentSerialAlias.BC6800Plus
		}, new InstrumentSerialAlias[0], NeedDilute = true, DevicePolicy = RerunDevicePolicy.DiffrentDevice)]
		[ConcernResolveStateCalculate(true)]
		public const string DifferentInstrumentRerunAfterDilution = "DifferentInstrumentRerunAfterDilution";

		/// <summary>
		/// With an empty applicable-serial array, ContainsInstrument finds no match, so
		/// GetRecheckInstructions never returns the three multi-quantity words; they still pass the
		/// group and flag queries.
		/// </summary>
		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_REANALYSIS_MULTIPLICITY", true, true, new InstrumentSerialAlias[0], new InstrumentSerialAlias[0], NeedMultiQuantity = true)]
		[ConcernResolveStateCalculate(true)]
		public const string MultiQuantity = "MultiQuantity";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_REANALYSIS_MULTIPLICITY_LOCAL", true, true, new InstrumentSerialAlias[0], new InstrumentSerialAlias[0], NeedMultiQuantity = true, DevicePolicy = RerunDevicePolicy.SameDevice)]
		[ConcernResolveStateCalculate(true)]
		public const string SameInstrumentMultiQuantity = "SameInstrumentMultiQuantity";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_REANALYSIS_MULTIPLICITY_ALIEN", true, true, new InstrumentSerialAlias[0], new InstrumentSerialAlias[0], NeedMultiQuantity = true, DevicePolicy = RerunDevicePolicy.DiffrentDevice)]
		[ConcernResolveStateCalculate(true)]
		public const string DifferentInstrumentMultiQuantity = "DifferentInstrumentMultiQuantity";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_CBC_MODE", true, false, new[]
		{
			InstrumentSerialAlias.BloodRoutine
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string C = "C";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_ADD_C", true, false, new[]
		{
			InstrumentSerialAlias.BloodRoutine
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string AddC = "AddC";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_MEASUREMODE_DIFF", true, false, new[]
		{
			InstrumentSerialAlias.BloodRoutine
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string CD = "CD";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_ADD_CD", true, false, new[]
		{
			InstrumentSerialAlias.BloodRoutine
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string AddCD = "AddCD";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_ADD_D", true, false, new[]
		{
			InstrumentSerialAlias.BloodRoutine
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string AddD = "AddD";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_ANL_CDN", true, false, new[]
		{
			InstrumentSerialAlias.BC6800
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string CDN = "CDN";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_ANL_CN", true, false, new[]
		{
			InstrumentSerialAlias.BC6800
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string CN = "CN";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_ADD_CN", true, false, new[]
		{
			InstrumentSerialAlias.BC6800
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string AddCN = "AddCN";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_ANL_CDRN", true, false, new InstrumentSerialAlias[]
		{
			InstrumentSerialAlias.BC6800
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string CDNR = "CDNR";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_ADD_CDN", true, false, new InstrumentSerialAlias[]
		{
			InstrumentSerialAlias.BC6800
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string AddCDN = "AddCDN";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_ANL_CR", true, false, new[]
		{
			InstrumentSerialAlias.BC6800,
			InstrumentSerialAlias.BC6000Ret,
			InstrumentSerialAlias.BC6800Plus,
			InstrumentSerialAlias.BC7500Ret
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string CR = "CR";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_ANL_CR_PLT_8X", true, false, new[]
		{
			InstrumentSerialAlias.BC6800Plus,
			InstrumentSerialAlias.BC6000Ret,
			InstrumentSerialAlias.BC7500Ret
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string CR8X = "CR8X";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_ANL_CDR_PLT_8X", true, false, new[]
		{
			InstrumentSerialAlias.BC6800Plus,
			InstrumentSerialAlias.BC6000Ret,
			InstrumentSerialAlias.BC7500Ret
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string CDR8X = "CDR8X";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_GRAPHREVIEW_RET", true, false, new[]
		{
			InstrumentSerialAlias.BC6800,
			InstrumentSerialAlias.BC6000Ret,
			InstrumentSerialAlias.BC6800Plus,
			InstrumentSerialAlias.BC7500Ret
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string RET = "RET";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_ANL_CDR", true, false, new[]
		{
			InstrumentSerialAlias.BC6800,
			InstrumentSerialAlias.BC6000Ret,
			InstrumentSerialAlias.BC6800Plus,
			InstrumentSerialAlias.BC7500Ret
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string CDR = "CDR";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_ADD_CDR", true, false, new[]
		{
			InstrumentSerialAlias.BC60RVet,
			InstrumentSerialAlias.BC6800,
			InstrumentSerialAlias.BC6000Ret,
			InstrumentSerialAlias.BC6800Plus,
			InstrumentSerialAlias.BC7500Ret,
			InstrumentSerialAlias.BC75RVet
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string AddCDR = "AddCDR";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_ADD_R_PLT_8X", true, false, new[]
		{
			InstrumentSerialAlias.BC6800Plus,
			InstrumentSerialAlias.BC6000Ret,
			InstrumentSerialAlias.BC7500Ret
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string AddR8x = "AddR8x";

		[RecheckInstruction(RecheckInstructionGroup.Rerun, "IDS_ADD_RET", true, false, new[]
		{
			InstrumentSerialAlias.BC6800,
			InstrumentSerialAlias.BC6000Ret,
			InstrumentSerialAlias.BC6800Plus,
			InstrumentSerialAlias.BC7500Ret
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(true)]
		public const string AddR = "AddR";

		/// <summary>
		/// This is the only Block word and one of two words whose concern-resolve flag is false;
		/// its rerun-group flag is false, so GetAllEffectiveRerunInstructions drops it.
		/// </summary>
		[RecheckInstruction(RecheckInstructionGroup.Block, "IDS_REEXAM_STOP_CRP", false, false, new[]
		{
			InstrumentSerialAlias.BloodRoutine
		}, new InstrumentSerialAlias[0])]
		[ConcernResolveStateCalculate(false)]
		public const string CRPBlock = "CRPBlock";

		/// <summary>
		/// This is the only word with a non-empty required-active array, so GetRecheckInstructions
		/// returns it only when an active instrument also matches that serial. Its group is
		/// SAARerun, yet its rerun-group flag is true.
		/// </summary>
		[RecheckInstruction(RecheckInstructionGroup.SAARerun, "IDS_ANL_SAAD", true, false, new[]
		{
			InstrumentSerialAlias.BC7500CS
		}, new InstrumentSerialAlias[]
		{
			InstrumentSerialAlias.BC7500CS
		})]
		[ConcernResolveStateCalculate(false)]
		public const string SAADiluentRecheck = "SAADiluentRecheck";

		/// <summary>
		/// Filled during type initialization, which also runs each attribute constructor's checks;
		/// an exception there surfaces as a TypeInitializationException on first use of the class.
		/// The enumeration order of this dictionary gives the order of GetRecheckInstructions and
		/// AllInstructions.
		/// </summary>
		private static Dictionary<string, RecheckInstructionAttribute> instructionAttributes = ReflectionHelper.ReadStaticAttributes<string, RecheckInstructionAttribute>(typeof (RecheckInstructionWords));

		/// <summary>
		/// Read separately from the same fields; only ConcernResolveStateCalculate consults it.
		/// </summary>
		private static Dictionary<string, ConcernResolveStateCalculateAttribute> resolveAttribtes = ReflectionHelper.ReadStaticAttributes<string, ConcernResolveStateCalculateAttribute>(typeof (RecheckInstructionWords));

		/// <summary>
		/// Built by CollectionAdditory.CreateDictionary from the items CRPBlock and CRP, so it
		/// covers only the one Block word.
		/// </summary>
		public static Dictionary<string, string> BlockInstructionToModeMap = CollectionAdditory.CreateDictionary<string, string>(new object[]
		{
			"CRPBlock",
			"CRP"
		});

		/// <summary>
		/// Builds a new list from the keys on every call, so a caller can change it without
		/// affecting the stored attributes.
		/// </summary>
		public static IList<string> AllInstructions
		{
			get
			{
                return instructionAttributes.Keys.ToList();
			}
		}

		/// <summary>
		/// Also rebuilt on every get; it maps each declared word to its IDS string.
		/// </summary>
		public static Dictionary<string, string> InstructionIDSMap
		{
			get
			{
				return instructionAttributes.ToDictionary((KeyValuePair<string, RecheckInstructionAttribute> p) => p.Key, (KeyValuePair<string, RecheckInstructionAttribute> p) => p.Value.IDS);
			}
		}

		/// <summary>
		/// A word is included when one of its applicable serials resolves to a serial that has any
		/// of the given instruments, and its required-active serials are empty or one of them
		/// matches an active instrument. Example: SAADiluentRecheck needs a match in both
		/// instruments and activeInstruments, while C needs only the instruments match.
		/// </summary>
		public static List<string> GetRecheckInstructions(this IList<InstrumentType> instruments, IList<InstrumentType> activeInstruments)
		{
			List<string> list = new List<string>();
			foreach (KeyValuePair<string, RecheckInstructionAttribute> keyValuePair in instructionAttributes)
			{
				if (RecheckInstructionWords.ContainsInstrument(keyValuePair.Value.InstrumentSerials, instruments))
				{
					if (RecheckInstructionWords.ActiveInstrumentsSupportInstruction(keyValuePair.Value.RequestedInstrumentSerials, activeInstruments))
					{
						list.Add(keyValuePair.Key);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Filters by group alone, keeps the caller's order and duplicates and skips undeclared
		/// words; unlike the GetEffective… methods, it does not react to ManualCheck words in the
		/// list.
		/// </summary>
		public static IList<string> GetInstructions(IList<string> instructions, RecheckInstructionGroup instructionGroup)
		{
			if (instructions == null)
			{
				throw new ArgumentNullException("instructions");
			}
			return instructions.Where((string i) => instructionAttributes.ContainsKey(i) && instructionAttributes[i].Group == instructionGroup).ToArray<string>();
		}

		/// <summary>
		/// Example: [C, Smear, X] gives [C], while [C, ManualCheckSample] gives an empty array
		/// because a ManualCheck word is present.
		/// </summary>
		public static IList<string> GetEffectiveRerunInstructions(IList<string> instructions)
		{
			if (instructions == null)
			{
				throw new ArgumentNullException("instructions");
			}
            if (!RecheckInstructionWords.NeedManualCheck(instructions))
			{
				return Enumerable.ToArray<string>(Enumerable.Where<string>(instructions, (string i) => RecheckInstructionWords.instructionAttributes.ContainsKey(i) && RecheckInstructionWords.instructionAttributes[i].Group == RecheckInstructionGroup.Rerun));
			}
			return new string[0];
		}

		/// <summary>
		/// Applies the same suppression rule but keeps only MicroCheck words, so Smear survives
		/// only when no ManualCheck word is present.
		/// </summary>
		public static IList<string> GetEffectiveMicroCheckInstructions(IList<string> instructions)
		{
			if (instructions == null)
			{
				throw new ArgumentNullException("instructions");
			}
		    if (!RecheckInstructionWords.NeedManualCheck(instructions))
		    {
                return Enumerable.ToArray<string>(Enumerable.Where(instructions, (string i) => (RecheckInstructionWords.instructionAttributes.ContainsKey(i) && RecheckInstructionWords.instructionAttributes[i].Group == RecheckInstructionGroup.MicroCheck)));
		    }
		    return new string[0];
		}

        /// <summary>
        /// Applies the same rule for the SAARerun group; with the declarations above, this returns
        /// only SAADiluentRecheck entries, once for each time it appears in the list.
        /// </summary>
        public static IList<string> GetEffectiveSAAReexamInstructions(IList<string> instructions)
        {
            if (instructions == null)
            {
                throw new ArgumentNullException("instructions");
            }
            if (!RecheckInstructionWords.NeedManualCheck(instructions))
            {
                return Enumerable.ToArray<string>(Enumerable.Where(instructions, (string i) => (RecheckInstructionWords.instructionAttributes.ContainsKey(i) && RecheckInstructionWords.instructionAttributes[i].Group == RecheckInstructionGroup.SAARerun)));
            }
            return new string[0];
        }

		/// <summary>
		/// Selects by the rerun-group flag instead of Group, so the result is the Rerun words plus
		/// SAADiluentRecheck; for example, [AddC, SAADiluentRecheck, CRPBlock] gives [AddC,
		/// SAADiluentRecheck].
		/// </summary>
		public static IList<string> GetAllEffectiveRerunInstructions(IList<string> instructions)
		{
			if (instructions == null)
			{
				throw new ArgumentNullException("instructions");
			}
			if (!RecheckInstructionWords.NeedManualCheck(instructions))
			{
				return Enumerable.ToArray<string>(Enumerable.Where<string>(instructions, (string p) => RecheckInstructionWords.instructionAttributes.ContainsKey(p) && RecheckInstructionWords.instructionAttributes[p].IsRerunGroupInstruction));
			}
			return new string[0];
		}

		/// <summary>
		/// An undeclared word gives string.Empty. A null instruction throws ArgumentNullException
		/// from Dictionary.ContainsKey, as it does in the other single-word lookups.
		/// </summary>
		public static string GetIds(string instruction)
		{
			RecheckInstructionAttribute recheckInstructionAttribute = RecheckInstructionWords.instructionAttributes.ContainsKey(instruction) ? RecheckInstructionWords.instructionAttributes[instruction] : null;
			string result;
			if (recheckInstructionAttribute != null)
			{
				result = recheckInstructionAttribute.IDS;
			}
			else
			{
				result = string.Empty;
			}
			return result;
		}

		/// <summary>
		/// False for undeclared words and for words whose same-mode flag is false.
		/// </summary>
		public static bool IsSameModeRerun(string instruction)
		{
			RecheckInstructionAttribute recheckInstructionAttribute = RecheckInstructionWords.instructionAttributes.ContainsKey(instruction) ? RecheckInstructionWords.instructionAttributes[instruction] : null;
			return recheckInstructionAttribute != null && recheckInstructionAttribute.SameModeRerun;
		}

		/// <summary>
		/// True only for RerunAfterDilution and its same-instrument and different-instrument
		/// variants.
		/// </summary>
		public static bool NeedDilute(string instruction)
		{
			RecheckInstructionAttribute recheckInstructionAttribute = RecheckInstructionWords.instructionAttributes.ContainsKey(instruction) ? RecheckInstructionWords.instructionAttributes[instruction] : null;
			return recheckInstructionAttribute != null && recheckInstructionAttribute.NeedDilute;
		}

		/// <summary>
		/// True only for the three multi-quantity words.
		/// </summary>
		public static bool NeedMultiQuantity(string instruction)
		{
			RecheckInstructionAttribute recheckInstructionAttribute = RecheckInstructionWords.instructionAttributes.ContainsKey(instruction) ? RecheckInstructionWords.instructionAttributes[instruction] : null;
			return recheckInstructionAttribute != null && recheckInstructionAttribute.NeedMultiQuantity;
		}

		/// <summary>
		/// Invalid for undeclared words and for declared words that never set DevicePolicy.
		/// </summary>
		public static RerunDevicePolicy GetDevicePolicy(string instruction)
		{
			RecheckInstructionAttribute recheckInstructionAttribute = RecheckInstructionWords.instructionAttributes.ContainsKey(instruction) ? RecheckInstructionWords.instructionAttributes[instruction] : null;
			RerunDevicePolicy result;
			if (recheckInstructionAttribute != null)
			{
				result = recheckInstructionAttribute.DevicePolicy;
			}
			else
			{
				result = RerunDevicePolicy.Invalid;
			}
			return result;
		}

        /// <summary>
        /// Reads the separate resolve dictionary; every declared word has this flag true except
        /// CRPBlock and SAADiluentRecheck, and undeclared words give false.
        /// </summary>
        public static bool ConcernResolveStateCalculate(string instruction)
        {
            ConcernResolveStateCalculateAttribute recheckInstructionAttribute = RecheckInstructionWords.resolveAttribtes.ContainsKey(instruction) ? RecheckInstructionWords.resolveAttribtes[instruction] : null;
            return recheckInstructionAttribute != null && recheckInstructionAttribute.ConcernResolveStateCalculate;
        }
		/// <summary>
		/// One ManualCheck word anywhere in the list makes this true; it drives the empty-result
		/// branch of all four GetEffective… methods.
		/// </summary>
		private static bool NeedManualCheck(IList<string> instructions)
		{
			return Enumerable.Any(instructions, (string i) => RecheckInstructionWords.instructionAttributes.ContainsKey(i) && RecheckInstructionWords.instructionAttributes[i].Group == RecheckInstructionGroup.ManualCheck);
		}

		/// <summary>
		/// Returns true at the first alias whose resolved serial has any of the given instruments;
		/// aliases that resolve to null are skipped, and an empty alias list gives false.
		/// </summary>
		private static bool ContainsInstrument(IList<InstrumentSerialAlias> serials, IList<InstrumentType> instruments)
		{
			foreach (InstrumentSerialAlias alias in serials)
			{
				InstrumentSerial serial = InstrumentSerials.GetSerial(alias);
				if (serial != null && Enumerable.Any(instruments, (InstrumentType i) => serial.HasInstrument(i)))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// An empty required list means no requirement and returns true without reading
		/// activeInstruments; otherwise it runs the same first-match search as ContainsInstrument
		/// against the active instruments.
		/// </summary>
		private static bool ActiveInstrumentsSupportInstruction(InstrumentSerialAlias[] requiredInstrumentSerials, IList<InstrumentType> activeInstruments)
		{
			bool result;
			if (requiredInstrumentSerials.Length == 0)
			{
				result = true;
			}
			else
			{
				foreach (InstrumentSerialAlias alias in requiredInstrumentSerials)
				{
					InstrumentSerial serial = InstrumentSerials.GetSerial(alias);
					if (serial != null && Enumerable.Any<InstrumentType>(activeInstruments, (InstrumentType n) => serial.HasInstrument(n)))
					{
						return true;
					}
				}
				result = false;
			}
			return result;
		}
	}
}
