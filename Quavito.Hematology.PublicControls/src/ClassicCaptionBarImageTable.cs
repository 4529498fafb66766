/*
 * Implements ICaptionBarImageTable as a single shared instance. Each image property looks up a
 * fixed key in ClassicImageTable.Instance when read and stores nothing itself, so the images come
 * from whatever that table holds at the time.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public class ClassicCaptionBarImageTable : ICaptionBarImageTable
    {
        /// <summary>
        /// A private constructor leaves the static field as the only instance, so callers must go
        /// through Instance.
        /// </summary>
        private ClassicCaptionBarImageTable()
        {
            
        }
        
        /// <summary>
        /// This is built during type initialization, so Instance never returns null.
        /// </summary>
        private static readonly ClassicCaptionBarImageTable instance = new ClassicCaptionBarImageTable();
        
        public static ClassicCaptionBarImageTable Instance
        {
            get
            {
                return instance;
            }
        }

        public Image BackGround
        {
            get
            {
                return ClassicImageTable.Instance.GetImage("MenuBarBackground");
            }
        }

        public Image Logo
        {
            get
            {
                return ClassicImageTable.Instance.GetImage("Logo");
            }
        }

        /// <summary>
        /// The Float and Selected image groups each have left, middle and right pieces, read with
        /// the key suffixes 1, 2 and 3 in that order.
        /// </summary>
        public Image FloatLeft
        {
            get
            {
                return ClassicImageTable.Instance.GetImage("AFloat1");
            }
        }

        public Image FloatMiddle
        {
            get
            {
                return ClassicImageTable.Instance.GetImage("AFloat2");
            }
        }

        public Image FloatRight
        {
            get
            {
                return ClassicImageTable.Instance.GetImage("AFloat3");
            }
        }

        public Image SelectedLeft
        {
            get
            {
                return ClassicImageTable.Instance.GetImage("ASelected1");
            }
        }

        public Image SelectedMiddle
        {
            get
            {
                return ClassicImageTable.Instance.GetImage("ASelected2");
            }
        }

        public Image SelectedRight
        {
            get
            {
                return ClassicImageTable.Instance.GetImage("ASelected3");
            }
        }
        
    }
}
