/*
 * Checks a template's print fields against layout rules for a fixed set of result-row print IDs,
 * and reports the first broken rule as a localized message. Both public entry points first group
 * the draw objects by print ID through GetClassifiedDrawObjs, which keeps one list per checked ID.
 * ValidateTemplate then runs three checks in a fixed order: equal counts per ID, no two fields of
 * one ID sharing a top-left corner, and row-by-row alignment. CheckOrderPrintObject separately
 * tells whether each group is already ordered left to right, then top to bottom. An empty string
 * means the template passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using PrintPlatform.Common;
using PrintPlatform.DrawObjs;

namespace PrintPlatform.TemplateManager
{
    /// <summary>
    /// 模板验证服务
    /// </summary>
    public static class ValidateService
    {
        /// <summary>
        /// 验证要验证的打印域ID
        /// </summary>
        private static string[] validateIds = new string[] {"PRINTID_RESEARCH_MARK","PRINTID_COMMON_SEQ","PRINTID_REPORT_ITEM_ITEMCODE","PRINTID_REPORT_ITEM_ITEMNAME","PRINTID_REPORT_ITEM_HINT"
        ,"PRINTID_REPORT_ITEM_RESULT","PRINTID_REPORT_ITEM_UNIT","PRINTID_REPORT_ITEM_REFVALUEL","PRINTID_COM_MIDLINE","PRINTID_REPORT_ITEM_REFVALUEH","PRINTID_REPORT_REF_RANGE"};

        #region 模板验证业务规则
        /// <summary>
        /// 验证打印域是否符合业务规则
        /// </summary>
        /// <param name="tempName"></param>
        /// <param name="printObjs">打印域集合</param>
        /// <returns></returns>
        public static string ValidateTemplate(string tempName, ArrayList printObjs)
        {
            // A missing or empty collection has nothing to check, so it passes with an empty
            // message.
            if(printObjs == null || printObjs.Count <= 0)
            {
                return string.Empty;
            }
            // Every checked ID gets a key here. The dictionary is only empty when the input is,
            // and IDs not used on the template map to empty lists.
            Dictionary<string, List<DrawObject>> classifiedDrawObjs = GetClassifiedDrawObjs(printObjs);
            if(classifiedDrawObjs == null || classifiedDrawObjs.Count <= 0)
            {
                return string.Empty;
            }
            // The flag turns true as soon as one group has members. When all groups are empty, the
            // template uses none of the checked IDs and passes without running the rules.
            bool isAllCountZero = false;
            foreach(KeyValuePair<string, List<DrawObject>> kvp in classifiedDrawObjs)
            {
                if(string.IsNullOrEmpty(kvp.Key) || kvp.Value == null || kvp.Value.Count <= 0)
                {
                    continue;
                }
                isAllCountZero = true;
                break;
            }

            if(!isAllCountZero)
            {
                return string.Empty;
            }
            //打印域数量验证 错误返回错误提示信息
            string validInfo = ValidatePrintObjTotalCount(tempName, classifiedDrawObjs);
            // Checks run as count, then overlap, then alignment, and each returns at its first
            // message. The later checks therefore only see templates that passed the earlier ones.
            if (!string.IsNullOrEmpty(validInfo))
            {
                return validInfo;
            }
            //打印域是否重叠错 错误返回错误提示信息
            validInfo = ValidatePositionRepeat(tempName, classifiedDrawObjs);
            if (!string.IsNullOrEmpty(validInfo))
            {
                return validInfo;
            }
            //打印域对对齐验证
            validInfo = ValidateAlign(tempName, classifiedDrawObjs);
            if (!string.IsNullOrEmpty(validInfo))
            {
                return validInfo;
            }
            return string.Empty;
        }

        /// <summary>
        /// 检查打印域集合中的控件是否顺排列
        /// </summary>
        /// <param name="printObjs">打印域集合</param>
        /// <returns></returns>
        public static bool CheckOrderPrintObject(ArrayList printObjs)
        {
            // Only objects whose PrintID is in the checked list are considered; other fields may
            // sit anywhere.
            Dictionary<string, List<DrawObject>> classifiedDrawObjs = GetClassifiedDrawObjs(printObjs);
            // When no checked ID appears there is nothing to order, so the collection counts as
            // ordered.
            if (classifiedDrawObjs == null || classifiedDrawObjs.Count <= 0 || 
                classifiedDrawObjs.Values.All(p => p.Count <= 0))
            {
                return true;
            }
            foreach(List<DrawObject> drawObjs in classifiedDrawObjs.Values)
            {
                if (drawObjs == null || drawObjs.Count <= 0)
                {
                    continue;
                }
                int drawCount = drawObjs.Count;
                // Each group keeps the order of the input collection, and adjacent pairs are
                // compared: X must not decrease, and at equal X, Y must not decrease. For example,
                // (40,10) followed by (40,8) fails, while (40,10) followed by (60,2) passes.
                for(int i=0; i < drawCount - 1; i++)
                {
                    Point location = drawObjs[i].GetLocation();
                    Point nextLocation = drawObjs[i + 1].GetLocation();
                    if(location.X > nextLocation.X || (location.X == nextLocation.X && location.Y > nextLocation.Y))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion

        #region 内部方法
        /// <summary>
        /// 对模板上的打印域进行分类
        /// </summary>
        /// <param name="printObjs"></param>
        /// <returns></returns>
        private static Dictionary<string, List<DrawObject>> GetClassifiedDrawObjs(ArrayList printObjs)
        {
            Dictionary<string, List<DrawObject>> result = new Dictionary<string, List<DrawObject>>();
            if (printObjs == null || printObjs.Count <= 0)
            {
                return result;
            }
            List<DrawObject> validateDrawObjs = new List<DrawObject>();
            int printObjCount = printObjs.Count;
            for (int i = 0; i < printObjCount; i++)
            {
                // The as cast yields null for an element that is not a DrawObject.
                DrawObject drawObj = printObjs[i] as DrawObject;
                validateDrawObjs.Add(drawObj);
            }
            // There is one entry per checked ID, in the order of validateIds. Each holds every
            // object with exactly that PrintID, in input order.
            foreach(string printId in validateIds)
            {
                result.Add(printId, validateDrawObjs.FindAll(p=>p.PrintID.Equals(printId)));
            }
            return result;
        }

        /// <summary>
        /// 验证打印域规则：打印域数量
        /// </summary>
        /// <param name="tempName"></param>
        /// <param name="classifiedDrawObjs"></param>
        /// <returns></returns>
        private static string ValidatePrintObjTotalCount(string tempName, Dictionary<string, List<DrawObject>> classifiedDrawObjs)
        {
            // Only groups that actually appear on the template take part in the count rule.
            Dictionary<string, int> validCountDic = new Dictionary<string, int>();
            foreach (KeyValuePair<string, List<DrawObject>> kvp in classifiedDrawObjs)
            {
                if (kvp.Value == null || kvp.Value.Count <= 0)
                {
                    continue;
                }
                validCountDic.Add(kvp.Key, kvp.Value.Count);
            }
            // With fewer than two used IDs there is nothing to compare, so the rule holds.
            if (validCountDic.Count <= 1)
            {
                return string.Empty;
            }
            List<string> valueList = validCountDic.Keys.ToList();
            // Comparing each neighbouring pair proves all counts equal. For example, 8 result
            // fields against 7 unit fields fail, and the message names the first ID of the
            // mismatching pair, here the result ID.
            for (int i = 0; i < valueList.Count - 1; i++)
            {
                if (validCountDic[valueList[i]] != validCountDic[valueList[i + 1]])
                {
                    return string.Format(Common.ResourceManager.GetString("IDS_PRINT_VALIDATE_COUNT_ERROR"), tempName, valueList[i]);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 验证打印域规则：打印域是否重叠
        /// </summary>
        /// <param name="tempName"></param>
        /// <param name="classifiedDrawObjs"></param>
        /// <returns></returns>
        private static string ValidatePositionRepeat(string tempName, Dictionary<string, List<DrawObject>> classifiedDrawObjs)
        {
            foreach (KeyValuePair<string, List<DrawObject>> kvp in classifiedDrawObjs)
            {
                // A group with fewer than two objects cannot overlap with itself.
                int drawObjCount = kvp.Value == null ? 0 : kvp.Value.Count;
                if (drawObjCount <= 1)
                {
                    continue;
                }
                List<DrawObject> drawObjs = new List<DrawObject>(kvp.Value);
                int currentIndex = 0;
                // The last object is skipped as a start point, because any duplicate it has was
                // already found from its earlier partner.
                while(currentIndex < drawObjCount - 1)
                {
                    int x = drawObjs[currentIndex].LeftX();
                    int y = drawObjs[currentIndex].TopY();
                    // The count includes the current object itself, so a value above 1 means
                    // another field of the same ID has the same LeftX and TopY. Fields of
                    // different IDs are not compared here.
                    int count = drawObjs.Count(p => p.LeftX() == x && p.TopY() == y);
                    if(count > 1)
                    {
                        return string.Format(Common.ResourceManager.GetString("IDS_PRINT_VALIDATE_REPEAT_ERROR"), tempName, kvp.Key, x, y);
                    }
                    currentIndex += 1;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 验证打印域规则：打印域是否对齐
        /// </summary>
        /// <param name="tempName"></param>
        /// <param name="classifiedDrawObjs"></param>
        /// <returns></returns>
        private static string ValidateAlign(string tempName, Dictionary<string, List<DrawObject>> classifiedDrawObjs)
        {
            // Objects of all checked IDs are bucketed into rows keyed by their exact TopY value.
            Dictionary<int, List<DrawObject>> allDrawObjs = new Dictionary<int, List<DrawObject>>();
            foreach(KeyValuePair<string, List<DrawObject>> kvp in classifiedDrawObjs)
            {
                if (string.IsNullOrEmpty(kvp.Key) || kvp.Value == null || kvp.Value.Count <= 0)
                {
                    continue;
                }
                foreach(DrawObject drawObj in kvp.Value)
                {
                    int topY = drawObj.TopY();
                    if (!allDrawObjs.ContainsKey(topY))
                    {
                        allDrawObjs[topY] = new List<DrawObject>();
                    }
                    allDrawObjs[topY].Add(drawObj);
                }
            }
            if (allDrawObjs.Count <= 0)
            {
                return string.Empty;
            }
            foreach(KeyValuePair<int, List<DrawObject>> kvp in allDrawObjs)
            {
                // Sorting each row by LeftX, then PrintID, lines up corresponding fields by index
                // across rows.
                kvp.Value.Sort(CompareDrawObject);
            }
            // The first row the dictionary yields is the reference; comparing it with itself
            // always passes.
            List<DrawObject> relativeDrawObjs = allDrawObjs.First().Value;
            foreach(List<DrawObject> drawObjs in allDrawObjs.Values)
            {
                // Every row must hold as many fields as the reference row; the message reports the
                // TopY of the row that differs.
                if (drawObjs.Count != relativeDrawObjs.Count)
                {
                    return string.Format(Common.ResourceManager.GetString("IDS_PRINT_VALIDATE_TOP_ALIGN_ERROR"), tempName, drawObjs[0].TopY());
                }
                // Field by field, the ID and LeftX must match the reference. For example, with a
                // reference row of PRINTID_REPORT_ITEM_RESULT at X=50 and PRINTID_REPORT_ITEM_UNIT
                // at X=120, a row with the unit at X=125 fails and names the unit ID.
                for(int i=0; i < drawObjs.Count; i++)
                {
                    if(!drawObjs[i].PrintID.Equals(relativeDrawObjs[i].PrintID) || drawObjs[i].LeftX() != relativeDrawObjs[i].LeftX())
                    {
                        return string.Format(Common.ResourceManager.GetString("IDS_PRINT_VALIDATE_LEFT_ALIGN_ERROR"), tempName, drawObjs[i].PrintID);
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 比较打印域，先根据Left位置排序，再根据名称排序
        /// </summary>
        /// <param name="first"></param>
        /// <param name="next"></param>
        /// <returns></returns>
        private static int CompareDrawObject(DrawObject first, DrawObject next)
        {
            // A negative result puts first before next. Subtracting LeftX orders by left edge, and
            // equal edges fall back to a string comparison of PrintID so the order within a row is
            // fixed.
            int result = first.LeftX() - next.LeftX();
            if(result != 0)
            {
                return result;
            }
            return first.PrintID.CompareTo(next.PrintID);
        }
        #endregion
    }
}
