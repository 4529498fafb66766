/*
 * Defines shared data types for querying and filtering samples, describing analyzer channels, and
 * holding lists of test parameters. DBQueryCondition is a serializable filter whose criteria are
 * compared one by one in Equals, copied in Clone and partly printed in ToString, so a new
 * criterion takes part only where it is added to each of them. EnumTypeHelper reads attribute
 * flags from the AnalyzerChannelType fields once into static dictionaries and answers per-channel
 * questions from them. Parameters is a list of ParamObject with helpers that clone it, merge two
 * lists, and filter it by the CRP, SAA or per-test-type name sets held in ParaNameWords.
 */
using System;
using System.Xml.Serialization;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Quavito.Hematology.Utility;
using Quavito.Hematology.CommonTypes.SampleManagement;
using System.Runtime.Serialization;
using System.Globalization;

namespace Quavito.Hematology.CommonTypes
{
	/// <summary>
	/// Applied at most once to a field; it records the InstrumentType passed to the constructor,
	/// which the Instrument property can later overwrite.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
	internal class ParaVersionAttribute : Attribute
	{
		public ParaVersionAttribute(InstrumentType srcInstrument)
		{
			this.instrument = srcInstrument;
		}

		public InstrumentType Instrument
		{
			get
			{
				return this.instrument;
			}
			set
			{
				this.instrument = value;
			}
		}

