/*
 * Sets up the rack-buffer samples view by overriding the base view's factory methods. They supply
 * a DataManager built from a SampleTabSpecification, a RackCachePlate that shows the buffered
 * tubes, and a SampleDetailPlate for the chosen sample. On each entry to the view, the plate's
 * analyzer list is rebuilt and the detail panel is laid out again. Search is limited to two set
 * types.
 */
using System;
using System.Windows.Forms;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.ClientCommonTypes;

namespace LabXpertDmuClient
{
    public partial class RackCacheSamples : SamplesViewBase
    {
        #region 构造方法

        /// <summary>
        /// The null check runs only after the base constructor has already received data.
        /// </summary>
        public RackCacheSamples(object data)
            : base(data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            InitializeComponent();
        }

        #endregion

        #region 基类方法
        public override UserSearchSetType[] SupportSearchSetTypes
        {
            get
            {
                // default(UserSearchSetType) is the enum's zero value, so the array holds that
                // value and Location, and a new array is built on every read.
                return new UserSearchSetType[] { default(UserSearchSetType), UserSearchSetType.Location };
            }
        }
        #endregion

        #region 受保护的方法

        protected override DataManager CreateDataManager(object data)
        {
            // data must be a SampleTabSpecification, or the cast throws InvalidCastException.
            return new DataManager(this, (SampleTabSpecification)data);
        }

        protected override SampleCollectionPlateBase CreateSampleCollectionPlate(object sampleSpecification)
        {
            // Dock Fill makes the plate take its container's size, so the Size and Location here
            // only apply until the first layout.
            return new RackCachePlate()
            {
                BackColor = System.Drawing.Color.Transparent,
                Dock = System.Windows.Forms.DockStyle.Fill,
                Location = new System.Drawing.Point(0, 0),
                Margin = new System.Windows.Forms.Padding(0),
                Name = "rackCachePlate",
                Size = new System.Drawing.Size(378, 769),
                TabIndex = 0
            };
        }

        protected override SampleDetailPlateBase CreateSampleDetailPlate(object sampleSpecification)
        {
            // The detail plate is given this view in its constructor and uses the same
            // transparent, full-dock layout as the collection plate.
            return new SampleDetailPlate(this)
            {
                BackColor = System.Drawing.Color.Transparent,
                Dock = System.Windows.Forms.DockStyle.Fill,
                Location = new System.Drawing.Point(0, 0),
                Margin = new System.Windows.Forms.Padding(0),
                Name = "samplesSheetPlate",
                Size = new System.Drawing.Size(378, 769),
                TabIndex = 0
            };
        }

        /// <summary>
        /// The analyzer list is refreshed each time the view is entered, before the detail panel is
        /// laid out. This relies on samplesSheetPlate being a RackCachePlate.
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();
            
            (this.samplesSheetPlate as RackCachePlate).UpdateAnalyzersFilter();
            LayoutSampleDetailPanel();
        }

        /// <summary>
        /// Left empty, so a change of view type has no effect on this view.
        /// </summary>
        protected override void SetSamleView(SampleViewType viewType)
        {
            
        }

        #endregion
    }
}
