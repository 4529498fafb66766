/*
 * Builds new blood-routine QC batches. Create rejects missing inputs and gives the batch a new
 * GUID identifier and an initial revision. It then fills in the instrument settings, samples per
 * point, control channels, reference limits and conditions. Callers reach one shared factory
 * through Instance.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
  public class XBQCBatchFactory : QCBatchFactoryBase, IXBQCBatchFactory
  {
    public static IXBQCBatchFactory Instance
    {
      get { return instance; }
    }

    internal static void FillQCBatchSettings(QCBatchBase batch, QCInstrumentInfo instrumentInfo, string inputPerson, bool isInUse)
    {
      // Only the serial number is copied. The channel type is always set to BloodRoutine, whatever
      // the channel type in the input.
      batch.InstrumentInfo = new QCInstrumentInfo(instrumentInfo.SerialNo, InstrumentQCChannelType.BloodRoutine);

      batch.InputPerson = inputPerson;
      // For example, isInUse true gives InUse and false gives NotUse.
      batch.State = (isInUse ? QCBatchState.InUse : QCBatchState.NotUse);
    }

    internal static void FillConditions(XBQCBatch batch, IList<ParamRange> conditions)
    {
      batch.Conditions = conditions;
    }

    internal static void FillSamplesPerPoint(XBQCBatch batch, int smplesPerPoint)
    {
      batch.SamplesPerPoint = smplesPerPoint;
    }    

    public IXBQCBatch Create(QCInstrumentInfo instrumentInfo, string inputPerson, bool isInUse, int smplesPerPoint, IList<CountChannelType> controlChannels, Dictionary<CountChannelType, IList<QCParamRefLimit>> refLimits, IList<ParamRange> conditions)
    {
      if (instrumentInfo == null)
      {
        throw new ArgumentNullException("instrumentInfo");
      }

      // An empty string is also rejected, reported as ArgumentNullException. The controlChannels
      // argument is not checked here.
      if (String.IsNullOrEmpty(inputPerson))
      {
        throw new ArgumentNullException("inputPerson");
      }

      if (refLimits == null)
      {
        throw new ArgumentNullException("refLimits");
      }

      if (conditions == null)
      {
        throw new ArgumentNullException("conditions");
      }

      // The identifier and the revision come from separate generation calls, so they are
      // independent values.
      var newborn = new XBQCBatch(GuidCreator.NewGuid().ToString(), RevisableEntityObjectRoot<string>.GenerateRevision());

      FillQCBatchSettings(newborn, instrumentInfo, inputPerson, isInUse);
      FillSamplesPerPoint(newborn, smplesPerPoint);
      FillControlChannels(newborn, controlChannels);
      FillRefLimits(newborn, refLimits);
      FillConditions(newborn, conditions);

      return newborn;
    }

    /// <summary>
    /// Created once by the static initializer and returned by Instance.
    /// </summary>
    private static XBQCBatchFactory instance = new XBQCBatchFactory();
  }
}
