/*
 * Loads the predefined mapping file and answers two lookups on the stored document. One finds an
 * id by its comment text, searching elements at any depth; the other tells whether an id appears
 * among the root's grandchildren. Init must succeed before either lookup is called.
 */
using System;
using System.Xml;
using PrintPlatform.Common;

namespace PrintPlatform.TemplateManager
{
    /// <summary>
    /// 预定义映射（IDVM）文件：根下每个元素有strID和Comment；5500配置下，每个IDVS元素的子元素是其IDVSM。
    /// </summary>
    public class AssistantIdManager
    {
        private XmlDocument doc;

        public bool Init(string fileName)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With a null resolver, no external DTD or entity named in the file is fetched while
            // loading.
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.Load(fileName);
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
                // The error is logged, and the document from an earlier successful Init is kept.
                return false;
            }
            doc = xmlDoc;
            return doc.DocumentElement != null;
        }

        /// <summary>
        /// 按说明文字查找映射id，找不到时返回空串
        /// </summary>
        public string GetStrIDByComment(string comment)
        {
            // Descendants are visited in document order, so the first element with a matching
            // comment wins.
            foreach (XmlElement xe in doc.DocumentElement.GetElementsByTagName("*"))
            {
                if (xe.GetAttribute("Comment") == comment)
                {
                    return xe.GetAttribute("strID");
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// 是否为某个IDVS下定义的IDVSM
        /// </summary>
        public bool Is5500Idvsm(string idvsm)
        {
            // Only the root's grandchildren are compared; top-level elements never match even when
            // their strID equals the value.
            foreach (XmlNode idvs in doc.DocumentElement.ChildNodes)
            {
                foreach (XmlNode node in idvs.ChildNodes)
                {
                    XmlElement xe = node as XmlElement;
                    if (xe != null && xe.GetAttribute("strID") == idvsm)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
