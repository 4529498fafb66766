/*
 * Builds prompts through one shared factory instance, giving each prompt a fresh GUID string as
 * its id along with the given type and info.
 */
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
	public class PromptFactory : IPromptFactory
	{
		private PromptFactory() { }

		private static readonly PromptFactory instance = new PromptFactory();

		public static IPromptFactory Instance
		{
			get { return instance ; }
		}

		public IPrompt Create(PromptType promptType, PromptInfo info)
		{
			string id = GuidCreator.NewGuid().ToString();

			return new Prompt(id) { PromptType = promptType, Info = info };
		}
	}
}
