/*
 * Maps raw parameter names to display names, kept sorted by key.
 */
using System.Collections.Generic;

namespace CsharpMqiMciParser
{
    public class ParamNameDictionary : SortedList<string, string>
    {
        public ParamNameDictionary()
            : base()
        {
        }
    }
}
