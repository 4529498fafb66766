/*
 * Turns user-entered gender text into a GenderType by comparing it with text from ResManager. It
 * returns whether the text was recognised.
 */
using System;
using System.Text;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    public class GenderConvertor
    {
        /// <summary>
        ///     从界面输入中枚举解析性别类型
        /// </summary>
        /// <param name="genderStr"></param>
        /// <param name="gender"></param>
        /// <returns>true--解析成功，false--其他</returns>
        public static Boolean EnumParseGender(String genderStr, out GenderType gender)
        {
            // The resource strings are fetched on every call, so they follow whatever ResManager
            // returns at that moment.
            var male = ResManager.GetString("IDS_SAMPLE_INFO_MALE");
            var female = ResManager.GetString("IDS_SAMPLE_INFO_FEMALE");
            var unknown = ResManager.GetString("IDS_SAMPLE_INFO_GENDER_UNKNOWN");

            var empty = String.Empty;

            // The out value is set before any test, so a failed parse still leaves it as Unknown.
            gender = GenderType.Unknown;

            // Matching ignores case under invariant rules and tries male, female, empty and
            // unknown in that order, so the first match wins.
            if (genderStr.Equals(male, StringComparison.InvariantCultureIgnoreCase))
            {
                gender = GenderType.Male;
                return true;
            }

            if (genderStr.Equals(female, StringComparison.InvariantCultureIgnoreCase))
            {
                gender = GenderType.Female;
                return true;
            }

            // Only an exactly empty string maps to None; whitespace matches nothing here.
            if (genderStr.Equals(empty))
            {
                gender = GenderType.None;
                return true;
            }

            if (genderStr.Equals(unknown, StringComparison.InvariantCultureIgnoreCase))
            {
                gender = GenderType.Unknown;
                return true;
            }

            // Unrecognised text returns false, with gender left as Unknown.
            return false;            
        }
    }
}
