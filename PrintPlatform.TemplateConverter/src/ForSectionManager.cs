/*
 * Groups XML elements into ordered sections by their PrintID attribute. Add looks up the section
 * by exact value and appends a new one at the end of the list when the value is new. For example,
 * elements with PrintID A, B, A give section A (first and third) followed by section B (second).
 */
using System.Collections.Generic;
using System.Xml;

namespace PrintPlatform.TemplateConverter
{
    /// <summary>
    /// 一个FOR循环组：同一IDVS（元素的PrintID）下的元素
    /// </summary>
    public class ForSection
    {
        public ForSection(string idvs)
        {
            IDVS = idvs;
            XeList = new List<XmlElement>();
        }

        public string IDVS { get; private set; }

        public List<XmlElement> XeList { get; private set; }
    }

    /// <summary>
    /// 按IDVS把元素分组，组按首次出现的顺序排列，组内保持元素的原有顺序
    /// </summary>
    public class ForSectionManager
    {
        private readonly List<ForSection> fsList = new List<ForSection>();

        public List<ForSection> FsList
        {
            get { return fsList; }
        }

        public void Add(XmlElement xe)
        {
            // A missing attribute reads as an empty string, so all such elements share one
            // section.
            string idvs = xe.GetAttribute("PrintID");
            ForSection section = fsList.Find(fs => fs.IDVS == idvs);
            if (section == null)
            {
                section = new ForSection(idvs);
                fsList.Add(section);
            }
            section.XeList.Add(xe);
        }
    }
}
