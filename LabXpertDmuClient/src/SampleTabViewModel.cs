/*
 * Keeps the client's list of visible sample tabs in step with two saved configurations,
 * CustomSampleTabConfig (each tab's name and analyzer/IVD filter) and SampleTabDisplayConfig (tab
 * order, visibility and opened options), and with the analyzers the services report.
 * QuerySampleTabDetailInfoOrderOnShow joins the two configs into the ordered list held in
 * mainTabSpecifications. A 3-second Windows Forms timer re-runs that query and raises
 * SampleTabChanged when tab types or names differ. UpdateAnalyzers, SetSelectAnalyzers and
 * OnAnalyzerChanged rebuild FilterMachine lists, store them as CurrentAllAnalyzers and pass
 * changed specs and display flags to UpdateSampleTabSpecification. That method pauses the timer,
 * writes content before display info, re-queries, raises the event and restarts the timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.Logger;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
using LabXpertDmuClient.ViewModel;
using System.Windows.Forms;
using System.Drawing.Printing;
 
using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
	/// <summary>
	///	Define the logic to load and save the data in the model.
	/// </summary>
	public class SampleTabViewModel
	{
		#region Constructor
		public SampleTabViewModel()
		{
			// Reads the tabs to show once at construction. The result is null when the rack-cache
			// service gives no answer, and both MainTabSpecifications and OnQueryTimerTick handle
			// that case.
			mainTabSpecifications = QuerySampleTabDetailInfoOrderOnShow();
			
			// Polling period in milliseconds. A Windows Forms timer ticks through the UI message
			// loop, so OnQueryTimerTick runs on the UI thread.
			timer.Interval = 3000;

			// The timer only runs after TimerStart, which UpdateSampleTabSpecification also calls
			// in its finally block.
			timer.Tick += new EventHandler(OnQueryTimerTick);

            // Passes this instance to a SampleTabChangedRecorder; the new object is not kept in a
            // field here.
            new SampleTabChangedRecorder(this);
        }
        #endregion

		#region Property

		public List<SampleTabSpecification> MainTabSpecifications
		{
			// Returns a copy so callers can't change the cached list; a null cache, left by a
			// query without an answer, comes back as an empty list.
			get 
			{
				if( null == mainTabSpecifications )
				{
					return new List<SampleTabSpecification>();
				}

				return new List<SampleTabSpecification>(mainTabSpecifications);
			}
		}
		#endregion

		#region Event

		/// <summary>
		/// A public delegate field, not an event. It is raised through DelegateHelper.RaiseEvent
		/// from UpdateSampleTabSpecification and OnQueryTimerTick; on the timer path the args carry
		/// null configs.
		/// </summary>
		public EventHandler<SampleTabChangedArgs> SampleTabChanged;

		#endregion

		#region Method

		public bool InitalSampleTabConfig()
		{
			// Resets both tab configurations to their defaults and saves them, the custom tab
			// config first. The first failed read or save is logged and returns false, so a
			// display-config failure leaves the custom config already reset.
			bool ret = false;
			
			try
			{
				//param
				CustomSampleTabConfig configCustomSampleTab
					= ConfigProvider.ReadConfig<CustomSampleTabConfig>();

				if( null == configCustomSampleTab )
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"SampleTabViewModel.InitalSampleTabConfig: Read "
						+ "CustomSampleTabConfig fail." );

					return false;
				}

				configCustomSampleTab.InitalDefaultSampleTab( );
				
				ret = configCustomSampleTab.UpdateConfig( false );

				if( false == ret )
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"SampleTabViewModel.InitalSampleTabConfig: Update "
						+ "CustomSampleTabConfig fail." );

					return false;
				}

				SampleTabDisplayConfig configSampleTabDisplay
					= ConfigProvider.ReadConfig<SampleTabDisplayConfig>();

				if( null == configSampleTabDisplay )
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"SampleTabViewModel.InitalSampleTabConfig: Read "
						+ "SampleTabDisplayConfig fail." );

					return false;
				}
				
				configSampleTabDisplay.InitalDefaultSampleTabDisplay( );

				ret = configSampleTabDisplay.UpdateConfig( false );

				if( false == ret )
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"SampleTabViewModel.InitalSampleTabConfig: Update "
						+ "SampleTabDisplayConfig fail." );

					return false;
				}

				return true;
			}
			catch( Exception ex )
			{
				GenericLogger<ExceptionLogger>.RecordInfo( ex );

				// Exceptions that ExceptionHelper marks as critical propagate; every other
				// exception is logged and reported as false.
				if( ExceptionHelper.IsCritialException(ex) )
				{
					throw;
				}

				return false;
			}
		}

		/// <summary>
		/// Query sample tab information, detail and order on showing main
		/// sample tab.
		/// </summary>
		/// <returns></returns>
		private List<SampleTabSpecification> QuerySampleTabDetailInfoOrderOnShow()
		{
			// Builds the shown tabs in display order: each type flagged IsShow is matched to its
			// condition spec by CusSampleTabType, and types without a spec are skipped.
			List<SampleTabSpecification> onShowSampleTabSpecs
				= new List<SampleTabSpecification>();

			//param 
			List<SampleTabDisplayInfo> sampleTabDisplayInfos 
				= QuerySampleTabDisplayInfo();

			// Order comes from the display config, after the HbA1c filter in
			// QuerySampleTabDisplayInfo, and not from the condition config.
			List<SampleTabType> orderedOnShowSampleTabTypes
				= sampleTabDisplayInfos.Where( s => s.IsShow ).Select( s => 
				s.SampleTabType ).ToList();

			List<SampleTabSpecification> sampleTabConditionInfos
				= QuerySampleTabConditionInfo( );

			foreach( SampleTabType tabType in orderedOnShowSampleTabTypes )
			{
				SampleTabSpecification specification 
					= sampleTabConditionInfos.FirstOrDefault( s => 
					s.CusSampleTabType == tabType );

				if( null == specification )
				{
					continue;
				}

                // The QC tab appears only once a comm-port channel has been seen. After that,
                // hasCommportChannel stays true and QC is added on every later query without
                // asking AnalyzerCfgModel again.
                if(tabType == SampleTabType.QC)
                {
                    if( !hasCommportChannel )
                    {
                        if(AnalyzerCfgModel.Instance.HasCommportChannel)
                        {
                            onShowSampleTabSpecs.Add(specification);

                            hasCommportChannel = true;
                        }
                    }
                    else
                    {
                        onShowSampleTabSpecs.Add(specification);
                    }
                }
                else if(tabType != SampleTabType.RackCache)
                {
                    onShowSampleTabSpecs.Add(specification);
                }
				else
				{
					// RackCache visibility comes from the sample manager service. A null answer
					// aborts the whole query with null, so callers keep their previous list
					// instead of losing the tab.
					bool? isShowSampleTabRackCache = CheckIsShowRackCache(specification);

					if(null == isShowSampleTabRackCache)
					{
						return null;
					}
					if(isShowSampleTabRackCache == true)
					{
						onShowSampleTabSpecs.Add(specification);
					}
				}                
			}

			return onShowSampleTabSpecs;
		}

		public static bool? CheckIsShowRackCache(SampleTabSpecification sampleTabSpecification)
		{
			// Returns false for a null spec. Otherwise it passes the spec's filter-machine
			// identifiers to the service, or null when the spec has no filter machines, and
			// returns the service's nullable answer unchanged.
			if( null == sampleTabSpecification)
			{
				return false;
			}
			
			//param
			List<string> analyzerIdentifiers = null;
			FilterMachine[] filterMachines = sampleTabSpecification.FilterMachines;

			if( null != filterMachines )
			{
				analyzerIdentifiers
					= filterMachines.Select( f =>
					f.AnalyzerIdentifier ).ToList();
			}
			return ClientServiceOP.Instance.SampleManagerService
				.IsShowSampleTabRackCache(analyzerIdentifiers);
		}

		public List<SampleTabSpecification> QuerySampleTabConditionInfo()
		{
			//param
			CustomSampleTabConfig config
				= ConfigProvider.ReadConfig<CustomSampleTabConfig>();

			// Specs come back in the order of the config's CustomSampleTab entries. An unreadable
			// config gives an empty list, so lookups by tab type then find nothing.
			if( null == config )
			{
				return new List<SampleTabSpecification>();
			}

			// query the conditions infos order by sample tab type.
			return config.CustomSampleTab.Select( 
				c => c.SampleTabSpecification ).ToList();
		}

		public SampleTabCfgState GetSampleTabCfgState()
		{
			CustomSampleTabConfig configCustomSampleTab
					= ConfigProvider.ReadConfig<CustomSampleTabConfig>();

			// Falls back to NotAutoCustomized when the custom tab config can't be read.
			if( null == configCustomSampleTab )
			{
				return SampleTabCfgState.NotAutoCustomized;
			}
			return configCustomSampleTab.SampleTabCfgState;
		}

		/// <summary>
		/// QC flag used by QuerySampleTabDetailInfoOrderOnShow; it is only ever set to true in this
		/// class.
		/// </summary>
		private bool hasCommportChannel = false;
		
		public void UpdateAnalyzers()
		{
			// Builds one FilterMachine per connected analyzer (identifier plus IVD serial numbers)
			// and compares the list with the stored snapshot. When they differ, the snapshot is
			// saved and every tab that has filter machines is rewritten through
			// SetsSampleTabCondition, which also sends it to the service. Those tabs keep the
			// filters they already had.
			AnalyzerInfo[] analyzers 
				= ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
			
			if( null == analyzers )
			{
				//no analyzer, do nothing
				return;
			}
			List<FilterMachine> curAllAnalyzers = new List<FilterMachine>();
			
			foreach( AnalyzerInfo p in analyzers )
			{
				FilterMachine curAnalyzer = new FilterMachine();
				curAnalyzer.AnalyzerIdentifier = p.Identifier;

				List<string> curIvds = new List<string>();

				foreach( IVDInfo ivd in p.IVDs )
				{
					curIvds.Add( ivd.SerialNo );
				}
				// An analyzer without IVDs gets FilterIVD null rather than an empty array.
				// SetSelectAnalyzers and OnAnalyzerChanged build the same form, which keeps the
				// snapshot comparison consistent.
				curAnalyzer.FilterIVD = ( ( 0 == curIvds.Count ) ? null : curIvds.ToArray() );

				curAllAnalyzers.Add( curAnalyzer );
			}
			
			bool isSame = true;
			{
				CustomSampleTabConfig configCustomSampleTab
					= ConfigProvider.ReadConfig<CustomSampleTabConfig>();

				// Compares the stored snapshot with the fresh list through CollectionAdditory;
				// when they are equal, nothing more happens.
				isSame = CollectionAdditory.UniqueCollectionEqualsIncludingNull(configCustomSampleTab.CurrentAllAnalyzers, curAllAnalyzers);
			}

			if( isSame )
			{
				// the analyzers are not changed.
				return;
			}

			// current analyzers changed, save it.
			this.SetCurrentAllAnalyzers( curAllAnalyzers );

			{
				FilterMachine[] currentAnalyzers = null;

				List<SampleTabSpecification> currentSampleTabs 
					= new List<SampleTabSpecification>();
					

				// Collects the tabs whose FilterMachines is not null; tabs without a filter are
				// left alone. An empty result skips the write.
				foreach( SampleTabSpecification tab in 
					QuerySampleTabConditionInfo() )
				{
					
					currentAnalyzers = tab.FilterMachines;

					if( null != currentAnalyzers)
					{
						currentSampleTabs.Add( tab );
					}
				}
				// only analyzer noempty, maybe update current analyzers.
				if( currentSampleTabs.Count > 0 )
				{
					SetsSampleTabCondition(currentSampleTabs);
				}
			}
		}

		public void SetSelectAnalyzers( List<AnalyzerNavigationNode> analyzerNodes )
		{
			// Applies the user's analyzer selection, and a null list counts as no selection. The
			// Today tab filters on the selected analyzers, Custom1 to Custom5 lose their filters
			// and are hidden, QC shows only when something is selected, and Worklist depends on
			// all connected analyzers.
			if( null == analyzerNodes )
			{
				analyzerNodes = new List<AnalyzerNavigationNode>();
			}

			//update filter sample tab-----------------------------------------
			AnalyzerInfo[] analyzersRaw = new AnalyzerInfo[0];
			
			//param
			AnalyzerInfo[] analyzers 
				= ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();

			if( null != analyzers )
			{
				// Keeps only the connected analyzers whose Identifier matches a selected node;
				// selected nodes the service doesn't report are dropped. For example, connected A,
				// B, C with B and D selected gives [B].
				analyzersRaw = analyzers.Where(p => analyzerNodes.Select(m => m.AnalyzerIdentifier)
					.Contains(p.Identifier)).ToArray();
			}
			//param
			List<SampleTabSpecification> sampleTabConditions
				= QuerySampleTabConditionInfo();

			List<SampleTabDisplayInfo> sampleTabDisplayInfos
				= new List<SampleTabDisplayInfo>();

			SampleTabDisplayConfig config
				= ConfigProvider.ReadConfig<SampleTabDisplayConfig>();

			// Display infos stay empty when the config is missing or has no tabs; the later Find
			// and FindIndex calls then change nothing.
			if( null != config && 0 < config.DisplaySampleTabs.Count() )
			{
				//order by sample tab type
				sampleTabDisplayInfos = config.DisplaySampleTabs.Select( 
					t => t.DisplaySampleTabInfo ).ToList();
			}

			List<FilterMachine> curAnalyzers = new List<FilterMachine>();
			
			foreach( AnalyzerInfo p in analyzersRaw )
			{
				FilterMachine curAnalyzer = new FilterMachine();
				curAnalyzer.AnalyzerIdentifier = p.Identifier;

				List<string> curIvds = new List<string>();

				foreach( IVDInfo ivd in p.IVDs )
				{
					curIvds.Add( ivd.SerialNo );
				}
				curAnalyzer.FilterIVD = ( ( 0 == curIvds.Count ) ? null : curIvds.ToArray() );

				curAnalyzers.Add( curAnalyzer );
			}

			bool isNotChange = true;

			{
				CustomSampleTabConfig config2
					= ConfigProvider.ReadConfig<CustomSampleTabConfig>();

				// The stored snapshot becomes the selected subset here, not every connected
				// analyzer as in UpdateAnalyzers.
				isNotChange = CollectionAdditory.UniqueCollectionEqualsIncludingNull(config2.CurrentAllAnalyzers, curAnalyzers);


				if( !isNotChange ) //changed
				{
					SetCurrentAllAnalyzers( curAnalyzers );
				}
			}

			// filter changed sample tab specifications.
			List<SampleTabSpecification> changedSampleTabs
				= new List<SampleTabSpecification>();
				

			{
				SampleTabSpecification oldSpec;
				SampleTabSpecification newSpec;

				#region current
				{
					//param
					SampleTabType tabIndex = SampleTabType.Today;

					oldSpec = sampleTabConditions.Find( 
						t => t.CusSampleTabType == tabIndex );

					// The Today spec is cloned and gets clones of the selected filter machines,
					// not the curAnalyzers instances themselves.
					newSpec 
						= (SampleTabSpecification)oldSpec.Clone();
					
					newSpec.FilterMachines = curAnalyzers.Select(
						t => t.Clone() as FilterMachine ).ToArray();

					// Uses SampleTabSpecification's != operator; the Today spec is queued only
					// when that reports a difference.
					if( newSpec != oldSpec )
					{
						changedSampleTabs.Add( newSpec );
					}
				}
				#endregion
				#region analyzers
				{
					SampleTabSpecification refSpec;
					SampleTabSpecification temSpec;

					// Walks Custom1 through Custom5 by incrementing the enum, so those values must
					// be consecutive. A custom tab that had filter machines is queued with
					// FilterMachines null, and every custom tab found in the display infos is
					// hidden, filtered or not.
					for( SampleTabType tabIndex 
						= SampleTabType.Custom1;
						(int)tabIndex <= (int)SampleTabType.Custom5;
						tabIndex ++ )
					{
						refSpec = sampleTabConditions.Find( 
							t => t.CusSampleTabType == tabIndex );

						if( null != refSpec.FilterMachines )
						{
							temSpec 
								= (SampleTabSpecification)refSpec.Clone();

							temSpec.FilterMachines = null;

							changedSampleTabs.Add( temSpec );
						}

						int index = sampleTabDisplayInfos.FindIndex(
							t => t.SampleTabType == tabIndex );

						if( -1 != index )
						{
							sampleTabDisplayInfos[index].IsShow = false;
						}
					}
				}
				#endregion
				#region commport

				{//param
					SampleTabDisplayInfo tempSampleTabDisplayInfo
						= sampleTabDisplayInfos.Find(
							t=> t.SampleTabType == 
							SampleTabType.QC );

					if( null != tempSampleTabDisplayInfo )
					{
						// QC is shown when at least one selected analyzer is connected.
						if( analyzersRaw.Count() > 0 )
						{
							tempSampleTabDisplayInfo.IsShow = true;
						}
						else
						{
							tempSampleTabDisplayInfo.IsShow = false;
						}
					}
				}
				#endregion

				#region RackManager
                var tempSampleTabDisplayInfo1 = sampleTabDisplayInfos.Find(
                    t => t.SampleTabType == SampleTabType.Worklist);

                if (tempSampleTabDisplayInfo1 != null)
                {
                    if (analyzers != null && analyzers.Count() > 0)
                    {
                        Quavito.Hematology.CommonTypes.InstrumentType[] supportInstrumentTypes 
                            = ClientServiceOP.Instance.ServerConfigService.GetWorklistSupportInstrumentType();
                        // Worklist is shown when any connected analyzer, selected or not, has a
                        // first IVD whose instrument type the server lists as supported. Analyzers
                        // without IVDs are filtered out before IVDs[0] is read.
                        AnalyzerInfo[] supportAnalyzers = analyzers.Where(p => p.IVDs.Count() > 0 && 
                            supportInstrumentTypes.Contains(p.IVDs[0].InstrumentType)).ToArray();

                        if (supportAnalyzers != null && supportAnalyzers.Count() > 0)
                        {
                            tempSampleTabDisplayInfo1.IsShow = true;
                        }
                        else
                        {
                            tempSampleTabDisplayInfo1.IsShow = false;
                        }
                    }
                    else
                    {
                        tempSampleTabDisplayInfo1.IsShow = false;
                    }
                }

				//---------------------------------------------------------------- 
				#endregion          
				//----------------------------------------------------------------
			}

			List<TabChangedType> updatedTypes = new List<TabChangedType>();

			// VisibleAndOrder is always requested because display flags may have changed. TabName
			// and Content are added only when some spec changed, and Content is what makes
			// UpdateSampleTabSpecification write conditions too.
			updatedTypes.Add( TabChangedType.VisibleAndOrder );

			if( changedSampleTabs.Count > 0 )
			{
				updatedTypes.Add( TabChangedType.TabName );
				updatedTypes.Add( TabChangedType.Content );
			}
			
			UpdateSampleTabSpecification(updatedTypes, changedSampleTabs, sampleTabDisplayInfos);
			//-----------------------------------------------------------------------				
		}

		public SampleTabSpecification GetSampleTabSpecification(
			SampleTabType sampleTabType )
		{		
			//param
			var sampleTabConditions
				= QuerySampleTabConditionInfo();

			// Re-reads the config on every call and returns the first spec of the given type, or
			// null.
			return sampleTabConditions.FirstOrDefault( s => 
				s.CusSampleTabType == sampleTabType );
			
		}

		private void GetFilterMachines( 
			out List<string> filterAnalyzers, 
			out List<string> filterIVDs )
		{
			// Lists the Today tab's filter: analyzer identifiers and the flattened IVD serials,
			// both without null or empty strings. A missing Today tab gives two empty lists; a
			// Today tab with no filter machines gives two nulls.
			filterAnalyzers = new List<string>();
			filterIVDs = new List<string>();

			SampleTabSpecification spec = GetSampleTabSpecification( 
				SampleTabType.Today );

			if( null == spec )
			{
				return ;
			}

			filterAnalyzers = ( spec.FilterMachines != null )
				? spec.FilterMachines.Select(f=> f.AnalyzerIdentifier).Where(
				f=> !string.IsNullOrEmpty(f)).ToList() : null;

            // Example: machines {A, IVDs [s1, s2]} and {B, IVDs null} give analyzers [A, B] and
            // IVDs [s1, s2].
            filterIVDs = (spec.FilterMachines != null)
                ? spec.FilterMachines.SelectMany(f => f.FilterIVD != null ? f.FilterIVD : new string[0]).Where(f => !string.IsNullOrEmpty(f))
                .ToList() : null;
		}

		public string[] GetFilterIVDSerialNos()
		{
			// Returns null when the Today tab has no filter machines and an empty array when the
			// Today tab isn't found. The lists set up here are replaced by the out parameters.
			List<string> filterAnalyzers = new List<string>();
			List<string> filterIVDs = new List<string>();

			GetFilterMachines( out filterAnalyzers, out filterIVDs );

			if( filterIVDs != null )
			{
				return filterIVDs.ToArray();
			}

			return null;
		}

		/// <summary>
		///	Set the TabSpec and TabDisplay to DB and config file.
		/// </summary>
		/// <param name="changedTypes"></param>
		/// <param name="sampleTabs"></param>
		/// <param name="orderedSampleTabs"></param>
		/// <returns></returns>
		public bool UpdateSampleTabSpecification( 
			List<TabChangedType> changedTypes, 
			List<SampleTabSpecification> sampleTabs, 
			List<SampleTabDisplayInfo> orderedSampleTabs )
		{
			try
			{
				// The timer is paused so a tick can't re-query while configs are half written. The
				// finally block restarts it on every exit, including failures and cases where it
				// wasn't running before, and TimerStart runs a tick at once.
				if( timer.Enabled )
				{
					TimerStop();
				}

				// These config objects are read before the writes below and passed as they are in
				// the event args.
				CustomSampleTabConfig configCustomSampleTab 
					= ConfigProvider.ReadConfig<CustomSampleTabConfig>();

				SampleTabDisplayConfig configSampleTabDisplay
					= ConfigProvider.ReadConfig<SampleTabDisplayConfig>();
				
				// Conditions are written before display info. A failed write returns false without
				// raising SampleTabChanged or touching mainTabSpecifications.
				if( changedTypes.Contains( TabChangedType.Content ) 
					&& false == SetsSampleTabCondition( sampleTabs ) )
				{
					return false;
				}

				if( changedTypes.Contains( TabChangedType.VisibleAndOrder )
					&& false == SetsSampleTabDisplayInfo( orderedSampleTabs ) )
				{
					return false;
				}

				// Recomputed from the configs just saved. A null result, from a rack-cache query
				// without an answer, leaves the cache and listeners unchanged.
				var curSpecifications = QuerySampleTabDetailInfoOrderOnShow();

				if( null == curSpecifications )
				{
					GenericLogger<TraceLogger>.RecordInfo(
						"SampleTabViewModel.UpdateSampleTabSpecification:"
						+ "failed, curSpecifications is null." );

					return false;
				}

				mainTabSpecifications = curSpecifications;

				DelegateHelper.RaiseEvent<SampleTabChangedArgs>( SampleTabChanged,
					this, new SampleTabChangedArgs( changedTypes,
					configCustomSampleTab, configSampleTabDisplay ) );			

				return true;
			}
			finally
			{
				TimerStart();
			}			
		}

		/// <summary>
		/// Set current analyzers in config file.
		/// </summary>
		/// <param name="allAnalyzers"></param>
		/// <returns></returns>
		private bool SetCurrentAllAnalyzers( List<FilterMachine> allAnalyzers )
		{
			// Saves the list as CurrentAllAnalyzers, the snapshot that UpdateAnalyzers,
			// SetSelectAnalyzers and OnAnalyzerChanged compare against. Returns false when the
			// config can't be read or saved.
			bool ret = false;

			CustomSampleTabConfig config
				= ConfigProvider.ReadConfig<CustomSampleTabConfig>();

			if( null == config )
			{
				return false;
			}

			config.CurrentAllAnalyzers = allAnalyzers;

			ret = config.UpdateConfig( false );

			if( false == ret )
			{
				return false;
			}

			return ret;
		}

		/// <summary>
		///	Set the SampleTab conditions(content) to Db and config file
		/// </summary>
		/// <param name="sampleTabs"></param>
		/// <returns></returns>
		private bool SetsSampleTabCondition( List<SampleTabSpecification> sampleTabs )
		{
			bool ret = false;

			CustomSampleTabConfig config 
				= ConfigProvider.ReadConfig<CustomSampleTabConfig>();

			if( null == config )
			{
				return false;
			}

			// Replaces each matching tab's spec in the config, matched by CusSampleTabType. A spec
			// with no matching tab is skipped for the config but is still sent to the service
			// below.
			foreach( SampleTabSpecification tab in sampleTabs )
			{
				CustomSampleTab oldTab = config.CustomSampleTab.FirstOrDefault
					( c => c.SampleTabSpecification.CusSampleTabType ==
					tab.CusSampleTabType );

				if( null == oldTab )
				{
					continue;
				}

				oldTab.SampleTabSpecification = tab;
			}

			ret = config.UpdateConfig( false );

			if( false == ret )
			{
				return false;
			}
			//-----------------------------------------------------------------
			foreach(SampleTabSpecification specification in sampleTabs)
			{
				// Runs only after the config save succeeded. Each spec goes to the sample manager
				// service with the flag false, and the service's result isn't checked.
				ClientServiceOP.Instance.SampleManagerService.UpdateSampleTabSpecification(
					specification.CusSampleTabType, specification,false);
			}
			return ret;
		}

		/// <summary>
		///	Query the TabDisplay informations
		/// </summary>
		/// <returns></returns>
		public List<SampleTabDisplayInfo> QuerySampleTabDisplayInfo()
		{
			// Runs the HbA1c check first; it may save the display config, and the read below then
			// sees that update.
			CheckAndUpdateHbA1cTabShow( hbA1cTabShowOption );

			//param 
			SampleTabDisplayConfig config
				= ConfigProvider.ReadConfig<SampleTabDisplayConfig>();

			if( null == config )
			{
				return new List<SampleTabDisplayInfo>();
			}

			// Returns display infos in config order, without the HbA1c entry while its option
			// isn't opened.
			return PrepareSampleTabOnShow(config, hbA1cTabShowOption);

		}

		private List<SampleTabDisplayInfo> PrepareSampleTabOnShow(
			SampleTabDisplayConfig sampleTabDisplayCfg, string hbA1cTabOption)
		{
			if( null == sampleTabDisplayCfg )
			{
				return new List<SampleTabDisplayInfo>();
			}

			List<SampleTabDisplayInfo> tabCollection = sampleTabDisplayCfg
				.DisplaySampleTabs.Select( s => s.DisplaySampleTabInfo ).ToList();

			// filter out hbA1c option
			FilterHbA1cDisplayInfo(sampleTabDisplayCfg, tabCollection, hbA1cTabOption);

			return tabCollection;
		}

		/// <summary>
		/// Check whether HbA1c tabs is open, and update the config and database
		/// </summary>
		public void CheckAndUpdateHbA1cTabShow( string hbA1cTabOption )
		{
			//param
			SampleTabDisplayConfig config
				= ConfigProvider.ReadConfig<SampleTabDisplayConfig>();

			if( null == config )
			{
				GenericLogger<TraceLogger>.RecordInfo(
					"SampleTabViewModel.CheckAndUpdateHbA1cTabShow(): "
					+ "null == sampleTabDisplayCfg" );

				return;
			}

			InstrumentType[] hbA1cInstrumentTypes = GetHbA1cInstrumentTypes();

			if( null == hbA1cInstrumentTypes )
			{
				return;
			}

			// needUpdate is true only the first time an HbA1c-capable instrument is seen and the
			// option is added. IsShow is then set from OpenTabOptions, which now contains the
			// option, so the HbA1c tab turns on. Later calls leave the user's IsShow choice alone.
			bool needUpdate = UpdateHbA1cSampleTabOptions(hbA1cInstrumentTypes,
				config, hbA1cTabOption );

			// find HbA1c tab
			SampleTabDisplayCollection sampleTabCollection = config
				.DisplaySampleTabs.FirstOrDefault( 
				n => n.DisplaySampleTabInfo.SampleTabType == 
				SampleTabType.HbA1c);

			bool changed = false;
			if( null != sampleTabCollection )
			{
				if( needUpdate )
				{
					bool oldShow = sampleTabCollection.DisplaySampleTabInfo.IsShow;

					// update change of tab display
					sampleTabCollection.DisplaySampleTabInfo.IsShow 
						= config.OpenTabOptions.Contains( hbA1cTabOption );

					changed = !(oldShow == sampleTabCollection.
						DisplaySampleTabInfo.IsShow );
				}
			}

			// Saves whenever the option was added, even if the config has no HbA1c tab entry.
			if( needUpdate || changed )
			{
				config.UpdateConfig( false );
			}
		}

		/// <summary>
		/// Get the instrument types of all analyzers
		/// </summary>
		/// <returns></returns>
		public List<InstrumentType> GetIvdInfosCollection()
		{      
			// Collects one instrument type per non-null IVD across all analyzers, duplicates
			// included; no analyzers gives an empty list.
			List<InstrumentType> list = new List<InstrumentType>();

			AnalyzerInfo[] analyzers
				= ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();

			if (analyzers == null || analyzers.Length == 0)
			{
				return list;     
			}

			foreach (var v in analyzers)
			{
				if (v != null)
				{
					foreach (var vv in v.IVDs)
					{
						if( vv != null )
						{
							list.Add(vv.InstrumentType);
						}
					}
				}
			}

			return list;
		}

		public InstrumentType[] GetHbA1cInstrumentTypes()
		{
			return DictionaryServiceOP.HbA1cInstrumentTypes;
		}

		/// <summary>
		/// Set the SampleTab display informations
		/// </summary>
		/// <param name="orderedSampleTabs"></param>
		/// <returns></returns>
		private bool SetsSampleTabDisplayInfo( 
			List<SampleTabDisplayInfo> orderedSampleTabs )
		{
			// Writes the ordered infos back into the config's existing slots in sequence. Entries
			// missing from the ordered list, such as an HbA1c tab removed by
			// PrepareSampleTabOnShow, go back in just before Today, and only if Today is in the
			// list. For example, five slots, ordered [QC, Today, Custom1, Worklist] and missing
			// [HbA1c] give QC, HbA1c, Today, Custom1, Worklist.
			bool ret = false;

			SampleTabDisplayConfig cfg
				= ConfigProvider.ReadConfig<SampleTabDisplayConfig>();

			if( null == cfg )
			{
				return false;
			}

			List<SampleTabDisplayInfo> itemsNotInConfig
				= GetConfigNotShowDisplayInfos( cfg, orderedSampleTabs );

			// Index of the last slot written; each increment moves to the next config slot.
			int curIndex = -1;

			foreach( SampleTabDisplayInfo tab in orderedSampleTabs )
			{
				if( tab.SampleTabType == SampleTabType.Today )
				{
					foreach( SampleTabDisplayInfo item in itemsNotInConfig )
					{
						curIndex++;
						cfg.DisplaySampleTabs[curIndex].DisplaySampleTabInfo = item;
					}
				}

				curIndex++;
				cfg.DisplaySampleTabs[curIndex].DisplaySampleTabInfo = tab;
			}

			ret = cfg.UpdateConfig(false);

			if( false == ret )
			{
				return false;
			}

			return ret;
		}

		/// <summary>
		/// Gets the tabs are not in config but need to save to config
		/// </summary>
		/// <param name="sampleTabDisplayCfg"></param>
		/// <param name="orderedSampleTabs"></param>
		/// <returns></returns>
		private List<SampleTabDisplayInfo> GetConfigNotShowDisplayInfos( 
			SampleTabDisplayConfig sampleTabDisplayCfg, 
			List<SampleTabDisplayInfo> orderedSampleTabs )
		{
			// Equal counts are taken to mean nothing is missing, so no per-type check is made in
			// that case.
			if( null == sampleTabDisplayCfg 
				|| orderedSampleTabs == null
				|| orderedSampleTabs.Count == sampleTabDisplayCfg
				.DisplaySampleTabs.Count )
			{
				return new List<SampleTabDisplayInfo>();
			}

			List<SampleTabDisplayInfo> items = new List<SampleTabDisplayInfo>();
			
			SampleTabDisplayInfo parentInfo;

			// Missing entries keep their config order.
			foreach( SampleTabDisplayCollection tab 
				in sampleTabDisplayCfg.DisplaySampleTabs )
			{
				parentInfo = orderedSampleTabs.FirstOrDefault(
					n => n.SampleTabType == tab.DisplaySampleTabInfo
					.SampleTabType );

				if( null == parentInfo )
				{
					items.Add( tab.DisplaySampleTabInfo );
				}
			}

			return items;
		}
		
		public void TimerStart()
		{
			// Starts polling and runs one tick at once, so changes show without waiting for the
			// 3-second interval.
			timer.Start();

			OnQueryTimerTick( timer, EventArgs.Empty );
		}

		public void TimerStop()
		{
			timer.Stop();
		}
		#endregion

		#region other
		/// <summary>
		/// One timer per instance, started and stopped only through TimerStart and TimerStop.
		/// </summary>
		private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

		/// <summary>
		/// The last list computed by QuerySampleTabDetailInfoOrderOnShow; the constructor can set
		/// it to null.
		/// </summary>
		private List<SampleTabSpecification> mainTabSpecifications
			= new List<SampleTabSpecification>();

		/// <summary>
		/// Marker stored in OpenTabOptions once an HbA1c-capable instrument has been seen;
		/// FilterHbA1cDisplayInfo hides the HbA1c tab until the marker is there.
		/// </summary>
		private string hbA1cTabShowOption = "ShowHbA1cTab";

		public void SyncSampleTabSpecificationCollection()
		{
			// Sends every condition spec to the sample manager service with the flag true. It
			// reads them through SampleTabConfigManager.Instance.SampleTabViewModel, whose query
			// reads the same CustomSampleTabConfig.
			foreach (SampleTabSpecification v in 
				SampleTabConfigManager.Instance.SampleTabViewModel.QuerySampleTabConditionInfo())
			{
				ClientServiceOP.Instance.SampleManagerService.UpdateSampleTabSpecification
					(v.CusSampleTabType, v, true);
			}
		}

		/// <summary>
		/// update config file OpenTabOptions, for checking HbA1c tabs
		/// </summary>
		private bool UpdateHbA1cSampleTabOptions(
			InstrumentType[] hbA1cInstrumentTypes,
			SampleTabDisplayConfig sampleTabDisplayCfg,
			string hbA1cTabOption)
		{	
			// Returns true only when the option is newly added: it isn't yet in OpenTabOptions and
			// some connected IVD's instrument type is in the HbA1c list. The caller does the
			// saving.
			if( null == hbA1cInstrumentTypes || null == sampleTabDisplayCfg )
			{
				return false;
			}

			if( sampleTabDisplayCfg.OpenTabOptions.Contains( hbA1cTabOption ) )
			{
				return false;
			}

			var ivdInfos = GetIvdInfosCollection();

			// get the existing IVDs in config
			var existingIVDs = ivdInfos.Intersect(hbA1cInstrumentTypes).ToList();

			if( existingIVDs.Count <= 0 )
			{
				return false;
			}

			sampleTabDisplayCfg.OpenTabOptions.Add( hbA1cTabOption );
		   
			return true;
		  
		}

		/// <summary>
		/// filter HbA1cTab in sampleTabDisplayCfg
		/// </summary>
		private void FilterHbA1cDisplayInfo(SampleTabDisplayConfig sampleTabDisplayCfg,
			List<SampleTabDisplayInfo> tabCollection, string hbA1cTabOption)
		{
			// When the HbA1c type list is null, the list is left unchanged and the HbA1c tab isn't
			// hidden.
			InstrumentType[] hbA1cInstrumentTypes = GetHbA1cInstrumentTypes();

			if( null == sampleTabDisplayCfg || tabCollection == null || 
				hbA1cInstrumentTypes == null)
			{
				return;
			}

			SampleTabDisplayInfo sampleTabDisplayInfo 
				= tabCollection.FirstOrDefault(
				n => n.SampleTabType == SampleTabType.HbA1c );

			// remove HbA1cTab in list
			if( null != sampleTabDisplayInfo && 
				!sampleTabDisplayCfg.OpenTabOptions.Contains( hbA1cTabOption ))
			{
				tabCollection.Remove( sampleTabDisplayInfo );
			}
		}

		// event handler
		private void OnQueryTimerTick(object sender, EventArgs e)
		{			
			// Timer path: recompute, return on a null result, then compare with the previous list.
			var curSpecifications = QuerySampleTabDetailInfoOrderOnShow();

			if( null == curSpecifications )
			{
				return;
			}
			
			// A null previous list counts as changed. The event carries only VisibleAndOrder and
			// null configs, unlike the one from UpdateSampleTabSpecification.
			bool changed = ( null == mainTabSpecifications )
				|| IsMenuTabChanged( mainTabSpecifications, curSpecifications );

			mainTabSpecifications = curSpecifications;

			if( changed )
			{
				DelegateHelper.RaiseEvent<SampleTabChangedArgs>( SampleTabChanged,
					this, new SampleTabChangedArgs(
					new List<TabChangedType>()
					{ TabChangedType.VisibleAndOrder }, null, null ) );
			}
		}
		

		private static bool IsMenuTabChanged(List<SampleTabSpecification> srcSpecification,
			List<SampleTabSpecification> distSpecification)
		{
			// Compares tab type and name position by position, so a filter change alone isn't
			// reported. For example, [Today, QC] against [QC, Today] differs at index 0.
			int count = distSpecification.Count;

			if( count != srcSpecification.Count )
			{
				return true;
			}

			for( int i = 0; i < count; ++i )
			{
				if( srcSpecification[i].CusSampleTabType 
					!= distSpecification[i].CusSampleTabType
					|| srcSpecification[i].SampleTabName 
					!= distSpecification[i].SampleTabName )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// After user select analyzers, set SampleTabSpecification, and Update
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnSelectedAnalyzersChanged(object sender, EventArgs e)
		{
			// Passes the navigation model's current selection to SetSelectAnalyzers.
			SetSelectAnalyzers(AnalyzerNavigationManager.Instance.Model.SelectedAnalyzers);
		}

		private void OnAnalyzerChanged(object sender, EventArgs e)
		{
			// Gives each of the first five connected analyzers its own custom tab, named after it
			// and filtered to it. It then stores all connected analyzers as CurrentAllAnalyzers,
			// sets QC visibility and saves through UpdateSampleTabSpecification.
			var analyzers = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();

			//param
			List<SampleTabSpecification> sampleTabConditions = QuerySampleTabConditionInfo();
			List<SampleTabDisplayInfo> sampleTabDisplayInfos = new List<SampleTabDisplayInfo>();
			var CusConfig = ConfigProvider.ReadConfig<SampleTabDisplayConfig>();
			if (null != CusConfig && CusConfig.DisplaySampleTabs.Count() > 0)
			{
				//order by sample tab type
				sampleTabDisplayInfos = CusConfig.DisplaySampleTabs.Select(t => t.DisplaySampleTabInfo).ToList();
			}


			List<FilterMachine> curAllAnalyzers = new List<FilterMachine>();
			foreach (var p in analyzers)
			{
				var curAnalyzer = new FilterMachine();
				curAnalyzer.AnalyzerIdentifier = p.Identifier;

				List<string> curIvds = new List<string>();
				foreach (var ivd in p.IVDs)
				{
					curIvds.Add(ivd.SerialNo);
				}
				curAnalyzer.FilterIVD = ( ( 0 == curIvds.Count ) ? null : curIvds.ToArray() );


				curAllAnalyzers.Add(curAnalyzer);
			}

			bool isNotChange = true;
			var configCustomSampleTab = ConfigProvider.ReadConfig<CustomSampleTabConfig>();
			isNotChange = CollectionAdditory.UniqueCollectionEqualsIncludingNull(configCustomSampleTab.CurrentAllAnalyzers, curAllAnalyzers);
			if (!isNotChange) //changed
			{
				SetCurrentAllAnalyzers(curAllAnalyzers);
			}

			// filter changed sample tab specifications.
			List<SampleTabSpecification> changedSampleTabs = new List<SampleTabSpecification>();

			#region analyzers
			
			int count = 0;

			bool containNoAnalyzerTab;

			SampleTabSpecification tempSpec;

			FilterMachine newFilterMachine;
					   
			for (SampleTabType tabIndex = SampleTabType.Custom1;
				(int)tabIndex <= (int)SampleTabType.Custom5;
				tabIndex ++ )
			{
				var resSpec = sampleTabConditions.Find(t => t.CusSampleTabType == tabIndex);

				// The clone is what gets edited, leaving resSpec as it was for the != comparison
				// below.
				tempSpec
					= (SampleTabSpecification)resSpec.Clone();
      
						// Zero-based analyzer position for this tab; the loop relies on
						// Custom1 to Custom5 being consecutive enum values.
						// With three analyzers, tabs 1 to 3 take their names and filters and are
						// shown. Tabs 4 and 5 get IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_4 and _5, no
						// filter, and are hidden. Analyzers past the fifth get no tab.
						count = tabIndex - SampleTabType.Custom1;

						containNoAnalyzerTab = true;

						if (analyzers.Count() > count)
						{
							tempSpec.SampleTabName = analyzers[count].Name;

							// Each tab holds a single FilterMachine with the analyzer's identifier
							// and its IVD serials, or null serials when it has no IVDs.
							FilterMachine[] tempFilterMachines = new FilterMachine[]{ new FilterMachine()};
							newFilterMachine = tempFilterMachines[0];
							  
							newFilterMachine.AnalyzerIdentifier = analyzers[count].Identifier;

							newFilterMachine.FilterIVD = null;

							if (analyzers[count].IVDs.Count() > 0)
							{
								newFilterMachine.FilterIVD
									= analyzers[count].IVDs.Select(t=> t.SerialNo).ToArray();
							}

							tempSpec.FilterMachines = tempFilterMachines;

							// With exactly one analyzer, Custom1 still gets its name and filter
							// but stays hidden; with more analyzers, each filled tab is shown.
							if( tabIndex == SampleTabType.Custom1 &&
								analyzers.Count() == 1 )
							{
								containNoAnalyzerTab = false;
							}
							else
							{
								containNoAnalyzerTab = true;
							}
						}
						else
						{
							tempSpec.SampleTabName = string.Format(
								"IDS_SAMPLE_INFO_REF_GROUP_CUSTOM_{0}", ( count + 1 ) );

							tempSpec.FilterMachines = null;

							containNoAnalyzerTab = false;
						}

						if( tempSpec != resSpec )
						{
							changedSampleTabs.Add( tempSpec );
						}

						int index = sampleTabDisplayInfos.FindIndex(
							t => t.SampleTabType == tabIndex );

						// Only custom tabs present in the display infos have their visibility set.
						if( -1 != index && sampleTabDisplayInfos[index].IsShow != 
							containNoAnalyzerTab )
						{
							sampleTabDisplayInfos[index].IsShow 
								= containNoAnalyzerTab;
						}
			}

			#endregion

			#region commport

			{//param
				SampleTabDisplayInfo tempSampleTabDisplayInfo
					= sampleTabDisplayInfos.Find(
						t=> t.SampleTabType == 
						SampleTabType.QC );

				if( null != tempSampleTabDisplayInfo )
				{
					// QC is shown whenever any analyzer is connected.
					if( analyzers.Count() > 0 )
					{
						tempSampleTabDisplayInfo.IsShow = true;
					}
					else
					{
						tempSampleTabDisplayInfo.IsShow = false;
					}
				}
				
			}
			
			#endregion
			//----------------------------------------------------------------
			

			List<TabChangedType> updatedTypes = new List<TabChangedType>();

			updatedTypes.Add( TabChangedType.VisibleAndOrder );

			if( changedSampleTabs.Count > 0 )
			{
				updatedTypes.Add( TabChangedType.TabName );
				updatedTypes.Add( TabChangedType.Content );
			}
			
			UpdateSampleTabSpecification(updatedTypes, changedSampleTabs, sampleTabDisplayInfos);
			//-----------------------------------------------------------------------
			
		}
		#endregion
	}
}
