  /*
   * Computes quality-control out-of-control status for instruments and keeps the latest result for
   * each instrument in a locked in-memory list. CalculateIVDQCControlStatus picks the enabled rule
   * set from the configuration. The calculation then goes from instrument to detection-channel
   * type, then to QC file, then to count channel, and each level folds its children with
   * GetFinalOutOfControlStatus and GetFinalOutOfControlAction. For each count channel the last QC
   * point is judged either against reference limits or, under the mean/SD policies, by running the
   * enabled rules over the channel's points against the parameter's monthly mean and SD. The rule
   * helpers mark points through CalculatePointStatus.Hit and return a rule code, and they are
   * looked up in static tables whose initialization order matters.
   */
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Quavito.Hematology.Logger;
  using Quavito.Hematology.CommonTypes;
  using Quavito.Hematology.Utility;
  
  namespace Quavito.Hematology.CoreDomains
  {
      /// <summary>
      /// OutOfControlService
      /// </summary>
      public class OutOfControlService : IOutOfControlService
      {
          /// <summary>
          /// Tolerance used by Compare. Differences no larger than this count as equal. It is read
          /// once, when the type is initialized, so later changes to
          /// ParamConstValues.Instance.Multiple are not seen.
          /// </summary>
          static double precision = 1D / ParamConstValues.Instance.Multiple;
          /// <summary>
          /// Static field initializers run in textual order. This instance must be created before
          /// qcParamsOutOfControlCalculator below, because that table binds
          /// InstanceInternal.CalculateControlStatusUseMeanSD eagerly. If this line moved below the
          /// table, building the MeanSD entries would bind to a null instance and the type
          /// initialization would fail.
          /// </summary>
          private static OutOfControlService instance = new OutOfControlService();
          /// <summary>
          /// Maps each QCLostRuleType to its rule function, and CalculateRule looks functions up
          /// here. It is built before any instance method can run, so the per-point rule helpers
          /// never see an empty table.
          /// </summary>
          static Dictionary<QCLostRuleType, RuleCalculateFunc> calculateFuncs = CreateCalculateFuncs();
          /// <summary>
          /// Number of days a channel's last QC point stays recent enough for IsQCFileValid to
          /// include its file in the calculation.
          /// </summary>
          public const int NeedCalculateQCFileDayRange = 7;
  
          /// <summary>
          /// The constructor is private, so the static instance field is the only object and it
          /// shares the instrument status list among all callers.
          /// </summary>
          private OutOfControlService()
          {
          }
  
          /// <summary>
          /// Public singleton, exposed only through the IOutOfControlService interface.
          /// </summary>
          public static IOutOfControlService Instance
          {
              get
              {
                  return instance;
              }
          }
  
          /// <summary>
          /// Same singleton typed as the class, so internal members and the static calculator table
          /// can reach non-interface methods such as CalculateControlStatusUseMeanSD.
          /// </summary>
          internal static OutOfControlService InstanceInternal
          {
              get
              {
                  return instance;
              }
          }
  
          //质控文件失控状态计算函数表
          static Dictionary<QCOutOfControlRulePolicy, QCParamsOutOfControlCalculator> qcParamsOutOfControlCalculator = CollectionAdditory.CreateDictionary<QCOutOfControlRulePolicy, QCParamsOutOfControlCalculator>(
                  new object[]{
                      QCOutOfControlRulePolicy.MeanSDOutOfControlRule,  new QCParamsOutOfControlCalculator(InstanceInternal.CalculateControlStatusUseMeanSD),
                      QCOutOfControlRulePolicy.MeanSDWarningRule,new QCParamsOutOfControlCalculator(InstanceInternal.CalculateControlStatusUseMeanSD),
                      QCOutOfControlRulePolicy.RefLimitRule,new QCParamsOutOfControlCalculator(delegate(IQCPoint point,List<string> qcParams,Dictionary<string,string> unitDict,IQCChannel channel,List<QCLostRuleType> qcLostRules,QCPointSelectCondition pointSelectCondition)
                                                        {
                                                             // Adapter for the reference-limit policy. It drops
                                                             // the channel, rule list and point-select arguments,
                                                             // so reference-limit judgement depends only on the
                                                             // point, the parameter names and the display units.
                                                             // InstanceInternal is read when the delegate runs,
                                                             // not when the table is built.
                                                             return InstanceInternal.CalculateControlStatusUseRefLimit(point,qcParams,unitDict);
                                                        })
                  }
                  );
  
  
          //质控曲线上的选点条件和质控点选择条件map表
          static Dictionary<QCOutOfControlStatusPointSelect, QCPointSelectCondition> outOfControlPointSelect2PointSelectConditionMap = CollectionAdditory.CreateDictionary<QCOutOfControlStatusPointSelect, QCPointSelectCondition>(
  
              new object[]
              {
                  QCOutOfControlStatusPointSelect.One , QCPointSelectCondition.One,
                  QCOutOfControlStatusPointSelect.All , QCPointSelectCondition.All,
              }
              );
  
          #region 重构失控状态查询接口
          //仪器失控状态表
          List<QCInstumentOutOfControlStatus> instrumentControlStatus = new List<QCInstumentOutOfControlStatus>();
          
  
          /// <summary>
          /// Gets the instrument control status.
          /// </summary>
          /// <returns></returns>
          public List<QCInstumentOutOfControlStatus> GetInstrumentControlStatus()
          {
              // The lock on this instance guards instrumentControlStatus against concurrent
              // updates and clears. Each entry is returned through its own Clone, so callers get a
              // new list and adding or removing items in it does not touch the stored list.
              lock (this)
              {
                  
                  return instrumentControlStatus.Select((QCInstumentOutOfControlStatus status) =>
                  {
                      return (QCInstumentOutOfControlStatus)status.Clone();
                  }).ToList();
              }
          }
  
          /// <summary>
          /// Updates the QC instument out of control status.
          /// </summary>
          /// <param name="targetInstrumentQCStatus">The target instrument QC status.</param>
          public void UpdateQCInstumentOutOfControlStatus(QCInstumentOutOfControlStatus targetInstrumentQCStatus)
          {
              // A null status is ignored rather than clearing the instrument's previous record.
              if (null == targetInstrumentQCStatus)
              {
                  return;
              }
              lock (this)
              {
                  
                  //移除该仪器之前的失控记录
                  string serialNo = targetInstrumentQCStatus.InstrumentSerialNo;
                  // Removes every stored record with the same serial number before the new one is
                  // added. When records only enter through this method, the list holds at most one
                  // entry per serial number. The object passed in is the one stored.
                  instrumentControlStatus.RemoveAll((QCInstumentOutOfControlStatus status) =>
                  {
                      return status.InstrumentSerialNo == serialNo;
                  });
                  //添加新的失控记录
                  instrumentControlStatus.Add(targetInstrumentQCStatus);
              }
          }
  
          /// <summary>
          /// Clears all QC instument out of control status.
          /// </summary>
          public void ClearAllQCInstumentOutOfControlStatus()
          {
              // Drops the status of every instrument under the same lock that readers use.
              lock (this)
              {
                  instrumentControlStatus.Clear();
              }
          }
          #endregion
  
          #region IQCInstrumentStatusService接口实现
  
          public  QCInstumentOutOfControlStatus CalculateIVDQCControlStatus(List<QCFileControlStatusCalculateParams> filesCalculateParam,
                                                                string instrumentName,                //仪器名
                                                                string instrumentSerialNo,            //仪器序列号
                                                                QCOufOfControlCfg cfg)
          {
              // A null file list or configuration gives null, not an in-control result.
              if (filesCalculateParam == null || null == cfg)
              {
                  return null;
              }
              // The current parameter units are read once here and passed down to every file and
              // channel calculated in this call.
              Dictionary<string, string> currentUnits = UnitContext.Instance.CurrentParamUnit;
  
              QCInstumentOutOfControlStatus ret = null;
              QCOutOfControlStatusPointSelect qcOutOfControlStatusPointSelect = cfg.OutOfControlStatusPointSelect;
              //计算当前的参数
              QCOufOfControlSetInfo activeOutOfControlSetInfo = cfg.OutOfControlSetInfos.FirstOrDefault((QCOufOfControlSetInfo setInfo) => setInfo.IsEnabled);
              // Only the first enabled set info counts. If no set info is enabled, nothing is
              // calculated and null is returned.
              if (null == activeOutOfControlSetInfo)
              {
                  return ret;
              }
              // Policies not listed below leave ret as null, so the caller receives null just as
              // when nothing is enabled.
              switch (activeOutOfControlSetInfo.OutOfControlRulePolicy)
              {
                  // Under reference limits, Warning always maps to Normal, so only the enabled
                  // set's lost-control action can raise an instrument action.
                  case QCOutOfControlRulePolicy.RefLimitRule:
                      ret = CalculateInstrumentQCControlStatus(filesCalculateParam,
                        QCOutOfControlStatusAction.Normal, activeOutOfControlSetInfo.OutOfControlStatusAction,
                        instrumentName, instrumentSerialNo, qcOutOfControlStatusPointSelect, activeOutOfControlSetInfo.OutOfControlRulePolicy, currentUnits);
                      break;
                  case QCOutOfControlRulePolicy.MeanSDOutOfControlRule:
                  case QCOutOfControlRulePolicy.MeanSDWarningRule:
                      // Under either mean/SD policy, the warning action and the lost-control
                      // action come from the two mean/SD entries separately, whichever of them is
                      // enabled. An entry missing from the configuration falls back to
                      // DefaultQCOufOfControlMeanSDSetInfo.
                      QCOufOfControlSetInfo warningSetInfo = cfg.OutOfControlSetInfos.FirstOrDefault(i => i.OutOfControlRulePolicy == QCOutOfControlRulePolicy.MeanSDWarningRule);
                      warningSetInfo = null == warningSetInfo ? QCOufOfControlSetInfo.DefaultQCOufOfControlMeanSDSetInfo : warningSetInfo;
  
                      QCOufOfControlSetInfo lostSetInfo = cfg.OutOfControlSetInfos.FirstOrDefault(i => i.OutOfControlRulePolicy == QCOutOfControlRulePolicy.MeanSDOutOfControlRule);
                      lostSetInfo = null == lostSetInfo ? QCOufOfControlSetInfo.DefaultQCOufOfControlMeanSDSetInfo : lostSetInfo;
  
  
                      // The enabled entry's policy decides the calculator and the point selection,
                      // while the two actions come from the entries found above.
                      ret = CalculateInstrumentQCControlStatus(filesCalculateParam,
                        warningSetInfo.OutOfControlStatusAction, lostSetInfo.OutOfControlStatusAction,
                        instrumentName, 
                        instrumentSerialNo,
                        qcOutOfControlStatusPointSelect,
                        activeOutOfControlSetInfo.OutOfControlRulePolicy,
                        currentUnits);
                      break;
                      
              }
              return ret;
          }
  
          #endregion
  
          //指定检测通道的计数通道是否需要计算失控状态
          private  QCOutOfControlStatusAction GetCountChannelOutOfControlAction(QCPointControlStatus controlStatus,
                                                      QCOutOfControlStatusAction ivdActionOfWarning,
                                                      QCOutOfControlStatusAction ivdActionOfLostControl)            //IVD设置使用警告规则
          {
              // Statuses other than the three handled below, for example Invalid, yield
              // default(QCOutOfControlStatusAction), the enum's zero value.
              QCOutOfControlStatusAction ret = default(QCOutOfControlStatusAction);
              switch (controlStatus)
              { 
                  case QCPointControlStatus.InControl:
                      ret = QCOutOfControlStatusAction.Normal;
                      break;
                  case QCPointControlStatus.Warning:
                      ret = ivdActionOfWarning;
                      break;
                  case QCPointControlStatus.LostControl:
                      ret = ivdActionOfLostControl;
                      break;
              }
              return ret;
          }
  
          /// <summary>
          /// 计算仪器质控失控状态
          /// </summary>
          /// <param name="fileCalculateContext">质控文件</param>
          /// <param name="outOfControlActionOfWarning">参数超出10S警告值、折线连续多次趋势、均值1个标准偏差,3个标准偏差，连续3/10点超同一均值1个标准偏差时的后续行为</param>
          /// <param name="outOfControlActionOfLostControl">参数超出失控范围；折线连续多次分布，均值2个标准偏差,2个标准偏差多计数的连续多点，平均极差的后续行为</param>
          /// <param name="instrumentName">仪器名</param>
          /// <param name="instrumentSerialNo">仪器序列号</param>
          /// <param name="outOfControlStatusPointSelect">失控状态点选择条件</param>
          /// <param name="outOfControlRulePolicy">质控通道失控规则</param>
          /// <param name="currentParamUnit">当前需要显示的单位</param>
          /// <returns></returns>
          internal  QCInstumentOutOfControlStatus
              CalculateInstrumentQCControlStatus(List<QCFileControlStatusCalculateParams> fileCalculateContext,
                                                QCOutOfControlStatusAction outOfControlActionOfWarning,        //参数超出10S警告值、折线连续多次趋势、均值1个标准偏差,3个标准偏差，连续3/10点超同一均值1个标准偏差时的后续行为
                                                QCOutOfControlStatusAction outOfControlActionOfLostControl,    //参数超出失控范围；折线连续多次分布，均值2个标准偏差,2个标准偏差多计数的连续多点，平均极差的后续行为
                                                string instrumentName,                //仪器名
                                                string instrumentSerialNo,            //仪器序列号
                                                QCOutOfControlStatusPointSelect outOfControlStatusPointSelect,  //失控状态点选择条件
                                                QCOutOfControlRulePolicy outOfControlRulePolicy,        //质控通道失控规则
                                                Dictionary<string, string> currentParamUnit             //当前需要显示的单位
                                                )
          {
              // A null file list gives null. An empty list still produces a result, with no
              // channels, InControl status and Normal action.
              if (fileCalculateContext == null)
              {
                  return null;
              }
              // The result carries the instrument identity used later by
              // UpdateQCInstumentOutOfControlStatus to replace the previous record.
              QCInstumentOutOfControlStatus ret = new QCInstumentOutOfControlStatus();
              ret.InstrumentSerialNo = instrumentSerialNo;
              ret.InstrumentName = instrumentName;
  
  
              //计算IVD通道失控状态
              List<QCIVDChannelOutOfControlStatus> ivdChannelControlStatus = CalculateIVDChannelQCControlStatus(fileCalculateContext,
                                                                            outOfControlActionOfWarning,
                                                                            outOfControlActionOfLostControl,
                                                                            outOfControlStatusPointSelect,
                                                                            outOfControlRulePolicy,
                                                                            currentParamUnit);
              ret.IvdChannelControlStatus = ivdChannelControlStatus;
              // The instrument status and action are folded from the channel-type entries by the
              // same precedence used at every level: LostControl over Warning, and Stop over
              // Warning over Normal.
              ret.InstrumentControlStatus = GetFinalOutOfControlStatus(ivdChannelControlStatus.Select(f => f.IvdChannelControlStatus));
              ret.InstrumentOutOfControlAction = GetFinalOutOfControlAction(ivdChannelControlStatus.Select(f => f.IvdChannelControlAction));
  
              return ret;
          }
  
          /// <summary>
          /// 计算指定IVD通道的失控信息
          /// </summary>
          /// <param name="fileCalculateContext">质控文件</param>
          /// <param name="outOfControlActionOfWarning">参数超出10S警告值、折线连续多次趋势、均值1个标准偏差,3个标准偏差，连续3/10点超同一均值1个标准偏差时的后续行为</param>
          /// <param name="outOfControlActionOfLostControl">参数超出失控范围；折线连续多次分布，均值2个标准偏差,2个标准偏差多计数的连续多点，平均极差的后续行为</param>
          /// <param name="outOfControlStatusPointSelect">失控状态点选择条件</param>
          /// <param name="outOfControlRulePolicy">失控规则</param>
          /// <param name="currentParamUnit">当前单位</param>
          /// <returns></returns>
          private  List<QCIVDChannelOutOfControlStatus> CalculateIVDChannelQCControlStatus(List<QCFileControlStatusCalculateParams> fileCalculateContext,
                                                                        QCOutOfControlStatusAction outOfControlActionOfWarning,
                                                                        QCOutOfControlStatusAction outOfControlActionOfLostControl,
                                                                        QCOutOfControlStatusPointSelect outOfControlStatusPointSelect,
                                                                        QCOutOfControlRulePolicy outOfControlRulePolicy,
                                                                        Dictionary<string, string> currentParamUnit)
          {
              // A null list gives an empty list, so the caller's Select over the result never sees
              // null.
              if (fileCalculateContext == null)
              {
                  return new List<QCIVDChannelOutOfControlStatus>();
              }
              List<QCIVDChannelOutOfControlStatus> ret = new List<QCIVDChannelOutOfControlStatus>();
              //根据检测通道类型分组
              var calculateCtxGroupsByChannelType = fileCalculateContext.GroupBy(file => file.Batch.InstrumentInfo.InstrumentQCChannelType);
              // Files are grouped by the detection-channel type of their batch's instrument. The
              // key selector dereferences Batch and InstrumentInfo, so both must be non-null here
              // even though the later per-file loop tolerates a null batch. Each group yields one
              // entry, even when all its files are skipped.
              foreach (var calculateContextGroupByChannelType in calculateCtxGroupsByChannelType)
              {
                  InstrumentQCChannelType ivdChannelType = calculateContextGroupByChannelType.Key;
                  List<QCFileControlStatusCalculateParams> calculateContextsInSameChannelType = calculateContextGroupByChannelType.ToList();
  
                  //创建并初始化
                  QCIVDChannelOutOfControlStatus ivdChannelOutOfControlStatus = new QCIVDChannelOutOfControlStatus();
                  // An entry whose files were all skipped keeps an empty FileControlStatus and
                  // folds to InControl and Normal.
                  ivdChannelOutOfControlStatus.IvdChannelType = ivdChannelType;
  
                  //计算文件失控状态
                  var fileControlStatus = CalculateFileQCControlStatus(calculateContextsInSameChannelType,
                                                                       outOfControlStatusPointSelect,
                                                                      outOfControlRulePolicy,
                                                                      currentParamUnit,
                                                                      outOfControlActionOfWarning,
                                                                      outOfControlActionOfLostControl);
                  ivdChannelOutOfControlStatus.FileControlStatus = fileControlStatus;
                  // Folding only the returned files is enough, because
                  // CalculateFileQCControlStatus returns only files that are not InControl.
                  ivdChannelOutOfControlStatus.IvdChannelControlStatus = GetFinalOutOfControlStatus(fileControlStatus.Select(f => f.FileControlStatus));
                  ivdChannelOutOfControlStatus.IvdChannelControlAction = GetFinalOutOfControlAction(fileControlStatus.Select(f => f.FileControlAction));
                  
                  ret.Add(ivdChannelOutOfControlStatus);
              }
              return ret;
          }
  
          /// <summary>
          /// 计算质控文件失控状态
          /// </summary>
          /// <param name="fileCalculateContext">质控文件集合</param>
          /// <param name="outOfControlStatusPointSelect">失控状态点选择条件</param>
          /// <param name="outOfControlRulePolicy">失控规则</param>
          /// <param name="currentParamUnit">当前单位</param>
          /// <param name="outOfControlActionOfWarning">参数超出10S警告值、折线连续多次趋势、均值1个标准偏差,3个标准偏差，连续3/10点超同一均值1个标准偏差时的后续行为</param>
          /// <param name="outOfControlActionOfLostControl">参数超出失控范围；折线连续多次分布，均值2个标准偏差,2个标准偏差多计数的连续多点，平均极差的后续行为</param>
          /// <returns></returns>
          private  List<QCFileOutOfControlStatus> CalculateFileQCControlStatus(List<QCFileControlStatusCalculateParams> fileCalculateContext,                //分组后待计算的文件
                                                               QCOutOfControlStatusPointSelect outOfControlStatusPointSelect,     //失控状态点选择条件
                                                               QCOutOfControlRulePolicy outOfControlRulePolicy,                   //失控规则
                                                               Dictionary<string, string> currentParamUnit,                        //当前单位
                                                               QCOutOfControlStatusAction outOfControlActionOfWarning,            //警告状态行为
                                                               QCOutOfControlStatusAction outOfControlActionOfLostControl)          //失控状态行为
          {
              // A null file list gives an empty list, which folds to InControl upstream.
              if (fileCalculateContext == null)
              {
                  return new List<QCFileOutOfControlStatus>();
              }
              // The point-select mapping below falls back to One for any value missing from the
              // map, and that choice also decides manual-point priority in IsQCFileValid and in
              // the count-channel calculation.
              List<QCFileOutOfControlStatus> ret = new List<QCFileOutOfControlStatus>();
  
              //失控状态点选择条件和质控点选择条件之间的映射表
              QCPointSelectCondition pointSelectCondition = outOfControlPointSelect2PointSelectConditionMap.ContainsKey(outOfControlStatusPointSelect) ? outOfControlPointSelect2PointSelectConditionMap[outOfControlStatusPointSelect] : QCPointSelectCondition.One;
              
              foreach (QCFileControlStatusCalculateParams fileParamContext in fileCalculateContext)
              {
                  //当前计算的文件对象
                  IQCBatchBase file = fileParamContext.Batch;
                  
                  // Files that are missing, marked NotUse, or have no channel whose last point
                  // lies within NeedCalculateQCFileDayRange days are left out entirely rather than
                  // reported as in control.
                  if (file == null || QCBatchState.NotUse == file.State || !IsQCFileValid(file, outOfControlRulePolicy, pointSelectCondition))
                  {
                      //未激活的文件, 直接跳过
                      continue;
                  }
  
                  //计算的文件失控状态
                  QCFileOutOfControlStatus fileControlStatus = new QCFileOutOfControlStatus();
                  // The basic info comes from the calculation parameters, not from the batch, so
                  // the caller controls how the file is identified in the result.
                  fileControlStatus.QCFileBasicInfo = fileParamContext.QCBasicInfo;
                  
                  //根据质控文件中保存的检测通道信息计算各检测通道的失控状态
                  List<QCCountChannelOutOfControlStatus> countChannelControlStatusList = CalculateCountChannelQCControlStatus(file,
                                                                                                                               fileParamContext.QCParams,
                                                                                                                               pointSelectCondition,
                                                                                                                               outOfControlRulePolicy,
                                                                                                                               currentParamUnit,
                                                                                                                               outOfControlActionOfWarning,
                                                                                                                               outOfControlActionOfLostControl
                                                                                                                              );
                  fileControlStatus.CountChannelOutOfControlStatus = countChannelControlStatusList;
                  // Count channels are returned only when they have a non-InControl parameter, so
                  // an empty list here folds to InControl and the file is dropped just below.
                  fileControlStatus.FileControlStatus = GetFinalOutOfControlStatus(countChannelControlStatusList.Select(c => c.CountChannelControlStatus));
                  fileControlStatus.FileControlAction = GetFinalOutOfControlAction(countChannelControlStatusList.Select(c => c.CountChannelControlAction));
                  
                  // Only files whose folded status is Warning, LostControl or Invalid are
                  // reported. Files that are in control never appear in the output.
                  if (QCPointControlStatus.InControl != fileControlStatus.FileControlStatus)
                  {
                      //文件中存在失控项
                      ret.Add(fileControlStatus);
                  }
              }
              return ret;
          }
  
          /// <summary>
          /// 是否是可用的质控文件
          /// </summary>
          /// <param name="batch"></param>
          /// <param name="outOfControlRulePolicy"></param>
          /// <param name="pointSelectCondition"></param>
          /// <returns></returns>
          internal  bool IsQCFileValid(IQCBatchBase batch, QCOutOfControlRulePolicy outOfControlRulePolicy, QCPointSelectCondition pointSelectCondition)
          {
              // A null batch is never valid.
              if (batch == null)
              {
                  return false;
              }
  
              // Manual-point priority depends on the policy and the point selection together, so
              // the same batch can be judged by a different last point under another
              // configuration.
              bool isManualSelectPrior = IsManualSelectPointPrior(outOfControlRulePolicy, pointSelectCondition);
              // The file is valid if any channel, including a NoControl channel, has a last point
              // dated within the range. For example, a last point dated 7 days before today passes
              // (its date plus 7 equals today), while one dated 8 days before fails. Only dates
              // are compared, so the time of day is ignored.
              bool valid = batch.Channels.Any((IQCChannel channel) =>
                              {
                                  IQCPoint lastPoint = channel.SelectLastPoint(isManualSelectPrior);
                                  if (null == lastPoint)
                                  {
                                      return false;
                                  }
                                  //因为备件采用调整箱(箱号不同)后, 质控品运行状态被清零, 产生无法计算升级的bug. 备件质控记录不会被记录. 故限制要参与计算的质控文件的更新时间在最近若干天.
                                  return lastPoint.Time.Date.AddDays(NeedCalculateQCFileDayRange) >= DateTimeHelper.Now.Date;
                              }
              );
              return valid;
          }
  
          /// <summary>
          /// 曲线上的点是否应该选择最后一个手动做的点
          /// </summary>
          /// <param name="outOfControlRulePolicy"></param>
          /// <param name="pointSelectCondition"></param>
          /// <returns></returns>
          private bool IsManualSelectPointPrior(QCOutOfControlRulePolicy outOfControlRulePolicy, QCPointSelectCondition pointSelectCondition)
          {
              // True only for the two mean/SD policies combined with point selection One.
              // Reference limits and selection All never prefer the last manually run point.
              return (QCOutOfControlRulePolicy.MeanSDOutOfControlRule == outOfControlRulePolicy && QCPointSelectCondition.One == pointSelectCondition)
                  || (QCOutOfControlRulePolicy.MeanSDWarningRule == outOfControlRulePolicy && QCPointSelectCondition.One == pointSelectCondition);
          }
          /// <summary>
          /// 选择合适的失控状态
          /// </summary>
          /// <param name="controlStatus">若干失控状态组成的列表</param>
          /// <returns></returns>
          private QCPointControlStatus GetFinalOutOfControlStatus(IEnumerable<QCPointControlStatus> controlStatus)
          {
              // An empty sequence gives InControl.
              QCPointControlStatus ret = QCPointControlStatus.InControl;
              if (controlStatus.Count() == 0)
              {
                  return ret;
              }
              // Precedence: any LostControl wins, then any Warning, otherwise the first element.
              // For example, [InControl, Invalid] gives InControl, but [Invalid, InControl] gives
              // Invalid. The sequence may be enumerated several times, so callers pass
              // re-enumerable projections.
              if (controlStatus.Contains(QCPointControlStatus.LostControl))
              {
                  return QCPointControlStatus.LostControl;
              }
              if (controlStatus.Contains(QCPointControlStatus.Warning))
              {
                  return QCPointControlStatus.Warning;
              }
              return controlStatus.FirstOrDefault();
          }
  
          /// <summary>
          /// 选择合适的失控行为
          /// </summary>
          /// <param name="controlActions">若干失控行为组成的列表</param>
          /// <returns></returns>
          private QCOutOfControlStatusAction GetFinalOutOfControlAction(IEnumerable<QCOutOfControlStatusAction> controlActions)
          {
              // An empty sequence gives Normal.
              QCOutOfControlStatusAction ret = QCOutOfControlStatusAction.Normal;
              if (controlActions.Count() == 0)
              {
                  return ret;
              }
              // Precedence: Stop, then Warning, then Normal, and only when none of these is
              // present the first element. For example, [Normal, Stop] gives Stop.
              if (controlActions.Contains(QCOutOfControlStatusAction.Stop))
              {
                  return QCOutOfControlStatusAction.Stop;
              }
              if (controlActions.Contains(QCOutOfControlStatusAction.Warning))
              {
                  return QCOutOfControlStatusAction.Warning;
              }
              if (controlActions.Contains(QCOutOfControlStatusAction.Normal))
              {
                  return QCOutOfControlStatusAction.Normal;
              }
              return controlActions.FirstOrDefault();
          }
  
          #region QC Item Relative
          /// <summary>
          /// 计算质控文件中各计数通道的失控状态
          /// </summary>
          /// <param name="batch"></param>
          /// <param name="qcParams"></param>
          /// <param name="qcPointSelectCondition"></param>
          /// <returns></returns>
          internal List<QCCountChannelOutOfControlStatus> CalculateCountChannelQCControlStatus(IQCBatchBase batch,
                                                                                              List<string> qcParams,
                                                                                              QCPointSelectCondition qcPointSelectCondition,        //质控点选择条件
                                                                                              QCOutOfControlRulePolicy outOfControlRulePolicy,      //质控通道失控规则
                                                                                              Dictionary<string, string> currentParamUnit,          //当前单位
                                                                                              QCOutOfControlStatusAction outOfControlActionOfWarning,
                                                                                              QCOutOfControlStatusAction outOfControlActionOfLostControl
              )
          {
              // Computed once per batch, and it must match what IsQCFileValid used so that the
              // same last point is chosen for each channel.
              bool isManualSelectPointPrior = IsManualSelectPointPrior(outOfControlRulePolicy, qcPointSelectCondition);
  
              List<QCCountChannelOutOfControlStatus> retStatus = new List<QCCountChannelOutOfControlStatus>();
              
              foreach (IQCChannel channel in batch.Channels)
              {
                  // Channels in the NoControl state produce no entry, even when they have points.
                  if (channel.State == QCChannelState.NoControl)
                  {
                      continue;
                  }
  
                  QCCountChannelOutOfControlStatus channelQcStatus = new QCCountChannelOutOfControlStatus();
                  //最后一个做的点
                  IQCPoint point = channel.SelectLastPoint(isManualSelectPointPrior);
                  // A channel without a selectable last point produces no entry.
                  if (null == point)
                  {
                      continue;
                  }
  
                  //获得通通道计算状态的函数指针
                  QCParamsOutOfControlCalculator calculateStatusInvoker = qcParamsOutOfControlCalculator.ContainsKey(outOfControlRulePolicy) ? qcParamsOutOfControlCalculator[outOfControlRulePolicy] : null;
                  // A policy with no registered calculator skips every channel, so the file ends
                  // up with no count-channel entries and folds to InControl.
                  if (null == calculateStatusInvoker)
                  {
                      continue;
                  }
                  //计算各个计数通道
                  Dictionary<string, QCPointControlStatus> controlStatus = calculateStatusInvoker(point, qcParams, currentParamUnit, channel, GetQCLJLostRule(), qcPointSelectCondition);
                  // A null result happens when the calculator rejects null arguments. The channel
                  // is then skipped. The enabled rule list is rebuilt from configuration for every
                  // channel through GetQCLJLostRule.
                  if (null == controlStatus)
                  {
                      continue;
                  }
                  //将正常的检测结果计算状态从字典中去掉
                  Dictionary<string, QCPointControlStatus> invalidControlStatus = ToCountChannelValidLostControlStatus(channel, point, controlStatus, outOfControlRulePolicy);
                  if (null == controlStatus)
                  {
                      continue;
                  }
                  //如果计数通道的参数存在失控状态, 就记录失控状态以及处理行为
                  bool hasOutOfControlParam = invalidControlStatus.Values.Any(s => s != QCPointControlStatus.InControl);
                  // Any status other than InControl, including Invalid statuses the conversion
                  // left unchanged, counts as a problem and makes the channel reported.
                  if (!hasOutOfControlParam)
                  {
                      continue;
                  }
  
                  //赋值失控状态
                  channelQcStatus.CountChannelType = channel.Type;
                  // The channel's status is folded from its parameter statuses. For example, {WBC:
                  // Warning, RBC: LostControl} gives LostControl.
                  channelQcStatus.CountChannelControlStatus = GetFinalOutOfControlStatus(invalidControlStatus.Values);
                  // The action comes from the channel status and the two configured actions. An
                  // Invalid channel status maps to the enum's default action.
                  channelQcStatus.CountChannelControlAction = GetCountChannelOutOfControlAction(channelQcStatus.CountChannelControlStatus,
                                                                                                outOfControlActionOfWarning, 
                                                                                                outOfControlActionOfLostControl);
                  retStatus.Add(channelQcStatus);
              }
              return retStatus;
          }
  
          /// <summary>
          /// Returns a new dictionary with the same keys. Statuses other than Invalid are copied as
          /// they are, and each Invalid is re-judged by the policy-specific converter, which often
          /// turns it into InControl or LostControl.
          /// </summary>
          internal Dictionary<string, QCPointControlStatus> ToCountChannelValidLostControlStatus(IQCChannel channel,
                                                                                              IQCPoint point,
                                                                                              Dictionary<string, QCPointControlStatus> controlStatus,
                                                                                              QCOutOfControlRulePolicy outOfControlRulePolicy)
          {
              Dictionary<string, QCPointControlStatus> control = new Dictionary<string, QCPointControlStatus>();
              
              foreach (KeyValuePair<string, QCPointControlStatus> pair in controlStatus)
              {
                  string paramName = pair.Key;
                  QCPointControlStatus status = pair.Value;
                  //无效状态按失控规则重新判断
                  if (QCPointControlStatus.Invalid != status)
                  {
                      // Non-Invalid statuses are copied unchanged.
                      control[paramName] = status;
                  }
                  else if (QCOutOfControlRulePolicy.RefLimitRule == outOfControlRulePolicy)
                  {
                      // Under reference limits, an Invalid status is re-judged from the channel's
                      // reference limits and the point's final result.
                      control[paramName] = ConvertCountChannelInValidStatusInRefLimitPolicy(channel, paramName, point);
                  }
                  else
                  {
                      // Every other policy uses the monthly variable-range check.
                      control[paramName] = ConvertCountChannelInValidStatusInMeanSDPolicy(channel, paramName, point);
                  }
              }
              return control;
          }
  
  
          /// <summary>
          /// 检测计数超出范围失控状态
          /// </summary>
          /// <param name="channel"></param>
          /// <param name="paramName"></param>
          /// <param name="point"></param>
          /// <returns></returns>
          private QCPointControlStatus ConvertCountChannelInValidStatusInRefLimitPolicy(IQCChannel channel, string paramName, IQCPoint point)
          {
              //通道的参考范围
              QCParamRefLimit refLimit = channel.RefLimits.FirstOrDefault((QCParamRefLimit r) => r.ParamName == paramName);
              // A parameter without a reference limit on this channel is treated as in control.
              if (null == refLimit)
              {
                  return QCPointControlStatus.InControl;
              }
              //点的参数处理方式
              QCPointParamFinalResult finalResult = point.GetFinalResult(paramName);
              // A missing final result on the point is also treated as in control, so only an
              // explicitly invalid result raises LostControl.
              if (null == finalResult)
              {
                  return QCPointControlStatus.InControl;
              }
              // With a reference limit present and the point's final result marked invalid, the
              // parameter is out of control.
              if (!finalResult.IsResultValid)
              {
                  return QCPointControlStatus.LostControl;
              }
              return QCPointControlStatus.InControl;
          }
  
          private QCPointControlStatus ConvertCountChannelInValidStatusInMeanSDPolicy(IQCChannel channel, string paramName, IQCPoint point)
          {
              // Missing inputs keep the status Invalid, and the caller then reports the channel
              // because Invalid is not InControl.
              if (null == channel || string.IsNullOrEmpty(paramName) || null == point)
              {
                  return QCPointControlStatus.Invalid;
              }
              //检测通道的变动范围
              QCParamVariableRange paramArg = channel.GetMonthlyParamLimit(paramName);
              // Without a monthly variable range, mean/SD rules cannot apply, so the parameter is
              // treated as in control.
              if (null == paramArg || !paramArg.HasVariableRange)
              {
                  return QCPointControlStatus.InControl;
              }
              //点的参数处理方式
              QCPointParamFinalResult finalResult = point.GetFinalResult(paramName);
              // As in the reference-limit case, only a present but invalid final result becomes
              // LostControl.
              if (null == finalResult)
              {
                  return QCPointControlStatus.InControl;
              }
              if (!finalResult.IsResultValid)
              {
                  return QCPointControlStatus.LostControl;
              }
              return QCPointControlStatus.InControl;
          }
  
          #endregion
  
          /// <summary>
          /// 计算点的失控状态
          /// </summary>
          /// <param name="rules">参与计算的失控规则</param>
          /// <param name="variableRange">参数的变动范围</param>
          /// <param name="points">点集合</param>
          /// <returns>点的失控状态</returns>
          public QCCalculateControlStatusResult CalculateControlStatus(IList<QCLostRuleType> rules, QCParamVariableRange variableRange, IList<IQCPoint> points)
          {
              // Unlike most methods here, which return null on null input, this public entry point
              // throws for null arguments.
              if (null == rules)
              {
                  throw new ArgumentNullException("rules");
              }
              if (null == variableRange)
              {
                  throw new ArgumentNullException("variableRange");
              }
              if (null == points)
              {
                  throw new ArgumentNullException("points");
              }
  
              //计算结果对象
              QCCalculateControlStatusResult result = new QCCalculateControlStatusResult();
              //记录状态
              bool containsWarningRule = false;
              bool needCalculateLostControl = true;
              bool isSuccess = false;
              try
              {
                  //检测通道是否存在参数的变动范围,不存在月质控变动限, 返回失控状态表为空
                  if (!variableRange.HasVariableRange)
                  {
  
                      // No monthly range means the rules cannot run. This counts as success for
                      // logging, and the caller receives null rather than an empty result.
                      isSuccess = true;
                      return null;
                  }
  
                  //获取参数的名称
                  string paramName = variableRange.Name;
                  //获取参数期间的均值和变动范围, 均值和变动范围是成对出现, 非空
                  double mean = (double)variableRange.Mean;
                  // These casts require Mean and SD to carry values whenever HasVariableRange is
                  // true. If not, the cast throws and the finally block logs the failure.
                  double sd = (double)variableRange.SD;
  
                  //所有计算失控状态的中间状态
                  List<CalculatePointStatus> calculateStatus = new List<CalculatePointStatus>();
                  //检测所有的需要计算的参数结果, 不合格的结果不加入列表
                  foreach (IQCPoint point in points)
                  {
                      // Only points with a present and valid final result enter the working list,
                      // and they keep their input order, which the consecutive-point rules depend
                      // on. Points left out still receive the Invalid status later.
                      QCPointParamFinalResult paramStatus = point.GetFinalResult(paramName);
                      if (null != paramStatus && paramStatus.IsResultValid)
                      {
                          CalculatePointStatus middleStatus = new CalculatePointStatus(point, (double)paramStatus.Result);
                          calculateStatus.Add(middleStatus);
                      }
                  }
  
                  //先计算警告规则
                  QCLostRuleType firstRule = QCLostRuleType.TwoS1;
                  // TwoS1 acts as a gate. When it is enabled and no point hits it, none of the
                  // other rules run. When it is not enabled, needCalculateLostControl stays true
                  // and every other enabled rule runs.
                  containsWarningRule = rules.Contains(firstRule);
                  if (containsWarningRule)
                  {
                      result.LostControlCode |= CalculateRule(firstRule, calculateStatus, mean, sd);
                      //检测到警告状态时才继续查找失控规则
                      needCalculateLostControl = QCLostRuleCode.None != result.LostControlCode;
                  }
  
                  //再计算失控规则
                  if (needCalculateLostControl)
                  {
                      // Except removes the gate rule and also any duplicate rule types, so each
                      // remaining rule runs once. Every rule adds its hits to the shared
                      // CalculatePointStatus objects, and the returned codes are OR-ed into
                      // LostControlCode.
                      List<QCLostRuleType> restCalcRules = rules.Except(new[] { firstRule }).ToList();
                      restCalcRules.ForEach(r => { result.LostControlCode |= CalculateRule(r, calculateStatus, mean, sd); });
                  }
                  //至此所有规则计算完毕
  
                  //通过中间结果点在列表中的顺序，填充计算结果点的失控状态
                  foreach (IQCPoint pt in points)
                  {
                      // Points are matched by reference, so a point appearing twice in the input
                      // gets one status entry. Each rule marks points through Hit, and the status
                      // here comes from those accumulated codes.
                      CalculatePointStatus p = calculateStatus.FirstOrDefault(s => ReferenceEquals(s.Point, pt));
                      if (null == p)
                      {
                          result.InControlStatus[pt] = QCPointControlStatus.Invalid;
                      }
                      else
                      {
                          result.InControlStatus[pt] = p.Status;
                      }
                  }
                  isSuccess = true;
                  return result;
              }
              finally
              {
                  // isSuccess is set before every return, so this logs only when an exception
                  // escapes the try block.
                  GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "OutOfControlService.CalculateControlStatus:fail, variableRange is {0}, result is {1}, containsWarningRule is {2}, needCalculateLostControl is {3}, isSuccess is {4}.", variableRange, result, containsWarningRule, needCalculateLostControl, isSuccess);
              }
          }
  
          /// <summary>
          /// 计算点的失控状态, 仅使用1个点超出3个标准偏差的规则, 结果无效的点状态为无效
          /// </summary>
          /// <param name="rules"></param>
          /// <param name="variableRange"></param>
          /// <param name="points"></param>
          /// <returns></returns>
          public Dictionary<IQCPoint, QCPointControlStatus> CalculateInactiveLostControlStatus(IList<QCLostRuleType> rules, QCParamVariableRange variableRange, IList<IQCPoint> points)
          {
              // Same argument contract as CalculateControlStatus: null arguments throw.
              if (null == rules)
              {
                  throw new ArgumentNullException("rules");
              }
              if (null == variableRange)
              {
                  throw new ArgumentNullException("variableRange");
              }
              if (null == points)
              {
                  throw new ArgumentNullException("points");
              }
              // Used only to make the failure log more informative.
              bool containsLostControlRule = false;
              bool isSuccess = false;
              try
              {
                  //检测通道是否存在参数的变动范围
                  if (!variableRange.HasVariableRange)
                  {
                      isSuccess = true;
                      return null;
                  }
                  // A plain point-to-status map is returned here, without a combined rule code.
                  Dictionary<IQCPoint, QCPointControlStatus> ret = new Dictionary<IQCPoint, QCPointControlStatus>();
                  string paramName = variableRange.Name;
                  double mean = (double)variableRange.Mean;
                  // Same requirement as above: SD must have a value when HasVariableRange is true,
                  // or Value throws and the failure is logged.
                  double sd = variableRange.SD.Value;
                  //所有计算失控状态的中间状态
                  List<CalculatePointStatus> calculateStatus = new List<CalculatePointStatus>();
                  foreach (IQCPoint point in points)
                  {
                      QCPointParamFinalResult paramStatus = point.GetFinalResult(paramName);
                      if (null != paramStatus && paramStatus.IsResultValid)
                      {
                          CalculatePointStatus middleStatus = new CalculatePointStatus(point, (double)paramStatus.Result);
                          calculateStatus.Add(middleStatus);
                      }
                  }
                  //计算失控规则
                  QCLostRuleType firstRule = QCLostRuleType.ThreeS1;
                  // Only ThreeS1 is considered, even when the list holds other rules. If ThreeS1
                  // is absent, every valid point stays InControl.
                  containsLostControlRule = rules.Contains(firstRule);
                  if (containsLostControlRule)
                  {
                      // The returned code is not kept. Only the per-point hits that CalculateSRule
                      // marks through Hit feed the statuses below.
                      CalculateRule(firstRule, calculateStatus, mean, sd);
                  }
                  // Points without a valid result become Invalid, and the others take the status
                  // derived from their hit codes.
                  foreach (IQCPoint pt in points)
                  {
                      CalculatePointStatus p = calculateStatus.FirstOrDefault(s => ReferenceEquals(s.Point, pt));
                      if (null == p)
                      {
                          ret[pt] = QCPointControlStatus.Invalid;
                      }
                      else
                      {
                          ret[pt] = p.Status;
                      }
                  }
                  isSuccess = true;
                  return ret;
              }
              finally
              {
                  // Logs only when an exception escapes, since every return sets isSuccess first.
                  GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "OutOfControlService.CalculateInactiveLostControlStatus:fail, variableRange is {0}, containsLostControlRule is {1}.", variableRange, containsLostControlRule);
              }
          }
          /// <summary>
          /// 使用参考范围计算每个计数检测通道的失控状态
          /// </summary>
          /// <param name="point">质控计算点</param>
          /// <param name="qcParams">待计算的计数检测通道列表<example>WBC, LYM#, LYM%, MON#, MON%, NET#, NET%, EOS#, EOS%, BASO#, BASO%, RBC, HGB, MCV, MCH, MCHC, PLT, PCT, PDW%, MPV, LYMx, MONx, NEUx, EOSx, BASOx, IPF, NRBC, RTCx, HDRT, MCVR, PLT-I, PLT-O% , PLT－F, PLT-P, MPVI</example></param>
          /// <param name="unitDict">当前显示的参数单位</param>
          /// <returns>计数检测通道的失控状态</returns>
          public Dictionary<string, QCPointControlStatus> CalculateControlStatusUseRefLimit(IQCPoint point,
                                                                                              List<string> qcParams,
                                                                                              Dictionary<string, string> unitDict
              )
          {
              // Any null argument gives null, which CalculateCountChannelQCControlStatus treats as
              // "skip this channel".
              if (null == qcParams || null == point || null == unitDict)
              {
                  return null;
              }
              Dictionary<string, QCPointControlStatus> controlStatus = new Dictionary<string, QCPointControlStatus>();
              // Each parameter is judged by the point itself against the given units. A repeated
              // parameter name overwrites the same key.
              qcParams.ForEach(
                  (string p) =>
                  {
                      QCPointControlStatus status = point.CalculateControlStatusUseRefLimit(p, unitDict);
                      controlStatus[p] = status;
                  }
              );
              return controlStatus;
          }
  
          /// <summary>
          /// 使用均值和标准偏差计算每个计数检测通道的失控状态
          /// </summary>
          /// <param name="point">质控点</param>
          /// <param name="qcParams">待计算的计数检测通道列表<example>WBC, LYM#, LYM%, MON#, MON%, NET#, NET%, EOS#, EOS%, BASO#, BASO%, RBC, HGB, MCV, MCH, MCHC, PLT, PCT, PDW%, MPV, LYMx, MONx, NEUx, EOSx, BASOx, IPF, NRBC, RTCx, HDRT, MCVR, PLT-I, PLT-O% , PLT－F, PLT-P, MPVI</example></param>
          /// <param name="unitDict">当前参数单位</param>
          /// <param name="channel">检测通道</param>
          /// <param name="qcLostRules">均值和标准偏差失控规则</param>
          /// <returns>计数检测通道的失控状态</returns>
          internal  Dictionary<string, QCPointControlStatus> CalculateControlStatusUseMeanSD(IQCPoint point,
                                                                               List<string> qcParams,
                                                                               Dictionary<string, string> unitDict,
                                                                               IQCChannel channel,
                                                                               List<QCLostRuleType> qcLostRules,
                                                                               QCPointSelectCondition pointSelectCondition)
          {
              // Null arguments give null. pointSelectCondition is a value and is not checked.
              if (null == qcParams || null == point || null == channel
                  || null == qcLostRules || null == unitDict)
              {
                  return null;
              }
              // With the Lot display type, the begin and end times are not used for selection, so
              // passing the current time for both only satisfies the constructor.
              DateTime now = DateTimeHelper.Now;
              QCMonthDisplayInfo monthArgs2 = new QCMonthDisplayInfo(QcMonthDisplayType.Lot, now, now);
              // The statistics points are selected once and shared by every parameter below.
              // Selection All takes all channel points, and otherwise the QC-by-date selection is
              // used over the full date range.
              List<IQCPoint> points = CreateQCLJGraphStatisticsPoints(channel, monthArgs2, pointSelectCondition);
  
              Dictionary<string, QCPointControlStatus> controlStatus = new Dictionary<string, QCPointControlStatus>();
              qcParams.ForEach((string param) =>
                                      {
                                          // Each parameter runs the enabled rules over the whole
                                          // selected point list, and only the status of the point
                                          // being judged is kept.
                                          QCCalculateControlStatusResult result = CalculateControlStatusIncludingNoMeanSDVariableRange(point, channel, param, points, unitDict, qcLostRules);
                                          if (null == result)
                                          {
                                              return;
                                          }
                                          // Parameters without a monthly range, or whose result
                                          // holds no entry for this point, are left out of the
                                          // dictionary rather than marked in control.
                                          if (!result.InControlStatus.ContainsKey(point))
                                          {
                                              return;
                                          }
                                          controlStatus[param] = result.InControlStatus[point];
                                      }
              );
              return controlStatus;
          }
  
          /// <summary>
          /// 使用参数的月变动范围计算指定参数的失控状态, 无变动范围时返回空
          /// </summary>
          private QCCalculateControlStatusResult CalculateControlStatusIncludingNoMeanSDVariableRange(IQCPoint lastPoint, IQCChannel channel, string param, List<IQCPoint> points, Dictionary<string, string> unitDict, List<QCLostRuleType> qcLostRules)
          {
              // The range is looked up per parameter on the channel. A missing range, or one
              // without a variable range, gives null, and the caller then omits the parameter.
              QCParamVariableRange paramArg = channel.GetMonthlyParamLimit(param);
              if (null == paramArg || !paramArg.HasVariableRange)
              {
                  return null;
              }
              // The casts pick the IList<IQCPoint> overload of CalculateControlStatus rather than
              // the grouped one.
              return CalculateControlStatus((IList<QCLostRuleType>)qcLostRules, paramArg, (IList<IQCPoint>)points);
          }
  
          /// <summary>
          /// 计算点的失控状态
          /// </summary>
          /// <param name="rules">待计算的规则列表</param>
          /// <param name="variableRange">参数的变动范围</param>
          /// <param name="pointGroups">按组划分的质控点</param>
          /// <returns></returns>
          public QCCalculateControlStatusResult CalculateControlStatus(IList<QCLostRuleType> rules, QCParamVariableRange variableRange, IList<IList<IQCPoint>> pointGroups)
          {
              // Null arguments throw, as in the ungrouped overload.
              if (null == rules)
              {
                  throw new ArgumentNullException("rules");
              }
              if (null == variableRange)
              {
                  throw new ArgumentNullException("variableRange");
              }
              if (null == pointGroups)
              {
                  throw new ArgumentNullException("pointGroups");
              }
              // Read by the finally block for logging.
              QCCalculateControlStatusResult retResult = null;
              bool isSuccess = false;
              try
              {
                  //取出每组的最后一个质控点
                  List<IQCPoint> firstDayQCPoints = new List<IQCPoint>();
                  // The last point of each non-empty group represents the whole group, and empty
                  // groups are skipped. For example, groups [a, b], [c], [] evaluate only b and c.
                  foreach (IList<IQCPoint> ptGroup in pointGroups)
                  {
                      int pointCount = ptGroup.Count;
                      if (pointCount > 0)
                      {
                          firstDayQCPoints.Add(ptGroup[ptGroup.Count - 1]);
                      }
                  }
                  //计算取出的质控点的失控状态
                  retResult = CalculateControlStatus(rules, variableRange, firstDayQCPoints);
                  // A null result means the parameter has no variable range, and it is passed on
                  // as null.
                  if (null == retResult)
                  {
                      isSuccess = true;
                      return null;
                  }
  
                  //剩余的质控点失控状态置为正常
                  string name = variableRange.Name;
                  // Every point that did not represent its group is set without any rule:
                  // InControl if its final result is valid, otherwise Invalid. In the example
                  // above, a becomes InControl or Invalid.
                  IEnumerable<IQCPoint> rest = pointGroups.SelectMany((IList<IQCPoint> g) => g);
                  foreach (IQCPoint pt in rest)
                  {
                      if (!retResult.InControlStatus.ContainsKey(pt))
                      {
                          QCPointParamFinalResult param = pt.GetFinalResult(name);
                          bool valid = null != param && param.IsResultValid;
                          retResult.InControlStatus[pt] = valid ? QCPointControlStatus.InControl : QCPointControlStatus.Invalid;
                      }
                  }
                  isSuccess = true;
                  return retResult;
              }
              finally
              {
                  // Logs only when an exception escapes.
                  GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "OutOfControlService.CalculateControlStatus:fail, variableRange is {0}, ret is {1}, isSuccess is {2}.", variableRange, retResult, isSuccess);
              }
          }
  
          /// <summary>
          /// 是否过期
          /// </summary>
          /// <param name="date"></param>
          /// <returns></returns>
          public bool IsExpiry(DateTime date)
          {
              //试剂过期
              bool isExpiry = false;
              // A date counts as expired when it is before today or later than a fixed far-future
              // bound. Any time during today is not expired, because the check compares against
              // the start of today.
              if (date < DateTimeHelper.Today || date.Date > new DateTime(2036, 12, 31))
              {
                  // DateTime.MaxValue is exempt from both checks and never counts as expired.
                  if (date != DateTime.MaxValue)//国际版需求（库龄CS无限制强制过期3或5年 = DateTime.MaxValue）视为永不过期
                  {
                      isExpiry = true;
                  }
              }
              return isExpiry;
          }
  
          internal  List<IQCPoint> CreateQCLJGraphStatisticsPoints(IQCChannel channel,
                                                                    QCMonthDisplayInfo displayInfo,
                                                                    QCPointSelectCondition pointSelectCondition
              )
          {
              // Starts empty, so a failure below still leads to an empty list.
              List<IQCPoint> points = new List<IQCPoint>();
              try
              {
                  DateTime startTime = displayInfo.BeginTime;
                  DateTime endTime = displayInfo.EndTime;
                  // Lot ignores the begin and end times. Month and every other display type select
                  // by the begin and end times.
                  switch (displayInfo.DisPlaytype)
                  {
                      case QcMonthDisplayType.Lot:
                          // Selection All uses the channel's plain point selection, and any other
                          // value uses the QC-by-date selection, here over the full date range.
                          points = pointSelectCondition == QCPointSelectCondition.All ?
                                              channel.SelectPoints()
                                              : channel.SelectPointsForQCByDate(DateTime.MinValue, DateTime.MaxValue);
                          break;
                      case QcMonthDisplayType.Month:
                          points = pointSelectCondition == QCPointSelectCondition.All ?
                                              channel.SelectPoints(startTime, endTime)
                                              : channel.SelectPointsForQCByDate(startTime, endTime);
                          break;
                      default:
                          points = pointSelectCondition == QCPointSelectCondition.All ?
                                              channel.SelectPoints(startTime, endTime)
                                              : channel.SelectPointsForQCByDate(startTime, endTime);
                          break;
                  }
  
                  return points;
              }
              catch (Exception ex)
              {
                  // Every exception is logged. Critical ones are rethrown, and others give an
                  // empty list, so rule calculations then see no points.
                  GenericLogger<ExceptionLogger>.RecordInfo(ex);
                  if (ExceptionHelper.IsCritialException(ex))
                  {
                      throw;
                  }
                  return new List<IQCPoint>();
              }
          }
  
          /// <summary>
          /// Shared signature for the policy calculator table, so the mean/SD method and the
          /// reference-limit adapter fit in the same dictionary.
          /// </summary>
          private delegate Dictionary<string, QCPointControlStatus> QCParamsOutOfControlCalculator(IQCPoint point,
                                                                                               List<string> qcParams,
                                                                                               Dictionary<string, string> unitDict,
                                                                                               IQCChannel channel,
                                                                                               List<QCLostRuleType> qcLostRules,
                                                                                               QCPointSelectCondition pointSelectCondition
              );
  
          /// <summary>
          /// 获得当前质控规则
          /// </summary>
          /// <returns></returns>
          internal List<QCLostRuleType> GetQCLJLostRule()
          {
              // The order of the enabled rules follows the declaration order of QCLostRuleType.
              // This matters only for logging, since the result codes are OR-ed.
              List<QCLostRuleType> ret = new List<QCLostRuleType>();
              Dictionary<QCLostRuleType, bool> lostControl = GetQcLostControl();
              // Every enum value is looked up with the indexer, so the configuration dictionary
              // must hold each QCLostRuleType value or a KeyNotFoundException is thrown.
              foreach (QCLostRuleType t in Enum.GetValues(typeof(QCLostRuleType)))
              {
                  if (lostControl[t])
                  {
                      ret.Add(t);
                  }
              }
              return ret;
          }
  
          /// <summary>
          /// Builds a new QCLostRuleConfig on every call, so each calculation reads the enabled
          /// rules afresh.
          /// </summary>
          private Dictionary<QCLostRuleType, bool> GetQcLostControl()
          {
              // No caching: GetQCLJLostRule, and through it each channel calculation, pays for a
              // configuration read.
              QCLostRuleConfig qcLostControl = new QCLostRuleConfig();
              return qcLostControl.Lostrules;
          }
  
          /// <summary>
          /// 计算函数
          /// </summary>
          /// <param name="calculateStatus">参与计算的点</param>
          /// <param name="mean">均值</param>
          /// <param name="sd">变动范围</param>
          /// <returns>计算失控状态</returns>
          private delegate QCLostRuleCode RuleCalculateFunc(IList<CalculatePointStatus> calculateStatus, double mean, double sd);
  
          /// <summary>
          /// 创建计算函数
          /// </summary>
          /// <returns>计算函数表</returns>
          static Dictionary<QCLostRuleType, RuleCalculateFunc> CreateCalculateFuncs()
          {
              // Every QCLostRuleType value that CalculateRule may receive must be registered here,
              // or CalculateRule ends up invoking a null delegate. For example, with mean 100 and
              // SD 5 the limits are 90 to 110 for TwoS1, 85 to 115 for ThreeS1, 95 to 105 for
              // OneS3 and OneS4, and a spread of 20 for R4S.
              Dictionary<QCLostRuleType, RuleCalculateFunc> calculateFuncs = new Dictionary<QCLostRuleType, RuleCalculateFunc>();
              //警告规则，超过两个标准偏差
              calculateFuncs[QCLostRuleType.TwoS1] = new RuleCalculateFunc(
                  (IList<CalculatePointStatus> calculateStatus, double mean, double sd) =>
                  {
                      // One point outside mean plus or minus 2 SD is enough to hit this rule.
                      double upper = mean + 2 * sd;
                      double downer = mean - 2 * sd;
                      return CalculateSRule(calculateStatus, 1, upper, downer, QCLostRuleCode.TwoS1);
                  }
              );
              //失控规则，超过三个标准偏差
              calculateFuncs[QCLostRuleType.ThreeS1] = new RuleCalculateFunc(
                  (IList<CalculatePointStatus> calculateStatus, double mean, double sd) =>
                  {
                      // One point outside mean plus or minus 3 SD is enough to hit this rule.
                      double upper = mean + 3 * sd;
                      double downer = mean - 3 * sd;
                      return CalculateSRule(calculateStatus, 1, upper, downer, QCLostRuleCode.ThreeS1);
                  }
              );
              //失控规则，超过两个标准偏差(2ks)
              calculateFuncs[QCLostRuleType.TwoS2] = new RuleCalculateFunc(
                  (IList<CalculatePointStatus> calculateStatus, double mean, double sd) =>
                  {
                      // Two consecutive points outside mean plus or minus 2 SD. One point above
                      // and the next below also count, because CalculateSRule does not check the
                      // side.
                      double upper = mean + 2 * sd;
                      double downer = mean - 2 * sd;
                      return CalculateSRule(calculateStatus, 2, upper, downer, QCLostRuleCode.TwoS2);
                  }
              );
              //连续3点在(均值+1SD ~ 均值 -1SD)之外
              calculateFuncs[QCLostRuleType.OneS3] = new RuleCalculateFunc(
                  (IList<CalculatePointStatus> calculateStatus, double mean, double sd) =>
                  {
                      // Three consecutive points outside mean plus or minus 1 SD, on either side.
                      double upper = mean + 1 * sd;
                      double downer = mean - 1 * sd;
                      return CalculateSRule(calculateStatus, 3, upper, downer, QCLostRuleCode.OneS3);
                  }
              );
              //连续4点在(均值+1SD ~ 均值 -1SD)之外
              calculateFuncs[QCLostRuleType.OneS4] = new RuleCalculateFunc(
                 (IList<CalculatePointStatus> calculateStatus, double mean, double sd) =>
                 {
                     // Four consecutive points outside mean plus or minus 1 SD, on either side.
                     double upper = mean + 1 * sd;
                     double downer = mean - 1 * sd;
                     return CalculateSRule(calculateStatus, 4, upper, downer, QCLostRuleCode.OneS4);
                 }
              );
              //警告规则，7个参数结果呈一致趋势
              calculateFuncs[QCLostRuleType.SevenT] = new RuleCalculateFunc(
                 (IList<CalculatePointStatus> calculateStatus, double mean, double sd) =>
                 {
                     // Seven or more consecutive strictly falling or strictly rising results. The
                     // mean and SD are not used.
                     return CalculateTRule(calculateStatus, 7, QCLostRuleCode.SevenT);
                 }
              );
              //失控规则, 8个连续参数结果落在均值一侧
              calculateFuncs[QCLostRuleType.EightX] = new RuleCalculateFunc(
                 (IList<CalculatePointStatus> calculateStatus, double mean, double sd) =>
                 {
                     // Eight or more consecutive results strictly on the same side of the mean. SD
                     // is not used.
                     return CalculateXRule(calculateStatus, 8, mean, QCLostRuleCode.EightX);
                 }
              );
              //失控规则, 10个连续参数结果落在均值一侧
              calculateFuncs[QCLostRuleType.TenX] = new RuleCalculateFunc(
                 (IList<CalculatePointStatus> calculateStatus, double mean, double sd) =>
                 {
                     // The same side-of-mean check with a run of ten.
                     return CalculateXRule(calculateStatus, 10, mean, QCLostRuleCode.TenX);
                 }
              );
              //失控规则, 12个连续参数结果落在均值一侧
              calculateFuncs[QCLostRuleType.TwelveX] = new RuleCalculateFunc(
                 (IList<CalculatePointStatus> calculateStatus, double mean, double sd) =>
                 {
                     // The same side-of-mean check with a run of twelve.
                     return CalculateXRule(calculateStatus, 12, mean, QCLostRuleCode.TwelveX);
                 }
              );
              //失控规则，参数结果极差超过4个标准偏差
              calculateFuncs[QCLostRuleType.R4S] = new RuleCalculateFunc(
                 (IList<CalculatePointStatus> calculateStatus, double mean, double sd) =>
                 {
                     // Compares the spread between the largest and smallest result with 4 SD.
                     return CalculateRRule(calculateStatus, 4 * sd, QCLostRuleCode.R4S);
                 }
              );
              return calculateFuncs;
          }
  
          /// <summary>
          /// 计算失控状态
          /// </summary>
          /// <param name="rule">参与计算的失控规则</param>
          /// <param name="calculateStatus">参与计算的点</param>
          /// <param name="mean">均值</param>
          /// <param name="sd">变动范围</param>
          /// <returns>计算失控状态</returns>
          static QCLostRuleCode CalculateRule(QCLostRuleType rule, IList<CalculatePointStatus> calculateStatus, double mean, double sd)
          {
              // The lookup yields null for an unregistered rule, and the invocation on the next
              // line then throws, so the rule list must contain only registered rule types.
              RuleCalculateFunc calculateInvoker = calculateFuncs.ContainsKey(rule) ? calculateFuncs[rule] : null;
              return calculateInvoker(calculateStatus, mean, sd);
          }
  
          /// <summary>
          /// 计算失控状态的中间状态
          /// </summary>
          internal class CalculatePointStatus
          {
              /// <summary>
              /// Pairs a point with its numeric result for one rule run. The code field starts at
              /// its default value and only grows through Hit.
              /// </summary>
              IQCPoint point;
              double result;
              QCLostRuleCode code;
              /// <summary>
              /// 构造函数
              /// </summary>
              /// <param name="srcPoint">点对象</param>
              /// <param name="srcResult">检测参数的结果</param>
              public CalculatePointStatus(IQCPoint srcPoint, double srcResult)
              {
                  // A null point is rejected here, because results are later mapped back to input
                  // points by reference.
                  if (null == srcPoint)
                  {
                      throw new ArgumentNullException("srcPoint");
                  }
                  point = srcPoint;
                  result = srcResult;
              }
              /// <summary>
              /// 质控点
              /// </summary>
              /// <value>质控点</value>
              public IQCPoint Point
              {
                  get
                  {
                      return point;
                  }
                  set
                  {
                      point = value;
                  }
              }
              /// <summary>
              /// 检测结果
              /// </summary>
              /// <value>检测结果</value>
              public double Result
              {
                  get
                  {
                      return result;
                  }
                  set
                  {
                      result = value;
                  }
              }
              /// <summary>
              /// 失控状态或警告状态
              /// </summary>
              /// <value>失控状态或警告状态</value>
              public QCLostRuleCode Code
              {
                  get
                  {
                      return code;
                  }
                  set
                  {
                      code = value;
                  }
              }
  
              /// <summary>
              /// 当前点的失控状态
              /// </summary>
              public QCPointControlStatus Status
              {
                  get
                  {
                      // QCLostRules splits the accumulated code into its lost-control part and its
                      // warning part.
                      QCLostRuleCode lostCode = QCLostRules.GetLostControlCode(code);
                      QCLostRuleCode warningCode = QCLostRules.GetWarningCode(code);
                      bool ifLost = !(lostCode == QCLostRuleCode.None);
                      bool ifWarning = !(warningCode == QCLostRuleCode.None);
                      // Lost-control hits outrank warning hits, so a point hit by both TwoS1 and
                      // ThreeS1 reports LostControl.
                      if (ifLost)
                      {
                          return QCPointControlStatus.LostControl;
                      }
                      if (ifWarning)
                      {
                          return QCPointControlStatus.Warning;
                      }
                      return QCPointControlStatus.InControl;
                  }
              }
              /// <summary>
              /// 命中规则
              /// </summary>
              /// <param name="hitCode">规则代码</param>
              public void Hit(QCLostRuleCode hitCode)
              {
                  // Hits are OR-ed, so the same rule hitting a point twice changes nothing, and
                  // different rules accumulate.
                  code |= hitCode;
              }
          }
  
          /// <summary>
          /// 两个浮点数比较
          /// </summary>
          /// <param name="value1">浮点数一</param>
          /// <param name="value2">浮点数二</param>
          /// <returns>value1 - value2</returns>
          static int Compare(double value1, double value2)
          {
              // Differences within precision count as equal and return 0. This makes a result
              // lying on a limit, within that tolerance, count as inside it, and breaks a trend or
              // side-of-mean run.
              if (Math.Abs(value1 - value2) <= precision)
              {
                  return 0;
              }
              return value1 > value2 ? 1 : -1;
          }
  
          /// <summary>
          /// 计算连续超出上下边线的情况
          /// </summary>
          /// <param name="calculateStatus">所有待计算的点</param>
          /// <param name="pointNumber">连续超限的点数</param>
          /// <param name="upper">上边线</param>
          /// <param name="lower">下边线</param>
          /// <param name="codeWhenLostControl">需要计算门类(警告或失控)</param>
          /// <returns>失控代码</returns>
          static QCLostRuleCode CalculateSRule(IList<CalculatePointStatus> calculateStatus, int pointNumber, double upper, double lower, QCLostRuleCode codeWhenLostControl)
          {
              //每次出现超限的点就加入符合对应规则的计数
              //当累计达到指定超限规则的指定点数就算作命中规则
              bool restPointsAsTrend = true;
              // hasOut is set once a full run has been found, so each further consecutive point
              // outside the limits is hit by itself until a point inside the limits resets it.
              // restPointsAsTrend turns false on the first completed run and then decides the
              // returned code.
              bool hasOut = false;
              int countOfNoTrend = 0;
              int cnt = calculateStatus.Count;
              // Points are scanned in list order. For example, with pointNumber 2 and results out,
              // out, out, in: i=1 completes a run and hits points 0 and 1, i=2 is hit directly
              // because hasOut is set, and i=3 resets the state.
              for (int i = 0; i < cnt; i++)
              {
                  CalculatePointStatus findPoint = calculateStatus[i];
                  double findResult = findPoint.Result;
                  // Above-upper and below-lower are treated alike, so a run can switch sides.
                  int compareUpper = Compare(findResult, upper);
                  int compareLower = Compare(findResult, lower);
                  //超出指定门类的规则, 并记录
                  if (compareUpper > 0 || compareLower < 0)
                  {
                      //如果已经出现了超限点
                      if (hasOut)
                      {
                          findPoint.Hit(codeWhenLostControl);
                      }
                      else//否则累计超限点数量
                      {
                          ++countOfNoTrend;
                      }
                  }
                  else //在指定轴内
                  {
                      //重置超限点统计数量
                      countOfNoTrend = 0;
                      hasOut = false;
                  }
  
                  //如果超出规则点数和设置规则的点数一致
                  if (countOfNoTrend == pointNumber)
                  {
                      if (restPointsAsTrend)
                      {
                          restPointsAsTrend = false;
                      }
                      // Hits the pointNumber points ending at i. The count restarts at zero, but
                      // hasOut makes the following out-of-limit points hit one at a time.
                      for (int j = i; j > i - pointNumber; --j)
                      {
                          calculateStatus[j].Hit(codeWhenLostControl);
                      }
                      hasOut = true;
                      countOfNoTrend = 0;
                  }
              }
              // An empty list, or one with no completed run, gives None.
              if (!restPointsAsTrend)
              {
                  return codeWhenLostControl;
              }
              return QCLostRuleCode.None;
          }
  
          /// <summary>
          /// 连续下降或连续上升的趋势
          /// </summary>
          /// <param name="calculateStatus">所有待计算的点</param>
          /// <param name="pointNumber">点数</param>
          /// <param name="codeWhenLostControl">需要计算门类(警告或失控)</param>
          /// <returns>失控代码</returns>
          static QCLostRuleCode CalculateTRule(IList<CalculatePointStatus> calculateStatus, int pointNumber, QCLostRuleCode codeWhenLostControl)
          {
              // Here restPointsAsTrend starts false and turns true on a hit, the opposite meaning
              // of the S and X rules. countOfTrend counts points, not steps, so it starts at 1.
              bool restPointsAsTrend = false;
              int countOfTrend = 1;
              int cnt = calculateStatus.Count;
              // The first pass finds falling runs. For example, with pointNumber 7 and results 10,
              // 9, 8, 7, 6, 5, 4, every pair falls, countOfTrend reaches 7 at i=5, which is the
              // last pair, and points 0 to 6 are hit. Fewer than two points skip both loops and
              // give None.
              for (int i = 0; i < cnt - 1; ++i)
              {
                  CalculatePointStatus current = calculateStatus[i];
                  CalculatePointStatus next = calculateStatus[i + 1];
                  double currentResult = current.Result;
                  double nextResult = next.Result;
                  if (Compare(currentResult, nextResult) > 0)//前者大于后者
                  {
                      ++countOfTrend;
                  }
                  else
                  {
                      // A run that ends at point i and has at least pointNumber points is hit in
                      // full, covering points i-countOfTrend+1 to i, and the counter restarts.
                      if (countOfTrend >= pointNumber)
                      {
                          if (!restPointsAsTrend)
                          {
                              restPointsAsTrend = true;
                          }
                          for (int j = i; j > i - countOfTrend; --j)
                          {
                              calculateStatus[j].Hit(codeWhenLostControl);
                          }
                      }
                      countOfTrend = 1;
                  }
                  //最后一点的处理
                  if ((i == cnt - 2) && countOfTrend >= pointNumber)
                  {
                      if (!restPointsAsTrend)
                      {
                          restPointsAsTrend = true;
                      }
                      for (int k = i + 1; k > i + 1 - countOfTrend; --k)
                      {
                          calculateStatus[k].Hit(codeWhenLostControl);
                      }
                  }
              }
              // The second pass repeats the scan for rising runs, starting with a fresh count.
              // Points hit in both passes simply accumulate the same code.
              countOfTrend = 1;
              for (int i = 0; i < cnt - 1; ++i)
              {
                  CalculatePointStatus current = calculateStatus[i];
                  CalculatePointStatus next = calculateStatus[i + 1];
                  double currentResult = current.Result;
                  double nextResult = next.Result;
                  if (Compare(currentResult, nextResult) < 0)//前者小于后者
                  {
                      ++countOfTrend;
                  }
                  else
                  {
                      if (countOfTrend >= pointNumber)
                      {
                          if (!restPointsAsTrend)
                          {
                              restPointsAsTrend = true;
                          }
                          for (int j = i; j > i - countOfTrend; --j)
                          {
                              calculateStatus[j].Hit(codeWhenLostControl);
                          }
                      }
                      countOfTrend = 1;
                  }
                  //最后一点的处理
                  if ((i == cnt - 2) && countOfTrend >= pointNumber)
                  {
                      if (!restPointsAsTrend)
                      {
                          restPointsAsTrend = true;
                      }
                      for (int k = i + 1; k > i + 1 - countOfTrend; --k)
                      {
                          calculateStatus[k].Hit(codeWhenLostControl);
                      }
                  }
              }
              // None unless either pass found a run.
              if (!restPointsAsTrend)
              {
                  return QCLostRuleCode.None;
              }
              return codeWhenLostControl;
          }
  
          /// <summary>
          /// 计算失控状态, 连续m个点落在均值的一侧
          /// </summary>
          /// <param name="calculateStatus">点集合</param>
          /// <param name="pointNumber">点数</param>
          /// <param name="mean">均值</param>
          /// <param name="codeWhenLostControl">需要计算门类(警告或失控)</param>
          /// <returns>点的失控状态</returns>
          static QCLostRuleCode CalculateXRule(IList<CalculatePointStatus> calculateStatus, int pointNumber, double mean,
                                             QCLostRuleCode codeWhenLostControl)
          {
              // countOfConsecSameSide counts points. Two neighbours extend a run only when both
              // compare strictly above or both strictly below the mean. A result within precision
              // of the mean gives 0 and breaks the run.
              bool restPointsAsTrend = true;
              int countOfConsecSameSide = 1;
              int cnt = calculateStatus.Count;
              // For example, with pointNumber 8 and eight results all above the mean, every pair
              // extends the run, the count reaches 8 at i=6 (the last pair) and all eight points
              // are hit. Fewer than two points give None.
              for (int i = 0; i < cnt - 1; ++i)
              {
                  CalculatePointStatus current = calculateStatus[i];
                  CalculatePointStatus next = calculateStatus[i + 1];
                  double currentResult = current.Result;
                  double nextResult = next.Result;
                  if (Compare(currentResult, mean) * Compare(nextResult, mean) > 0)
                  {
                      ++countOfConsecSameSide;
                  }
                  else
                  {
                      // A run ending at i with at least pointNumber points is hit in full, then
                      // counting restarts at 1.
                      if (countOfConsecSameSide >= pointNumber)
                      {
                          if (restPointsAsTrend)
                          {
                              restPointsAsTrend = false;
                          }
                          for (int j = i; j > i - countOfConsecSameSide; --j)
                          {
                              calculateStatus[j].Hit(codeWhenLostControl);
                          }
                      }
                      countOfConsecSameSide = 1;
                  }
                  //最后一点的处理
                  if (i == cnt - 2 && countOfConsecSameSide >= pointNumber)
                  {
                      if (restPointsAsTrend)
                      {
                          restPointsAsTrend = false;
                      }
                      for (int j = cnt - 1; j > cnt - countOfConsecSameSide - 1; --j)
                      {
                          calculateStatus[j].Hit(codeWhenLostControl);
                      }
                  }
              }
              if (!restPointsAsTrend)
              {
                  return codeWhenLostControl;
              }
              return QCLostRuleCode.None;
          }
          /// <summary>
          /// Hits at most two points: the one with the largest result and the one with the
          /// smallest, and only when their difference exceeds the threshold.
          /// </summary>
          static QCLostRuleCode CalculateRRule(IList<CalculatePointStatus> calculateStatus,
                                             double threshold,
                                             QCLostRuleCode codeWhenLostControl)
          {
              int count = calculateStatus.Count;
              // An empty list gives None. A single point has a spread of zero and never hits.
              if (count <= 0)
              {
                  return QCLostRuleCode.None;
              }
              //将临时最大值和最小值初始化为相同值
              CalculatePointStatus firstStatus = calculateStatus[0];
              // Max and min both start at the first point. Because comparisons are strict, ties
              // keep the earlier point.
              CalculatePointStatus maxPointStatue = firstStatus;
              CalculatePointStatus minPointStatue = firstStatus;
              bool restPointsAsTrend = true;
              //开始计算
              for (int i = 1; i < count; ++i)
              {
                  CalculatePointStatus findStatus = calculateStatus[i];
                  double findResult = findStatus.Result;
                  // A point that sets a new maximum is not also tested against the minimum, which
                  // cannot change in that step because its result is above the current maximum.
                  if (Compare(findResult, maxPointStatue.Result) > 0)
                  {
                      maxPointStatue = findStatus;
                  }
                  else if (Compare(findResult, minPointStatue.Result) < 0)
                  {
                      minPointStatue = findStatus;
                  }
              }
              // For example, with SD 2 the threshold is 8: results 10, 15, 19 give a spread of 9,
              // so the points with 19 and 10 are hit. A spread of 8, within precision, does not
              // hit.
              double result = maxPointStatue.Result - minPointStatue.Result;
              if (Compare(result, threshold) > 0)
              {
                  restPointsAsTrend = false;
                  maxPointStatue.Hit(codeWhenLostControl);
                  minPointStatue.Hit(codeWhenLostControl);
              }
              if (!restPointsAsTrend)
              {
                  return codeWhenLostControl;
              }
              return QCLostRuleCode.None;
          }
      }
  }
