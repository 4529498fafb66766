/*
 * Splits text into consecutive tokens by greedy longest match against a list of regular-expression
 * patterns. Tokenize compiles each pattern once. It then asks LongestMatch for the longest match
 * starting exactly at the current position and advances by that length. If any position has no
 * non-empty match, the whole call returns null rather than a partial list. For example, patterns
 * "a" and "ab" on "aba" give "ab" at 0, then "a" at 2, producing ["ab","a"].
 */
namespace Quavito.Hematology.Utility {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    public static class LexicalHelper {
        public static List<String> Tokenize(String text, IList<String> words) {
            // Empty text is also rejected with ArgumentNullException, not only null.
            if(String.IsNullOrEmpty(text)) {
                throw new ArgumentNullException("text");
            }
            if(words == null) {
                throw new ArgumentNullException("words");
            }

            IList<Regex> regex = words.Select(w => new Regex(w)).ToList();

            int start = 0;
            int end = text.Length;
            List<String> result = new List<String>();

            while(start < end) {
                String val = LongestMatch(text, start, regex);
                if(val == null) {
                    return null;
                }

                int len = val.Length;
                if(len <= 0) {
                    return null;
                }

                start += len;
                result.Add(val);
            }

            return result;
        }

        public static String LongestMatch(String text, int start, IList<Regex> words) {
            if(text == null) {
                throw new ArgumentNullException("text");
            }
            if(start < 0 || start >= text.Length) {
                throw new ArgumentOutOfRangeException("start");
            }
            if(words == null) {
                throw new ArgumentNullException("words");
            }

            int n = words.Count;
            int maxLen = 0;
            for(int i = 0; i < n; ++i) {
                Regex regex = words[i];
                var sortedMatches = regex.Matches(text, start);
                foreach(Match m in sortedMatches) {
                    // Matches scans from start onward and may find later matches, so only those
                    // beginning exactly at start are counted.
                    if(m.Index == start) {
                        int len = m.Length;
                        if(len > maxLen) {
                            maxLen = len;
                        }
                    }
                }
            }

            // Zero-length matches never raise maxLen, so null covers both no match and only empty
            // matches.
            if(maxLen > 0) {
                return text.Substring(start, maxLen);
            }

            return null;
        }
    }
}
