/*
 * Works on a work day's prompt set to raise prompts for incomplete samples and to clear prompts
 * when a tube loads or a result arrives. It raises events for both cases and builds the final
 * reason and suggestion texts from prompt messages.
 */
using Quavito.Hematology.CommonTypes;
using System;
using System.Collections.Generic;

namespace Quavito.Hematology.CoreDomains
{
    public interface IPromptService
    {
        event EventHandler<AutoElimatingPromptEventArgs> AutoElimatingPrompt;

        event  EventHandler<ProductingUncompleteEventArgs> ProductingUncompletePrompt;

        void CheckAndProductUncompleteSamplePrompt(IWorkDayPrompts prompts, ISample sample,ITube tube, string sampleId,string opinfo);

        void CheckAndAutoElimatingSamplePromptWhenLoadTube(IWorkDayPrompts prompts, ITube tube);

        void CheckAndAutoElimatingSamplePromptsWhenResultArrived(IWorkDayPrompts prompts, String sampleId,AnalyseInfoBase result);

        /// <summary>
        /// Both texts are returned through out parameters.
        /// </summary>
        void GetFinalUnCompleteReasonAndSuggest(IEnumerable<PromptMessage> promptMessages, String modeDisplayString, out string reasons, out string suggests);
    }
}
