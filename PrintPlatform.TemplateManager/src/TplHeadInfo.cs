/*
 * Plain holder for a template's header settings: name, paper type and size, print direction, print
 * type and several layout flags, with no validation or logic. TemplateNameService reads
 * TemplateName, PaperType and Direction from it to build display names.
 */
using System.Drawing;
using PrintPlatform.DrawObjs;

namespace PrintPlatform.TemplateManager 
{
    public class TplHeadInfo 
    {
        /// <summary>
        /// Each property reads and writes its backing field directly, so until set the values are
        /// the type defaults: null name, false flags, Size.Empty and enum value 0.
        /// </summary>
        private string name;
        private PaperType paperType;
        private Size paperSize;
        private bool isOnePageTwoReport;
        private PrintType printType;
        private Direction direction;
        private bool enableGroupIndex;
        private bool doubleColumn;

        public bool DoubleColumn
        {
            get { return doubleColumn; }
            set { doubleColumn = value; }
        }

        public bool EnableGroupIndex
        {
            get { return enableGroupIndex; }
            set { enableGroupIndex = value; }
        }

        public string TemplateName
        {
            get { return name; }
            set { name = value; }
        }

        public PaperType PaperType
        {
            get { return paperType; }
            set { paperType = value; }
        }

        public bool IsOnePageTwoReport
        {
            get { return isOnePageTwoReport; }
            set { isOnePageTwoReport = value; }
        }

        public Size PaperSize
        {
            get { return paperSize; }
            set { paperSize = value; }
        }

        public PrintType PrintType
        {
            get { return printType; }
            set { printType = value; }
        }

        public Direction Direction
        {
            get { return direction; }
            set { direction = value; }
        }
    }
}
