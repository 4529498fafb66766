/*
 * Builds a prompt from its prompt type and prompt info.
 */
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public interface IPromptFactory
    {
        IPrompt Create(PromptType promptType, PromptInfo info);
    }
}
