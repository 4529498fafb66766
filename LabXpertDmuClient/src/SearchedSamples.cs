/*
 * Shows the samples that match a database query condition and re-runs that query when the view is
 * refreshed or the sample order changes. RefreshSearch is the entry point. It brackets each search
 * with the sample manager service's BeginSearchQuery and EndSearchQuery and stores the condition
 * and search type. It then rebuilds the menus and runs the retrieval on a BackgroundWorker,
 * loading the first result into the collection model when that finishes. The stored condition also
 * decides which reports are offered, and RefreshSamplesDgv replays it through a cleared copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using LabXpertDmuClient.Util.SearchUtil;
using Quavito.Hematology.PublicControls;
using System.ComponentModel;

using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class SearchedSamples : SamplesViewBase
    {
        private DBQueryCondition condition;
        public DBQueryCondition Condition { get { return condition; } }
        private SearchType searchType = SearchType.None;
        public SearchType SearchType { get { return searchType; } }

        private IContainer components = null;

        /// <summary>
        /// Returns a one-element array holding the default value of UserSearchSetType.
        /// </summary>
        public override UserSearchSetType[] SupportSearchSetTypes
        {
            get
            {
                return new UserSearchSetType[1];
            }
        }
        public SearchedSamples( object data )
            : base( data )
        {
            if ( data == null )
            { throw new ArgumentNullException( "data" ); }
            InitializeComponent();
        }

        /// <summary>
        /// Overload that keeps the sample order currently selected in the sheet plate.
        /// </summary>
        public void RefreshSearch( DBQueryCondition condition, SearchType type )
        {
            RefreshSearch( condition, type, samplesSheetPlate.GetCurSampleOrder() );
        }

        public void RefreshSearch( DBQueryCondition condition, SearchType type, SampleOrderField order )
        {
            // Any pending edit on the current sample is cancelled first, even when the condition
            // is null and no search follows.
            if ( Manager.SampleModel != null && Manager.SampleModel.IsEditing )
            {
                Manager.SampleModel.CancelEdit();
            }

            if ( condition == null )
            {
                return;
            }
            // A search starts only when the service accepts BeginSearchQuery; on refusal the
            // previously stored condition and type are left unchanged.
            if ( !ClientServiceOP.Instance.SampleManagerService.BeginSearchQuery() )
            {
                GenericLogger<TraceLogger>.RecordInfo( "SearchedSamples.RefreshSearch:BeginSearchQuery fail, condition is {0}, type is {1}.", condition, type );
                return;
            }
            // Condition and type are stored before the query runs, so Reports and the menus
            // rebuilt next already reflect the new search.
            this.condition = condition;
            this.searchType = type;
            this.RefreshMenusAndTabsBySearchCondition();

            var worker = new BackgroundWorker();
            // Runs off the UI thread; the finally block closes the progress form even if Retrive
            // throws.
            worker.DoWork += ( s, e ) =>
            {
                try
                {
                    ProgressForm.ShowProgress( ResManager.GetString( "IDS_MENU_SEARCH_SAMPLES" ), this, 2000 );
                    SampleSearch.Instance.type = type;
                    SampleSearch.Instance.Retrive( condition, order );
                }
                finally
                {
                    ProgressForm.CloseProgress( this );
                }

            };

            //work complete.
            worker.RunWorkerCompleted += ( s, ex ) =>
            {
                // BackgroundWorker raises RunWorkerCompleted even when DoWork threw, so
                // EndSearchQuery below still pairs with the BeginSearchQuery that started this
                // search.
                var data = SampleSearch.Instance.GetData();
                // Only the first element of the returned data is passed on; a null or empty result
                // updates the collection with null.
                if ( data != null && data.Count > 0 )
                {
                    Manager.CollectionModel.UpdateCollection( data.FirstOrDefault(), SampleCollectionUpdateType.Default );
                }
                else
                {
                    Manager.CollectionModel.UpdateCollection( null, SampleCollectionUpdateType.Default );
                }
                if ( !ClientServiceOP.Instance.SampleManagerService.EndSearchQuery() )
                {
                    GenericLogger<TraceLogger>.RecordInfo( "SearchedSamples.RefreshSearch: EndSearchQuery fail." );
                }
            };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Rebuilds the menus from the current Reports, then resets the detail plate to its default
        /// selected tab type.
        /// </summary>
        private void RefreshMenusAndTabsBySearchCondition()
        {
            //重设menu
            this.AjustMenus( Reports );
            RefreshPrintMenu();
            this.sampleDetailPlate.SetDetailPlateMenuItems();
            this.samplesSheetPlate.SetSheetPlateMenuItems();
            TagItemType type = this.sampleDetailPlate.GetDefaultSelectedItemType();
            this.sampleDetailPlate.SetCurrentModule( type );
        }

        /// <summary>
        /// Reports follow the stored condition. With no condition stored, this returns the
        /// blood-routine list. A condition with report types returns a copy of those types. A
        /// condition whose list is null or empty falls back to SampleModelDto.ValidReportTypes.
        /// </summary>
        public override List<ReportType> Reports
        {
            get
            {
                if ( condition == null )
                {
                    return SimpleReportOperateTarget.BloodRoutine.Reports;
                }
                var types = condition.ReportTypes;
                if ( types != null && types.Count() > 0 )
                {
                    return types.ToList();
                }
                else
                {
                    return SampleModelDto.ValidReportTypes;
                }
            }
        }

        /// <summary>
        /// Does nothing while the view is hidden or before any search has stored a condition.
        /// </summary>
        public override void RefreshSamplesDgv( Control sender )
        {
            if (!this.Visible )
            {
                return;
            }
            if ( this.condition == null )
            {
                return;
            }
            // A null sender, as passed from RaiseSamplesOrderChanged, re-runs the search without
            // refreshing the cached display fields of the listed samples.
            if ( sender != null ) //是否刷新由外界决定
            {
                if ( this.samplesSheetPlate is CustomizableSampleSheetPlate )
                {
                    var sampleIdList = this.samplesSheetPlate.GetsListSampleIDs();
                    foreach ( var sampleId in sampleIdList )
                    {
                        DelayTableDisplayFieldsCache.Instance.RefreshObject( sampleId );
                    }
                }
            }

            // The condition is cloned so that clearing CurSearchGuid and Condition leaves the
            // stored object untouched; RefreshSearch then stores this clone as the new condition.
            var recalc = (DBQueryCondition)condition.Clone();
            recalc.CurSearchGuid = null;
            recalc.Condition = null;
            RefreshSearch( recalc, searchType, this.samplesSheetPlate.GetCurSampleOrder() );
        }

        protected override void OnLoad( EventArgs e )
        {
            base.LoadCtrlsText();

            // The detail plate receives two models: the sample model and then the route model.
            this.samplesSheetPlate.SetModel( this.Manager.CollectionModel );
            this.sampleDetailPlate.SetModel( this.Manager.SampleModel );
            this.sampleDetailPlate.SetModel(this.Manager.RouteModel);
            this.SetSpliteContainerWidth();
        }

        protected override DataManager CreateDataManager( object data )
        {
            return new DataManager( this, data as SampleTabSpecification );
        }

        protected override void OnEnter()
        {
            this.PutLastShowingStartCommandInUse();
            if ( Manager.SampleModel != null)
            {
                Manager.SampleModel.ReFreshViewModel();
            }

            this.LayoutSampleDetailPanel();
            this.SetSpliteContainerWidth();

            // Restores the search text box from rawSearchTextSource each time the view is entered.
            this.SimpleSearchCtrl.RawSearchText = rawSearchTextSource;
            this.RefreshPrintMenu();
            this.RefreshCommMenu();
        }

        /// <summary>
        /// Re-runs the search through RefreshSamplesDgv, which reads the new order from the sheet
        /// plate through GetCurSampleOrder; the null sender skips the cache refresh.
        /// </summary>
        protected override void RaiseSamplesOrderChanged( SampleOrderField orderField )
        {
            this.RefreshSamplesDgv( null );
        }

        protected override void OnSampleTabChanged( object sender, SampleTabChangedArgs e )
        {

        }

        /// <summary>
        /// The components container is disposed only on an explicit Dispose call (disposing true)
        /// and only if it was created.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Sets fixed sizes for the two plates and the view and turns off automatic scaling.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.samplesSheetPlate.Size = new System.Drawing.Size( 397, 762 );
            this.sampleDetailPlate.Size = new System.Drawing.Size( 1066, 762 );

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "SearchedSamples";
            this.Size = new System.Drawing.Size( 1465, 825 );
            this.ResumeLayout( false );
        }
    }
}