		/// <summary>
		/// Produces the type name followed by the instrument in parentheses, formatted with the
		/// current culture.
		/// </summary>
		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0}(instrument={1})", new object[]
            {
                "ParaVersionAttribute",
                instrument
            });
		}

		private InstrumentType instrument;
	}

	#region DBQueryCondition

	/// <summary>
	/// A serializable filter for sample queries whose criteria are spread over private fields,
	/// public properties and two nested retrospect sub-conditions.
	/// </summary>
	[DataContract(Namespace = "http://hematology-lab.example/")]
	public class DBQueryCondition : PageSearch, ICloneable, IEquatable<DBQueryCondition>
	{
		/// <summary>
		/// Has no DataMember, so DataContractSerializer leaves it out of the serialized form;
		/// Equals, Clone and ToString still use it.
		/// </summary>
		public string RemainTestItems { get; set; }

		/// <summary>
		/// The DataMember sits on the private field, so the serializer writes the field and the
		/// public property is a plain wrapper. A null list stays null, and Equals treats null and
		/// an empty list as different.
		/// </summary>
		[DataMember]
		private List<SampleState> state;
		public List<SampleState> State
		{
			get
			{
				return this.state;
			}
			set
			{
				this.state = value;
			}
		}

		/// <summary>
		/// Starts empty, so the getter returns the fallback until a non-empty list is set.
		/// DataContractSerializer does not run field initializers when it creates an object, so
		/// after deserialization without this member the field is null and the getter's null check
		/// applies.
		/// </summary>
		private List<ReportType> reportTypes = new List<ReportType>();
		[DataMember]
		public List<ReportType> ReportTypes
		{
			// Null or empty falls back to a fresh list built from
			// ReportTypeHelper.ValidReportTypes on every read, so items added to that returned
			// list are lost; assign the property to keep a selection. Equals and Clone read the
			// raw field, so the fallback plays no part in them.
			get
			{
				if ((this.reportTypes != null) && (this.reportTypes.Count > 0))
				{
					return this.reportTypes;
				}
				return ReportTypeHelper.ValidReportTypes.ToList();
			}
			set
			{
				this.reportTypes = value;
			}
		}

		private string innerFlagAlarmExpression = string.Empty;
		[DataMember]
		public string InnerFlagAlarmExpression
		{
			get
			{
				return this.innerFlagAlarmExpression;
			}
			set
			{
				this.innerFlagAlarmExpression = value;
			}
		}

		#region TestDateTimel

		/// <summary>
		/// Null means no value on that side; the nullable comparison in Equals treats two nulls as
		/// equal and a null against a value as different.
		/// </summary>
		[DataMember]
		private DateTime? startDateTime;
		public DateTime? StartDateTime
		{
			get
			{
				return this.startDateTime;
			}
			set
			{
				this.startDateTime = value;
			}
		}

		[DataMember]
		private DateTime? endDateTime;
		public DateTime? EndDateTime
		{
			get
			{
				return this.endDateTime;
			}
			set
			{
				this.endDateTime = value;
			}
		}

        /// <summary>
        /// Serialized through the private field; the ItemType property itself carries no
        /// DataMember.
        /// </summary>
        [DataMember]
        private ItemType itemType;

		public ItemType ItemType
		{
			get { return itemType; }
			set { itemType = value; }
		}

		[DataMember]
		public string PatientName { get; set; }
		[DataMember]
		public string PatientLastName { get; set; }
		[DataMember]
		public string Department { get; set; }
		[DataMember]
		public string PatientID { get; set; }
		[DataMember]
		public string Submiter { get; set; }
		[DataMember]
		public string Auditer { get; set; }
		[DataMember]
		public string Tester { get; set; }
		[DataMember]
		public string Remark { get; set; }
		[DataMember]
		public string Diagnosis { get; set; }
		[DataMember]
		public string SampleID { get; set; }
		[DataMember]
		public string SerialNumber { get; set; }

        [DataMember]
        public string AnimalType { get; set; }
        [DataMember]
        public string OwnerName { get; set; }

		[DataMember]
		public bool? IsBackground { get; set; }

		[DataMember]
		public List<SampleOrderField> SortColumns { get; set; }

		[DataMember]
		public bool IsDesc { get; set; }

		[DataMember]
		public bool IsResearchSample { get; set; }

		[DataMember]
		public bool IsFamilyNameFirst { get; set; }

		/// <summary>
		/// IsDanger, MeasureError, the TAT members and IsInvalid carry no DataMember, so they are
		/// not serialized, although Equals and Clone still use them.
		/// </summary>
		public bool? IsDanger { get; set; }

		public bool? MeasureError { get; set; }

		public List<TATState> TATStates { get; set; }
		public DateTime? MinTATStartTime { get; set; }
		public DateTime? MaxTATStartTime { get; set; }

        public bool? IsInvalid { get; set; }

		/// <summary>
		/// Serialized through the private field; Equals reads the field while Clone goes through
		/// the property, which returns the same value.
		/// </summary>
		[DataMember]
		private bool? containsMicroCheck;
        public bool? ContainsMicroCheck
        {
            get
            {
                return containsMicroCheck;
            }
            set
            {
                containsMicroCheck = value;
            }
        }
		#endregion TestDateTime

		[DataMember]
		public List<string> FilterIvds { get; set; }

		/// <summary>
		/// Clone assigns this array to the copy rather than copying it, so changing an element
		/// through one condition shows in the other.
		/// </summary>
		[DataMember]
		public ParamQueryCondition[] ParamConditon { get; set; }

		/// <summary>
		/// Initialized to a fresh instance so a new condition has a non-null QC sub-condition;
		/// Clone still checks for null because the setter accepts null.
		/// </summary>
		private QCRetrospectQueryCondition qcretrospectCondition = new QCRetrospectQueryCondition();
		[DataMember]
		public QCRetrospectQueryCondition QCRetrospectCondition
		{
			get
			{
				return this.qcretrospectCondition;
			}
			set
			{
				this.qcretrospectCondition = value;
			}
		}

		private ReagentRetrospectQueryCondition reagentRetrospectCondition = new ReagentRetrospectQueryCondition();
		[DataMember]
		public ReagentRetrospectQueryCondition ReagentRetrospectCondition
		{
			get
			{
				return this.reagentRetrospectCondition;
			}
			set
			{
				this.reagentRetrospectCondition = value;
			}
		}

		/// <summary>
		/// Both operators delegate to ObjectHelper.Equals, and != is its negation, so the two
		/// always give opposite answers for the same pair.
		/// </summary>
		public static bool operator ==(DBQueryCondition obj1, DBQueryCondition obj2)
		{
			return ObjectHelper.Equals(obj1, obj2);
		}

		public static bool operator !=(DBQueryCondition obj1, DBQueryCondition obj2)
		{
			return !ObjectHelper.Equals(obj1, obj2);
		}

		/// <summary>
		/// Returns a new list on each call, so a caller can change it without affecting later
		/// callers; it holds nine states covering waiting, audited, reported and uncompleted
		/// samples.
		/// </summary>
		public static List<SampleState> GetDefaultQueryConditionSampleStates()
		{
            // the query condition is like a filter.
            return new List<SampleState>() { 
                SampleState.WaitManualAudit, 
                SampleState.AutoAudited, 
                SampleState.ManualAudited, 
                SampleState.MicroCheckAudited, SampleState.WaitMicroCheckAudit,
                SampleState.Reported,                          
                SampleState.UnCompleted, SampleState.UnCompletedAudited, SampleState.UnCompletedReported};
		}
		public override string ToString()
		{
			// States are joined with a trailing space, so Reported and UnCompleted print as
			// "Reported UnCompleted "; a null list prints as an empty string.
			var stateBuilder = new StringBuilder();

			if (this.state != null)
			{
				foreach (var s in state)
				{
					stateBuilder.Append(s);
					stateBuilder.Append(" ");
				}
			}

			string filterIvdString = (this.FilterIvds == null ? string.Empty : string.Join(" ", this.FilterIvds.ToArray()));
            // A null array and an empty array both print as an empty string; otherwise each
            // condition's ToString is joined with single spaces.
            string paramQueryConditionString = (this.ParamConditon == null || this.ParamConditon.Length <= 0 ? string.Empty : string.Join(" ", (from p in this.ParamConditon select p.ToString()).ToArray()));
			// Only a subset of criteria appears here; the patient, sort and TAT fields are not
			// printed. The current culture formats the dates, so their text depends on the running
			// thread's culture.
			return string.Format(CultureInfo.CurrentCulture, "{0}(StartDateTime={1}, EndDateTime={2}, State = {3}, ProjectType={4},SerialNumber={5}, RemainTestItems={6}, IsInvalid={7}, containsMicroCheck={8}, FilterIvds={9}, ParamCondition={10}, qcretrospectCondition={11}, reagentRetrospectCondition={12}, innerFlagAlarmExpression = {13}, AnimalType = {14}, OwnerName = {15})", new object[] 
            { 
                "DBQueryCondition",
                this.StartDateTime,
                this.EndDateTime,
                stateBuilder.ToString(),
                this.ItemType,
                this.SerialNumber,
                RemainTestItems,
                this.IsInvalid,
                this.containsMicroCheck,
                filterIvdString,
                paramQueryConditionString,
                this.qcretrospectCondition,
                this.reagentRetrospectCondition,
                this.InnerFlagAlarmExpression,
                this.AnimalType,
                this.OwnerName
            });
		}

		#region ICloneable Members

		/// <summary>
		/// The state, report type, sort column and IVD filter lists are copied into new lists and
		/// both retrospect sub-conditions are cloned, so those can change independently of the
		/// original; TATStates and ParamConditon are assigned by reference and stay shared.
		/// </summary>
		public object Clone()
		{
			var ret = new DBQueryCondition
			{
                state = this.state == null ? null : new List<SampleState>(state.AsEnumerable()),
                reportTypes = this.reportTypes == null ? null : new List<ReportType>(reportTypes.AsEnumerable()),
				startDateTime = this.startDateTime,
				endDateTime = this.endDateTime,
				itemType = this.itemType,

				PatientName = this.PatientName,
				PatientLastName = this.PatientLastName,
				Department = this.Department,
				PatientID = this.PatientID,
				Submiter = this.Submiter,
				Auditer = this.Auditer,
				Tester = this.Tester,
				Remark = this.Remark,
				Diagnosis = this.Diagnosis,
				SampleID = this.SampleID,
                AnimalType = this.AnimalType,
                OwnerName = this.OwnerName,
				IsBackground = this.IsBackground,
                SortColumns = this.SortColumns == null ? null : new List<SampleOrderField>(SortColumns.AsEnumerable()),
				IsDesc = this.IsDesc,
				IsResearchSample = this.IsResearchSample,
				IsFamilyNameFirst = this.IsFamilyNameFirst,
				IsDanger = this.IsDanger,
				MeasureError = this.MeasureError,
				TATStates = this.TATStates,
				MinTATStartTime = this.MinTATStartTime,
				MaxTATStartTime = this.MaxTATStartTime,

                //Multilaboratory begin
                SerialNumber = this.SerialNumber,
                //Multilaboratory end
				RemainTestItems = this.RemainTestItems,
				IsInvalid = this.IsInvalid,
                ContainsMicroCheck = this.ContainsMicroCheck,
				FilterIvds = this.FilterIvds == null ? null : new List<string>(FilterIvds.AsEnumerable()),
				ParamConditon = this.ParamConditon,
				QCRetrospectCondition = this.qcretrospectCondition == null ? null : (QCRetrospectQueryCondition)this.qcretrospectCondition.Clone(),
				ReagentRetrospectCondition = this.reagentRetrospectCondition == null ? null : (ReagentRetrospectQueryCondition)this.reagentRetrospectCondition.Clone(),
				InnerFlagAlarmExpression = this.InnerFlagAlarmExpression
			};

			return ret;
		}

		#endregion

		#region IEquatable<DBQueryCondition> Members

		/// <summary>
		/// Returns false at the first differing criterion, checked in groups; collections go
		/// through UniqueCollectionEqualsSafe, and reportTypes is read as the raw field so the
		/// getter's fallback list is not involved.
		/// </summary>
		public bool Equals(DBQueryCondition other)
		{
			if (ReferenceEquals(other, null))
			{
				return false;
			}

			if ((this.RemainTestItems != other.RemainTestItems) ||
				!UniqueCollectionEqualsSafe(this.State, other.State) ||
				!UniqueCollectionEqualsSafe(this.reportTypes, other.reportTypes))
			{
				return false;
			}
			if ((this.StartDateTime != other.StartDateTime) ||
				(this.EndDateTime != other.EndDateTime))
			{
				return false;
			}
			if ((this.ItemType != other.ItemType)
               )
			{
				return false;
			}

			if ((this.PatientName != other.PatientName) ||
				(this.PatientLastName != other.PatientLastName) ||
				(this.Department != other.Department) ||
				(this.PatientID != other.PatientID) ||
				(this.Submiter != other.Submiter) ||
				(this.Auditer != other.Auditer) ||
				(this.Tester != other.Tester) ||
				(this.Remark != other.Remark) ||
				(this.Diagnosis != other.Diagnosis) ||
                (this.SampleID != other.SampleID) ||
                (this.SerialNumber != other.SerialNumber))
			{
				return false;
			}
            if ((this.AnimalType != other.AnimalType) ||(this.OwnerName != other.OwnerName))
            {
                return false;
            }
			if ((this.IsBackground != other.IsBackground) ||
                (!UniqueCollectionEqualsSafe(this.SortColumns, other.SortColumns)) ||
				(this.IsDesc != other.IsDesc) ||
				(this.IsResearchSample != other.IsResearchSample) ||
				(this.IsFamilyNameFirst != other.IsFamilyNameFirst) ||
				(this.IsDanger != other.IsDanger) ||
				(this.MeasureError != other.MeasureError) ||
				(!UniqueCollectionEqualsSafe(this.TATStates, other.TATStates)) ||
				(this.MinTATStartTime != other.MinTATStartTime) ||
				(this.MaxTATStartTime != other.MaxTATStartTime))
			{
				return false;
			}

            //Multilaboratory begin
            if (this.SerialNumber != other.SerialNumber)
			{
				return false;
			}
        //Multilaboratory end
            
			if (this.IsInvalid != other.IsInvalid ||
                this.containsMicroCheck != other.containsMicroCheck
                )
			{
				return false;
			}
			if (!UniqueCollectionEqualsSafe(this.FilterIvds, other.FilterIvds))
			{
				return false;
			}

			if (!UniqueCollectionEqualsSafe(this.ParamConditon, other.ParamConditon))
			{
				return false;
			}

			// Uses the != operator of QCRetrospectQueryCondition, which is reference inequality
			// unless that type overloads it; the same holds for the reagent condition below.
			if (this.qcretrospectCondition != other.qcretrospectCondition)
			{
				return false;
			}

			if (this.reagentRetrospectCondition != other.reagentRetrospectCondition)
			{
				return false;
			}

			return this.InnerFlagAlarmExpression == other.InnerFlagAlarmExpression;
		}

		/// <summary>
		/// The same instance, including both null, counts as equal, and exactly one null counts as
		/// unequal; otherwise CollectionAdditory.UniqueCollectionEquals decides. For example null
		/// against an empty list gives false, and a list against itself gives true without calling
		/// the helper.
		/// </summary>
		private static bool UniqueCollectionEqualsSafe<T>(IEnumerable<T> collection1, IEnumerable<T> collection2)
		{
			if (ReferenceEquals(collection1, collection2))
			{
				return true;
			}

			if ((ReferenceEquals(collection1, null)) || (ReferenceEquals(collection2, null)))
			{
				return false;
			}

			return CollectionAdditory.UniqueCollectionEquals(collection1, collection2);
		}

		/// <summary>
		/// Any object that is not a DBQueryCondition becomes null through the as cast and so
		/// compares as unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			return this.Equals(obj as DBQueryCondition);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#endregion
	}

	/// <summary>
	/// One range filter on a named parameter, with float lower and upper bounds and a Related
	/// string, serialized through its public properties.
	/// </summary>
	[DataContract(Namespace = "http://hematology-lab.example/")]
	public class ParamQueryCondition
	{
		[DataMember]
		public string Param { get; set; }

		[DataMember]
		public float LowerLimit { get; set; }

		[DataMember]
		public float UpperLimit { get; set; }

		[DataMember]
		public string Related { get; set; }

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// No format provider is passed, so string.Format uses the current culture for the float
		/// bounds.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Param:{0}-[LowerLimit:{1}, UpperLimit:{2}, Related:{3}]", this.Param, this.LowerLimit, this.UpperLimit, this.Related);
		}
	}
	#endregion

	/// <summary>
	/// Eight independent flags fixed at construction and read back through get-only properties;
	/// EnumTypeHelper reads them per AnalyzerChannelType field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	class RecordIVDInfoAttibute : Attribute
	{
		private bool isRecordName;
		private bool isRecordSerialNo;
		private bool isRecordIP;
		private bool isRecordPort;
		private bool isRecordInstrumentType;
		private bool isRecordProtocolType;
		private bool isRecordReceiveDir;
		private bool isRecordSendDir;

		public RecordIVDInfoAttibute(bool srcIsRecordName, bool srcIsRecordSerialNo, bool srcIsRecordIP, bool srcIsRecordPort, bool srcIsRecordInstrumentType, bool srcIsRecordProtocolType, bool srcIsRecordReceiveDir, bool srcIsRecordSendDir)
		{
			isRecordName = srcIsRecordName;
			isRecordSerialNo = srcIsRecordSerialNo;
			isRecordIP = srcIsRecordIP;
			isRecordPort = srcIsRecordPort;
			isRecordInstrumentType = srcIsRecordInstrumentType;
			isRecordProtocolType = srcIsRecordProtocolType;
			isRecordReceiveDir = srcIsRecordReceiveDir;
			isRecordSendDir = srcIsRecordSendDir;
		}

		#region get attritutes value
		public bool IsRecordName
		{
			get { return isRecordName; }
		}
		public bool IsRecordSerialNo
		{
			get { return isRecordSerialNo; }
		}
		public bool IsRecordIP
		{
			get { return isRecordIP; }
		}
		public bool IsRecordPort
		{
			get { return isRecordPort; }
		}
		public bool IsRecordInstrumentType
		{
			get { return isRecordInstrumentType; }
		}
		public bool IsRecordProtocolType
		{
			get { return isRecordProtocolType; }
		}
		public bool IsRecordReceiveDir
		{
			get { return isRecordReceiveDir; }
		}
		public bool IsRecordSendDir
		{
			get { return isRecordSendDir; }
		}
		#endregion
	}

	/// <summary>
	/// A single flag per AnalyzerChannelType field, read by
	/// EnumTypeHelper.ShowInFlowLineManagement.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	class ShowInFlowLineManagementAttibute : Attribute
	{
		private bool isShowInFlowLineManagement;

		public ShowInFlowLineManagementAttibute(bool srcIsShowInFlowLineManagement)
		{
			this.isShowInFlowLineManagement = srcIsShowInFlowLineManagement;
		}

		#region get attritutes value
		public bool IsShowInFlowLineManagement
		{
			get { return this.isShowInFlowLineManagement; }
		}
		#endregion
	}

	/// <summary>
	/// Extension methods answer per-channel questions from two dictionaries filled when the class
	/// is initialized; a channel not found in the relevant dictionary yields false.
	/// </summary>
	public static class EnumTypeHelper
	{
		public static bool RecordName(this AnalyzerChannelType channel)
		{
			// ContainsKey before the indexer avoids a KeyNotFoundException; the other Record
			// methods repeat this lookup and differ only in which flag they return.
			var attrib = recordIVDInfoAttributes.ContainsKey(channel) ? recordIVDInfoAttributes[channel] : null;
			return attrib != null && attrib.IsRecordName;
		}

		public static bool RecordSerialNo(this AnalyzerChannelType channel)
		{
			var attrib = recordIVDInfoAttributes.ContainsKey(channel) ? recordIVDInfoAttributes[channel] : null;
			return attrib != null && attrib.IsRecordSerialNo;
		}

		public static bool RecordIP(this AnalyzerChannelType channel)
		{
			var attrib = recordIVDInfoAttributes.ContainsKey(channel) ? recordIVDInfoAttributes[channel] : null;
			return attrib != null && attrib.IsRecordIP;
		}

		public static bool RecordPort(this AnalyzerChannelType channel)
		{
			var attrib = recordIVDInfoAttributes.ContainsKey(channel) ? recordIVDInfoAttributes[channel] : null;
			return attrib != null && attrib.IsRecordPort;
		}

		public static bool RecordInstrumentType(this AnalyzerChannelType channel)
		{
			var attrib = recordIVDInfoAttributes.ContainsKey(channel) ? recordIVDInfoAttributes[channel] : null;
			return attrib != null && attrib.IsRecordInstrumentType;
		}

		public static bool RecordProtocolType(this AnalyzerChannelType channel)
		{
			var attrib = recordIVDInfoAttributes.ContainsKey(channel) ? recordIVDInfoAttributes[channel] : null;
			return attrib != null && attrib.IsRecordProtocolType;
		}

		public static bool RecordReceiveDir(this AnalyzerChannelType channel)
		{
			var attrib = recordIVDInfoAttributes.ContainsKey(channel) ? recordIVDInfoAttributes[channel] : null;
			return attrib != null && attrib.IsRecordReceiveDir;
		}

		public static bool RecordSendDir(this AnalyzerChannelType channel)
		{
			var attrib = recordIVDInfoAttributes.ContainsKey(channel) ? recordIVDInfoAttributes[channel] : null;
			return attrib != null && attrib.IsRecordSendDir;
		}

		public static bool ShowInFlowLineManagement(this AnalyzerChannelType channel)
		{
			var attrib = showInFlowLineManagementAttributes.ContainsKey(channel) ? showInFlowLineManagementAttributes[channel] : null;
			return attrib != null && attrib.IsShowInFlowLineManagement;
		}

		/// <summary>
		/// Built by ReflectionHelper from the attributes on AnalyzerChannelType during static
		/// initialization, before any method above runs, and only read afterwards.
		/// </summary>
		static Dictionary<AnalyzerChannelType, RecordIVDInfoAttibute> recordIVDInfoAttributes = ReflectionHelper.ReadStaticAttributes<AnalyzerChannelType, RecordIVDInfoAttibute>(typeof(AnalyzerChannelType));
		static Dictionary<AnalyzerChannelType, ShowInFlowLineManagementAttibute> showInFlowLineManagementAttributes = ReflectionHelper.ReadStaticAttributes<AnalyzerChannelType, ShowInFlowLineManagementAttibute>(typeof(AnalyzerChannelType));
	}

		#region Parameters

		/// <summary>
		/// 检测参数集合
		/// </summary>
		public class Parameters : List<ParamObject>, ICloneable, IEquatable<Parameters>
		{
			/// <summary>
			/// Operators are chosen by compile-time type, so they apply only when both sides are
			/// typed as Parameters; typed as List&lt;ParamObject&gt;, == falls back to reference
			/// comparison.
			/// </summary>
			public static bool operator ==(Parameters obj1, Parameters obj2)
			{
				return ObjectHelper.Equals(obj1, obj2);
			}

			public static bool operator !=(Parameters obj1, Parameters obj2)
			{
				return !ObjectHelper.Equals(obj1, obj2);
			}

			/// <summary>
			/// Returns a new list holding clones of the original items followed by clones of the
			/// new ones, leaving both inputs unchanged; duplicates are not merged, so two lists of
			/// 3 give 6 items.
			/// </summary>
			public static Parameters Add(Parameters orginParameters, Parameters newParameters)
			{
				if (orginParameters == null)
				{
					throw new ArgumentNullException("originParameters");
				}

				if (newParameters == null)
				{
					throw new ArgumentNullException("newParameters");
				}

				Parameters newList = (Parameters)orginParameters.Clone();
				foreach (var param in newParameters)
				{
					newList.Add((ParamObject)param.Clone());
				}

				return newList;
			}

			/// <summary>
			/// AddRange copies references into a new Parameters without cloning, so the items are
			/// shared with the source sequence.
			/// </summary>
			public static Parameters Create(IEnumerable<ParamObject> parameters)
			{
				if (parameters == null)
				{
					throw new ArgumentNullException("parameters");
				}

				var ret = new Parameters();
				ret.AddRange(parameters);
				return ret;
			}
			/// <summary>
			/// Keeps only parameters whose Name is in ParaNameWords.CrpParameters and returns how
			/// many were removed; for example 5 items with 2 CRP names leave 2 and return 3.
			/// </summary>
			public int RemoveNonCrpParameters()
			{
				var crps = ParaNameWords.CrpParameters;
				int resultCount = this.RemoveAll(p => !crps.Contains(p.Name));
				return resultCount;
			}
			/// <summary>
			/// The inverse of RemoveNonCrpParameters: drops the CRP names, keeps the rest and
			/// returns the removed count.
			/// </summary>
			public int RemoveCrpParameters()
			{
				var crps = ParaNameWords.CrpParameters;
				int resultCount = this.RemoveAll(p => crps.Contains(p.Name));
				return resultCount;
			}

			/// <summary>
			/// Drops parameters named in ParaNameWords.SaaParameters and returns how many were
			/// removed.
			/// </summary>
			public int RemoveSaaParameters()
			{
				var saaParams = ParaNameWords.SaaParameters;
				int resultCount = this.RemoveAll(p => saaParams.Contains(p.Name));
				return resultCount;
			}
			/// <summary>
			/// Always returns a clone; when the map is null or has no entry for the test type the
			/// clone keeps every parameter, otherwise only the names listed for that test type
			/// remain.
			/// </summary>
			public static Parameters GetParameters(Parameters orginParameters, TestType testType)
			{
				if (orginParameters == null)
				{
					throw new ArgumentNullException("orginParameters");
				}


				var ret = (Parameters)orginParameters.Clone();

				if (ParaNameWords.TestParametersMap != null && ParaNameWords.TestParametersMap.ContainsKey(testType))
				{
						// The map lookup runs again for each item inside the predicate.
						ret.RemoveAll(p => !ParaNameWords.TestParametersMap[testType].Contains(p.Name));
				}

				return ret;
			}

			#region ICloneable Members

			/// <summary>
			/// Clones each ParamObject into a new list, so the copy's items can change without
			/// touching the original's.
			/// </summary>
			public object Clone()
			{
				var ret = new Parameters();
				foreach (var item in this)
				{
					ret.Add((ParamObject)item.Clone());
				}
				return ret;
			}

			#endregion

			#region IEquatable<Parameters> Members

			/// <summary>
			/// Null is unequal; otherwise CollectionAdditory.UniqueCollectionEquals compares the
			/// two lists.
			/// </summary>
			public bool Equals(Parameters other)
			{
				if (ReferenceEquals(other, null))
				{
					return false;
				}

				return CollectionAdditory.UniqueCollectionEquals(this, other);
			}

			public override bool Equals(object obj)
			{
				return this.Equals(obj as Parameters);
			}

			/// <summary>
			/// Uses the item count, so any two lists of the same size share a hash code.
			/// </summary>
			public override int GetHashCode()
			{
				return this.Count;
			}

			#endregion
		}
		#endregion
	}
