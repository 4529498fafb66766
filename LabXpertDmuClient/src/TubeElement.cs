/*
 * Holds one tube slot's identity, sample and serial numbers, position, mouse state and selection,
 * and paints the slot as an image chosen from those flags. RackElement creates and positions the
 * elements, and RackCacheControl changes State and Selected. The element only stores what it is
 * given and checks nothing.
 */
using System.Collections.Generic;
using System.Drawing;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    public class TubeElement
    {
        #region Fields

        /// <summary>
        /// One shared image per TubeState, looked up by Paint.
        /// </summary>
        private static Dictionary<TubeState, Image> imgDict = new Dictionary<TubeState, Image>()
        {
            {TubeState.Invalid, Properties.Resources.Tube_Other_Invalid},
            {TubeState.Available, Properties.Resources.Tube_Retest_Available},
            {TubeState.Float, Properties.Resources.Tube_Retest__Float},
            {TubeState.Focus, Properties.Resources.Tube_Retest_Focus},
            {TubeState.Press, Properties.Resources.Tube_Retest_Press}
        };
        /// <summary>
        /// Drawn instead of the state image whenever Selected is true, whatever the State.
        /// </summary>
        private static Image SelectedImg = Properties.Resources.Tube_Retest_Selected;

        private string identifier;
        private int tubeNo;
        private string sampleNo;
        private string serialNo;
        /// <summary>
        /// Mouse feedback state, kept separate from selected, so a selected tube keeps its selected
        /// image while hovered or pressed.
        /// </summary>
        private TubeState state;
        private Rectangle bounds;
        private bool selected;

        #endregion

        #region Constructor

        /// <summary>
        /// The Identifier is fixed at construction. RackElement only creates tubes with a non-empty
        /// one.
        /// </summary>
        public TubeElement(string id)
        {
            this.identifier = id;
        }

        #endregion

        #region Public Methods

        public void Paint(Graphics graphics)
        {
            Image image = (this.Selected ? SelectedImg : imgDict[this.state]);

            DrawHelper.DrawImage(graphics, image, this.bounds, ContentAlignment.MiddleCenter);
        }

        /// <summary>
        /// 试管Id
        /// </summary>
        public string Identifier
        {
            get
            {
                return this.identifier;
            }
        }

        /// <summary>
        /// 试管状态
        /// </summary>
        public TubeState State
        {
            get
            {
                return this.state;
            }
            set
            {
                this.state = value;
            }
        }

        /// <summary>
        /// 边界
        /// </summary>
        public Rectangle Bounds
        {
            get
            {
                return this.bounds;
            }
            set
            {
                this.bounds = value;
            }
        }

        /// <summary>
        /// 试管编号
        /// </summary>
        public int TubeNo
        {
            get
            {
                // The 1-based slot position set by RackElement. RackCacheControl reports it as
                // TubeNo - 1.
                return this.tubeNo;
            }
            set
            {
                this.tubeNo = value;
            }
        }

        /// <summary>
        /// 样本号
        /// </summary>
        public string SampleNo
        {
            get
            {
                return this.sampleNo;
            }
            set
            {
                this.sampleNo = value;
            }
        }

        /// <summary>
        /// 编号
        /// </summary>
        public string SerialNo
        {
            get
            {
                return this.serialNo;
            }
            set
            {
                this.serialNo = value;
            }
        }

        /// <summary>
        /// 是否被选中
        /// </summary>
        public bool Selected
        {
            get
            {
                return this.selected;
            }
            set
            {
                this.selected = value;
            }
        }

        #endregion
    }
}
