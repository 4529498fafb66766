/*
 * View model contract for prompt information. It exposes today's prompts, their count and a
 * filtered total count, all read-only. It raises an event for each of these and another when a new
 * prompt is added.
 */
using System;
using Quavito.Hematology.PublicControls;

using Quavito.Hematology.Applications;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public interface IPromptInfoViewModel
    {
        event EventHandler TodayPromptInfosChanged;
        event EventHandler TodayPromptCountChanged;
        event EventHandler FilterTotalPromptCountChanged;
        event EventHandler NewPromptAdded;
        int FilterTotalPromptCount { get; }
        int TodayPromptCount { get; }
        PromptCollectionModel TodayPromptInfos { get; }
    }
}
