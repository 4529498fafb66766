/*
 * Holds a prompt message and its matching suggestion for a sample, and can merge many such pairs
 * into one. Merging keeps only pairs where both texts are present and joins each side with a
 * localized separator, so the two joined texts stay aligned item by item. Equality compares both
 * texts, while hashing uses only the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    public class PromptMessage : IEquatable<PromptMessage>
    {
        /// <summary>
        /// Resolved once through ResManager when the class is first used, so a later change of
        /// language does not change the separator.
        /// </summary>
        public static string Connector = ResManager.GetStrOrId("IDS_COMMA");

        string msg = string.Empty;
        string suggestion = string.Empty;

        public PromptMessage()
        {
        }

        /// <summary>
        /// Both texts must be non-null; the parameterless constructor gives empty strings instead.
        /// </summary>
        public PromptMessage(string srcMsg, string srcSuggestion)
        {
            if (srcMsg == null)
            {
                throw new ArgumentNullException("srcInternalMsgs");
            }
            if (srcSuggestion == null)
            {
                throw new ArgumentNullException("srcInternalSuggestions");
            }

            this.msg = srcMsg;
            this.suggestion = srcSuggestion;
        }

        /// <summary>
        /// 样本提示信息
        /// </summary>
        public string Msg
        {
            get { return this.msg; }
            set { this.msg = value; }
        }

        /// <summary>
        /// 样本建议信息
        /// </summary>
        public string Suggestion
        {
            get { return this.suggestion; }
            set { this.suggestion = value; }
        }

        #region IEquatable<PromptMessage> 成员

        public static bool operator ==(PromptMessage obj1, PromptMessage obj2)
        {
            return ObjectHelper.Equals<PromptMessage>(obj1, obj2);
        }
        public static bool operator !=(PromptMessage obj1, PromptMessage obj2)
        {
            return !ObjectHelper.Equals<PromptMessage>(obj1, obj2);
        }

        public static PromptMessage GetFinalReasonAndSuggest(IEnumerable<PromptMessage> promptMessages)
        {
            if (promptMessages == null)
            {
                // A null sequence yields a message with both texts empty.
                return new PromptMessage();
            }

            // A pair is dropped when either text is null or empty. Example: ("A","x"), ("B",""),
            // ("C","y") gives Msg "A" + Connector + "C" and Suggestion "x" + Connector + "y". The
            // query is lazy and is enumerated once for each join below.
            var messages = promptMessages.Where(p => (!string.IsNullOrEmpty(p.Msg)) && (!string.IsNullOrEmpty(p.Suggestion)));
            var reasons = messages.Select(m => m.Msg);
            var suggestions = messages.Select(m => m.Suggestion);


            // When nothing passes the filter both joins return empty strings, so the constructor's
            // null checks are never hit.
            return new PromptMessage(string.Join(Connector, reasons), string.Join(Connector, suggestions));
        }

        public bool Equals(PromptMessage other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }
            
            return this.msg == other.msg 
                && this.suggestion == other.suggestion; 
        }
        #endregion

        public override bool Equals(object obj)
        {
            return this.Equals(obj as PromptMessage);
        }
        public override int GetHashCode()
        {
            // Only the message feeds the hash; equal objects still hash alike because Equals
            // compares it too.
            return this.msg.GetHashCode();
        }
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.CurrentCulture, "PromptMessage(Msgs={0}, Suggestions={1})", 
                this.msg, this.suggestion);
        }
    }
}
