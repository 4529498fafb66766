/*
 * Keeps an in-memory tree of analyzers grouped under the category node each one yields, together
 * with the expanded groups, the selected analyzers and each analyzer's last polled net state. Init
 * loads the analyzers from the analyzer manager service and restores the expanded groups and
 * selection from AnalyzerNavigationConfig. It then trims both to what was loaded, starts a 3000 ms
 * poll and takes a first net state snapshot before subscribing to AnalyzerCfgModel. After that,
 * SubmitAnalyzerNode toggles expansion or selection, saves the config and raises an event. The
 * timer reports net state changes, and an AnalyzerChanged notification rebuilds the tree and
 * repairs the saved state again. Net states are written on the timer's thread, so they are read
 * and written under lockObj.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Quavito.Hematology.ConfigService;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient.ViewModel
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// Holds the analyzers grouped by instrument category, plus which groups are expanded and which
    /// analyzers are selected. Most public getters return clones, so callers cannot change the
    /// model's lists. lockObj guards the changes made through Init, the submit handlers,
    /// OnAnalyzerChanged and the net state poll.
    /// </summary>
    public class AnalyzerNavigationModel
    {
        /// <summary>
        /// Flattened tree for display: for each group in first-seen order, a clone of the group
        /// node followed by clones of its analyzers. A group with no analyzers is left out together
        /// with its header. For example, groups G1 {A, B} and G2 {C} give G1, A, B, G2, C.
        /// </summary>
        public List<AnalyzerNavigationNode> AllAnalyzerAndGroupNodes
        {
            get
            {
                List<AnalyzerNavigationNode> nodes = new List<AnalyzerNavigationNode>();
                foreach (AnalyzerNavigationNode group in sortInstrumentGroups)
                {
                    List<AnalyzerNavigationNode> analyzers = allAnalyzers[group];
                    if (analyzers.Count > 0)
                    {
                        nodes.Add(group.Clone() as AnalyzerNavigationNode);
                        nodes.AddRange(analyzers.Select<AnalyzerNavigationNode, AnalyzerNavigationNode>(t => t.Clone() as AnalyzerNavigationNode));
                    }
                }
                return nodes;
            }
        }
        /// <summary>
        /// Same walk as AllAnalyzerAndGroupNodes without the group headers, so the example there
        /// gives A, B, C. CorrentSelectAnalyzers relies on this order when it picks the first
        /// analyzer as the default selection.
        /// </summary>
        public List<AnalyzerNavigationNode> AllAnalyzerNodes
        {
            get
            {
                List<AnalyzerNavigationNode> nodes = new List<AnalyzerNavigationNode>();
                foreach (AnalyzerNavigationNode group in sortInstrumentGroups)
                {
                    List<AnalyzerNavigationNode> analyzers = allAnalyzers[group];
                    if (analyzers.Count > 0)
                    {
                        nodes.AddRange(analyzers.Select<AnalyzerNavigationNode, AnalyzerNavigationNode>(t => t.Clone() as AnalyzerNavigationNode));
                    }
                }
                return nodes;
            }
        }
        /// <summary>
        /// Clones of every group in first-seen order, including any group whose analyzer list is
        /// empty.
        /// </summary>
        public List<AnalyzerNavigationNode> InstrumentGroupNodes
        {
            get { return new List<AnalyzerNavigationNode>(sortInstrumentGroups.Select<AnalyzerNavigationNode, AnalyzerNavigationNode>(t => t.Clone() as AnalyzerNavigationNode)); }
        }
        /// <summary>
        /// Both directions clone, so after a get or set neither the caller's list nor the model's
        /// list can change the other; the setter is used when the config is read.
        /// </summary>
        public List<AnalyzerNavigationNode> ExtendInstrumentGroups
        {
            get { return extendInstrumentGroups.Select<AnalyzerNavigationNode, AnalyzerNavigationNode>(t => t.Clone() as AnalyzerNavigationNode).ToList(); }
            private set { extendInstrumentGroups = value.Select<AnalyzerNavigationNode, AnalyzerNavigationNode>(t => t.Clone() as AnalyzerNavigationNode).ToList(); }
        }
        /// <summary>
        /// Groups not in the expanded list, matched with AnalyzerNavigationNodeComparer; Except
        /// also drops duplicates. Unlike the neighbouring getters, the items are the model's own
        /// group nodes rather than clones.
        /// </summary>
        public List<AnalyzerNavigationNode> ShrinkInstrumentGroups
        {
            get { return sortInstrumentGroups.Except(extendInstrumentGroups, AnalyzerNavigationNodeComparer.Instance).ToList(); }
        }
        /// <summary>
        /// UpdateCfg uses the setter when reading the config and the getter when writing it back.
        /// </summary>
        public List<AnalyzerNavigationNode> SelectedAnalyzers
        {
            get { return selectedAnalyzers.Select<AnalyzerNavigationNode, AnalyzerNavigationNode>(t => t.Clone() as AnalyzerNavigationNode).ToList(); }
            set { selectedAnalyzers = value.Select<AnalyzerNavigationNode, AnalyzerNavigationNode>(t =>t.Clone() as AnalyzerNavigationNode).ToList(); }
        }
        /// <summary>
        /// Looks the node up with AnalyzerNavigationNodeComparer, so any node equal under it, such
        /// as a clone, finds the entry. An analyzer not yet seen by a poll, or any node after
        /// netStates was cleared, gives NetState.None.
        /// </summary>
        public NetState GetNetState(AnalyzerNavigationNode node)
        {
            lock (lockObj)
            {
                if (netStates.Keys.Contains(node, AnalyzerNavigationNodeComparer.Instance))
                {
                    return netStates[node];
                }
                else
                {
                    return NetState.None;
                }
            }
        }

        /// <summary>
        /// ExtendInstrumentGroupChanged carries ExtendInstrumentEventArgs, SelectedAnalyzersChanged
        /// and AnalyzersChanged carry AnalyzerNodeListEventArgs, and NetStateChanged carries
        /// NetChangeEventArgs. NetStateChanged is raised on the timer's thread; the others are
        /// raised on the thread of the call that caused the change.
        /// </summary>
        public event EventHandler ExtendInstrumentGroupChanged;
        public event EventHandler SelectedAnalyzersChanged;
        public event EventHandler NetStateChanged;
        public event EventHandler AnalyzersChanged;

        /// <summary>
        /// Resets the tree and net states, refills them from the service, then replaces the
        /// expanded groups and selection with the saved config before CorrentNavigateionData trims
        /// them. The repair must come after the config read because it has to see the restored
        /// lists. Init raises none of the model's events.
        /// </summary>
        public void Init()
        {
            lock (lockObj)
            {
                allAnalyzers.Clear();
                sortInstrumentGroups.Clear();
                netStates.Clear();
                List<AnalyzerNavigationNode> allAnalyzerNodes = CollectAllAnalyzers();
                foreach (AnalyzerNavigationNode node in allAnalyzerNodes)
                {
                    AddAnalyzer(node);
                }
                // Reading the config replaces extendInstrumentGroups and selectedAnalyzers
                // wholesale, so anything set before Init is lost.
                UpdateCfg(true);
                CorrentNavigateionData();
                StartNetStateCheck();
                // This first poll runs while Init still holds lockObj. Because netStates was just
                // cleared, it records every analyzer as a change, but the returned list is
                // dropped, so subscribers get no NetStateChanged for the starting states.
                UpdateNetState();
            }
            // Subscribing after the first load means OnAnalyzerChanged always compares against a
            // filled tree.
            BindEvents();
        }
        /// <summary>
        /// Both handlers get the same node and each ignores nodes of the other kind. A group node
        /// (type Type) only toggles expansion, an Instrument node only changes the selection, and
        /// other node types do nothing.
        /// </summary>
        public void SubmitAnalyzerNode(AnalyzerNavigationNode node)
        {
            UpdateExtendInstrumentGroupsBySubmit(node);
            UpdateSelectAnalyzerItemsBySubmit(node);
        }
        /// <summary>
        /// The timer is created once and reused, so a restart after StopNetStateCheck keeps a
        /// single Elapsed handler. System.Timers.Timer repeats by default and raises Elapsed on a
        /// thread pool thread, here every 3000 ms.
        /// </summary>
        public void StartNetStateCheck()
        {
            if (netTimer == null)
            {
                netTimer = new System.Timers.Timer();
                netTimer.Interval = timerInterval;
                netTimer.Elapsed += new ElapsedEventHandler(OnTimerTick);
            }
            netTimer.Start();
        }
        /// <summary>
        /// Does nothing if the poll was never started; the timer object is kept for a later
        /// restart.
        /// </summary>
        public void StopNetStateCheck()
        {
            if (netTimer == null)
            {
                return;
            }
            netTimer.Stop();
        }
        /// <summary>
        /// Takes the selection's identifiers under the lock and returns the first, or an empty
        /// string when nothing is selected. Distinct keeps first-occurrence order, so the result is
        /// the identifier of selectedAnalyzers[0].
        /// </summary>
        public string GetSelectedAnalyzerId()
        {
            List<string> ids = null;
            lock (lockObj)
            {
                if (selectedAnalyzers.Count > 0)
                {
                    ids = selectedAnalyzers.Select(c => c.AnalyzerIdentifier).Distinct().ToList();
                }
            }
            if (ids != null && ids.Count > 0)
            {
                return ids[0];
            }
            return String.Empty;
        }
        /// <summary>
        /// Only the first selected analyzer decides. Its stored type string is converted back
        /// through AnalyzerHelper; an empty selection or an empty string gives InstrumentType.None.
        /// </summary>
        public InstrumentType GetSelectedInstrumentType()
        {
            string type = string.Empty;
            lock(lockObj)
            {
                if (selectedAnalyzers.Count > 0)
                {
                    type = selectedAnalyzers[0].InstrummentType;
                }
            }
            if (type != string.Empty)
            {
                return AnalyzerHelper.GetInstrumentTypeFromStr(type);
            }
            return InstrumentType.None;
        }
        /// <summary>
        /// Returns the first selected analyzer's category, or InstrumentCategory.UnKnown when
        /// nothing is selected.
        /// </summary>
        public InstrumentCategory GetSelectedInstrumentCategory()
        {
            InstrumentCategory cate = InstrumentCategory.UnKnown;
            lock (lockObj)
            {
                if (selectedAnalyzers.Count > 0)
                {
                    cate = selectedAnalyzers[0].InstrumentCategory;
                }
            }
            return cate;
        }
        /// <summary>
        /// Queries the service on every call, and the list keeps the service's order. A null result
        /// gives an empty list, and analyzers without IVDs are skipped because Info2Node returns
        /// null for them.
        /// </summary>
        private static List<AnalyzerNavigationNode> CollectAllAnalyzers()
        {
            List<AnalyzerNavigationNode> nodes = new List<AnalyzerNavigationNode>();
            AnalyzerInfo[] analyzers = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
            if (analyzers == null)
            {
                return nodes;
            }
            AnalyzerNavigationNode tempNode;
            foreach (AnalyzerInfo analyzer in analyzers)
            {
                tempNode = Info2Node(analyzer);
                if (tempNode != null)
                {
                    nodes.Add(tempNode);
                }
            }
            return nodes;
        }
        /// <summary>
        /// Builds a node from the first IVD only. That IVD's instrument type is stored in the
        /// helper's string form and also yields the category; its name becomes the analyzer name.
        /// Returns null when there are no IVDs.
        /// </summary>
        private static AnalyzerNavigationNode Info2Node(AnalyzerInfo analyzer)
        {
            if (analyzer.IVDs.Count() <= 0)
            {
                return null;
            }
            return new AnalyzerNavigationNode
            {
                InstrummentType = AnalyzerHelper.GetStrFromInstrumentType(analyzer.IVDs[0].InstrumentType),
                AnalyzerName = analyzer.IVDs[0].Name,
                AnalyzerIdentifier = analyzer.Identifier,
                InstrumentCategory = (InstrumentCategory)AnalyzerHelper.GetInstrumentCategoryFromInstrumentType(analyzer.IVDs[0].InstrumentType)
            };

        }
        /// <summary>
        /// Repairs the selection against the loaded analyzers; callers hold lockObj. With no
        /// analyzers the selection is emptied. Otherwise selected nodes that no longer exist are
        /// dropped, and if none remain the first analyzer in group order is selected. Example:
        /// analyzers A, B with saved selection C gives removeItems C, then an empty selection, then
        /// A.
        /// </summary>
        private bool CorrentSelectAnalyzers()
        {
            bool hasChanged = false;
            List<AnalyzerNavigationNode> allAnalyzers = AllAnalyzerNodes;
            if (allAnalyzers.Count == 0)
            {
                if (selectedAnalyzers.Count > 0)
                {
                    hasChanged = true;
                    selectedAnalyzers.Clear();
                }
            }
            else
            {
                if (selectedAnalyzers.Count > 0)
                {
                    List<AnalyzerNavigationNode> removeItems = new List<AnalyzerNavigationNode>();
                    // removeItems starts as an empty list so the finally block can still read it
                    // if Except throws; the exception then propagates.
                    try
                    {
                        removeItems = selectedAnalyzers.Except(allAnalyzers, AnalyzerNavigationNodeComparer.Instance).ToList();
                    }
                    finally
                    {
                        if (removeItems.Count > 0)
                        {
                            hasChanged = true;
                            selectedAnalyzers = selectedAnalyzers.Except(removeItems, AnalyzerNavigationNodeComparer.Instance).ToList();
                        }
                    }
                }
                if (selectedAnalyzers.Count == 0)
                {
                    hasChanged = true;
                    selectedAnalyzers.Add(allAnalyzers[0].Clone() as AnalyzerNavigationNode);
                }
            }
            // The config is written only on a change, so a repair that finds nothing wrong leaves
            // the saved config untouched.
            if (hasChanged)
            {
                UpdateCfg(false);
            }
            return hasChanged;
        }
        /// <summary>
        /// Same repair for expanded groups: it drops groups that no longer exist, then makes sure
        /// the group of the first selected analyzer is expanded. It reads selectedAnalyzers, so it
        /// must run after CorrentSelectAnalyzers.
        /// </summary>
        private bool CorrentExtendInstrumentGroup()
        {
            bool hasChanged = false;
            if(sortInstrumentGroups.Count ==0)
            {
                if (extendInstrumentGroups.Count>0)
                {
                    hasChanged = true;
                    extendInstrumentGroups.Clear();
                }
            }
            else
            {
                if (extendInstrumentGroups.Count > 0)
                {
                    List<AnalyzerNavigationNode> removeItems = null;
                    try
                    {
                        removeItems = extendInstrumentGroups.Except(sortInstrumentGroups, AnalyzerNavigationNodeComparer.Instance).ToList();
                    }
                    finally
                    {
                        if (removeItems != null && removeItems.Count > 0)
                        {
                            hasChanged = true;
                            extendInstrumentGroups = extendInstrumentGroups.Except(removeItems, AnalyzerNavigationNodeComparer.Instance).ToList();
                        }
                    }
                }

                // Example: with selection A in group G1 and an empty expanded list, G1 is added
                // and the call counts as a change.
                if (selectedAnalyzers.Count > 0)
                {
                    AnalyzerNavigationNode selectedGroup = selectedAnalyzers[0].CloneInstrumentCategoryNode();
                    if (!extendInstrumentGroups.Contains(selectedGroup, AnalyzerNavigationNodeComparer.Instance))
                    {
                        hasChanged = true;
                        extendInstrumentGroups.Add(selectedGroup);
                    }
                }
            }
            if (hasChanged)
            {
                UpdateCfg(false);
            }
            return hasChanged;
        }
        /// <summary>
        /// Both repairs are stored in variables before they are combined, so the second always
        /// runs; a short-circuit OR would skip it whenever the first changed something. Returns
        /// true if either changed, and each repair may save the config on its own. Init and
        /// OnAnalyzerChanged ignore the result.
        /// </summary>
        private bool CorrentNavigateionData()
        {
            bool selectedHasChanged = CorrentSelectAnalyzers();
            bool extendChanged = CorrentExtendInstrumentGroup();

            if (!selectedHasChanged)
            {
                return extendChanged;
            }
            return true;
        }
        /// <summary>
        /// Files a clone of the node under its category node and creates the group's list the first
        /// time that category appears. sortInstrumentGroups therefore keeps groups in the order
        /// their first analyzer arrives. A null node is ignored; callers hold lockObj.
        /// </summary>
        private void AddAnalyzer(AnalyzerNavigationNode node)
        {
            if (node == null)
            {
                return;
            }
            AnalyzerNavigationNode parent = node.CloneInstrumentCategoryNode();
            if (allAnalyzers.Keys.Contains(parent, AnalyzerNavigationNodeComparer.Instance))
            {
                allAnalyzers[parent].Add(node.Clone() as AnalyzerNavigationNode);
            }
            else
            {
                allAnalyzers.Add(parent, new List<AnalyzerNavigationNode> { node.Clone() as AnalyzerNavigationNode });
            }
            if (!sortInstrumentGroups.Contains(parent, AnalyzerNavigationNodeComparer.Instance))
            {
                sortInstrumentGroups.Add(parent);
            }
        }
        /// <summary>
        /// Compares one analyzer's first-IVD net state with the stored value. It returns the pair
        /// only when the analyzer is new or its state differs; unchanged, null or IVD-less input
        /// gives null. The caller holds lockObj.
        /// </summary>
        private KeyValuePair<AnalyzerNavigationNode, NetState>? UpdateNetState(AnalyzerInfo analayzerInfo)
        {
            if (analayzerInfo != null && analayzerInfo.IVDs.Count()> 0)
            {
                AnalyzerNavigationNode analyzer = Info2Node(analayzerInfo);
                if (netStates.Keys.Contains(analyzer, AnalyzerNavigationNodeComparer.Instance))
                {
                    if (netStates[analyzer] != analayzerInfo.IVDs[0].NetState)
                    {
                        netStates[analyzer] = analayzerInfo.IVDs[0].NetState;
                        return new KeyValuePair<AnalyzerNavigationNode, NetState>(analyzer, analayzerInfo.IVDs[0].NetState);
                    }
                }
                else
                {
                    netStates[analyzer] = analayzerInfo.IVDs[0].NetState;
                    return new KeyValuePair<AnalyzerNavigationNode, NetState>(analyzer, analayzerInfo.IVDs[0].NetState);
                }
            }
            return null;
        }
        /// <summary>
        /// Calls the service once per poll; the states are updated under lockObj, which a timer
        /// poll does not hold during the call.
        /// Entries for analyzers that disappear are not removed here; only Init and
        /// OnAnalyzerChanged clear netStates.
        /// </summary>
        private List<KeyValuePair<AnalyzerNavigationNode, NetState>> UpdateNetState()
        {
            List<KeyValuePair<AnalyzerNavigationNode, NetState>> netChanges = new List<KeyValuePair<AnalyzerNavigationNode, NetState>>();
            AnalyzerInfo[] analayzerInfos = ClientServiceOP.Instance.AnalyzerManagerService.GetAnalyzers();
            if (analayzerInfos != null)
            {
                KeyValuePair<AnalyzerNavigationNode, NetState>? temp;
                lock (lockObj)
                {
                    foreach (AnalyzerInfo analyzer in analayzerInfos)
                    {
                        temp = UpdateNetState(analyzer);
                        if (temp.HasValue)
                        {
                            netChanges.Add(temp.Value);
                        }
                    }
                }
            }
            return netChanges;
        }
        /// <summary>
        /// Toggles the submitted group: an already expanded category node is collapsed with args
        /// false, otherwise it is expanded with true. The config is saved inside the lock, and the
        /// event is raised after the lock is released, carrying the submitted node rather than the
        /// category clone.
        /// </summary>
        private void UpdateExtendInstrumentGroupsBySubmit(AnalyzerNavigationNode node)
        {
            if (node.NodeType != instrumentGroupType)
            {
                return;
            }
            ExtendInstrumentEventArgs args;
            AnalyzerNavigationNode group;
            lock (lockObj)
            {
                group = node.CloneInstrumentCategoryNode();
                if (extendInstrumentGroups.Contains(group, AnalyzerNavigationNodeComparer.Instance))
                {
                    extendInstrumentGroups.Remove(group);
                    args = new ExtendInstrumentEventArgs(node, false);
                }
                else
                {
                    extendInstrumentGroups.Add(group);
                    args = new ExtendInstrumentEventArgs(node, true);
                }
                UpdateCfg(false);
            }
            if (ExtendInstrumentGroupChanged != null)
            {
                ExtendInstrumentGroupChanged(this, args);
            }
        }
        /// <summary>
        /// supportMultSelectSwitch picks the selection rule; when it is false, every click that
        /// reaches the single path leaves exactly one analyzer selected.
        /// </summary>
        private void UpdateSelectAnalyzerItemsBySubmit(AnalyzerNavigationNode node)
        {
            if(supportMultSelectSwitch)
            {
                UpdateSelectAnalyzerItemsBySubmit_Mult(node);
            }
            else
            {
                UpdateSelectAnalyzerItemsBySubmit_Single(node);
            }
        }
        /// <summary>
        /// Multi-select keeps all selected analyzers of one instrument type string. A click on
        /// another analyzer of that type adds it, a click on a selected one removes it unless it is
        /// the last, and a click on a different type replaces the whole selection. Example:
        /// selection A (type X) plus click B (type X) gives A, B; then click C (type Y) gives
        /// removeItems A, B and selection C.
        /// </summary>
        private void UpdateSelectAnalyzerItemsBySubmit_Mult(AnalyzerNavigationNode node)
        {
            if (node.NodeType != AnalyzerNavigationNode.AnalyzerNodeType.Instrument)
            {
                return;
            }
            AnalyzerNodeListEventArgs args = new AnalyzerNodeListEventArgs();
            List<AnalyzerNavigationNode> addItems = new List<AnalyzerNavigationNode>();
            List<AnalyzerNavigationNode> removeItems = new List<AnalyzerNavigationNode>();
            lock (lockObj)
            {
                if (selectedAnalyzers.Count() == 0)
                {
                    addItems.Add(node.Clone() as AnalyzerNavigationNode);
                    selectedAnalyzers.Add(node.Clone() as AnalyzerNavigationNode);
                }
                else if (node.InstrummentType == selectedAnalyzers[0].InstrummentType)
                {
                    if (!selectedAnalyzers.Contains(node, AnalyzerNavigationNodeComparer.Instance))
                    {
                        addItems.Add(node.Clone() as AnalyzerNavigationNode);
                        selectedAnalyzers.Add(node.Clone() as AnalyzerNavigationNode);
                    }
                    else
                    {
                        // The last selected analyzer is kept; the event still fires with both
                        // lists empty, and the config is still written.
                        if (selectedAnalyzers.Count > 1)
                        {
                            removeItems.Add(node.Clone() as AnalyzerNavigationNode);
                            selectedAnalyzers.Remove(node);
                        }
                    }
                }
                else
                {
                    removeItems.AddRange(selectedAnalyzers);
                    addItems.Add(node.Clone() as AnalyzerNavigationNode);
                    selectedAnalyzers.Clear();
                    selectedAnalyzers.Add(node.Clone() as AnalyzerNavigationNode);
                }
                args = new AnalyzerNodeListEventArgs(addItems, removeItems);
                UpdateCfg(false);
            }
            if (SelectedAnalyzersChanged != null)
            {
                SelectedAnalyzersChanged(this, args);
            }
        }
        /// <summary>
        /// Single-select: a click leaves only the clicked analyzer selected. If it already is the
        /// sole selection, the method returns before the config write and the event. If it was one
        /// of several, the others become removeItems and addItems stays empty. Example: selection
        /// A, click B gives removeItems A and addItems B.
        /// </summary>
        private void UpdateSelectAnalyzerItemsBySubmit_Single(AnalyzerNavigationNode node)
        {
            if(node.NodeType!= AnalyzerNavigationNode.AnalyzerNodeType.Instrument)
            {
                return;
            }
            AnalyzerNodeListEventArgs args = new AnalyzerNodeListEventArgs();
            List<AnalyzerNavigationNode> addItems = new List<AnalyzerNavigationNode>();
            List<AnalyzerNavigationNode> removeItems = new List<AnalyzerNavigationNode>();
            List<AnalyzerNavigationNode> temp;
            lock (lockObj)
            {
                if (selectedAnalyzers.Count()==0)
                {
                    addItems.Add(node.Clone() as AnalyzerNavigationNode);
                    selectedAnalyzers.Add(node.Clone() as AnalyzerNavigationNode);
                }
                else if (selectedAnalyzers.Contains(node, AnalyzerNavigationNodeComparer.Instance))
                {
                    if (selectedAnalyzers.Count > 1)
                    {
                        temp = selectedAnalyzers;
                        selectedAnalyzers = new List<AnalyzerNavigationNode>();
                        selectedAnalyzers.Add(node.Clone() as AnalyzerNavigationNode);
                        removeItems.AddRange(temp.Except(selectedAnalyzers));
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    removeItems.AddRange(selectedAnalyzers);
                    addItems.Add(node.Clone() as AnalyzerNavigationNode);
                    selectedAnalyzers.Clear();
                    selectedAnalyzers.Add(node.Clone() as AnalyzerNavigationNode);
                }
                args = new AnalyzerNodeListEventArgs(addItems, removeItems);
                UpdateCfg(false);
            }
            if (SelectedAnalyzersChanged != null)
            {
                SelectedAnalyzersChanged(this, args);
            }
        }
        /// <summary>
        /// Subscribes to AnalyzerCfgModel, whose AnalyzerChanged notification triggers
        /// OnAnalyzerChanged's reload.
        /// </summary>
        private void BindEvents()
        {
            AnalyzerCfgModel.Instance.AnalyzerChanged += new EventHandler(OnAnalyzerChanged);
        }
        /// <summary>
        /// Delegates built from the same instance method compare equal, so this removes the handler
        /// added in BindEvents.
        /// </summary>
        private void UnbindEvents()
        {
            AnalyzerCfgModel.Instance.AnalyzerChanged-= new EventHandler(OnAnalyzerChanged);
        }
        /// <summary>
        /// true replaces the expanded groups and selection with the saved nodes, cloned by the
        /// property setters; false writes clones of the current lists back. Every change path calls
        /// it with false while holding lockObj.
        /// </summary>
        private void UpdateCfg(bool hasFromCfg)
        {
            if (hasFromCfg)
            {
                AnalyzerNavigationConfig config = ConfigProvider.ReadConfig<AnalyzerNavigationConfig>();
                ExtendInstrumentGroups = config.ExtendInstrumentNodes;
                SelectedAnalyzers = config.SelectedAnalyzerNodes;
            }
            else
            {
                new AnalyzerNavigationConfig
                {
                    ExtendInstrumentNodes = ExtendInstrumentGroups,
                    SelectedAnalyzerNodes = SelectedAnalyzers
                }.UpdateConfig(false);
            }
        }
        /// <summary>
        /// Runs on the timer's thread. The service call happens without the lock, and
        /// NetStateChanged is raised only when at least one analyzer's state changed since the
        /// previous poll.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            List<KeyValuePair<AnalyzerNavigationNode, NetState>> netChanged = UpdateNetState();
            if (netChanged.Count > 0)
            {
                NetChangeEventArgs args = new NetChangeEventArgs(netChanged);
                if (NetStateChanged != null)
                {
                    NetStateChanged(this, args);
                }
            }
        }
        /// <summary>
        /// Rebuilds the tree when the service's analyzer list no longer matches the current one.
        /// The service is queried before taking the lock, and the comparison runs on a snapshot of
        /// clones taken under it.
        /// </summary>
        private void OnAnalyzerChanged(object sender, EventArgs e)
        {
            List<AnalyzerNavigationNode> nodes = CollectAllAnalyzers();
            List<AnalyzerNavigationNode> selectedAnalyzersTemp = new List<AnalyzerNavigationNode>();
            lock(lockObj)
            {
                selectedAnalyzersTemp = AllAnalyzerNodes;
            }

            // The flag stays true only when both lists have the same count and every pair at the
            // same position compares equal with ==; only then is the rebuild skipped. Pairs are
            // matched by position, service order against group order, so the same analyzers in
            // another order count as a change. Two empty lists skip the loop and leave the flag
            // true.
            bool allAanalyzerAndGroupsUneqal = true;
            if (nodes.Count == selectedAnalyzersTemp.Count)
            {
                for (int idx = 0; idx < nodes.Count; idx++ )
                {
                    if (nodes[idx] != selectedAnalyzersTemp[idx])
                    {
                        allAanalyzerAndGroupsUneqal = false;
                        break;
                    }
                }
            }
            else
            {
                allAanalyzerAndGroupsUneqal = false;
            }
            if (allAanalyzerAndGroupsUneqal)
            {
                return;
            }

            // Clearing netStates here makes the next poll record every analyzer again, so the
            // following NetStateChanged lists all of their states.
            lock (lockObj)
            {
                allAnalyzers.Clear();
                sortInstrumentGroups.Clear();
                netStates.Clear();
                foreach (AnalyzerNavigationNode node in nodes)
                {
                    AddAnalyzer(node);
                }
                CorrentNavigateionData();
            }
            // The first list is the repaired selection, and the second holds every collected
            // analyzer that is not selected, matched with AnalyzerNavigationNodeComparer.
            if (AnalyzersChanged != null)
            {
                List<AnalyzerNavigationNode> removeItems = nodes.Except(selectedAnalyzers, AnalyzerNavigationNodeComparer.Instance).ToList();
                AnalyzersChanged(this, new AnalyzerNodeListEventArgs(selectedAnalyzers, removeItems));
            }
        }

        /// <summary>
        /// Group nodes in first-seen order; this list, not the dictionary, sets the display order.
        /// </summary>
        private List<AnalyzerNavigationNode> sortInstrumentGroups = new List<AnalyzerNavigationNode>();
        /// <summary>
        /// Node type that marks a group node; only nodes of this type toggle expansion.
        /// </summary>
        private readonly AnalyzerNavigationNode.AnalyzerNodeType instrumentGroupType = AnalyzerNavigationNode.AnalyzerNodeType.Type;
        /// <summary>
        /// Analyzer clones per group, keyed with AnalyzerNavigationNodeComparer so a fresh category
        /// clone finds its existing group.
        /// </summary>
        private Dictionary<AnalyzerNavigationNode, List<AnalyzerNavigationNode>> allAnalyzers = new Dictionary<AnalyzerNavigationNode, List<AnalyzerNavigationNode>>(AnalyzerNavigationNodeComparer.Instance);
        /// <summary>
        /// Last polled net state per analyzer, filled by UpdateNetState and emptied by Init and
        /// OnAnalyzerChanged.
        /// </summary>
        private Dictionary<AnalyzerNavigationNode, NetState> netStates = new Dictionary<AnalyzerNavigationNode, NetState>(AnalyzerNavigationNodeComparer.Instance);
        private List<AnalyzerNavigationNode> extendInstrumentGroups = new List<AnalyzerNavigationNode>();
        /// <summary>
        /// Selected analyzers; the first entry decides the reported identifier, type and category
        /// and which group is kept expanded.
        /// </summary>
        private List<AnalyzerNavigationNode> selectedAnalyzers = new List<AnalyzerNavigationNode>();
        private readonly object lockObj = new object();
        /// <summary>
        /// Null until the first StartNetStateCheck creates it.
        /// </summary>
        System.Timers.Timer netTimer;
        private bool supportMultSelectSwitch;//支持分析仪多选开关,目前默认单选，因为支持多选需要临床连通性组件也支持多选，否则会导致反复询问问题。
        /// <summary>
        /// Poll period in milliseconds.
        /// </summary>
        private readonly int timerInterval = 3000;
    }
}
