/*
 * Keeps the sample list view's layout and tab settings. It builds default tab sets for the list
 * plate and the detail plate, reads and writes the saved tab configuration per report target,
 * stores column widths and detail-plate layout, and maps column and tab ids to display text. A
 * single lazily created instance holds two lookup maps built at construction, the layout config
 * read once, and a table of per-tab functions. Those functions compute each tab's show state and
 * columns from the parameters and reagents the server supports. Every read of the tab
 * configuration goes through ConfigProvider.ReadConfig<SampleListViews>() and
 * PrepareSampleListViewConfig for a report target; writes set fields on that result and then call
 * UpdateConfig. Saving user edits sets HasManulModified, after which the automatic tab refresh and
 * the reagent-column check leave that configuration unchanged.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;
using Quavito.Hematology.ConfigService;
using System.Linq;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    public class SampleViewConfigHelper
    {
        /// <summary>
        /// Created on the first read of Instance and reused on every read after that.
        /// </summary>
        private static SampleViewConfigHelper instance;

        /// <summary>
        /// Raised by UpdateColWidth after a column's width has been stored, carrying the new width
        /// and the column name.
        /// </summary>
        public event EventHandler<ColumnWidthChangedEventArgs> ColumnWidthChanged;

        /// <summary>
        /// Marks a column as a custom parameter: GetCustomInternalName prepends it and
        /// GetColDisplayName strips it, so "Foo" is stored as "*CUS*Foo" and shown as "Foo".
        /// </summary>
        public static string CustomParamPrefix = "*CUS*";

        /// <summary>
        /// Maps a column id to its localized display text and is filled once in the constructor;
        /// GetColDisplayName falls back to the id itself for any column not found here.
        /// </summary>
        private Dictionary<string, string> colNameToDisplayName = new Dictionary<string, string>();
        /// <summary>
        /// Maps a detail-plate tab type to its localized title, used by GetDisplayTabName and the
        /// detail-plate change log.
        /// </summary>
        private Dictionary<TagItemType, string> tabNameToDisplayName = new Dictionary<TagItemType, string>();

        /// <summary>
        /// Layout settings read once at construction; the public width, collapse and column
        /// properties are copied from it, and UpdateColWidth and UpdateLayoutSet write them back.
        /// </summary>
        private ListViewLayoutConfig listViewLayoutConfig;
        /// <summary>
        /// True only while UpdateLayoutSet is writing the layout config.
        /// </summary>
        private bool isUpdating;
        /// <summary>
        /// Maps a tab name id to the pair of functions that recompute a list-plate tab's show state
        /// and columns. Only the seven tabs registered in the constructor are present, so any other
        /// tab, such as the analysis info tab, is never recomputed.
        /// </summary>
        private readonly Dictionary<string, ListViewTabFunctions> tabDisplayFunctions;

        /// <summary>
        /// Receives the tab's previous show state so that a tab can keep it; among the registered
        /// functions, only the A1c one returns that state unchanged.
        /// </summary>
        private delegate SampleListPlateTabShowState GetListViewTabIsShowFunc(SampleListPlateTabShowState lastState, SampleListPlateTabShowCondition condition);
        /// <summary>
        /// Produces the column ids a tab should show for the report types in the condition.
        /// </summary>
        private delegate List<string> GetListViewTabDisplayCols(SampleListPlateTabShowCondition condition);

        /// <summary>
        /// Holds the two delegates for one tab; both are set only through the constructor and
        /// exposed read-only.
        /// </summary>
        private class ListViewTabFunctions
        {
            public ListViewTabFunctions(GetListViewTabIsShowFunc srcListViewTabIsShowGetter, GetListViewTabDisplayCols srcListViewTabDisplayCols)
            {
                listViewTabIsShowGetter = srcListViewTabIsShowGetter;
                listViewTabDisplayColsGetter = srcListViewTabDisplayCols;
            }

            public GetListViewTabIsShowFunc ListViewTabIsShowGetter
            {
                get { return listViewTabIsShowGetter; }
            }

            public GetListViewTabDisplayCols ListViewTabDisplayColsGetter
            {
                get { return listViewTabDisplayColsGetter; }
            }

            private GetListViewTabIsShowFunc listViewTabIsShowGetter;
            private GetListViewTabDisplayCols listViewTabDisplayColsGetter;

        }

        public readonly int DefaultParaColumnWidth = 80;

        /// <summary>
        /// Creates the single helper on first access, so the config reads and map building in the
        /// private constructor happen at that moment.
        /// </summary>
        public static SampleViewConfigHelper Instance
        {
            get
            {
                if (null == instance)
                {
                    instance = new SampleViewConfigHelper();
                }

                return instance;
            }
        }

        public int ListViewDetailWidth { set; get; }
        public bool IsDetailPlateCollapsed { set; get; }
        public List<ListViewColumnItem> ColCollection { set; get; }

        /// <summary>
        /// Lets callers see that a layout save is in progress.
        /// </summary>
        public bool IsUpdating
        {
            get { return isUpdating; }
        }

        /// <summary>
        /// Order matters: the name maps and the layout config are set up first, then the per-tab
        /// functions, and only then are the public layout properties copied from the loaded config.
        /// </summary>
        private SampleViewConfigHelper()
        {
            colNameToDisplayName = CreateColAndDisplayNameMap();
            tabNameToDisplayName = CreateTabAndDisplayNameMap();
            listViewLayoutConfig = ConfigProvider.ReadConfig<ListViewLayoutConfig>();

            // The lambdas capture this and query the server config each time they run, so show
            // state and columns reflect the server's support when they are invoked, not when the
            // helper was constructed.
            tabDisplayFunctions = new Dictionary<string, ListViewTabFunctions>()
            {
                {
                    SampleViewTabNameIds.CBC,
                    new ListViewTabFunctions(
                        (ls, condition) =>
                        {
                            // CBC shows only if Wbc is a supported parameter; its columns are read
                            // back from the stored list-plate config for the same report types.
                            return IsListViewTabNeedShow(DictionaryServiceOP.ParamNameWords.Wbc);
                        },
                        condition =>
                        {
                            return GetListPlateTabDisplayCols(SampleViewTabNameIds.CBC, condition);
                        })
                    },

                {
                    SampleViewTabNameIds.DIFF,
                    new ListViewTabFunctions(
                        (ls, condition) =>
                        {
                            return IsListViewTabNeedShow(DictionaryServiceOP.ParamNameWords.NeuCount);
                        },
                        condition =>
                        {
                            return GetListPlateTabDisplayCols(SampleViewTabNameIds.DIFF, condition);
                        })
                    },

                 {
                    SampleViewTabNameIds.RET,
                    new ListViewTabFunctions(
                        (ls, condition) =>
                        {
                            // RET shows only when RetCount is a supported parameter.
                            return IsListViewTabNeedShow(DictionaryServiceOP.ParamNameWords.RetCount);
                        },
                        condition =>
                        {
                            // RET columns are the report-use parameters of the RET cell series for
                            // blood routine tests, fetched from the server on each call.
                            return ClientServiceOP.Instance.ServerConfigService
                            .GetDisplayParams(new[] { ParamUseType.RePort }, new[] { CellSeriesType.RET }, ItemType.Blood, TestType.BloodRoutine, InstrumentType.None)
                            .ToList();
                        })
                    },

                {
                    SampleViewTabNameIds.CRP,
                    new ListViewTabFunctions(
                        (ls, condition) =>
                        {
                            return IsListViewTabNeedShow(DictionaryServiceOP.ParamNameWords.Crp);
                        },
                        condition =>
                        {
                            return UIHelper.GetSupportCrpParams();
                        })
                    },

                {
                    SampleViewTabNameIds.BodyLiquid,
                    new ListViewTabFunctions(
                        (ls, condition) =>
                        {
                            // The body liquid tab's show state depends on WbcBf support, while its
                            // columns are the report-use parameters with no cell series.
                            return IsListViewTabNeedShow(DictionaryServiceOP.ParamNameWords.WbcBf);
                        },
                        condition =>
                        {
                            return ClientServiceOP.Instance.ServerConfigService
                                .GetDisplayParams(new[] { ParamUseType.RePort }, new[] { CellSeriesType.None }, ItemType.Blood, TestType.BloodRoutine, InstrumentType.None)
                                .ToList();
                        })
                    },

                {
                    SampleViewTabNameIds.Reagent,
                    new ListViewTabFunctions(
                        (ls, condition) =>
                        {
                            // The reagent tab is set to Show outright, not Auto, whenever at least
                            // one reagent relates to the report types; its columns are those
                            // reagent ids.
                            return ReagentNeedShow(condition);
                        },
                        condition =>
                        {
                            // Uses the same reagent lookup as IsNeedUpdateReagentDisplayCols,
                            // without the all-reagents option.
                            return GetSupportReagentIds(false, condition.ReportTypes)
                                .ToList();
                        })
                    },

                {
                    SampleViewTabNameIds.A1cReportParam,
                    new ListViewTabFunctions(
                        (ls, condition) =>
                        {
                            // The A1c tab keeps whatever show state it had before; its columns are
                            // the A1c display parameters that the server also supports.
                            return ListViewA1cReportParamNeedShow(ls);
                        },
                        condition =>
                        {
                            return GetA1cReportParams();
                        })
                    },
            };

            ListViewDetailWidth = listViewLayoutConfig.ListViewDetailWidth;
            IsDetailPlateCollapsed = listViewLayoutConfig.IsDetailPlateCollapsed;
            ColCollection = listViewLayoutConfig.ColCollection;
        }

        /// <summary>
        /// Returns each configured list-plate tab for the target as a cast Clone() of the stored
        /// item, or an empty list when the config can't be read or the target is null.
        /// </summary>
        public List<ListViewListPlateTabItem> PrepareListPlateDisplayTabSet(ReportListViewConfigTarget reportTypesTarget)
        {
            var config = ConfigProvider.ReadConfig<SampleListViews>();
            if (null == config || null == reportTypesTarget)
            {
                return new List<ListViewListPlateTabItem>();
            }

            return config.PrepareSampleListViewConfig(reportTypesTarget).ListPlateTabCollection.DisplayTabs.Select(t => (ListViewListPlateTabItem)t.Clone()).ToList();
        }

        /// <summary>
        /// Returns the fixed columns of the stored list-plate config for the target as a new list;
        /// the result is empty on a null config or target.
        /// </summary>
        public List<string> PrepareFixedDisplayCols(ReportListViewConfigTarget reportTypesTarget)
        {
            var config = ConfigProvider.ReadConfig<SampleListViews>();
            if (null == config || null == reportTypesTarget)
            {
                return new List<string>();
            }

            return config.PrepareSampleListViewConfig(reportTypesTarget).ListPlateTabCollection.FixedCols.ToList();
        }

        /// <summary>
        /// Returns the detail-plate tab order stored for the target as a new list; the result is
        /// empty on a null config or target.
        /// </summary>
        public List<TagItemType> PrepareDetailPlateTabsOrder(ReportListViewConfigTarget reportTypesTarget)
        {
            var config = ConfigProvider.ReadConfig<SampleListViews>();
            if (null == config || null == reportTypesTarget)
            {
                return new List<TagItemType>();
            }

            return config.PrepareSampleListViewConfig(reportTypesTarget).DetailPlateTabCollection.DisplayTabs.ToList();
        }

        /// <summary>
        /// Runs PrepareSampleListViewConfig once for a target covering all reports and discards the
        /// result. The finally block logs completion only when that call returned, and any
        /// exception still propagates to the caller.
        /// </summary>
        public void InitailListViewTabConfig()
        {
            bool isFinished = false;
            try
            {
                ReportListViewConfigTarget target = new ReportListViewConfigTarget(SimpleReportOperateTarget.All.Reports);
                SampleListViews config = ConfigProvider.ReadConfig<SampleListViews>();

                config.PrepareSampleListViewConfig(target);

                isFinished = true;
            }
            finally
            {
                TraceLogger.RecordInfoIf(isFinished, "SampleViewConfigHelper.InitailListViewTabConfig: finished!");
            }

        }

        /// <summary>
        /// Builds the factory list-plate layout: four fixed columns and eight tabs in a set order.
        /// The analysis info, CBC and DIFF tabs use hard-coded columns here, while the other tabs
        /// take theirs from the registered functions. reportTarget must not be null, because its
        /// ReportTypes is read at once.
        /// </summary>
        public ListViewListPlateTabCollection GetDefaultListPlateTabCollection(ReportListViewConfigTarget reportTarget)
        {
            // Previous state passed to the show getters. Only the A1c getter would return it
            // unchanged, and that tab is given Auto instead.
            SampleListPlateTabShowState showState = SampleListPlateTabShowState.Show;
            var condition = new SampleListPlateTabShowCondition(reportTarget.ReportTypes);
            var defaultListPlateTabCollection = new ListViewListPlateTabCollection
            {
                FixedCols = new List<string>
                {
                    ListColumnNames.SampleState,
                    ListColumnNames.SampleId,
                    ListColumnNames.TubePos,
                    ListColumnNames.Time
                }
            };

            defaultListPlateTabCollection.DisplayTabs = new List<ListViewListPlateTabItem>();
            defaultListPlateTabCollection.DisplayTabs.Add(new ListViewListPlateTabItem()
            {
                TabName = SampleViewTabNameIds.AnalyzeInfo,
                DisplayCols = new List<string>()
                {
                    ListColumnNames.Gender,
                    ListColumnNames.Birthday,
                    ListColumnNames.Age,
                    ListColumnNames.RefGroup,
                    ListColumnNames.PatientType,
                    ListColumnNames.ChargeType,
                    ListColumnNames.Dept,
                    ListColumnNames.BedNo,
                    ListColumnNames.PatArea,
                    ListColumnNames.Diagnose,
                    ListColumnNames.SampleType,
                    ListColumnNames.SampleTime,
                    ListColumnNames.DeliveryTime,
                    ListColumnNames.Sender,
                    ListColumnNames.TestDate,
                    ListColumnNames.Tester,
                    ListColumnNames.Auditer,
                    ListColumnNames.Comment
                },
                ShowState = SampleListPlateTabShowState.Show
            });

            // The show state comes from Wbc support: NoShow when the parameter is unsupported,
            // Auto otherwise.
            defaultListPlateTabCollection.DisplayTabs.Add(new ListViewListPlateTabItem()
            {
                TabName = SampleViewTabNameIds.CBC,
                DisplayCols = new List<string>()
                {
                    DictionaryServiceOP.ParamNameWords.Wbc,
                    DictionaryServiceOP.ParamNameWords.Rbc,
                    DictionaryServiceOP.ParamNameWords.Hgb,
                    DictionaryServiceOP.ParamNameWords.Hct,
                    DictionaryServiceOP.ParamNameWords.Mcv,
                    DictionaryServiceOP.ParamNameWords.Mch,
                    DictionaryServiceOP.ParamNameWords.Mchc,
                    DictionaryServiceOP.ParamNameWords.RdwCV,
                    DictionaryServiceOP.ParamNameWords.RdwSD,
                    DictionaryServiceOP.ParamNameWords.Plt,
                    DictionaryServiceOP.ParamNameWords.Mpv,
                    DictionaryServiceOP.ParamNameWords.Pdw,
                    DictionaryServiceOP.ParamNameWords.Pct,
                    DictionaryServiceOP.ParamNameWords.Plcc,
                    DictionaryServiceOP.ParamNameWords.Plcr
                },
                ShowState = tabDisplayFunctions[SampleViewTabNameIds.CBC].ListViewTabIsShowGetter(showState, condition),
                ReportTypesFilter = new List<ReportType>() { ReportType.BloodRoutine }
            });

            defaultListPlateTabCollection.DisplayTabs.Add(new ListViewListPlateTabItem()
            {
                TabName = SampleViewTabNameIds.DIFF,
                DisplayCols = new List<string>()
                {
                    DictionaryServiceOP.ParamNameWords.NeuCount,
                    DictionaryServiceOP.ParamNameWords.LymCount,
                    DictionaryServiceOP.ParamNameWords.MonCount,
                    DictionaryServiceOP.ParamNameWords.EosCount,
                    DictionaryServiceOP.ParamNameWords.BasCount,
                    DictionaryServiceOP.ParamNameWords.ImgCount,
                    DictionaryServiceOP.ParamNameWords.NrbcCount,
                    DictionaryServiceOP.ParamNameWords.NeuPercent,
                    DictionaryServiceOP.ParamNameWords.LymPercent,
                    DictionaryServiceOP.ParamNameWords.MonPercent,
                    DictionaryServiceOP.ParamNameWords.EosPercent,
                    DictionaryServiceOP.ParamNameWords.BasPercent,
                    DictionaryServiceOP.ParamNameWords.ImgPercent,
                    DictionaryServiceOP.ParamNameWords.NrbcPercent
                },
                ShowState = tabDisplayFunctions[SampleViewTabNameIds.DIFF].ListViewTabIsShowGetter(showState, condition),
                ReportTypesFilter = new List<ReportType>() { ReportType.BloodRoutine }
            });

            defaultListPlateTabCollection.DisplayTabs.Add(new ListViewListPlateTabItem()
            {
                TabName = SampleViewTabNameIds.RET,
                DisplayCols = tabDisplayFunctions[SampleViewTabNameIds.RET].ListViewTabDisplayColsGetter(condition),
                ShowState = tabDisplayFunctions[SampleViewTabNameIds.RET].ListViewTabIsShowGetter(showState, condition),
                ReportTypesFilter = new List<ReportType>() { ReportType.BloodRoutine }
            });

            defaultListPlateTabCollection.DisplayTabs.Add(new ListViewListPlateTabItem()
            {
                TabName = SampleViewTabNameIds.CRP,
                DisplayCols = tabDisplayFunctions[SampleViewTabNameIds.CRP].ListViewTabDisplayColsGetter(condition),
                ShowState = tabDisplayFunctions[SampleViewTabNameIds.CRP].ListViewTabIsShowGetter(showState, condition),
                ReportTypesFilter = new List<ReportType>() { ReportType.BloodRoutine }
            });

            defaultListPlateTabCollection.DisplayTabs.Add(new ListViewListPlateTabItem()
            {
                TabName = SampleViewTabNameIds.BodyLiquid,
                DisplayCols = tabDisplayFunctions[SampleViewTabNameIds.BodyLiquid].ListViewTabDisplayColsGetter(condition),
                ShowState = tabDisplayFunctions[SampleViewTabNameIds.BodyLiquid].ListViewTabIsShowGetter(showState, condition),
                ReportTypesFilter = new List<ReportType>() { ReportType.BloodRoutine }
            });

            // Passing Auto as the previous state makes this tab start as Auto, because its getter
            // returns the state it is given.
            defaultListPlateTabCollection.DisplayTabs.Add(new ListViewListPlateTabItem()
            {
                TabName = SampleViewTabNameIds.A1cReportParam,
                DisplayCols = tabDisplayFunctions[SampleViewTabNameIds.A1cReportParam].ListViewTabDisplayColsGetter(condition),
                ShowState = tabDisplayFunctions[SampleViewTabNameIds.A1cReportParam].ListViewTabIsShowGetter(SampleListPlateTabShowState.Auto, condition),
                ReportTypesFilter = new List<ReportType>() { ReportType.HbA1c }
            });

            // Unlike the other parameter tabs, the reagent tab gets no ReportTypesFilter.
            defaultListPlateTabCollection.DisplayTabs.Add(new ListViewListPlateTabItem()
            {
                TabName = SampleViewTabNameIds.Reagent,
                DisplayCols = tabDisplayFunctions[SampleViewTabNameIds.Reagent].ListViewTabDisplayColsGetter(condition),
                ShowState = tabDisplayFunctions[SampleViewTabNameIds.Reagent].ListViewTabIsShowGetter(showState, condition)
            });

            return defaultListPlateTabCollection;
        }

        /// <summary>
        /// Chooses the detail-plate tabs by report type, starting from all eight and removing
        /// groups. Traced: empty types keep all eight; only BloodRoutine drops the A1c report tab,
        /// leaving seven; only HbA1c drops the seven blood-routine tabs, leaving the A1c tab; both
        /// types keep all eight; neither type leaves an empty list. A null target yields an empty
        /// collection.
        /// </summary>
        public ListViewDetailPlateTabCollection GetDefaultDetailPlateTabCollection(ReportListViewConfigTarget reportTarget)
        {
            if (null == reportTarget)
            {
                return new ListViewDetailPlateTabCollection();
            }

            var allSupportDisplayTabs = new List<TagItemType>() 
            {
                TagItemType.ListViewReport,
                TagItemType.ListViewA1cReport,
                TagItemType.ListViewResearch,
                TagItemType.QFlag,
                TagItemType.ListViewRepeat,
                TagItemType.RuleRecord,
                TagItemType.Graph,
                TagItemType.ListViewMicroCheck
            };

            var defaultSupportDisplayTabs = new List<TagItemType>() 
            {
                TagItemType.ListViewReport,
                TagItemType.ListViewResearch,
                TagItemType.QFlag,
                TagItemType.ListViewRepeat,
                TagItemType.RuleRecord,
                TagItemType.Graph,
                TagItemType.ListViewMicroCheck
            };

            var a1cSupportDisplayTabs = new List<TagItemType>()
            {
                TagItemType.ListViewA1cReport, 
            };

            // Checked before the removals so that an empty type list means all tabs rather than
            // none.
            if (reportTarget.ReportTypes.Count == 0)
            {
                return new ListViewDetailPlateTabCollection()
                {
                     DisplayTabs = allSupportDisplayTabs
                };
            }

            if (!reportTarget.ReportTypes.Contains(ReportType.BloodRoutine))
            {
                // RemoveTagItem removes only the first match; each tab appears once in the list,
                // so a single removal per tab is enough.
                defaultSupportDisplayTabs.ForEach(r => RemoveTagItem(allSupportDisplayTabs, r));
            }

            if (!reportTarget.ReportTypes.Contains(ReportType.HbA1c))
            {
                a1cSupportDisplayTabs.ForEach(r => RemoveTagItem(allSupportDisplayTabs, r));
            }

            return new ListViewDetailPlateTabCollection()
            {
                DisplayTabs = allSupportDisplayTabs
            };
        }

        /// <summary>
        /// Removes the first occurrence of item if it is present and does nothing otherwise.
        /// </summary>
        private void RemoveTagItem(List<TagItemType> tagItems, TagItemType item)
        {
            if (tagItems.Contains(item))
            {
                tagItems.Remove(item);
            }
        }

        /// <summary>
        /// True only when the user has not edited the saved config, the config has a reagent tab,
        /// and that tab's columns differ in content or order from the reagent ids the server now
        /// relates to the report types. It is false in every other case, including a null config or
        /// target.
        /// </summary>
        public bool IsNeedUpdateReagentDisplayCols(ReportListViewConfigTarget reportTarget)
        {
            var config = ConfigProvider.ReadConfig<SampleListViews>();
            if (null == config || null == reportTarget)
            {
                return false;
            }

            var readedConfig = config.PrepareSampleListViewConfig(reportTarget);

            if (!readedConfig.HasManulModified)
            {
                var reagentTab = readedConfig.ListPlateTabCollection.DisplayTabs.FirstOrDefault(t => t.TabName == SampleViewTabNameIds.Reagent);
                if (null != reagentTab)
                {
                    var displayReagentCols = GetSupportReagentIds(false, reportTarget.ReportTypes).ToList();

                    // OrderedEquals compares position by position, so the same reagents in a
                    // different order still count as needing an update.
                    return !CollectionAdditory.OrderedEquals(reagentTab.DisplayCols, displayReagentCols);
                }
            }

            return false;
        }

        /// <summary>
        /// Recomputes the show state and columns of each registered tab in the saved config for the
        /// target, then saves. If the user has edited this config, nothing is recomputed, but
        /// UpdateConfig is still called.
        /// </summary>
        public void UpdateListPlateTabDisplayConfig(ReportListViewConfigTarget reportTarget)
        {
            var config = ConfigProvider.ReadConfig<SampleListViews>();
            if (null == config || null == reportTarget)
            {
                return;
            }

            var readedConfig = config.PrepareSampleListViewConfig(reportTarget);

            var curSwitchTabs = readedConfig.ListPlateTabCollection.DisplayTabs;
            foreach (var tab in curSwitchTabs)
            {
                if (tabDisplayFunctions.ContainsKey(tab.TabName) && !readedConfig.HasManulModified)
                {
                    // Each tab's current ShowState is passed in, so the A1c tab keeps its state
                    // while the other tabs are recomputed from parameter support.
                    var condition = new SampleListPlateTabShowCondition(reportTarget.ReportTypes);

                    tab.ShowState = tabDisplayFunctions[tab.TabName].ListViewTabIsShowGetter(tab.ShowState, condition);
                    // For CBC and DIFF, this reads the columns back from the stored config for the
                    // same report types through PrepareListPlateDisplayTabSet.
                    tab.DisplayCols = tabDisplayFunctions[tab.TabName].ListViewTabDisplayColsGetter(condition);


                }
            }

            readedConfig.ListPlateTabCollection.DisplayTabs = curSwitchTabs;

            config.UpdateConfig(false);
        }

        /// <summary>
        /// Stores the user-chosen tabs and fixed columns for the target and marks the config as
        /// manually modified, which stops later automatic refreshes of it.
        /// </summary>
        public void UpdateListPlateTabCollection(List<ListViewListPlateTabItem> displayTabs, List<string> fixedDisplayCols, ReportListViewConfigTarget reportTarget)
        {
            var config = ConfigProvider.ReadConfig<SampleListViews>();
            if (null != config && null != reportTarget)
            {
                var readedConfig = config.PrepareSampleListViewConfig(reportTarget);

                // Both comparisons run before the assignments below; afterwards the stored lists
                // would be the new ones, and both checks would always report no change.
                var isFixedColsChanged = !CollectionAdditory.OrderedEquals(readedConfig.ListPlateTabCollection.FixedCols, fixedDisplayCols);
                var isDisplayTabsChanged = !CollectionAdditory.OrderedEquals(readedConfig.ListPlateTabCollection.DisplayTabs, displayTabs);

                readedConfig.ListPlateTabCollection.DisplayTabs = displayTabs;
                readedConfig.ListPlateTabCollection.FixedCols = fixedDisplayCols;
                readedConfig.HasManulModified = true;

                // Log entries are written only when the save succeeds and only for the part that
                // changed. For example, a new fixed-column order with unchanged tabs logs only the
                // fixed columns.
                if (config.UpdateConfig(false))
                {
                    if (isFixedColsChanged)
                    {
                        RecordFixedColumnConfigChange(fixedDisplayCols);
                    }

                    if (isDisplayTabsChanged)
                    {
                        RecordDisplayTabConfigChange(displayTabs);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the detail-plate tab order for the target; on a successful save, it logs the
        /// tab titles joined with the localized comma.
        /// </summary>
        public void UpdateDetailPlateTabCollection(List<TagItemType> tabOrder, ReportListViewConfigTarget reportTarget)
        {
            var config = ConfigProvider.ReadConfig<SampleListViews>();
            if (null != config && null != reportTarget)
            {
                var readedConfig = config.PrepareSampleListViewConfig(reportTarget);

                readedConfig.DetailPlateTabCollection = new ListViewDetailPlateTabCollection(tabOrder);

                if (config.UpdateConfig(false))
                {
                    string content = string.Empty;
                    var title = ResManager.GetStrOrId("IDS_LIST_RESULT_PAGE_SETTING");
                    List<string> list = tabOrder.Select(t => GetDisplayTabName(t)).ToList();
                    content = string.Join(ResManager.GetStrOrId("IDS_COMMA"), list);

                    ClientServiceOP.Instance.LogService.RecordUserOtherLog(title, content);
                }
            }
        }

        internal void UpdateColWidth(ListViewColumnItem colItem)
        {
            // RemoveAll matches by ColName, so resizing a column that is already stored replaces
            // its old entry instead of adding a second one.
            Instance.ColCollection.RemoveAll(c => c.ColName == colItem.ColName);
            Instance.ColCollection.Add(colItem);


            // The whole column list is written back and saved before listeners are told about the
            // new width.
            listViewLayoutConfig.ColCollection = ColCollection;
            listViewLayoutConfig.UpdateConfig(false);

            DelegateHelper.RaiseEvent(ColumnWidthChanged, 
                this,
                new ColumnWidthChangedEventArgs(colItem.Width, colItem.ColName));
        }

        /// <summary>
        /// Copies the width and collapse properties into the layout config and saves it, with
        /// IsUpdating true for the duration.
        /// </summary>
        internal void UpdateLayoutSet()
        {
            isUpdating = true;

            listViewLayoutConfig.ListViewDetailWidth = ListViewDetailWidth;
            listViewLayoutConfig.IsDetailPlateCollapsed = IsDetailPlateCollapsed;

            listViewLayoutConfig.UpdateConfig(false);

            isUpdating = false;
        }

        /// <summary>
        /// Resolves a column id in three steps: a custom-prefixed id loses the prefix, a known id
        /// maps to its localized text, and anything else is returned as given. A null col passes
        /// the prefix check and reaches ContainsKey, which throws ArgumentNullException.
        /// </summary>
        public string GetColDisplayName(string col)
        {
            if (IsCustomParamCol(col))
            {
                return GetCustomDisplayName(col);
            }

            if (colNameToDisplayName.ContainsKey(col))
            {
                return colNameToDisplayName[col];
            }

            return col;
        }

        private static bool IsCustomParamCol(string col)
        {
            if (string.IsNullOrEmpty(col))
            {
                return false;
            }

            return col.StartsWith(CustomParamPrefix);
        }

        /// <summary>
        /// Assumes col starts with the prefix, which GetColDisplayName checks first; for "*CUS*Foo"
        /// it skips five characters and returns "Foo".
        /// </summary>
        private static string GetCustomDisplayName(string col)
        {
            int length = CustomParamPrefix.Length;
            return col.Substring(length);
        }

        /// <summary>
        /// Inverse of GetCustomDisplayName: "Foo" becomes "*CUS*Foo".
        /// </summary>
        public static string GetCustomInternalName(string paramName)
        {
            return String.Format("{0}{1}", CustomParamPrefix, paramName);
        }

        /// <summary>
        /// Falls back to the enum name for a tab type without a localized title.
        /// </summary>
        public string GetDisplayTabName(TagItemType itemType)
        {
            if (tabNameToDisplayName.ContainsKey(itemType))
            {
                return tabNameToDisplayName[itemType];
            }
            return itemType.ToString();
        }

        /// <summary>
        /// Maps reagent ids to display names and drops duplicates after mapping, so two ids with
        /// the same display name give a single entry.
        /// </summary>
        public List<string> GetSupportReagentDisplayNames(bool isAllSupportReagents, List<ReportType> reportTypes)
        {
            return GetSupportReagentIds(isAllSupportReagents, reportTypes).Select(r => GetColDisplayName(r)).Distinct().ToList();
        }

        /// <summary>
        /// Replaces each column of the tab with ResManager.GetStrOrId of that column and removes
        /// any duplicates this creates; a null tab is ignored.
        /// </summary>
        public void TryCorrectReagentName(ListViewListPlateTabItem reagentTab)
        {
            if (null == reagentTab)
            {
                return;
            }

            reagentTab.DisplayCols = reagentTab.DisplayCols.Select(r => ResManager.GetStrOrId(r)).Distinct().ToList();
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so the fixed column names, the parameter ids
        /// from ParamIdsMap and the ids in ReagentIds must all be distinct.
        /// </summary>
        private static Dictionary<string, string> CreateColAndDisplayNameMap()
        {
            var colAndDisplayNameMap = new Dictionary<string, string>();
            colAndDisplayNameMap.Add(ListColumnNames.SampleState, ResManager.GetStrOrId("IDS_TITLE_STATE"));
            colAndDisplayNameMap.Add(ListColumnNames.Flag, ResManager.GetStrOrId("IDS_TABLE_TITLE_FLAG"));
            colAndDisplayNameMap.Add(ListColumnNames.Time, ResManager.GetStrOrId("IDS_TITLE_DATETIME"));
            colAndDisplayNameMap.Add(ListColumnNames.InstrumentName, ResManager.GetStrOrId("IDS_SAMPLE_ANALYSIS_INSTRUMENT"));
            colAndDisplayNameMap.Add(ListColumnNames.RepeatResultNum, ResManager.GetStrOrId("IDS_LIST_REPEAT_COUNT"));
            colAndDisplayNameMap.Add(ListColumnNames.SampleId, ResManager.GetStrOrId("IDS_TITLE_SAMPLEID"));
            colAndDisplayNameMap.Add(ListColumnNames.SerialNo, ResManager.GetStrOrId("IDS_LIST_LISNO"));
            colAndDisplayNameMap.Add(ListColumnNames.SampleType, ResManager.GetStrOrId("IDS_ITEMTYPE"));
            colAndDisplayNameMap.Add(ListColumnNames.RefGroup, ResManager.GetStrOrId("IDS_SAMPLE_INFO_REF_RANGE"));
            colAndDisplayNameMap.Add(ListColumnNames.SampleTime, ResManager.GetStrOrId("IDS_SAMPLE_INFO_DRAW_TIME"));
            colAndDisplayNameMap.Add(ListColumnNames.DeliveryTime, ResManager.GetStrOrId("IDS_SAMPLE_INFO_DILIVER_TIME"));
            colAndDisplayNameMap.Add(ListColumnNames.Sender, ResManager.GetStrOrId("IDS_SAMPLE_INFO_DILIVER_DOCTOR"));
            colAndDisplayNameMap.Add(ListColumnNames.TestDate, ResManager.GetStrOrId("IDS_SAMPLE_INFO_TEST_DATE"));
            colAndDisplayNameMap.Add(ListColumnNames.Tester, ResManager.GetStrOrId("IDS_SAMPLE_INFO_OPERATE_DOCTOR"));
            colAndDisplayNameMap.Add(ListColumnNames.Auditer, ResManager.GetStrOrId("IDS_SAMPLE_INFO_VALIDATE_DOCTOR"));
            colAndDisplayNameMap.Add(ListColumnNames.AuditTime, ResManager.GetStrOrId("IDS_LIST_AUDIT_TIME"));
            colAndDisplayNameMap.Add(ListColumnNames.Comment, ResManager.GetStrOrId("IDS_REMARK"));
            colAndDisplayNameMap.Add(ListColumnNames.PatientName, ResManager.GetStrOrId("IDS_TITLE_PATIENT_NAME"));
            colAndDisplayNameMap.Add(ListColumnNames.Gender, ResManager.GetStrOrId("IDS_TITLE_GENDER"));
            colAndDisplayNameMap.Add(ListColumnNames.Age, ResManager.GetStrOrId("IDS_TITLE_AGE"));
            colAndDisplayNameMap.Add(ListColumnNames.Birthday, ResManager.GetStrOrId("IDS_SAMPLE_INFO_BIRTHDAY"));
            colAndDisplayNameMap.Add(ListColumnNames.PatientID, ResManager.GetStrOrId("IDS_SAMPLE_INFO_MEDICAL_RECCORD_NO"));
            colAndDisplayNameMap.Add(ListColumnNames.PatientType, ResManager.GetStrOrId("IDS_SAMPLE_INFO_PATIENT_TYPE"));
            colAndDisplayNameMap.Add(ListColumnNames.BloodMode, ResManager.GetStrOrId("IDS_TITLE_BLOOD_MODE"));
            colAndDisplayNameMap.Add(ListColumnNames.SampleMode, ResManager.GetStrOrId("IDS_MODE_SAMPLING"));
            colAndDisplayNameMap.Add(ListColumnNames.AnalysisMode, ResManager.GetStrOrId("IDS_ANALYSIS_MODE"));
            colAndDisplayNameMap.Add(ListColumnNames.Dept, ResManager.GetStrOrId("IDS_TITLE_DEPARTMENT"));
            colAndDisplayNameMap.Add(ListColumnNames.PatArea, ResManager.GetStrOrId("IDS_SAMPLE_INFO_AREA"));
            colAndDisplayNameMap.Add(ListColumnNames.BedNo, ResManager.GetStrOrId("IDS_SAMPLE_INFO_BED_NO"));
            colAndDisplayNameMap.Add(ListColumnNames.ChargeType, ResManager.GetStrOrId("IDS_SAMPLE_INFO_CHARGE_TYPE"));
            colAndDisplayNameMap.Add(ListColumnNames.TubePos, ResManager.GetStrOrId("IDS_WLT_TUBEPOS"));

            colAndDisplayNameMap.Add(ListColumnNames.Diagnose, ResManager.GetStrOrId("IDS_SAMPLE_INFO_DIAGNOSIS"));

            // Parameter columns take their names from DataDictionary rather than from resource
            // strings.
            foreach (var param in DictionaryServiceOP.ParamIdsMap)
            {
                colAndDisplayNameMap.Add(param.Key, DataDictionary.GetParamNameExtension(param.Key));
            }

            foreach (var reagentId in ListColumnNames.ReagentIds)
            {
                colAndDisplayNameMap.Add(reagentId, ResManager.GetStrOrId(reagentId));
            }

            return colAndDisplayNameMap;
        }

        /// <summary>
        /// Several tab types share a title, for example Repeat and ListViewRepeat; the keys must
        /// still be unique, because the collection initializer uses Add.
        /// </summary>
        private static Dictionary<TagItemType, string> CreateTabAndDisplayNameMap()
        {
            return new Dictionary<TagItemType, string>()
            {
                { TagItemType.Report, ResManager.GetStrOrId("IDS_MENU_REPORT_RESULT") },
                { TagItemType.Research, ResManager.GetStrOrId("IDS_SET_RUO_PARAM") },
                { TagItemType.ListViewReport, ResManager.GetStrOrId("IDS_SET_REPORT_PARAM") },
                { TagItemType.ListViewResearch, ResManager.GetStrOrId("IDS_SET_RUO_PARAM") },
                { TagItemType.Graph, ResManager.GetStrOrId("IDS_SAMPLE_GRAPH") },
                { TagItemType.MicroCheck, ResManager.GetStrOrId("IDS_TITLE_MICRO_CHECK") },
                { TagItemType.PatientInfo, ResManager.GetStrOrId("IDS_MENU_PATIENT_INFO") },
                { TagItemType.QFlag, ResManager.GetStrOrId("IDS_QFLAG_TITLE") },
                { TagItemType.Repeat, ResManager.GetStrOrId("IDS_MENU_REPEAT_RESULT") },
                { TagItemType.ListViewRepeat, ResManager.GetStrOrId("IDS_MENU_REPEAT_RESULT") },
                { TagItemType.RuleRecord, ResManager.GetStrOrId("IDS_TITLE_RULE_HISTORY") },
                { TagItemType.HistoryTrend, ResManager.GetStrOrId("IDS_MENU_HISTORY_TREND") },
                { TagItemType.ListViewMicroCheck, ResManager.GetStrOrId("IDS_TITLE_MICRO_CHECK") },
                { TagItemType.ListViewA1cReport, ResManager.GetStrOrId("IDS_HBA1C_RESULT") },
            };
        }

        /// <summary>
        /// Returns NoShow for an empty name or for one absent from both the report-use parameter
        /// list and the CRP-inclusive list, and Auto otherwise; it never returns Show.
        /// </summary>
        private SampleListPlateTabShowState IsListViewTabNeedShow(string paramName)
        {
            if (string.IsNullOrEmpty(paramName))
            {
                return SampleListPlateTabShowState.NoShow;
            }

            var supportParams = new List<string>();
            var reportParams = ClientServiceOP.Instance.ServerConfigService
                                       .GetDisplayParams(new[] { ParamUseType.RePort, ParamUseType.RePort }, new[] { CellSeriesType.None }, ItemType.Blood, TestType.BloodRoutine, InstrumentType.None);
            var crpParams = ClientServiceOP.Instance.ServerConfigService
                                .GetDisplayParamsIncludeCrp(new[] { ParamUseType.RePort, ParamUseType.RePort }, new[] { CellSeriesType.None }, ItemType.Blood);
            supportParams.AddRange(reportParams);
            supportParams.AddRange(crpParams);
            // List.Contains uses the default string comparison, so the match is exact and
            // case-sensitive.
            var isSupport = supportParams.Contains(paramName);
            if (!isSupport)
            {
                return SampleListPlateTabShowState.NoShow;
            }

            return SampleListPlateTabShowState.Auto;
        }

        /// <summary>
        /// Looks the tab up by name in the stored list-plate config for the condition's report
        /// types and returns its columns. It returns an empty list when the name is empty, the
        /// condition is null or the tab is absent.
        /// </summary>
        private List<string> GetListPlateTabDisplayCols(string tabName, SampleListPlateTabShowCondition condition)
        {
            if (string.IsNullOrEmpty(tabName) || null == condition)
            {
                return new List<string>();
            }

            var listPlateTab = PrepareListPlateDisplayTabSet(new ReportListViewConfigTarget(condition.ReportTypes)).FirstOrDefault(t => t.TabName == tabName);
            if (null != listPlateTab)
            {
                return listPlateTab.DisplayCols;
            }

            return new List<string>();
        }

        /// <summary>
        /// Returns Show when at least one reagent id relates to the condition's report types, and
        /// NoShow otherwise.
        /// </summary>
        private SampleListPlateTabShowState ReagentNeedShow(SampleListPlateTabShowCondition condition)
        {
            bool hasReagentVaule = GetSupportReagentIds(false, condition.ReportTypes).Length > 0;

            if (!hasReagentVaule)
            {
                return SampleListPlateTabShowState.NoShow;
            }

            return SampleListPlateTabShowState.Show;
        }

        /// <summary>
        /// Returns the previous state unchanged.
        /// </summary>
        private SampleListPlateTabShowState ListViewA1cReportParamNeedShow(SampleListPlateTabShowState lastState)
        {
            return lastState;
        }

        /// <summary>
        /// Intersect keeps the order of reportParams and drops duplicates, so display [a, b, c]
        /// with supported [c, a] gives [a, c]; if either list is null, the result is empty.
        /// </summary>
        private List<string> GetA1cReportParams()
        {
            var supportParams = ClientServiceOP.Instance.ServerConfigService.GetHbA1cReportParams();
            var reportParams = UIHelper.GetA1CDisplayParameters();

            var params1 = new List<string>();
            if (supportParams != null && reportParams != null)
            {
                params1 = reportParams.Intersect(supportParams).ToList();
            }

            return params1;
        }

        /// <summary>
        /// Returns distinct reagent ids for the report types, or an empty array when reportTypes or
        /// the server's result is null. Each reagent type must have an entry in ReagentIdsMap, or
        /// the indexer throws KeyNotFoundException.
        /// </summary>
        private string[] GetSupportReagentIds(bool isAllSupportReagents, List<ReportType> reportTypes)
        {
            if (null == reportTypes)
            {
                return new string[0];
            }

            var reagentTypes = ClientServiceOP.Instance.ServerConfigService.GetAllReagentTypesRelateToReportTypes(isAllSupportReagents, reportTypes.ToArray());
            if (null == reagentTypes)
            {
                return new string[0];
            }

            return reagentTypes.Select(r => DictionaryServiceOP.ReagentIdsMap[r]).Distinct().ToArray();
        }

        /// <summary>
        /// Logs the new fixed columns as display names joined with the localized comma.
        /// </summary>
        private void RecordFixedColumnConfigChange(List<string> newFixedDisplayCols)
        {
            string configChangeContent = string.Empty;
            var title = ResManager.GetStrOrId("IDS_LIST_FIX_COLUMN_SETTING");
            List<string> displayColNames = newFixedDisplayCols.Select(t => GetColDisplayName(t)).ToList();
            configChangeContent = string.Join(ResManager.GetStrOrId("IDS_COMMA"), displayColNames);

            ClientServiceOP.Instance.LogService.RecordUserOtherLog(title, configChangeContent);
        }

        /// <summary>
        /// Logs one entry per tab: the localized tab name, a localized colon, then the display
        /// names of its columns joined with the localized comma.
        /// </summary>
        private void RecordDisplayTabConfigChange(List<ListViewListPlateTabItem> newDisplayTabs)
        {
            string configChangeContent = string.Empty;
            var title = ResManager.GetStrOrId("IDS_LIST_PAGE_SET");

            var contentsPerTab = new List<string>();
            foreach (var newDisplayTab in newDisplayTabs)
            {
                contentsPerTab.Add(ResManager.GetStrOrId(newDisplayTab.TabName) + ResManager.GetStrOrId("IDS_COLON")
                                    + string.Join(ResManager.GetStrOrId("IDS_COMMA"), newDisplayTab.DisplayCols.Select(t => GetColDisplayName(t))));
            }

            // Entries are joined with new lines, so each tab appears on its own line in the logged
            // text.
            configChangeContent = string.Join(Environment.NewLine, contentsPerTab);

            ClientServiceOP.Instance.LogService.RecordUserOtherLog(title, configChangeContent);
        }
    }
}
