/*
 * Stores prompts and raises events when one is added, updated or deleted. Prompts can be looked up
 * by time range, by identifier, or by sample ID and prompt type.
 */
using System;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface IPromptRepository
    {
        event EventHandler<PromptEventArgs> PromptAdded;

        event EventHandler<PromptEventArgs> PromptDeleted;

        event EventHandler<PromptEventArgs> PromptUpdated;

        bool Add(IPrompt samplePrompt);

        ARContainer<IPrompt> Query(DateTime startTime, DateTime endTime);

        IPrompt Query(string id);

        IPrompt Query(string sampleId,PromptType promptType);

        bool Update(IPrompt samplePrompt);

        bool Delete(IPrompt samplePrompt);

        /// <summary>
        /// This overload deletes by a single time value rather than by prompt.
        /// </summary>
        bool Delete(DateTime time);
    }
}
