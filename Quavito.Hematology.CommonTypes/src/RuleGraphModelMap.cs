/*
 * Holds a dictionary of rule models keyed by RuleModelID. It is filled either at construction from
 * a SpecialistModel or later by a delegate that builds another map from a RuleRouteGraph.
 * InitRuleGraphModelMap walks each model group of the specialist model and adds the leaf models
 * before the group or route model that holds them. UpdateRuleGraphModelMap runs the delegate at
 * most once per instance, guarded by a lock and the isRuleGraphModelMapCreated flag. The copy
 * constructor, which Clone uses, clones each model and the delegate and keeps the flag. Equality
 * covers the dictionary and the flag but not the delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// 基于规则定义的图-模型的对应表示
    /// </summary>
    public class RuleGraphModelMap : IEquatable<RuleGraphModelMap>
    {
        /// <summary>
        /// 基于规则定义的图-模型的对应表示
        /// </summary>
        public RuleGraphModelMap()
        {
        }

        /// <summary>
        /// 基于源规则定义的图-模型的对应表示
        /// </summary>
        /// <param name="srcRuleGraphModelMapFunc">源规则定义的图-模型的对应表示的创建委托</param>
        public RuleGraphModelMap(Func<RuleRouteGraph, RuleGraphModelMap> srcRuleGraphModelMapFunc)
        {
            // A null argument is stored as null, unlike the default constructor's delegate, which
            // returns null; UpdateRuleGraphModelMap logs a different message for each of these two
            // cases.
            ruleGraphModelMapFunc = srcRuleGraphModelMapFunc;
        }

        /// <summary>
        /// 基于专家库定义的图-模型的对应表示
        /// </summary>
        /// <param name="specialistModel">专家库定义</param>
        public RuleGraphModelMap(SpecialistModel specialistModel)
        {
            // The field initializer has already created the empty dictionary that this call fills;
            // a null model throws ArgumentNullException before anything is added.
            InitRuleGraphModelMap(specialistModel);
        }

        /// <summary>
        /// 源规则定义的图-模型的对应表示
        /// </summary>
        /// <param name="src">源规则定义的图-模型的对应表示</param>
        public RuleGraphModelMap(RuleGraphModelMap src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }

            // Each value goes through its own Clone and is cast back to RuleModelBase, so the copy
            // gets its own model objects as far as Clone provides them; this replaces the empty
            // dictionary set by the field initializer.
            ruleModelCollections = src.RuleModelCollections.ToDictionary(
                r => r.Key,
                r => (RuleModelBase)r.Value.Clone());
            // Delegate.Clone gives a new delegate with the same target and method, so the copy
            // builds its map the same way; a null source delegate stays null.
            ruleGraphModelMapFunc = src.ruleGraphModelMapFunc == null
                ? null
                : (Func<RuleRouteGraph, RuleGraphModelMap>)src.ruleGraphModelMapFunc.Clone();
            // Copying the flag means a clone of an already updated map skips the delegate in
            // UpdateRuleGraphModelMap.
            isRuleGraphModelMapCreated = src.isRuleGraphModelMapCreated;
        }

        /// <summary>
        /// 模型集
        /// </summary>
        public Dictionary<string, RuleModelBase> RuleModelCollections
        {
            get { return ruleModelCollections; }
        }

        /// <summary>
        /// 更新图-模型的对应关系
        /// </summary>
        /// <param name="graph">图</param>
        internal void UpdateRuleGraphModelMap(RuleRouteGraph graph)
        {
            // Locking on the instance makes concurrent first calls run the delegate once; the
            // others wait and then find the flag set.
            lock (this)
            {
                if (isRuleGraphModelMapCreated)
                {
                    return;
                }
                // The flag is set before the delegate runs, so a null delegate, a null result or
                // an exception from the delegate still marks the map as created, and later calls
                // do not retry.
                isRuleGraphModelMapCreated = true;

                if (ruleGraphModelMapFunc == null)
                {
                    GenericLogger<TraceLogger>.RecordInfo("RuleGraphModelMap.UpdateRuleGraphModelMap: ruleGraphModelMapFunc is null");
                    return;
                }

                var srcRuleGraphModelMap = ruleGraphModelMapFunc(graph);
                if (srcRuleGraphModelMap == null)
                {
                    GenericLogger<TraceLogger>.RecordInfo("RuleGraphModelMap.UpdateRuleGraphModelMap: ruleGraphModelMap is null");
                    return;
                }

                // The dictionary reference is taken from the returned map, not copied, so both
                // instances share one dictionary and this map's previous entries are dropped.
                ruleModelCollections = srcRuleGraphModelMap.ruleModelCollections;
            }
        }

        #region 克隆

        public object Clone()
        {
            return new RuleGraphModelMap(this);
        }
        #endregion

        #region implementation of IEquatable<RuleGraphModelMap>
        /// <summary>
        /// 比较当前实例和同一类型的另一个对象是否一致。
        /// </summary>
        /// <param name="other">要与此对象进行比较的对象。</param>
        /// <returns>true 指示相等，否则，返回 false。</returns>
        public bool Equals(RuleGraphModelMap other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // The delegate is not compared, so two maps with equal models and an equal flag are
            // equal even if their delegates would later build different maps.
            return CollectionAdditory.DictionaryEquals(ruleModelCollections, other.ruleModelCollections) &&
                   isRuleGraphModelMapCreated.Equals(other.isRuleGraphModelMapCreated);
        }
        #endregion

        public override bool Equals(object obj)
        {
            return Equals(obj as RuleGraphModelMap);
        }

        public override int GetHashCode()
        {
            // Only the entry count and the flag feed the hash: 5 entries with the flag set give 5
            // ^ 1 = 4, the same as 4 entries with the flag clear, 4 ^ 0 = 4.
            return RuleModelCollections.Count ^ isRuleGraphModelMapCreated.GetHashCode();
        }

        #region 私有 函数
        /// <summary>
        /// 初始化图-模型的对应表示
        /// </summary>
        /// <param name="specialistModel">专家库定义</param>
        private void InitRuleGraphModelMap(SpecialistModel specialistModel)
        {
            if (specialistModel == null)
            {
                throw new ArgumentNullException("specialistModel");
            }

            // Clearing makes the fill start from an empty dictionary whatever it held before.
            ruleModelCollections.Clear();
            // Dictionary.Add throws on a duplicate or null RuleModelID, and a null sub-collection
            // throws when it is read. Either way the fill stops at that point and the entries
            // already added stay. The exception is logged and swallowed unless
            // ExceptionHelper.IsCritialException reports it as critical, in which case it is
            // rethrown.
            try
            {
                // All models share one key space, so a group whose RuleModelID equals the ID of
                // one of its own models, or of any earlier model, ends the fill at that Add.
                specialistModel.ExceptionCfgGrpModels.ExceptionModels.ForEach(e =>
                {
                    ruleModelCollections.Add(e.RuleModelID, e);
                });
                var exceptionCfgGrpModels = specialistModel.ExceptionCfgGrpModels;
                ruleModelCollections.Add(exceptionCfgGrpModels.RuleModelID, exceptionCfgGrpModels);

                // SelectMany flattens the danger models of every danger group into one list, so
                // all of them are added before any danger group is.
                var dangerModels = specialistModel.DangerCfgGroupModels.SelectMany(d => d.DangerModels).ToList();
                dangerModels.ForEach(d =>
                {
                    ruleModelCollections.Add(d.RuleModelID, d);
                });
                var dangerCfgGroupModels = specialistModel.DangerCfgGroupModels;
                dangerCfgGroupModels.ForEach(d =>
                {
                    ruleModelCollections.Add(d.RuleModelID, d);
                });

                var paramRangeModels = specialistModel.ParamAndAlertCfgGroupModels.SelectMany(p => p.ParamAndAlertModels.ParamRangeModels).ToList();
                paramRangeModels.ForEach(p =>
                {
                    ruleModelCollections.Add(p.RuleModelID, p);
                });
                var alertModels = specialistModel.ParamAndAlertCfgGroupModels.SelectMany(p => p.ParamAndAlertModels.AlertModels).ToList();
                alertModels.ForEach(a =>
                {
                    ruleModelCollections.Add(a.RuleModelID, a);
                });
                var paramAndAlertCfgGroupModels = specialistModel.ParamAndAlertCfgGroupModels;
                paramAndAlertCfgGroupModels.ForEach(p =>
                {
                    ruleModelCollections.Add(p.RuleModelID, p);
                });

                var paramDeltaCheckModels = specialistModel.ExceptionDeltaCheckCfgGroupModels.SelectMany(e => e.ExceptionDeltaCheckModels.ParamDeltaCheckModels).ToList();
                paramDeltaCheckModels.ForEach(p =>
                {
                    ruleModelCollections.Add(p.RuleModelID, p);
                });
                var alertDeltaCheckModels = specialistModel.ExceptionDeltaCheckCfgGroupModels.SelectMany(e => e.ExceptionDeltaCheckModels.AlertDeltaCheckModels).ToList();
                alertDeltaCheckModels.ForEach(a =>
                {
                    ruleModelCollections.Add(a.RuleModelID, a);
                });
                var deltaCheckCfgGroupModels = specialistModel.ExceptionDeltaCheckCfgGroupModels;
                deltaCheckCfgGroupModels.ForEach(d =>
                {
                    ruleModelCollections.Add(d.RuleModelID, d);
                });

                var forceNegativeModels = specialistModel.ForceNegative.ForceNegativeModels;
                forceNegativeModels.ForEach(f =>
                {
                    ruleModelCollections.Add(f.RuleModelID, f);
                });
                // ForceNegative, NormalDeltaCheckModels, ForcePositive and ForceMicroCheck are
                // single route objects, so each is added once, after its own models.
                var forceNegativeRouteModel = specialistModel.ForceNegative;
                ruleModelCollections.Add(forceNegativeRouteModel.RuleModelID, forceNegativeRouteModel);

                var paramNormalDeltaCheckModels = specialistModel.NormalDeltaCheckModels.ParamDeltaCheckModels;
                paramNormalDeltaCheckModels.ForEach(n =>
                {
                    ruleModelCollections.Add(n.RuleModelID, n);
                });
                var alertNormalDeltaCheckModels = specialistModel.NormalDeltaCheckModels.AlertDeltaCheckModels;
                alertNormalDeltaCheckModels.ForEach(n =>
                {
                    ruleModelCollections.Add(n.RuleModelID, n);
                });
                var normalDeltaCheckModel = specialistModel.NormalDeltaCheckModels;
                ruleModelCollections.Add(normalDeltaCheckModel.RuleModelID, normalDeltaCheckModel);

                var forcePositiveModels = specialistModel.ForcePositive.ForcePositiveModels;
                forcePositiveModels.ForEach(f =>
                {
                    ruleModelCollections.Add(f.RuleModelID, f);
                });
                var forcePositiveRouteModel = specialistModel.ForcePositive;
                ruleModelCollections.Add(forcePositiveRouteModel.RuleModelID, forcePositiveRouteModel);

                var forceMicroCheckModels = specialistModel.ForceMicroCheck.ForceMicroCheckModels;
                forceMicroCheckModels.ForEach(f =>
                {
                    ruleModelCollections.Add(f.RuleModelID, f);
                });
                var forceMicroCheckRouteModel = specialistModel.ForceMicroCheck;
                ruleModelCollections.Add(forceMicroCheckRouteModel.RuleModelID, forceMicroCheckRouteModel);
            }
            catch (Exception exp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
                if (ExceptionHelper.IsCritialException(exp))
                {
                    throw;
                }

            }
        }
        #endregion

        #region 字段
        /// <summary>
        /// Starts empty, so maps built by the default or delegate constructor hold no models until
        /// UpdateRuleGraphModelMap replaces this reference.
        /// </summary>
        private Dictionary<string, RuleModelBase> ruleModelCollections = new Dictionary<string, RuleModelBase>();

        /// <summary>
        /// 图是否已经创建
        /// </summary>
        private bool isRuleGraphModelMapCreated;

        /// <summary>
        /// 规则定义的图-模型的对应表示的创建委托
        /// </summary>
        private Func<RuleRouteGraph, RuleGraphModelMap> ruleGraphModelMapFunc = g => null;
        #endregion
    }
}
