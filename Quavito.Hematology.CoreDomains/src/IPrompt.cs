/*
 * Declares a sample prompt entity with a type, info, a time, a sample ID, a tube position and flow
 * line identifiers. Its info can be updated and a tube can be related to it afterwards.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface IPrompt : IEntityObjectRoot<string>
    {
        object SyncObj { get; }

        PromptType PromptType { get; }

        PromptInfo Info { get; }

        List<string> FlowLineIdentifiers { get; }

        DateTime PromptTime { get; }

        string SampleID { get; }

        TubePosition TubePostion { get; }

        bool UpdatePromptInfo(PromptInfo info);

        void RelateTube(TubePosition tube);
    }
}
