using PrintPlatform.DrawObjs;
namespace CustomPrintTemplate
{
    /// <summary>
    /// Plain holder that pairs a BsObjType and a PaperType with a name string; the properties only
    /// store and return their fields, with no checks.
    /// </summary>
    public class BsObjInfo
    {
        private BsObjType bsType;

        public BsObjType BsType
        {
            get { return bsType; }
            set { bsType = value; }
        }
        private PaperType paper;

        public PaperType Paper
        {
            get { return paper; }
            set { paper = value; }
        }
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
