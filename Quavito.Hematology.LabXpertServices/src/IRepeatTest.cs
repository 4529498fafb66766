/*
 * Exposes one test run's identity, timing, instrument and parameter results through get-only
 * properties, leaving storage to each implementer.
 */
namespace Quavito.Hematology.LabXpertServices {
    using System.ServiceModel;
    using System;
    using System.Timers;
    
    
    public interface IRepeatTest {
        
        string TestID { get; }
        
        bool IsCurrentTest { get; }
        
        /// <summary>
        /// Nullable, so callers must check HasValue before reading the time.
        /// </summary>
        System.Nullable<System.DateTime> AnalyseTime { get; }
        
        string InstrumentName { get; }
        
        Quavito.Hematology.Applications.ParamModel[] Parameters { get; }
    }
}
