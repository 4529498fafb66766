/*
 * Builds analyzer domain objects from configuration records through one shared factory instance.
 * Create gives each analyzer a new GUID-string identifier and copies its name and order. It turns
 * every configured IVD entry into an IVD owned by the new analyzer and attaches a fixed list of
 * three default rack orders. A control device, with its own GUID, is added only when the
 * configuration is not marked single. The factory keeps no state between calls, so two calls with
 * the same info return two distinct analyzers.
 */
using System;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 仪器创建器
    /// </summary>
    public class AnalyzerFactory : IAnalyzerFactory
    {
        /// <summary>
        /// Created when the type is initialised; with the private constructor below, this is the
        /// only instance that can exist.
        /// </summary>
        private static AnalyzerFactory instance = new AnalyzerFactory();
        private AnalyzerFactory() { }

        /// <summary>
        /// 获取AnalyzerFactory的唯一静态实例
        /// </summary>
        public static IAnalyzerFactory Instance
		{ 
			get 
            {
                return instance; 
            } 
		}

        #region IAnalyzerFactory 成员
        /// <summary>
        /// 创建Analyzer
        /// </summary>
        /// <param name="info">仪器信息</param>
        /// <returns>创建后的仪器</returns>
        /// <exception cref="ArgumentNullException">info == null</exception>
        public IAnalyzer Create(AnalyzerInfo info)
        {
            if (null == info)
            {
                throw new ArgumentNullException("info");
            }
            // Each call draws a new GUID, so analyzers built from the same info never share an
            // identifier.
            Guid g = GuidCreator.NewGuid();
            var Analyzer = new Analyzer(g.ToString());
            Analyzer.NameInternal = info.Name;
            Analyzer.OrderInternal = info.Order;

            var ivds = new List<IVD>();
            foreach (var c in info.IVDs)
            {
                // Channel comes from the analyzer-level info, not from the IVD entry, so every IVD
                // of one analyzer gets the same channel; the remaining fields are taken from the
                // entry itself.
                IVD newIVD = new IVD()
                {
                    Owner = Analyzer,
                    IP = c.IP,
                    Name = c.Name,
                    SerialNo = c.SerialNo,
                    Port = c.Port,
                    Channel = info.Channel,
                    ProtocolType = c.ProtocolType,
                    InstrumentType = c.InstrumentType,
                    ReceiveDir = c.ReceiveDir,
                    SendDir = c.SendDir,
                };
                ivds.Add(newIVD);
            }
            Analyzer.IVDsInternal = ivds;
            Analyzer.RackOrders = CreateDefaultRackOrders();
            // When IsSingle is false, info.ControlDevice is dereferenced, so it must be set. A
            // single analyzer gets no control device, and ControlDeviceInternal keeps whatever
            // value Analyzer starts with.
            if (!info.IsSingle)
            {
                Analyzer.ControlDeviceInternal = new ControlDevice(Analyzer, GuidCreator.NewGuid().ToString()) { IP = info.ControlDevice.IP, SerialNo = info.ControlDevice.SerialNo, ControlDeviceType = info.ControlDevice.ControlDeviceType };
            }
            return Analyzer;
        }
        /// <summary>
        /// Builds a new list on each call, so analyzers never share one rack-order list. All three
        /// entries are manual racks with fixed codes and item strings.
        /// </summary>
        private List<RackOrder> CreateDefaultRackOrders()
        {
            List<RackOrder> defaultRackOrders = new List<RackOrder>()
            { 
                new RackOrder(){RackType = RackType.Manual, Code="001", AnalyseItems="CDR"},
                new RackOrder(){RackType = RackType.Manual, Code="005", AnalyseItems="SMST"},
                new RackOrder(){RackType = RackType.Manual, Code="008", AnalyseItems="A1C"}
            };
            return defaultRackOrders;
        }

        #endregion
    }
}
