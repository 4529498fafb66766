/*
 * Converts between a list of AbnormalAlert values and one string of localized alert names, and
 * from such a string back into a 16-byte bit set. Names are joined and split on
 * SampleIOHelper.ReplaceStr. Both directions go through DictionaryService.GetAbnormalAlertMap and
 * ResManager.GetStrOrId, so GetAlertsFromStr only recognizes names produced under the same
 * resource strings.
 */
using System.Collections.Generic;
using System.Text;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Utility;
using System.Collections;

namespace Quavito.Hematology.Applications
{
    public class AlterHelper
    {
        /// <summary>
        /// Alerts missing from the map are dropped. Two alerts that resolve to the same text give
        /// one entry. Entries keep the order of the input list, and a null list gives an empty
        /// string.
        /// </summary>
        public static string GetAlertString(List<AbnormalAlert> alerts)
        {
            if (alerts == null)
            {
                return string.Empty;
            }

            var dictionaryService = new DictionaryService();

            var map = dictionaryService.GetAbnormalAlertMap();

            var alertResult = new List<string>();

            foreach (var item in alerts)
            {
                if (map.ContainsKey(item))
                {
                   var str = ResManager.GetStrOrId(map[item]);

                    if (!alertResult.Contains(str))
                    {
                        alertResult.Add(str);
                    }
                }
            }

            return MergeString(alertResult);
        }

        public static byte[] GetAlertsFromStr(string data)
        {
            // The 16 bytes give 128 bits, indexed by the enum's integer value. BitArray maps bit 0
            // to the low bit of byte 0, so alert value 9 sets 0x02 in byte 1.
            var alerts = new byte[16];

            var bits = new BitArray(alerts);

            var dictionaryService = new DictionaryService();

            var map = dictionaryService.GetAbnormalAlertMap();

            var strList = SplitString(data);

            AbnormalAlert key;

            foreach (var item in strList)
            {
                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }

                // This is a linear search in which the first map entry whose resolved text equals
                // the piece wins. Text matching no entry sets no bit.
                foreach (var pair in map)
                {
                    if (item != ResManager.GetStrOrId(pair.Value))
                    {
                        continue;
                    }

                    key = pair.Key;

                    bits.Set((int)key, true);
                    break;
                }
            }

            bits.CopyTo(alerts, 0);

            return alerts;
        }

        private static List<string> SplitString(string data)
        {
            var list = new List<string>();

            // StringSplitOptions.None keeps empty pieces, for example from a trailing separator;
            // the loop above skips them.
            list.AddRange(data.Split(new[] { SampleIOHelper.ReplaceStr }, System.StringSplitOptions.None));

            return list;
        }

        private static string MergeString(IList<string> data)
        {
            var sb = new StringBuilder();

            if (data != null)
            {
                var replace = SampleIOHelper.ReplaceStr;

                for (int i = 0; i < data.Count; i++)
                {
                    sb.Append(data[i]);

                    // The separator goes only between items, so ["A","B"] gives "A", separator,
                    // "B", and an empty list gives "".
                    if (i != data.Count - 1)
                    {
                        sb.Append(replace);
                    }
                }
            }

            return sb.ToString();
        }
    }
}
