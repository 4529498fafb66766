/*
 * Builds one status line for a sample, as seen by the currently logged-in user. Only the first
 * matching case is reported, in this priority: pending test items, then another user editing, then
 * other users reading. The method returns an empty string when nobody is logged in, when the model
 * is null, or when no case applies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Utility;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// 获取样本对象操作信息
    /// </summary>
    public class SampleOptInfoHelper
    {
        /// <summary>
        /// 根据这个样本对象判断操作信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static string GetSampleOptInfo(SampleOperaterModel model)
        {
            string ret = string.Empty;
            UserInfo curLoginUserInfo = ClientServiceOP.Instance.UserLoginService.LoginUserInfo;
            if (curLoginUserInfo != null && model != null)
            {
                if (model.RemainTestItems != null && model.RemainTestItems.Count > 0)//实验结束时，样本对象的等待测试项目不为空，则提示
                {
                    ret = ResManager.GetStrOrId("IDS_SAMPLE_PENDING_ITEMS");//"待完成项目："样本对象待传送项目
                    for (int i = 0; i < model.RemainTestItems.Count; i++)
                    {
                        // Items are appended after the resource prefix and separated by " , ". For
                        // example, three items give "prefix A , B , C".
                        ret += string.Format("{0}{1}", i == 0 ? string.Empty : " , ", UIHelper.GetAnalyzeModeString(model.RemainTestItems[i]));
                    }
                }
                else if (model.Editer != null && model.Editer.UserName != curLoginUserInfo.UserName)//判断是否有用户正在编辑改样本信息
                {
                    // This case applies only when the editor is someone other than the current
                    // user. If the current user is the editor, the reader check runs instead.
                    ret = model.Editer.Signature + "  " + ResManager.GetStrOrId("IDS_USER_EDIT_SAMPLE");//[{0}]正在编辑该样本
                }
                else if (model.Readers != null)//判断是否有用户阅读改样本信息
                {
                    List<string> reader = new List<string>();
                    foreach (UserInfo rd in model.Readers)
                    {
                        // The current user is skipped among readers, and duplicate signatures are
                        // collapsed while keeping first-seen order.
                        if (curLoginUserInfo.UserName != rd.UserName && !reader.Contains(rd.Signature))
                        {
                            reader.Add(rd.Signature);
                        }
                    }
                    if (reader.Count > 0)
                    {
                        foreach (string s in reader)
                        {
                            ret += s + ",";
                        }
                        // Drops the trailing comma. For example, signatures X and Y give "X,Y  "
                        // followed by the reading text. If only the current user is reading, the
                        // result stays empty.
                        ret = ret.Substring(0, ret.Length - 1) + "  ";
                        ret += ResManager.GetStrOrId("IDS_USER_LIST_READ_SAMPLE");//[{0}]正在阅读该样本
                    }
                }
            }
            return ret;
        }
    }
}
