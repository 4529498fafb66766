/*
 * Turns a CellaVisionProtocolComment into multi-line note text and parses such text back. Every
 * section heading has a localized form in English, French, German and Italian, held in the static
 * prefix dictionaries. BuildComment uses one language's headings. Received and User sections put
 * their text on the lines after "heading:", and a Slide section lists WBC, RBC, PLT and BF entries
 * as "prefix:text" lines. ParseComment accepts headings in any of the four languages: it first
 * groups lines under top-level headings, then ReadSlideComment regroups the Slide lines by slide
 * prefix.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;

using Quavito.Hematology.Utility;

namespace Quavito.Hematology.LisServicePlatform
{
    /// <summary>
    /// This class is prepared for building or parsing the notes of com.cellavision.sample.CaEachSampleAnalysis.SampleNoteSerializable
    /// </summary>
    public class CellaVisionProtocolDictionary
    {
        /// <summary>
        /// Index of the order record's report type field; the four one-letter constants below are
        /// values for it.
        /// </summary>
        public const int OrderReportTypeField = 26;

        public const string OrderReportTypeSendResult = "F";
        public const string OrderReportTypeCancel = "X";
        public const string OrderReportTypeQueryOK = "Q";
        public const string OrderReportTypeQueryFail = "Y";

        public const string AstmVersion = "1394-97";
        public const string ProcessingIDProduction = "P";
        public const string QueryUniversalTestID = "ALL";

        public const string DefaultLanguage = LangEnglish;

        public const string LangEnglish = "English";
        public const string LangFrench = "French";
        public const string LangGerman = "German";
        public const string LangItalian = "Italian";
        /// <summary>
        /// Keyed by the Lang constants. BuildComment looks up one language, while parsing scans the
        /// values of all four.
        /// </summary>
        public static Dictionary<string, string> ReceivedCommentPrefixes =
            CollectionAdditory.CreateDictionary<string, string>(
                LangEnglish, "Received comment",
                LangFrench, "Remarque reçue",
                LangGerman, "Eingegangene Anmerkung",
                LangItalian, "Commento ricevuto");

        public static Dictionary<string, string> SlideCommentPrefixes =
            CollectionAdditory.CreateDictionary<string, string>(
                LangEnglish, "Slide comments",
                LangFrench, "Remarques sur la lame",
                LangGerman, "Objektträgeranmerkungen",
                LangItalian, "Commenti vetrino");

        public static Dictionary<string, string> UserCommentPrefixes =
            CollectionAdditory.CreateDictionary<string, string>(
                LangEnglish, "User comments",
                LangFrench, "Remarques de l'utilisateur",
                LangGerman, "Benutzeranmerkungen",
                LangItalian, "Commenti utente");

        public static Dictionary<string, string> WbcCommentPrefixes =
            CollectionAdditory.CreateDictionary<string, string>(
                LangEnglish, "WBC",
                LangFrench, "Leucocytes",
                LangGerman, "Leukozyten",
                LangItalian, "Leucocita");

        public static Dictionary<string, string> RbcCommentPrefixes =
            CollectionAdditory.CreateDictionary<string, string>(
                LangEnglish, "RBC",
                LangFrench, "Erythrocytes",
                LangGerman, "Erythrozyten",
                LangItalian, "Eritrocita");

        public static Dictionary<string, string> PltCommentPrefixes =
            CollectionAdditory.CreateDictionary<string, string>(
                LangEnglish, "PLT",
                LangFrench, "Plaquettes",
                LangGerman, "PLT",
                LangItalian, "Piastrina");

        /// <summary>
        /// English and German share "PLT", and English and Italian share "BF". Parsing matches
        /// values without regard to language, so these shared values still resolve to one type.
        /// </summary>
        public static Dictionary<string, string> BfCommentPrefixes =
            CollectionAdditory.CreateDictionary<string, string>(
                LangEnglish, "BF",
                LangFrench, "LO",
                LangGerman, "KF",
                LangItalian, "BF");

        /// <summary>
        /// Used only as switch labels in ReadCommentContent and ReadSlideCommentContent to tag
        /// parsed groups.
        /// </summary>
        private const string CommentTypeReceived = "Received";
        private const string CommentTypeUser = "User";
        private const string CommentTypeSlide = "Slide";
        private const string CommentTypeWbc = "WBC";
        private const string CommentTypeRbc = "RBC";
        private const string CommentTypePlt = "PLT";
        private const string CommentTypeBf = "BF";

        public static string BuildComment(string language, CellaVisionProtocolComment comment)
        {
            if (string.IsNullOrEmpty(language) || comment == null)
            {
                return string.Empty;
            }

            // A language missing from any of the seven tables leaves its prefix empty, and the
            // check below then returns an empty result.
            var receivedCommentPrefix = CellaVisionProtocolDictionary.ReceivedCommentPrefixes.ContainsKey(language) ? CellaVisionProtocolDictionary.ReceivedCommentPrefixes[language] : string.Empty;
            var userCommentPrefix = CellaVisionProtocolDictionary.UserCommentPrefixes.ContainsKey(language) ? CellaVisionProtocolDictionary.UserCommentPrefixes[language] : string.Empty;
            var slideCommentPrefix = CellaVisionProtocolDictionary.SlideCommentPrefixes.ContainsKey(language) ? CellaVisionProtocolDictionary.SlideCommentPrefixes[language] : string.Empty;
            var wbcCommentPrefix = CellaVisionProtocolDictionary.WbcCommentPrefixes.ContainsKey(language) ? CellaVisionProtocolDictionary.WbcCommentPrefixes[language] : string.Empty;
            var rbcCommentPrefix = CellaVisionProtocolDictionary.RbcCommentPrefixes.ContainsKey(language) ? CellaVisionProtocolDictionary.RbcCommentPrefixes[language] : string.Empty;
            var pltCommentPrefix = CellaVisionProtocolDictionary.PltCommentPrefixes.ContainsKey(language) ? CellaVisionProtocolDictionary.PltCommentPrefixes[language] : string.Empty;
            var bfCommentPrefix = CellaVisionProtocolDictionary.BfCommentPrefixes.ContainsKey(language) ? CellaVisionProtocolDictionary.BfCommentPrefixes[language] : string.Empty;

            if (string.IsNullOrEmpty(receivedCommentPrefix) || string.IsNullOrEmpty(userCommentPrefix) ||
                string.IsNullOrEmpty(slideCommentPrefix) || string.IsNullOrEmpty(wbcCommentPrefix) ||
                string.IsNullOrEmpty(rbcCommentPrefix) || string.IsNullOrEmpty(pltCommentPrefix) ||
                string.IsNullOrEmpty(bfCommentPrefix))
            {
                return string.Empty;
            }

            // An all-empty comment also gives an empty string, the same result as an unknown
            // language.
            if (comment.IsEmpty)
            {
                return string.Empty;
            }

            // For English with ReceivedComment "Late" and WbcComment "Few", the result is
            // "Received comment:\r\nLate\r\nSlide comments:\r\nWBC:Few\r\n". Empty fields add
            // nothing, and the Slide heading is written only when a slide field has text.
            StringBuilder sb = new StringBuilder();
            CheckAndAddTopLevelComment(sb, receivedCommentPrefix, comment.ReceivedComment);
            CheckAndAddTopLevelComment(sb, userCommentPrefix, comment.UserComment);
            if (comment.HasSlideComment)
            {
                sb.Append(slideCommentPrefix + ":\r\n");
                CheckAndAddSlideComment(sb, wbcCommentPrefix, comment.WbcComment);
                CheckAndAddSlideComment(sb, rbcCommentPrefix, comment.RbcComment);
                CheckAndAddSlideComment(sb, pltCommentPrefix, comment.PltComment);
                CheckAndAddSlideComment(sb, bfCommentPrefix, comment.BfComment);
            }

            return sb.ToString();
        }

        public static CellaVisionProtocolComment ParseComment(string commentText)
        {
            var result = new CellaVisionProtocolComment();
            if (string.IsNullOrEmpty(commentText))
            {
                return result;
            }

            // Splitting with RemoveEmptyEntries drops blank lines. Any lone CR or LF left inside a
            // line is then deleted and each line trimmed, so leading and trailing spaces do not
            // survive. A line of only spaces survives the split and becomes an empty entry.
            var lines = commentText.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                line = line.Replace("\r", string.Empty);
                line = line.Replace("\n", string.Empty);
                line = line.Trim();
                lines[i] = line;
            }

            string currentType = string.Empty;
            List<string> run = new List<string>();

            // A heading line closes the previous group and is not kept itself; other lines join
            // the current group. Lines before the first heading fall into a group with an empty
            // type, which ReadCommentContent clears without storing.
            foreach (var line in lines)
            {
                string type = GetTopLevelCommentType(line);
                if (!string.IsNullOrEmpty(type))
                {
                    ReadCommentContent(result, currentType, run);
                    currentType = type;
                }
                else
                {
                    run.Add(line);
                }
            }

            // Flushes the group that follows the last heading.
            ReadCommentContent(result, currentType, run);

            return result;
        }

        private static string GetTopLevelCommentType(string line)
        {
            // A heading must be the whole line: a known prefix followed by one colon, so "User
            // comments:" matches but "User comments: ok" does not. Checks run Received, then User,
            // then Slide.
            if (!line.EndsWith(":"))
            {
                return string.Empty;
            }

            var prefix = line.Substring(0, line.Length - 1);

            if (ReceivedCommentPrefixes.Values.Any(v => v == prefix))
            {
                return CommentTypeReceived;
            }
            if (UserCommentPrefixes.Values.Any(v => v == prefix))
            {
                return CommentTypeUser;
            }
            if (SlideCommentPrefixes.Values.Any(v => v == prefix))
            {
                return CommentTypeSlide;
            }
            return string.Empty;
        }

        private static string GetSlideCommentType(string line)
        {
            // Unlike top-level headings, slide entries match by prefix, with their text on the
            // same line, as in "RBC:Normal". Checks run WBC, RBC, PLT, BF, and the first match
            // wins.
            if (WbcCommentPrefixes.Values.Any(v => line.StartsWith(v + ":")))
            {
                return CommentTypeWbc;
            }
            if (RbcCommentPrefixes.Values.Any(v => line.StartsWith(v + ":")))
            {
                return CommentTypeRbc;
            }
            if (PltCommentPrefixes.Values.Any(v => line.StartsWith(v + ":")))
            {
                return CommentTypePlt;
            }
            if (BfCommentPrefixes.Values.Any(v => line.StartsWith(v + ":")))
            {
                return CommentTypeBf;
            }
            return string.Empty;
        }

        private static void ReadCommentContent(CellaVisionProtocolComment comment, string commentType, List<string> run)
        {
            // The finally clears run on every path, including an empty type, so lines from one
            // group never reach the next.
            try
            {
                if (string.IsNullOrEmpty(commentType))
                {
                    return;
                }

                switch (commentType)
                {
                    case CommentTypeReceived:
                        // Lines are rejoined with CRLF, the separator BuildComment writes.
                        comment.ReceivedComment = string.Join("\r\n", run.ToArray());
                        break;

                    case CommentTypeUser:
                        comment.UserComment = string.Join("\r\n", run.ToArray());
                        break;

                    // Slide lines are passed on whole, to be split by slide prefix.
                    case CommentTypeSlide:
                        ReadSlideComment(comment, run);
                        break;
                }
            }
            finally
            {
                run.Clear();
            }
        }

        private static void ReadSlideCommentContent(CellaVisionProtocolComment comment, string commentType, List<string> run)
        {
            try
            {
                // The group's first line is its own "prefix:text" line, and everything up to and
                // including the first colon is cut, so "WBC:Few" becomes "Few". Later lines in the
                // group are continuation lines of the same entry.
                if (run.Count > 0)
                {
                    var firstLine = run[0];
                    var index = firstLine.IndexOf(":");
                    if (index >= 0)
                    {
                        var startIndex = index + 1;
                        var length = firstLine.Length - startIndex;
                        length = Math.Max(length, 0);
                        run[0] = firstLine.Substring(startIndex, length);
                    }
                }

                // A group with an empty type matches no case and is dropped when run is cleared.
                switch (commentType)
                {
                    case CommentTypeWbc:
                        comment.WbcComment = string.Join("\r\n", run);
                        break;

                    case CommentTypeRbc:
                        comment.RbcComment = string.Join("\r\n", run);
                        break;

                    case CommentTypePlt:
                        comment.PltComment = string.Join("\r\n", run);
                        break;

                    case CommentTypeBf:
                        comment.BfComment = string.Join("\r\n", run);
                        break;
                }
            }
            finally
            {
                run.Clear();
            }
        }

        private static void ReadSlideComment(CellaVisionProtocolComment comment, List<string> lines)
        {
            string currentType = string.Empty;
            List<string> run = new List<string>();

            foreach (var line in lines)
            {
                // A line starting with a slide prefix and a colon opens a new group and stays as
                // that group's first line. A continuation line that itself starts with, say,
                // "RBC:" therefore opens a new group. Lines before the first prefix collect under
                // an empty type and are dropped.
                string type = GetSlideCommentType(line);
                if (!string.IsNullOrEmpty(type))
                {
                    ReadSlideCommentContent(comment, currentType, run);
                    currentType = type;
                    run.Add(line);
                }
                else
                {
                    run.Add(line);
                }
            }

            ReadSlideCommentContent(comment, currentType, run);
        }

        private static void CheckAndAddTopLevelComment(StringBuilder sb, string prefix, string comment)
        {
            // Null or empty text writes nothing, not even the heading. Heading and text go on
            // separate lines, each ending with CRLF.
            if (string.IsNullOrEmpty(comment))
            {
                return;
            }
            sb.Append(prefix + ":\r\n");
            sb.Append(comment);
            sb.Append("\r\n");
        }

        private static void CheckAndAddSlideComment(StringBuilder sb, string prefix, string comment)
        {
            if (string.IsNullOrEmpty(comment))
            {
                return;
            }
            // No space is added after the colon, so ReadSlideCommentContent gets the text back
            // unchanged.
            sb.Append(prefix + ":");
            sb.Append(comment);
            sb.Append("\r\n");
        }
    }
}
