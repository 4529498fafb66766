/*
 * Two small control-flow helpers: one runs an action when a condition holds, the other runs
 * predicates in order.
 */
using System;
using System.ServiceModel;

namespace Quavito.Hematology.Utility
{
    public static class CodeSnippets
    {
        public static void ExecuteIf(bool condition, Action action)
        { 
            if(condition)
            {
                action();
            }
        }


        public static bool SequentExecute(params Func<bool>[] actions)
        { 
            // Stops at the first false and returns false without running the rest; an empty list
            // returns true.
            foreach (var action in actions)
            { 
                if(!action())
                {
                    return false;
                }
            }
            return true;
        }
    }
}
