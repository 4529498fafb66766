/*
 * Defines event arguments that carry a prompt identifier, and Prompt, which holds one prompt's
 * type, identifier, detail record and related tube position. The detail record and tube position
 * are cloned on the way in and out. Most accessors lock the instance itself, which SyncObj also
 * exposes. UpdatePromptInfo and RelateTube replace the record and the tube position after
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public class PromptEventArgs : EventArgs
    {
        /// <summary>
        /// The identifier is stored as given, including null.
        /// </summary>
        public PromptEventArgs(string identifier)
        {
            this.Identifier = identifier;
        }

        public string Identifier
        {
            get;
            private set;
        }

        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "PromptEventArgs(Identifier = {0})",
                this.Identifier);
        }
    }

    internal class Prompt : IPrompt
    {
        private PromptType promptType;
        private string identifier = string.Empty;
        private PromptInfo promptInfo = new PromptInfo();
        private TubePosition tubePosition = new TubePosition();

        /// <summary>
        /// A null or empty id throws, but the Identifier setter later accepts any value.
        /// </summary>
        public Prompt(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }
            this.identifier = id;
        }

        public string Identifier
        {
            get
            {
                return identifier;
            }
            set
            {
                identifier = value;
            }
        }

        /// <summary>
        /// Returns the instance itself, the same object the lock(this) blocks use, so code that
        /// locks SyncObj excludes those accessors.
        /// </summary>
        public object SyncObj
        {
            get
            {
                return this;
            }
        }

        public PromptType PromptType
        {
            get 
            {
                return this.promptType;
            }
            set
            {
                this.promptType = value;
            }
        }
        /// <summary>
        /// Reads a clone under the lock; the setter rejects null and stores a clone without taking
        /// the lock.
        /// </summary>
        public PromptInfo Info
        {
            get
            {
                lock (this)
                {
                    return (PromptInfo)promptInfo.Clone();
                }
            }
            set
            {
                if (null == value)
                {
                    throw new ArgumentNullException("value");
                }
                this.promptInfo = (PromptInfo)value.Clone();
            }
        }

        public List<string> FlowLineIdentifiers
        {
            get
            {
                lock (this)
                {
                    // Returns the list as the stored record exposes it, not through a clone of the
                    // record.
                    return this.promptInfo.FlowLineIdentifiers;
                }
            }
        }

        /// <summary>
        /// Takes the time from the record's CreateTime, so replacing the record changes it.
        /// </summary>
        public DateTime PromptTime
        {
            get
            {
                lock (this)
                {
                    return this.promptInfo.CreateTime;
                }
            }
        }

        public string SampleID
        {
            get
            {
                lock (this)
                {
                    return this.promptInfo.SampleID;
                }
            }
        }
        /// <summary>
        /// The setter requires a non-null value, since Clone is called on it; RelateTube does the
        /// same with an explicit null check.
        /// </summary>
        public TubePosition TubePostion
        {
            get
            {
                lock (this)
                {
                    return (TubePosition)tubePosition.Clone();
                }
            }
            set
            {
                lock(this)
                {
                    this.tubePosition = (TubePosition)value.Clone();
                }
            }
        }

        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "Prompt(PromptType={0}, Info={1})",
                this.PromptType,
                this.Info);
        }

        /// <summary>
        /// Rejects null, then returns false with nothing changed when the current record == info;
        /// otherwise stores a clone and returns true.
        /// </summary>
        public bool UpdatePromptInfo(PromptInfo info)
        {
            if (null == info)
            {
                throw new ArgumentNullException("info");
            }

            if (this.promptInfo == info)
            {
                return false;
            }
            // Stores a clone so later changes the caller makes to info do not reach this prompt.
            this.promptInfo = (PromptInfo)info.Clone();
            return true;
        }

        /// <summary>
        /// Replaces the related tube position with a clone of tube under the lock; a null tube
        /// throws.
        /// </summary>
        public void RelateTube(TubePosition tube)
        {
            if (tube == null)
            {
                throw new ArgumentNullException("tube");
            }

            lock (this)
            {
                this.tubePosition = (TubePosition)tube.Clone();
            }
        }

    }
}
