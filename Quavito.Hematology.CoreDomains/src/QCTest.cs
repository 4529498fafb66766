/*
 * Holds one QC test of a QC point: its time, operator and measured parameters. It locks the same
 * sync object as its owning point, reached through the point, its channel and the channel's owner.
 * Parameter sets are handed out only as clones, so callers cannot change the stored results.
 */
using System;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    internal class QCTest : EntityObject<string>
      , IQCTest
    {
        #region fields
        /// <summary>
        /// Owning point; it is never null after construction and is the source of the lock object.
        /// </summary>
        private QCPoint owner;
        private DateTime testTime = DateTime.MinValue;
        private string operater = string.Empty;
        private Parameters results = new Parameters();
        #endregion


        #region ctor
        /// <summary>
        /// Create a new instance of QCTest class.
        /// </summary>
        /// <param name="srcIdentifier">identifier of test. QCTest don't have mutable property, and so there have not srcRevision parameter.</param>
        public QCTest(string srcIdentifier, QCPoint srcOwner)
            : base(srcIdentifier)
        {
            if (srcOwner == null)
            {
                throw new ArgumentNullException("srcOwner");
            }

            owner = srcOwner;
        }
        #endregion

        #region internal members
        /// <summary>
        /// Live parameter set with no lock and no clone; QCPoint.GetFinalResult reads it directly.
        /// </summary>
        internal Parameters ResultsInternal
        {
            get
            {
                return results;
            }
        }
        #endregion
        /// <summary>
        /// Same object as QCPoint.SyncObj, so a test and its point share one lock.
        /// </summary>
        private object SyncObj { get { return owner.Owner.Owner.SyncObj; }}
        #region IQCTest
        public IQCPoint Owner
        {
            get { return owner; }
        }
        public DateTime TestTime
        {
            get
            {
                lock (SyncObj)
                {
                    return testTime;
                }
            }
            set
            {
                lock (SyncObj)
                {
                    testTime = value;
                }
            }
        }
        public string Operater
        {
            get
            {
                lock (SyncObj)
                {
                    return operater;
                }
            }
            set
            {
                lock (SyncObj)
                {
                    operater = value;
                }
            }
        }
        /// <summary>
        ///clone object of resutls.
        /// </summary>
        public Parameters Results
        {
            get
            {
                lock (SyncObj)
                {
                    return (Parameters)results.Clone();
                }
            }
            set
            {
                lock (SyncObj)
                {
                    results = (Parameters)value.Clone();
                }
            }
        }

        public Parameters ResultsInCurrentUnit
        {
            get
            {
                lock (SyncObj)
                {
                    // A clone is converted to the current display units, so the stored results
                    // stay in their original units.
                    Parameters results = (Parameters)this.results.Clone();

                    UnitConvertor.UpdateParamsToCurrentUnit(results);

                    return results;
                }
            }
            // Stores a clone as given, with no conversion back from display units, exactly like
            // the Results setter.
            set
            {
                lock (SyncObj)
                {
                    results = (Parameters)value.Clone();
                }
            }
        }
        #endregion
    }
}
