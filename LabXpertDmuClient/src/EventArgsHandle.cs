/*
 * Event argument types that carry sample ids, additions, state and message data between the data
 * manager, the view models and their handlers. Each type takes its values at construction and
 * exposes them read-only. The dirty-id and added-sample types turn null input into empty
 * collections, so their handlers never receive null.
 */
using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public class StringEventArgs : EventArgs
    {
        /// <summary>
        /// Pairs a message with an error flag; only the constructor sets them.
        /// </summary>
        public StringEventArgs(string info, bool error)
        {
            this.Info = info;
            this.Error = error;
        }

        public string Info { get; private set; }

        public bool Error { get; private set; }
    }

    public class SampleCollectionDirtyEventArgs : EventArgs
    {
        private List<string> dirtyIds;

        public SampleCollectionDirtyEventArgs(List<string> sampleIds)
        {
            // The list is copied, so later changes to the caller's list do not appear in DirtyIds;
            // null becomes an empty list.
            this.dirtyIds = null == sampleIds ? new List<string>() : new List<string>(sampleIds);
        }

        public List<string> DirtyIds 
        {
            get
            {
                return this.dirtyIds;
            }
        }
    }

    public class SampleCollectionAddEventArgs : EventArgs
    {
        private Dictionary<string, SampleGroupType> addDict;

        public SampleCollectionAddEventArgs(Dictionary<string, SampleGroupType> addDict)
        {
            // The dictionary is kept by reference rather than copied, so changes the caller makes
            // after construction show through AddDict; null becomes an empty dictionary.
            this.addDict = null == addDict ? new Dictionary<string, SampleGroupType>() : addDict;
        }

        public Dictionary<string, SampleGroupType> AddDict
        {
            get
            {
                return this.addDict;
            }
        }
    }

    public class CurSampleChangedEventArgs : EventArgs
    {
        private string sampleId;

        /// <summary>
        /// The id is stored as given, even when null or empty; DataManager treats an empty id as
        /// meaning no current sample.
        /// </summary>
        public CurSampleChangedEventArgs(string srcSampleId)
        {
            this.sampleId = srcSampleId;
        }

        public string SampleId
        {
            get
            {
                return this.sampleId;
            }
        }
    }

    public class SampleOperateEventArgs : EventArgs
    {
        private string id = string.Empty;

        /// <summary>
        /// A null or empty id throws ArgumentNullException, so ID is never empty on a constructed
        /// instance.
        /// </summary>
        public SampleOperateEventArgs(string srcID)
        {
            if (string.IsNullOrEmpty(srcID))
            {
                throw new ArgumentNullException("srcID");
            }

            this.id = srcID;
        }

        public string ID
        {
            get
            {
                return this.id;
            }
        }

        public override string ToString()
        {
            // Formats with the current culture; for example, an id of S1 gives
            // SampleOperateEventArgs(id=S1).
            return string.Format(CultureInfo.CurrentCulture, "SampleOperateEventArgs(id={0})", this.id);
        }
    }


    /// <summary>
    /// Carries one SampleCollectionUpdateType value, set at construction.
    /// </summary>
    public class SampleCollectionChangedEventArgs : EventArgs
    {
        private SampleCollectionUpdateType type;

        public SampleCollectionChangedEventArgs(SampleCollectionUpdateType updateType)
        {
            this.type = updateType;
        }

        public SampleCollectionUpdateType UpdateType
        {
            get
            {
                return this.type;
            }
        }
    }

}
