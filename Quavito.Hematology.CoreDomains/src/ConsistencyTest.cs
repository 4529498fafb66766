namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.Logger;
    using Quavito.Hematology.Utility;

    /// <summary>
    /// Implemention of IConsistencyTest interface.
    /// </summary>
    internal class ConsistencyTest : EntityObject<string>, IConsistencyTest
    {
        #region FIELD

        /// <summary>
        /// The identifier.
        /// </summary>
        private string identifier = string.Empty;

        /// <summary>
        /// The type.
        /// </summary>
        private TestType type;

        /// <summary>
        /// The consistency sample.
        /// </summary>
        private IConsistencySample owner;

        /// <summary>
        /// The analyseInfo.
        /// </summary>
        private AnalyseInfoBase analyseInfo = new AnalyseInfo();

        /// <summary>
        /// The itemSource.
        /// </summary>
        private ItemSource itemSource;

        /// <summary>
        /// The graphData.
        /// </summary>
        private LightWeight<GraphData> graphData = new LightWeight<GraphData>(new GraphData(), delegate() { return new GraphData(); }, true);

        /// <summary>
        /// The all graphics.
        /// </summary>
        private LightWeight<Dictionary<GraphDataType, byte[]>> allCacheGraphics = new LightWeight<Dictionary<GraphDataType, byte[]>>(new Dictionary<GraphDataType, byte[]>(), delegate() { return new Dictionary<GraphDataType, byte[]>(); }, true);

        /// <summary>
        /// The parameters.
        /// </summary>
        private Parameters parameters = new Parameters();

        /// <summary>
        /// The flagAlarms.
        /// </summary>
        private AbnormalAlarm flagAlarms = new AbnormalAlarm();

        /// <summary>
        /// The correctInfo.
        /// </summary>
        private CrpCorrectInfo correctInfo = new CrpCorrectInfo(string.Empty, string.Empty);

        /// <summary>
        /// The sample id
        /// </summary>
        private string sampleID = string.Empty;
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Initializes a new instance of the ConsistencyTest class.
        /// </summary>
        /// <param name="srcOwner">The owner.</param>
        /// <param name="id">The identifier.</param>
        public ConsistencyTest(IConsistencySample srcOwner, string id)
            : base(id)
        {
            // The owner is required because SyncObj reads owner.SyncObj. Without it, every locked
            // member would fail.
            if (srcOwner == null)
            {
                throw new ArgumentNullException("srcOwner");
            }

            // base(id) has already run by the time these checks execute. An empty id is rejected
            // the same way as null.
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            this.owner = srcOwner;
            this.identifier = id;
        }

        #endregion

        #region PROPERTY

        /// <summary>
        /// Gets or sets the parameters internal.
        /// </summary>
        internal Parameters ParametersInternal
        {
            // Unlike Parameters, this gets and sets the stored instance itself, without cloning or
            // locking.
            get
            {
                return this.parameters;
            }

            set
            {
                this.parameters = value;
            }
        }

        /// <summary>
        /// Gets or sets the flag alarms internal.
        /// </summary>
        internal AbnormalAlarm FlagAlarmInternal
        {
            // This gets and sets the stored alarms directly, with no copy and no lock.
            get
            {
                return this.flagAlarms;
            }

            set
            {
                this.flagAlarms = value;
            }
        }

        /// <summary>
        /// Gets or sets the GraphData internal.
        /// </summary>
        internal LightWeight<GraphData> GraphDataInternal
        {
            // Null is allowed here, and the factory sets it for CRP and smear tests.
            get
            {
                return this.graphData;
            }

            set
            {
                this.graphData = value;
            }
        }

        /// <summary>
        /// Gets or sets the all cache graphics internal.
        /// </summary>
        internal LightWeight<Dictionary<GraphDataType, byte[]>> AllCacheGraphicsInternal
        {
            get
            {
                return this.allCacheGraphics;
            }

            set
            {
                this.allCacheGraphics = value;
            }
        }

        /// <summary>
        /// Gets the consistency sample.
        /// </summary>
        public IConsistencySample Owner
        {
            get
            {
                return this.owner;
            }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        public TestType Type
        {
            get
            {
                // The owner's lock is used, so this read is ordered with the other locked members
                // of the sample.
                lock (this.SyncObj)
                {
                    return this.type;
                }
            }

            internal set
            {
                lock (this.SyncObj)
                {
                    this.type = value;
                }
            }
        }

        /// <summary>
        /// Gets the analyze information.
        /// </summary>
        public AnalyseInfoBase AnalyseInfo
        {
            // The getter returns a clone, so callers cannot change the stored info through the
            // result.
            get
            {
                lock (this.SyncObj)
                {
                    // Return a copy of current source analyze info.
                    return (AnalyseInfoBase)this.analyseInfo.Clone();
                }
            }

            internal set
            {
                // The null check runs before taking the lock, so a null value throws without
                // locking.
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }

                lock (this.SyncObj)
                {
                    // Save copy of original analyze info.
                    this.analyseInfo = (AnalyseInfoBase)value.Clone();
                }
            }
        }

        /// <summary>
        /// Gets the ItemSource.
        /// </summary>
        public ItemSource ItemSource
        {
            get
            {
                return this.itemSource;
            }

            internal set
            {
                this.itemSource = value;
            }
        }

        /// <summary>
        /// Gets the GraphData.
        /// </summary>
        public GraphData GraphData
        {
            // This is not locked. It gives null when GraphDataInternal is null and a LightClone of
            // the value otherwise.
            get
            {
                if (this.graphData != null)
                {
                    return this.graphData.Value.LightClone();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the all cache graphics.
        /// </summary>
        public Dictionary<GraphDataType, byte[]> AllCacheGraphics
        {
            // The dictionary itself is returned, not a copy, so callers share it with this test.
            get
            {
                if (this.allCacheGraphics != null)
                {
                    return this.allCacheGraphics.Value;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <returns>Parameters Object.</returns>
        public Parameters Parameters
        {
            get
            {
                lock (this.SyncObj)
                {
                    // Return a copy of current source parameters.
                    return (Parameters)this.parameters.Clone();
                }
            }

            internal set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }

                lock (this.SyncObj)
                {
                    // Save copy of original parameters.
                    this.parameters = (Parameters)value.Clone();
                }
            }
        }

        /// <summary>
        /// Gets all parameters that converted to current unit.
        /// This property used to make sure corret data user setted, exclude parameter unit.
        /// </summary>
        /// <returns>
        /// dictionary for all parameters and convert units if necessary.
        /// </returns>
        public Parameters ParametersInCurrentUnit
        {
            get
            {
                Parameters ret;

                // The copy is made first and then converted, so the stored parameters keep their
                // original units.
                lock (this.SyncObj)
                {
                    // Return a copy of current parameters.
                    ret = (Parameters)this.parameters.Clone();
                    UnitConvertor.UpdateParamsToCurrentUnit(ret);

                    return ret;
                }
            }
        }

        /// <summary>
        /// Gets the flag alarms.
        /// </summary>
        public AbnormalAlarm FlagAlarms
        {
            get
            {
                lock (this.SyncObj)
                {
                    // Return a copy of current source flag alarms.
                    return (AbnormalAlarm)this.flagAlarms.Clone();
                }
            }

            internal set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }

                lock (this.SyncObj)
                {
                    // Save copy of original flag alarms.
                    this.flagAlarms = (AbnormalAlarm)value.Clone();
                }
            }
        }

        /// <summary>
        /// Gets the correct Info.
        /// </summary>
        public CrpCorrectInfo CorrectInfo
        {
            get
            {
                lock (this.SyncObj)
                {
                    // Return a copy of current source Correct Info.
                    return (CrpCorrectInfo)this.correctInfo.Clone();
                }
            }

            internal set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }

                lock (this.SyncObj)
                {
                    // Save copy of original Correct Info.
                    this.correctInfo = (CrpCorrectInfo)value.Clone();
                }
            }
        }

        /// <summary>
        /// Gets the sample id
        /// </summary>
        public string SampleID
        {
            // The sample ID is read and written without the lock, and it starts as an empty
            // string.
            get
            {
                return this.sampleID;
            }

            set
            {
                this.sampleID = value;
            }
        }

        /// <summary>
        /// Gets the synchronization object.
        /// </summary>
        private object SyncObj
        {
            // All tests of a sample lock on the owner's object, so their locked members never run
            // at the same time.
            get
            {
                return this.owner.SyncObj;
            }
        }

        #endregion

        #region METHOD

        /// <summary>
        /// Returns a String that represents the current Object.
        /// </summary>
        /// <returns>
        /// A String that represents the current Object.
        /// </returns>
        public override string ToString()
        {
            // The current culture is used here, while the event argument classes use the invariant
            // culture.
            return string.Format(
                CultureInfo.CurrentCulture,
                "ConsistencyTest(Identifier={0})",
                this.Identifier);
        }

        /// <summary>
        /// Gets Parameter.
        /// </summary>
        /// <param name="parameterName">The parameterName.</param>
        /// <param name="unit">The unit.</param>
        /// <returns>
        /// The ParameterResult.
        /// </returns>
        public ParameterResult GetsParameter(string parameterName, string unit)
        {
            // A null or empty name throws ArgumentNullException.
            if (string.IsNullOrEmpty(parameterName))
            {
                throw new ArgumentNullException("parameterName");
            }

            bool containsParam = false;
            ParameterResult ret = null;

            // The flag is set on both normal exits, so the finally block logs only when an
            // exception escapes.
            bool containFlag = false;

            try
            {
                lock (this.SyncObj)
                {
                    // The lookup uses ordinal, case-sensitive name equality. With duplicate names,
                    // the first match wins.
                    var param = this.parameters.FirstOrDefault(p => p.Name == parameterName);
                    containsParam = param != null;
                    if (null == param)
                    {
                        // not contained parameter, return null
                        containFlag = true;
                        // A missing parameter returns null and is not logged.
                        return null;
                    }

                    object result = param.Result; // current result
                    string srcUnit = param.Unit; // current unit
                    // The value is converted from the stored unit to the requested one. A null
                    // result is treated as a failed conversion.
                    object convertResult = UnitConvertor.UnitConvert(parameterName, srcUnit, unit, result, null);
                    // On failure the original value and unit are returned, so callers must read
                    // the result's unit rather than assume it matches the requested one.
                    if (convertResult == null)
                    {
                        // (UnitConvert fail), return original ParameterResult.
                        ret = new ParameterResult(parameterName, result, srcUnit);
                    }
                    else
                    {
                        // return new ParameterResult.
                        ret = new ParameterResult(parameterName, convertResult, unit);
                    }

                    containFlag = true;
                    return ret;
                }
            }
            finally
            {
                TraceLogger.RecordInfoIf(
                    !containFlag,
                    "ConsistencyTest.GetsParameter:fail, parameterName is {0}, unit is {1}, containsParam is {2}, ret is {3}.",
                    parameterName,
                    unit,
                    containsParam,
                    ret);
            }
        }

        /// <summary>
        /// Gets the params in specific unit.
        /// </summary>
        /// <param name="paramUnitConfig">The unit config.</param>
        /// <returns>Parameters.</returns>
        public Parameters GetParametersInSpecificUnit(CurrentParamUnitConfig paramUnitConfig)
        {
            // Parameters already returns a clone, so converting it in place leaves the stored
            // parameters unchanged.
            var ret = this.Parameters;
            UnitConvertor.UpdateParamsToSpecificUnit(ret, paramUnitConfig);

            return ret;
        }
        #endregion
    }
}
