/*
 * Carries a user's display choices as a data contract for serialization: the two report parameter
 * lists, the micro and research parameter lists, a color position, and an analyzer filter list.
 * The constructor rejects null for the two report lists and the research list. The micro list and
 * the analyzer filter may be null. The properties are plain get/set pairs with no checks or
 * copying.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quavito.Hematology.Applications
{
    [DataContractAttribute(Namespace = "http://analyzer.example/")]
    public class UserDisplayConfigDTO
    {
        private List<string> _blReportParams;
        private List<string> _bdReportParams;
        private List<string> _microParams;
        private List<string> _researchParams;
        private ColorPosition _colorPosition;
        private List<string> _filterAnalyzers;

        public UserDisplayConfigDTO(List<string> blReportParam, List<string> bdReportParam, 
            List<string> microParam, ColorPosition position, List<string> analyzers, List<string> researchParams)
        {
            if (blReportParam == null)
            {
                throw new ArgumentNullException("blReportParam");
            }

            if (bdReportParam == null)
            {
                throw new ArgumentNullException("bdReportParam");
            }

            if (researchParams == null)
            {
                throw new ArgumentNullException("researchParams");
            }

            // The lists are kept by reference, so later changes to the caller's lists show through
            // this object.
            _blReportParams = blReportParam;
            _bdReportParams = bdReportParam;
            _microParams = microParam;
            _researchParams = researchParams;
            _colorPosition = position;
            _filterAnalyzers = analyzers;
        }

        /// <summary>
        /// DataContractSerializer does not run this constructor when deserializing, so these
        /// properties can come back null despite the constructor's checks.
        /// </summary>
        [DataMemberAttribute]
        public List<string> BlReportParams
        {
            get { return _blReportParams; }
            set { _blReportParams = value; }
        }

        [DataMemberAttribute]
        public List<string> BdReportParams
        {
            get { return _bdReportParams; }
            set { _bdReportParams = value; }
        }

        [DataMemberAttribute]
        public List<string> MicroParams
        {
            get { return _microParams; }
            set { _microParams = value; }
        }

        [DataMemberAttribute]
        public List<string> ResearchParams
        {
            get { return _researchParams; }
            set { _researchParams = value; }
        }

        [DataMemberAttribute]
        public ColorPosition ColorPosition
        {
            get { return _colorPosition; }
            set { _colorPosition = value; }
        }

        [DataMemberAttribute]
        public List<string> FilterAnalyzers
        {
            get { return _filterAnalyzers; }
            set { _filterAnalyzers = value; }
        }
    }
}
