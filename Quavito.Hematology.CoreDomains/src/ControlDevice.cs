/*
 * Represents a control device that belongs to an Analyzer: its IP, serial number, device type and
 * a cache of racks the device reports. Its state is guarded by the owner's SyncObj.
 * NotifySynRackCache rebuilds the cache from a native rack-cache event and turns each entry into a
 * rack through the owner. CleanInvalidateRackCache drops cached racks the owner no longer lists.
 * HasRackCacheBlock uses the cache order to decide whether a tube is held up by unresolved tubes
 * on its own rack or on any rack ahead of it.
 */
namespace Quavito.Hematology.CoreDomains
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CommonTypes = Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.CommonTypes;
    using Quavito.Hematology.Utility;
    using Logger = Quavito.Hematology.Logger;
    using Quavito.Hematology.Libcommport;

    /// <summary>
    /// class ControlDevice
    /// </summary>
    internal class ControlDevice : EntityObjectRoot<string>, IControlDevice
    {
        #region Fields

        /// <summary>
        /// Required by the constructor; its SyncObj guards this device's fields.
        /// </summary>
        private Analyzer owner;
        private string ip=string.Empty;
        private string serialNo=string.Empty;
        #region workstation status info
        /// <summary>
        /// Null until the first NotifySynRackCache call, so RackCache and RackCacheInternal may
        /// return null.
        /// </summary>
        private RackCache rackCache;//缓存架数据
        private CommonTypes.ControlDeviceType controlDeviceType;// workstation status
        #endregion

        #endregion

        #region Constructors

        public ControlDevice(Analyzer srcOwner,string id)
            : base(id)
        {
            if (null == srcOwner)
            {
                throw new ArgumentNullException("srcOwner");
            }
            owner = srcOwner;
        }

        #endregion

        #region Properties

        /// <summary>
        /// This is the owning analyzer's lock object, so any code that locks the owner's SyncObj is
        /// serialized with these accessors.
        /// </summary>
        internal object SyncObject
        {
            get
            {
                return this.owner.SyncObj;
            }
        }
        public IAnalyzer Owner
        {
            get
            {
                return this.owner;
            }
        }
        public string IP
        {
            get
            {
                lock (this.SyncObject)
                {
                    return this.ip;
                }
            }
            set
            {
                lock (this.SyncObject)
                {
                    this.ip = value;
                }
            }
        }

        public string SerialNo
        {
            get
            {
                lock (this.SyncObject)
                {
                    return this.serialNo;
                }
            }
            set
            {
                lock (this.SyncObject)
                {
                    this.serialNo = value;
                }
            }
        }

        public IRackCache RackCache
        {
            get 
            {
                lock (this.SyncObject)
                {
                    return this.rackCache;
                }
            }
        }

        #region workstatus

        public ControlDeviceType ControlDeviceType
        {
            get
            {
                lock(this.SyncObject)
                {
                    return this.controlDeviceType;
                }
            }
            set
            {
                lock (this.SyncObject)
                {
                    this.controlDeviceType = value;
                }
            }
        }
        #endregion

        #endregion

        #region Internal Methods
        internal RackCache RackCacheInternal
        {
            get
            {
                lock (this.SyncObject)
                {
                    return this.rackCache;
                }
            }
        }

        /// <summary>
        /// Example: the cache order is R1, R2, R3 and the tube sits on R2. The index is 1 and the
        /// front set is R1, R2. The result is true if any analyzer tube on R1 or R2 is not
        /// Resolved, and that includes the given tube if the analyzer lists it.
        /// </summary>
        internal bool HasRackCacheBlock(ITube tube)
        {
            // A null tube returns before the try block, so nothing is logged.
            if (tube == null) return false;
            // The field is read once here, before the lock is taken; the checks below use this
            // captured reference.
            var cache = this.rackCache;
            int rackCacheIndex = 0; 
            bool hasBlcokTube = false;
            try
            {
                lock (this.SyncObject)
                {
                    // A missing or empty cache means nothing can be ahead of the tube, so the
                    // answer is false.
                    if (cache == null || cache.CacheRack == null || cache.CacheRack.Count <= 0) return false;

                    List<IRack> CacheRack = cache.CacheRack;
                    // Racks are matched by RackIdentifier and the first match wins; a rack that is
                    // not in the cache gives false.
                    rackCacheIndex = (CacheRack.FindIndex(n => n.RackIdentifier == tube.Position.RackIdentifier));
                    if (rackCacheIndex < 0) return false;
                    List<string> frontRacksidentifiers = new List<string>();
                    // The bound is inclusive, so the tube's own rack counts as well as every rack
                    // before it.
                    for (int i = 0; i <= rackCacheIndex; i++)
                    {
                        frontRacksidentifiers.Add(CacheRack[i].RackIdentifier);
                    }
                    hasBlcokTube = this.owner.TubesInternal.Any(n => frontRacksidentifiers.Contains(n.Position.RackIdentifier) && n.ResolvedState != ResolvedState.Resolved);
                    return hasBlcokTube;
                }
            }
            finally
            {
                // Logs only when the result is true, together with the cache and the index.
                Logger.TraceLogger.RecordInfoIf(hasBlcokTube,"Analyzer.HasRackCacheBlock :cache is {0},rackCacheIndex is {1}, hasBlcokTube {2}", cache, rackCacheIndex, hasBlcokTube);
            }            
        }

        internal void CleanInvalidateRackCache()
        {
            lock (this.SyncObject)
            {
                if (this.rackCache != null)
                {
                    var cache = this.rackCache.CacheRack;
                    // A snapshot of the analyzer's current racks, taken under the same lock.
                    var rack = this.owner.RacksInternal.ToList();
                    // Intersect yields racks in the cache order and drops duplicates.
                    // This order then drives HasRackCacheBlock.
                    this.rackCache.UpdateCacheRack(cache.Intersect(rack).ToList());
                }
            }
        }

        /// <summary>
        /// Cleanup here means only pruning the rack cache.
        /// </summary>
        internal void CleanUp()
        {
            this.CleanInvalidateRackCache();
        }

        /************************************************************************
            功能说明	        :	设备发现同步
            参数列表	        :	
              参数名	    //传入/传出      //说明
             * handle            传入           设备通讯通道
             *evt                传入           设备发来的通知

            返回值	     	:	无
            ************************************************************************/
        internal void NotifySynRackCache(IControlChannel handle, AutoExamChannelNativeMethods.EvtRackCache evt)
        {
            // Any non-critical exception is swallowed. UpdateCacheRack runs only after GetSynRacks
            // returns, so a failure while building the list leaves the previous cache contents in
            // place.
            try
            {
                lock (this.SyncObject)
                {
                    if (this.rackCache == null)
                    {
                        // Created on the first event, with a new GUID identifier and the owning
                        // analyzer.
                        this.rackCache = new RackCache(GuidCreator.NewGuid().ToString(), this.owner);
                    }
                    this.rackCache.UpdateCacheRack(GetSynRacks(evt));
                }
            }
            catch (Exception ex)
            {
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
        }
        private List<IRack> GetSynRacks(AutoExamChannelNativeMethods.EvtRackCache evt)
        {
            List<IRack> cacheRacks = new List<IRack>();
            // Only the first ValidRackCount entries of evt.Cache are read, in event order. That
            // order becomes the cache order that HasRackCacheBlock relies on.
            for (int i = 0; i < evt.ValidRackCount; i++)
            {
                // Each rack object comes from the owner's PrepareRack, given the identifier and
                // shelf number from the event.
                cacheRacks.Add(this.owner.PrepareRack(evt.Cache[i].RackIdentifier, evt.Cache[i].Shelfno));
            }
            return cacheRacks;
        }
        #endregion
    }
}
