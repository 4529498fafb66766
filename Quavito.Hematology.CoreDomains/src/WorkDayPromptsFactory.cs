using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary>
    /// 工作日排程提示集合工厂类.
    /// 
    /// 单例.
    /// </summary>
    public class WorkDayPromptsFactory : IWorkDayPromptsFactory
    {
        /// <summary>
        /// 工作日排程提示集合工厂类唯一实例.
        /// </summary>
        public static IWorkDayPromptsFactory Instance
        {
            get
            {
                // Created once by the static field initializer; every caller shares this one
                // factory.
                return instance;
            }
        }

        /// <summary>
        /// 工厂方法.
        /// </summary>
        /// <param name="workDay">工作日.</param>
        /// <param name="prompts">提示集合, 可见.</param>
        /// <returns>实例.</returns>
        [ThreadSafety]
        public IWorkDayPrompts Create(WorkDay workDay, IList<IPrompt> prompts)
        {
            // Each call builds a new, independent instance over a copy of the list. A null work
            // day or list throws.
            return new WorkDayPrompts(workDay, prompts);
        }

        /// <summary>
        /// 工作日排程提示集合工厂类唯一实例.
        /// </summary>
        private static WorkDayPromptsFactory instance = new WorkDayPromptsFactory();
    }
}
