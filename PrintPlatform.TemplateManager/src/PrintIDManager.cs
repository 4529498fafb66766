/*
 * Loads id and text pairs from a two-level XML file into a list and answers lookups in both
 * directions. LoadPrintId replaces the whole list only after the file has been read. The lookups
 * scan the list in order and return the first match, so with duplicate ids or texts the earliest
 * entry in the file wins.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using PrintPlatform.Common;

namespace PrintPlatform.IDManager
{
    /// <summary>
    /// 打印ID及其文本
    /// </summary>
    public class PrintID
    {
        public string strId;
        public string text;
    }

    /// <summary>
    /// 打印ID定义文件：根下每个分表元素（name）含若干项，每项有id和text属性
    /// </summary>
    public class PrintIDManager
    {
        private List<PrintID> idList = new List<PrintID>();

        public bool LoadPrintId(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(fileName);
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
                // A failed load leaves the previous list in place.
                return false;
            }

            List<PrintID> ids = new List<PrintID>();
            foreach (XmlNode table in doc.DocumentElement.ChildNodes)
            {
                // Only second-level elements become entries: deeper elements are ignored and
                // comment or text nodes are skipped. A missing id or text attribute reads as an
                // empty string.
                foreach (XmlNode node in table.ChildNodes)
                {
                    XmlElement xe = node as XmlElement;
                    if (xe != null)
                    {
                        ids.Add(new PrintID { strId = xe.GetAttribute("id"), text = xe.GetAttribute("text") });
                    }
                }
            }
            idList = ids;
            return true;
        }

        /// <summary>
        /// This returns the live list rather than a copy, so changes made by the caller affect
        /// later lookups until the next load.
        /// </summary>
        public List<PrintID> GetIdList()
        {
            return idList;
        }

        /// <summary>
        /// id对应的文本，找不到时返回null
        /// </summary>
        public string GetTextStrId(string strId)
        {
            PrintID id = idList.Find(p => p.strId == strId);
            return id == null ? null : id.text;
        }

        /// <summary>
        /// 文本对应的id，找不到时返回null
        /// </summary>
        public string GetStrIdByText(string text)
        {
            PrintID id = idList.Find(p => p.text == text);
            return id == null ? null : id.strId;
        }

        public bool StrIdIsExist(string strId)
        {
            return idList.Exists(p => p.strId == strId);
        }
    }
}
