/*
 * Keeps a specialist's route graph, prompt graph, revision, edit lock and run statistics behind a
 * monitor on the instance, and runs a graph one rule at a time for a caller that evaluates the
 * rules. Edits go Lock, then Upgrade or UpdatePrompt, then Unlock, and each edited graph must pass
 * CheckGraphValid first; Begin refuses to run while locked. A run is a growing step list in a
 * RuleStepCursor: Begin seeds the start node's entry steps, the caller takes each rule from
 * GetsRule and feeds its result to Next, and a static table sends each step type to its executor.
 * Finished step lists go to GetRuleModelDetails.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CoreDomains
{
    /// <summary> 职能。</summary>
    internal class Specialist : EntityObjectRoot<string>, ISpecialist, IRuleCheckNavigator
    {
        /// <summary>
        /// Backing delegate for RuleGraphAbsoluteStatChanged; AddStat, ClearStat and Upgrade raise
        /// it.
        /// </summary>
        EventHandler tempHandler;

        /// <summary>
        /// Backing delegate for RuleRouteGraphUpgraded; only Upgrade raises it, after the stat
        /// event.
        /// </summary>
        EventHandler uptHandler;

        /// <summary>
        /// Explicit accessors keep subscription off the instance monitor: handlers are combined
        /// into tempHandler with a compare-and-swap loop instead of lock(this).
        /// </summary>
        public event EventHandler RuleGraphAbsoluteStatChanged
        {
            add
            {
                // The current list is read once; each pass builds a new combined delegate from
                // that snapshot and publishes it only if the field still holds the snapshot.
                var handler = tempHandler;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    var newHandler = (EventHandler)Delegate.Combine(comparand, value);
                    // CompareExchange returns the value it found in the field. If another thread
                    // changed tempHandler in the meantime, that value differs from comparand and
                    // the loop retries from it, so no concurrent add or remove is lost.
                    handler = Interlocked.CompareExchange(ref tempHandler, newHandler, comparand);
                }
                while (handler != comparand);
            }
            remove
            {
                // Same compare-and-swap pattern as add, using Delegate.Remove; removing a handler
                // that is not subscribed leaves the list as it was and the loop ends on its first
                // pass.
                var handler = tempHandler;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    var newHandler = (EventHandler)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange(ref tempHandler, newHandler, comparand);
                }
                while (handler != comparand);
            }
        }

        /// <summary>
        /// Same lock-free accessor pattern as RuleGraphAbsoluteStatChanged, applied to uptHandler.
        /// </summary>
        public event EventHandler RuleRouteGraphUpgraded
        {
            add
            {
                var handler = uptHandler;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    var newHandler = (EventHandler)Delegate.Combine(comparand, value);
                    handler = Interlocked.CompareExchange(ref uptHandler, newHandler, comparand);
                }
                while (handler != comparand);
            }
            remove
            {
                var handler = uptHandler;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    var newHandler = (EventHandler)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange(ref uptHandler, newHandler, comparand);
                }
                while (handler != comparand);
            }
        }

        /// <summary>
        /// Run statistics. Upgrade and ClearStat replace this with a fresh object, and AddStat adds
        /// routes into it under the instance lock.
        /// </summary>
        RuleGraphAbsoluteStat graphAbsoluteStat = new RuleGraphAbsoluteStat();

        public Specialist(string srcIdentifier)
            : base(srcIdentifier)
        {
            #region Require.
            // The base constructor has already received srcIdentifier when this check runs; null
            // and empty are both rejected with ArgumentNullException.
            if (string.IsNullOrEmpty(srcIdentifier))
            {
                throw new ArgumentNullException("srcIdentifier");
            }
            #endregion
        }

        /// <summary>
        /// The Internal properties read and write their fields directly under the lock. They do no
        /// validation, cloning, lock-state check or event raising, unlike Upgrade and UpdatePrompt.
        /// </summary>
        public int GraphRevisionInternal
        {
            get
            {
                lock (this)
                {
                    return graphRevision;
                }
            }

            set
            {
                lock (this)
                {
                    graphRevision = value;
                }
            }
        }

        /// <summary>
        /// Hands out and stores the live graph reference, so a caller holding it shares the object
        /// with this instance; RouteGraph returns a clone instead.
        /// </summary>
        public RuleRouteGraph GraphInternal
        {
            get
            {
                lock (this)
                {
                    return graph;
                }
            }

            set
            {
                lock (this)
                {
                    graph = value;
                }
            }
        }

        /// <summary>
        /// Same as GraphInternal, for the prompt graph that Begin copies for
        /// NavigatorCursorType.SpecialistPrompt runs.
        /// </summary>
        public RuleRouteGraph PromptGraphInternal
        {
            get
            {
                lock (this)
                {
                    return promptGraph;
                }
            }

            set
            {
                lock (this)
                {
                    promptGraph = value;
                }
            }
        }

        /// <summary>
        /// Writes isLocked directly, without the test-and-set rules of Lock and Unlock.
        /// </summary>
        public bool IsLockedInternal
        {
            get
            {
                lock (this)
                {
                    return isLocked;
                }
            }

            set
            {
                lock (this)
                {
                    isLocked = value;
                }
            }
        }

        /// <summary>
        /// Both directions clone, so neither the returned value nor the assigned one is shared with
        /// the statistics object that AddStat mutates.
        /// </summary>
        public RuleGraphAbsoluteStat GraphAbsoluteStat
        {
            get
            {
                lock (this)
                {
                    return (RuleGraphAbsoluteStat)(this.graphAbsoluteStat.Clone());
                }
            }

            set
            {
                lock (this)
                {
                    this.graphAbsoluteStat = ((RuleGraphAbsoluteStat)value.Clone());
                }
            }
        }

        /// <summary>
        /// Same value as Identifier, which the constructor requires to be non-empty.
        /// </summary>
        public string SpecialistID
        {
            get
            {
                return Identifier;
            }
        }

        public SpecialistUsage Usage
        {
            get
            {
                lock (this)
                {
                    return usage;
                }
            }

            set
            {
                lock (this)
                {
                    usage = value;
                }
            }
        }

        SpecialistUsage usage;

        /// <summary>
        /// Starts at 0 and goes up by one on each successful Upgrade, unless it is overwritten
        /// through GraphRevisionInternal; UpdatePrompt leaves it unchanged.
        /// </summary>
        public int RouteGraphRevision
        {
            get
            {
                lock (this)
                {
                    return graphRevision;
                }
            }
        }

        int graphRevision;

        /// <summary>
        /// Read straight from the live graph without cloning, since only the string leaves this
        /// instance.
        /// </summary>
        public string RouteGraphStartNodeID
        {
            get
            {
                lock (this)
                {
                    return graph.StartNodeID;
                }
            }
        }

        /// <summary>
        /// Returns a clone so that callers cannot alter the graph a later Begin will copy.
        /// </summary>
        public RuleRouteGraph RouteGraph
        {
            get
            {
                lock (this)
                {
                    return (RuleRouteGraph)(graph.Clone());
                }
            }
        }

        RuleRouteGraph graph;

        /// <summary>
        /// Cloned as with RouteGraph; this is the graph Begin copies for SpecialistPrompt runs.
        /// </summary>
        public RuleRouteGraph PromptGraph
        {
            get
            {
                lock (this)
                {
                    return (RuleRouteGraph)(promptGraph.Clone());
                }
            }
        }

        RuleRouteGraph promptGraph;

        /// <summary>
        /// True between a successful Lock and the next successful Unlock. While it is true, Begin
        /// throws, and Upgrade and UpdatePrompt are allowed.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                lock (this)
                {
                    return isLocked;
                }
            }
        }

        bool isLocked;

        /// <summary>
        /// Checks the structural rules every stored or run graph must meet. The checks run in a
        /// fixed order and stop at the first failure, and later checks rely on earlier ones: both
        /// loop checks index dictionaries by IDs that must already be known to exist and be unique.
        /// Flags for checks that were never reached keep their false default, and the failure log
        /// shows them that way.
        /// </summary>
        public static bool CheckGraphValid(RuleRouteGraph graph)
        {
            #region Require.

            if (graph == null)
            {
                throw new ArgumentNullException("graph");
            }

            #endregion

            // Declared outside the try so that the finally block can log every intermediate flag.
            var startNodeID = string.Empty;

            var isStartNodeIDValid = false;
            var containsInvalidNodeID = false;
            var isNodeIDDistinct = false;
            var containsEmptyStatementNode = false;
            var containsInvalidStatementNode = false;
            var containsInvalidLinkNode = false;
            var checkNodeLoopRes = false;
            var containsInvalidStatementID = false;
            var isStatementIDDistinct = false;
            var isStatementHasRelation = false;
            var containsInvalidRelation = false;
            var checkStatementLoopRes = false;
            var containsInvalidRuleID = false;
            var isRuleIdDistinct = false;
            var isSuccess = false;

            try
            {
                // 获取节点结点列表。
                var nodes = graph.Nodes;
                // 获取语句列表。
                var statementCollection = graph.Statements;

                // 起始节点非空，且存在于节点列表中。
                startNodeID = graph.StartNodeID;
                // Exactly one node must carry the start ID, so a start ID shared by two nodes
                // fails here, before the duplicate-ID check.
                isStartNodeIDValid = !string.IsNullOrEmpty(startNodeID) && 1 == nodes.Count(n => n.ID == startNodeID);
                if (!isStartNodeIDValid)
                {
                    return false;
                }

                // 所有可包含的节点ID，不为null且能对应到节点。
                var allnodeIDs = nodes.Select(n => n.ID);
                // Duplicates are found by comparing the distinct count with the full count: IDs A,
                // B, A give 2 against 3.
                containsInvalidNodeID = allnodeIDs.Any(id => string.IsNullOrEmpty(id));
                isNodeIDDistinct = allnodeIDs.Distinct().Count() == nodes.Count;
                if (containsInvalidNodeID || (!isNodeIDDistinct))
                {
                    return false;
                }

                // 没有子语句的节点。
                containsEmptyStatementNode = nodes.Any(n => n.Entries.Count <= 0);
                // 包含无效语句的节点。
                var nodeStatementIDs = nodes.SelectMany(n => n.Entries.Select(e => e.RootStatementID));
                // Every node needs at least one entry, and each entry's root statement ID must
                // name an existing statement, because GenerateNodeRuleSteps looks up the root
                // statement when a node is entered.
                containsInvalidStatementNode = nodeStatementIDs.Any(rs => !statementCollection.Statements.Any(s => s.ID == rs));
                if (containsEmptyStatementNode || containsInvalidStatementNode)
                {
                    return false;
                }

                // 不包含无效节点id的连接列表。
                var nodeNextLinkNodeIDs = nodes.SelectMany(n => n.NextNodeIDS.Values).Where(id => !string.IsNullOrEmpty(id)).Distinct();
                // An empty next-node ID is allowed and ends the run after that node. Any non-empty
                // one must name a node, otherwise CheckNodeLoop would index its degree table with
                // an unknown key.
                containsInvalidLinkNode = nodeNextLinkNodeIDs.Any(id => !allnodeIDs.Contains(id));
                if (containsInvalidLinkNode)
                {
                    return false;
                }

                // 节点间不成环。
                checkNodeLoopRes = CheckNodeLoop(nodes);
                // CheckNodeLoop returns true for an acyclic node graph, so false here means a
                // cycle.
                if (!checkNodeLoopRes)
                {
                    return false;
                }

                // 可以被使用的语句，不为null，且能对应到语句。
                var allStatementIDs = statementCollection.Statements.Select(s => s.ID);
                // Statement IDs must be non-empty and unique, because every later lookup takes the
                // first statement whose ID matches.
                containsInvalidStatementID = allStatementIDs.Any(id => string.IsNullOrEmpty(id));
                isStatementIDDistinct = allStatementIDs.Distinct().Count() == statementCollection.Statements.Count;
                if (containsInvalidStatementID || (!isStatementIDDistinct))
                {
                    return false;
                }

                // 语句都绑定到关系上了。
                isStatementHasRelation = CollectionAdditory.UniqueCollectionEquals(allStatementIDs.Distinct(), statementCollection.Relations.Select(r => r.StatementID).Distinct());
                // 不包含无效关系。
                containsInvalidRelation = statementCollection.Relations.Any(r => !IsStatementRelationValid(r, graph));
                // The distinct statement IDs are compared with the distinct relation owner IDs
                // through UniqueCollectionEquals, and every relation must pass
                // IsStatementRelationValid. As a result, a simple statement's relations name
                // existing rules and a compound statement's relations name existing children.
                if (!isStatementHasRelation || containsInvalidRelation)
                {
                    return false;
                }

                // 语句间不成环。
                checkStatementLoopRes = CheckStatementLoop(statementCollection);
                // Runs only after the relations are validated, since CheckStatementLoop indexes
                // its degree table by child IDs.
                if (!checkStatementLoopRes)
                {
                    return false;
                }

                // 可以被使用的规则，不为null，且能对应到规则。
                var allRuleIDs = graph.Rules.Rules.Select(r => r.ID);
                // Rule IDs are checked last. IsStatementRelationValid has already matched
                // relations to rules with Any; this step adds that rule IDs are non-empty and
                // unique, which SimpleStatementRuleFetcher later demands by throwing unless
                // exactly one rule matches.
                containsInvalidRuleID = allRuleIDs.Any(id => string.IsNullOrEmpty(id));
                isRuleIdDistinct = allRuleIDs.Distinct().Count() == graph.Rules.Rules.Count;
                if (containsInvalidRuleID || (!isRuleIdDistinct))
                {
                    return false;
                }

                isSuccess = true;
                return true;
            }
            finally
            {
                // Runs on every return path, including each early false, and logs only when the
                // graph was rejected. An exception thrown inside also leaves isSuccess false, so
                // it is logged before it propagates.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "Specialist.CheckGraphValid:fail, graph is {0}, startNodeID is {1}, isStartNodeIDValid is {2}, containsInvalidNodeID is {3}, isNodeIDDistinct is {4}, containsEmptyStatementNode is {5}, containsInvalidStatementNode is {6}, containsInvalidLinkNode is {7}, checkNodeLoopRes is {8}, containsInvalidStatementID is {9}, isStatementIDDistinct is {10}, isStatementHasRelation is {11}, containsInvalidRelation is {12}, checkStatementLoopRes is {13}, containsInvalidRuleID is {14}, isRuleIdDistinct is {15}, isSuccess is {16}.",
                    graph,
                    startNodeID,
                    isStartNodeIDValid,
                    containsInvalidNodeID,
                    isNodeIDDistinct,
                    containsEmptyStatementNode,
                    containsInvalidStatementNode,
                    containsInvalidLinkNode,
                    checkNodeLoopRes,
                    containsInvalidStatementID,
                    isStatementIDDistinct,
                    isStatementHasRelation,
                    containsInvalidRelation,
                    checkStatementLoopRes,
                    containsInvalidRuleID,
                    isRuleIdDistinct,
                    isSuccess);
            }
        }

        public override string ToString()
        {
            // Usage is read through its property, so ToString takes the instance lock.
            return string.Format(
                CultureInfo.CurrentCulture,
                "Specialist(Identifier={0}, Usage={1})",
                Identifier,
                Usage);
        }

        /// <summary>
        /// Adds one finished route to the statistics under the lock, then raises
        /// RuleGraphAbsoluteStatChanged outside it. A null route adds nothing, but the event is
        /// still raised.
        /// </summary>
        public void AddStat(HistoryRoute route)
        {
            var tempHandler = default(EventHandler);
            try
            {
                lock (this)
                {
                    if (route != null
                        && graphAbsoluteStat != null)
                    {
                        graphAbsoluteStat.Add(route);
                    }
                }
                // The field is copied to a local once, so the list that is raised and the value
                // that is logged are the same snapshot even if subscriptions change concurrently.
                tempHandler = this.tempHandler;
                DelegateHelper.RaiseEvent(tempHandler, this);
            }
            finally
            {
                // Logs when no one was subscribed at the time of raising.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    tempHandler == null,
                    "Specialist.AddStat tempHandler is {0}",
                    tempHandler);
            }
        }

        /// <summary>
        /// Test-and-set under the monitor. The first caller gets true and any later call gets false
        /// until Unlock succeeds, so two editors cannot hold the lock together.
        /// </summary>
        public bool Lock()
        {
            var isCurrentLocked = false;
            var isSuccess = false;

            try
            {
                lock (this)
                {
                    isCurrentLocked = isLocked;
                    if (!isCurrentLocked)
                    {
                        isLocked = true;
                        isSuccess = true;
                        return true;
                    }
                    return false;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "Specialist.Lock:fail, isCurrentLocked is {0}, isSuccess is {1}.",
                    isCurrentLocked,
                    isSuccess);
            }
        }

        /// <summary>
        /// Mirror of Lock: it succeeds only when the specialist is currently locked. Unlocking an
        /// unlocked specialist returns false and is logged.
        /// </summary>
        public bool Unlock()
        {
            var isCurrentLocked = false;
            var isSuccess = false;

            try
            {
                lock (this)
                {
                    isCurrentLocked = isLocked;
                    if (isCurrentLocked)
                    {
                        isLocked = false;
                        isSuccess = true;
                        return true;
                    }
                    return false;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "Specialist.Unlock:fail, isCurrentLocked is {0}, isSuccess is {1}.",
                    isCurrentLocked,
                    isSuccess);
            }
        }

        /// <summary>
        /// Replaces the route graph. The caller must hold the edit lock through Lock. The method
        /// returns false and changes nothing when the new graph fails CheckGraphValid or the
        /// specialist is not locked.
        /// </summary>
        public bool Upgrade(RuleRouteGraph newGraph)
        {
            #region Require.

            if (newGraph == null)
            {
                throw new ArgumentNullException("newGraph");
            }

            #endregion

            var tempHandler = default(EventHandler);
            var tempAppHandler = default(EventHandler);
            var isNewGraphValid = false;
            var isCurrentLocked = false;
            var currentGraphRevision = 0;
            var isSuccess = false;

            try
            {
                // Validation runs before the monitor is taken, on the caller's object; only the
                // clone made below is stored.
                isNewGraphValid = CheckGraphValid(newGraph);
                if (!isNewGraphValid)
                {
                    return false;
                }

                lock (this)
                {
                    isCurrentLocked = isLocked;
                    // Captured before the increment, so the failure log reports the revision that
                    // was current.
                    currentGraphRevision = graphRevision;
                    if (!(isCurrentLocked))
                    {
                        return false;
                    }
                    // Old statistics describe the old graph, so they are replaced, a private clone
                    // is stored and the revision is incremented in one locked block. Readers
                    // taking the lock see either the old three values or the new three.
                    graphAbsoluteStat = new RuleGraphAbsoluteStat();
                    graph = (RuleRouteGraph)(newGraph.Clone());
                    graphRevision++;
                }

                // Both events are raised after the monitor is released. The stat event comes first
                // because the statistics were just reset; RuleRouteGraphUpgraded follows and is
                // raised only when it has subscribers.
                tempHandler = this.tempHandler;
                DelegateHelper.RaiseEvent(tempHandler, this);

                tempAppHandler = this.uptHandler;
                if (tempAppHandler != null)
                {
                    DelegateHelper.RaiseEvent(tempAppHandler, this);
                }

                isSuccess = true;

                return true;
            }
            finally
            {
                // Logs on rejection. tempHandler is still null when validation or the lock check
                // failed, because it is read only after the swap.
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "Specialist.Upgrade:fail, newGrpah is {0}, isNewGraphValid is {1}, isCurrentLocked is {2}, currentGraphRevision is {3}, isSuccess is {4}. tempHandler is{5}",
                    newGraph,
                    isNewGraphValid,
                    isCurrentLocked,
                    currentGraphRevision,
                    isSuccess,
                    tempHandler);
            }
        }

        /// <summary>
        /// Discards all statistics and notifies stat subscribers; unlike Upgrade, it needs no edit
        /// lock.
        /// </summary>
        public void ClearStat()
        {
            EventHandler tempHandler = null;
            lock (this)
            {
                graphAbsoluteStat = new RuleGraphAbsoluteStat();
            }
            // Raised outside the lock from a single read of the field, as in AddStat.
            tempHandler = this.tempHandler;
            DelegateHelper.RaiseEvent(tempHandler, this);
            GenericLogger<TraceLogger>.RecordInfoIf(
                tempHandler == null,
                "Specialist.AddStat tempHandler is {0}",
                tempHandler);
        }


        /// <summary>
        /// Like Upgrade, but it stores only the prompt graph. It needs the edit lock and a valid
        /// graph, and it leaves statistics, revision and events untouched.
        /// </summary>
        public bool UpdatePrompt(RuleRouteGraph newGraph)
        {
            #region Require.

            if (newGraph == null)
            {
                throw new ArgumentNullException("newGraph");
            }

            #endregion

            var isNewGraphValid = false;
            var isCurrentLocked = false;
            var isSuccess = false;

            try
            {
                isNewGraphValid = CheckGraphValid(newGraph);
                if (!isNewGraphValid)
                {
                    return false;
                }

                lock (this)
                {
                    isCurrentLocked = isLocked;
                    if (!(isCurrentLocked))
                    {
                        return false;
                    }
                    // Stored as a clone, so later changes to the caller's graph do not reach
                    // prompt runs.
                    promptGraph = (RuleRouteGraph)(newGraph.Clone());
                    isSuccess = true;
                    return true;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "Specialist.Upgrade:fail, newGraph is {0}, isNewGraphValid is {1}, isCurrentLocked is {2}, isSuccess is {3}.",
                    newGraph,
                    isNewGraphValid,
                    isCurrentLocked,
                    isSuccess);
            }
        }

        /// <summary>
        /// Starts a run and returns the cursor the caller passes to GetsRule and Next. All of it,
        /// including the first execution steps, happens under the instance monitor, so an Upgrade
        /// cannot swap the graph in the middle of the copy. Throws InvalidOperationException while
        /// the specialist is locked for editing, or when the selected graph is missing or invalid.
        /// </summary>
        public object Begin(NavigatorCursorType cursorType, object extra, Action<RuleRouteGraph> graphAdjustor)
        {
            var isCurrentLocked = false;
            var graphTemp = default(RuleRouteGraph);
            var isGraphValid = false;
            var actionsCount = 0;
            var nodeResult = default(RuleRouteStatementResult?);
            var finnalRuleSteps = default(List<object[]>);
            var isSuccess = false;

            try
            {
                lock (this)
                {
                    isCurrentLocked = isLocked;
                    if (isCurrentLocked)
                    {
                        throw new InvalidOperationException("Cann't run when editing.");
                    }
                    // For the default cursor type, extra supplies the start node ID; a null or
                    // non-string extra leaves StartNodeID null, and the graph then fails
                    // validation below.
                    graphTemp = GetGraph(cursorType, extra);
                    isGraphValid = graphTemp != null && Specialist.CheckGraphValid(graphTemp);
                    if (!isGraphValid)
                    {
                        throw new InvalidOperationException("Invalid rule route graph.");
                    }

                    // The adjustor receives the already validated copy and may change it before
                    // the cursor is built; its changes are not passed through CheckGraphValid.
                    if (graphAdjustor != null)
                    {
                        graphAdjustor(graphTemp);
                    }

                    // The cursor starts with one InitNode step per entry of the start node.
                    // Example: entries E1 and E2 give steps [InitNode E1, InitNode E2], with the
                    // cursor at index 0.
                    var cursor = new RuleStepCursor(graphTemp);
                    GenerateInitNodeRuleSteps(cursor, cursor.Graph.StartNodeID);

                    var actions = default(List<RuleRouteAction>);

                    // With a null result, execution stops at the first step that needs a rule
                    // result. For a start node with entries, that is its first InitNode, so the
                    // returned cursor waits on E1's precondition.
                    cursor = ExecuteStatementRuleSteps(cursor, null, out actions, out nodeResult, out finnalRuleSteps);
                    actionsCount = actions == null ? 0 : actions.Count;
                    isSuccess = true;

                    return cursor;
                }
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "Specialist.Begin:fail, cursorType is {0}, extra is {1}, isCurrentLocked is {2}, graphTemp is {3}, isGraphValid is {4}, actionsCount is {5}, nodeResult is {6}, isSuccess is {7}.",
                    cursorType,
                    extra,
                    isCurrentLocked,
                    graphTemp,
                    isGraphValid,
                    actionsCount,
                    nodeResult,
                    isSuccess);
            }
        }

        /// <summary>
        /// Reports the node the cursor is in and the root statement of the entry whose precondition
        /// passed. It searches backward from StepIndex for the nearest InitNode step and takes its
        /// node ID, then walks back through that node's run of InitNode steps looking for a Pass.
        /// While the cursor still waits on a precondition, no entry has passed and rootStatementID
        /// stays empty.
        /// </summary>
        public void GetsRouteNodeInfo(object cursor, out string nodeID, out string rootStatementID)
        {
            #region Require.
            var cursorInt = cursor as RuleStepCursor;
            // The null test is made on the argument, not on the cast, so a null cursor gets
            // ArgumentNullException and an object of any other type gets ArgumentException.
            if (cursor == null)
            {
                throw new ArgumentNullException("cursor");
            }
            else if (cursorInt == null)
            {
                throw new ArgumentException("Invalid cursor");
            }
            #endregion

            rootStatementID = string.Empty;
            var initNodeIndex = cursorInt.Steps.FindLastIndex(cursorInt.StepIndex, instruction => (RuleStepType)(instruction[0]) == RuleStepType.InitNode);
            cursorInt.ReadInitNodeStep(initNodeIndex, out nodeID);

            // A node's entry steps are added together, so the run of InitNode steps ending at
            // initNodeIndex holds all of them; the loop stops at the first non-InitNode step or
            // below index 0.
            for (var i = initNodeIndex; 0 <= i && RuleStepType.InitNode == (RuleStepType)(cursorInt.Steps[i][0]); i--)
            {
                var idIterator = string.Empty;
                var preconditonIterator = default(IList<ExpressionElement>);
                var rootStatementIDIterator = string.Empty;
                var rootReulstIterator = RuleRouteStatementResult.NonDetermined;
                cursorInt.ReadInitNodeStep(i, out idIterator, out preconditonIterator, out rootStatementIDIterator, out rootReulstIterator);
                if (rootReulstIterator == RuleRouteStatementResult.Pass)
                {
                    rootStatementID = rootStatementIDIterator;
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the rule the caller must evaluate next, using the current step's fetcher.
        /// InitNode and InitStatement steps yield their precondition wrapped as a Rule with an
        /// empty ID. An ExecuteSimpleStatement step yields the statement's own rule with needStat
        /// true. Other step types yield null.
        /// </summary>
        public Rule GetsRule(object cursor, out bool needStat, out string relatedRuleID)
        {
            #region Require.
            var cursorInt = cursor as RuleStepCursor;
            if (cursor == null)
            {
                throw new ArgumentNullException("cursor");
            }
            else if (cursorInt == null)
            {
                throw new ArgumentException("Invalid cursor.");
            }
            #endregion

            needStat = false;
            relatedRuleID = string.Empty;
            // A cursor past its last step has no instruction, so the caller gets a null rule with
            // needStat false.
            var instruction = ReadCurrentInstruction(cursorInt);
            var rule = default(Rule);
            if (instruction != null)
            {
                instruction.RuleFetcher(cursorInt, out rule, out needStat, out relatedRuleID);
            }
            return rule;
        }

        /// <summary>根据规则处理结果继续执行路径方法。</summary>
        /// <param name="cursor">路径方法执行光标。</param>
        /// <param name="result">规则处理结果。</param>
        /// <param name="actions">路径方法反回的实际行为的内容。</param>
        /// <returns>更新后的路径方法执行光标。</returns>
        public object Next(object cursor, RuleResult result, out RuleRouteAction[] actions, out RuleRouteStatementResult? nodeResult, out List<object[]> finalRuleSteps)
        {
            // The result goes to the step the cursor waits on, and execution then continues to the
            // next step that needs a result. Returns null once every step has run; only then is
            // finalRuleSteps set, to the complete step list.
            var actionsSrc = default(List<RuleRouteAction>);
            var cursorInt = cursor as RuleStepCursor;
            var retCursor = ExecuteStatementRuleSteps(cursorInt, result, out actionsSrc, out nodeResult, out finalRuleSteps);
            // Actions from every step executed in this call come back together, in execution
            // order.
            actions = actionsSrc == null ? null : actionsSrc.ToArray();
            return retCursor;
        }

        /// <summary>
        /// Builds a list of pairs, each holding a precondition as a Rule with an empty ID and the
        /// statement's rule. A pair is added for each simple statement reachable from the node's
        /// entry roots whose precondition uses a first-time-hit variable. Returns null for a
        /// non-cursor, an empty node ID, or a node that is not in the cursor's graph.
        /// </summary>
        public List<Rule[]> GetFirstTimeRules(object cursor, string nodeID)
        {
            var cursorInt = cursor as RuleStepCursor;
            if (cursorInt == null)
            {
                // Returned before the try block, so this case is not logged.
                return null;
            }
            var isGraphNull = false;
            var isNodeNull = false;
            var isSuccess = false;
            try
            {
                if (string.IsNullOrEmpty(nodeID))
                {
                    return null;
                }

                var graph = cursorInt.Graph;
                var node = graph == null ? null : graph.Nodes.FirstOrDefault(n => n.ID == nodeID);

                isGraphNull = graph == null;
                isNodeNull = node == null;

                if (isGraphNull || isNodeNull)
                {
                    return null;
                }

                var found = new List<Rule[]>();
                var visitor = new Action<RuleRouteStatement>(
                    statement =>
                    {
                        CheckAndFillFirstTimeRules(graph, statement, found);
                    });
                foreach (var entry in node.Entries)
                {
                    var statementID = entry.RootStatementID;
                    // Each entry root is walked depth first. A statement reachable along two paths
                    // is visited, and can be added, once per path.
                    VisitStatement(graph, statementID, visitor);
                }

                isSuccess = true;
                return found;
            }
            finally
            {
                GenericLogger<TraceLogger>.RecordInfoIf(
                    !isSuccess,
                    "Specialist.GetFirstTimeRules:fail, isGraphNull is {0}, isNodeNull is {1}.",
                    isGraphNull,
                    isNodeNull);
            }
        }

        /// <summary>
        /// Turns a finished run's step list into grouped rule models: FilterRuleModel picks the
        /// models to report, and ConverToBloodRoutineRuleModelDetails sorts them by node. Either
        /// null input is logged and returned as null.
        /// </summary>
        public BloodRoutineRuleModelDetails GetRuleModelDetails(List<object[]> finnalRuleSteps)
        {
            if (finnalRuleSteps == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("Specialist.GetRuleModelDetails : finnalRuleSteps is null");
                return null;
            }
            var ruleModelBases = FilterRuleModel(finnalRuleSteps);
            if (ruleModelBases == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("Specialist.GetRuleModelDetails : ruleModelBases is null");
                return null;
            }
            return ConverToBloodRoutineRuleModelDetails(ruleModelBases);
        }

        /// <summary>
        /// Walks the steps in order while tracking the ID of the node currently entered: EnterNode
        /// sets it and LeaveNode clears it. An ExecuteSimpleStatement step with a non-null element
        /// 3 is kept when its element 2 equals the value
        /// BloodRoutineGraphConsts.NodeResultToAddMessage holds for that node ID; element 3 is then
        /// cast to RuleModelBase.
        /// </summary>
        internal List<RuleModelBase> FilterRuleModel(List<object[]> finnalRuleSteps)
        {
            if (finnalRuleSteps == null)
            {
                return null;
            }
            var nodeID = string.Empty;
            var ruleModel = new List<RuleModelBase>();
            foreach (var ruleStepItem in finnalRuleSteps)
            {
                if (RuleStepType.EnterNode == (RuleStepType)(ruleStepItem[0]))
                {
                    nodeID = ruleStepItem[1].ToString();
                }
                if (RuleStepType.ExecuteSimpleStatement == ((RuleStepType)ruleStepItem[0]) && ruleStepItem[3] != null)
                {
                    var isAdd = BloodRoutineGraphConsts.NodeResultToAddMessage[nodeID].Equals(ruleStepItem[2]);
                    if (isAdd)
                    {
                        ruleModel.Add((RuleModelBase)(ruleStepItem[3]));
                    }
                }
                if (RuleStepType.LeaveNode == (RuleStepType)(ruleStepItem[0]))
                {
                    nodeID = string.Empty;
                }
            }
            return ruleModel;
        }

        /// <summary>
        /// Sorts the models into the lists of BloodRoutineRuleModelDetails by RelatedNodeID. A node
        /// ID not listed here throws ArgumentException and the whole conversion fails. Each branch
        /// casts to a fixed model type, so a model of the wrong type throws InvalidCastException.
        /// </summary>
        internal BloodRoutineRuleModelDetails ConverToBloodRoutineRuleModelDetails(List<RuleModelBase> ruleModels)
        {
            if (ruleModels == null)
            {
                GenericLogger<TraceLogger>.RecordInfo("Specialist.ConverToBloodRoutineRuleModelDetails : ruleModels is null");
                return null;
            }

            var bloodRoutineRuleModelDetails = new BloodRoutineRuleModelDetails();
            foreach (var ruleModel in ruleModels)
            {
                if (ruleModel.RelatedNodeID == "SampleAbnormalCheck")
                {
                    bloodRoutineRuleModelDetails.ExceptionModelDetails.Add((ExceptionModel)ruleModel);
                }
                else if (ruleModel.RelatedNodeID == "CriticalCheck")
                {
                    bloodRoutineRuleModelDetails.DangerModelDetails.Add((DangerModel)ruleModel);
                }
                else if (ruleModel.RelatedNodeID == "ParamAlertCheck")
                {
                    var ruleModelType = ruleModel.GetType();
                    // GetType equality matches only the exact ParamRangeModel type; every other
                    // type, subclasses included, falls through to the AlertModel cast.
                    if (ruleModelType == typeof(ParamRangeModel))
                    {
                        bloodRoutineRuleModelDetails.ParamRangeModelDetails.Add((ParamRangeModel)ruleModel);
                    }
                    else
                    {
                        bloodRoutineRuleModelDetails.AlertModelDetails.Add((AlertModel)ruleModel);
                    }
                }
                else if (ruleModel.RelatedNodeID == "NormalDeltaCheck")
                {
                    // Same exact-type split for the normal delta check: ParamDeltaCheckModel goes
                    // to the parameter list, and anything else is cast to AlertDeltaCheckModel.
                    var ruleModelType = ruleModel.GetType();
                    if (ruleModelType == typeof(ParamDeltaCheckModel))
                    {
                        bloodRoutineRuleModelDetails.NormalCheckParamDeltaCheckModelDetails.Add((ParamDeltaCheckModel)ruleModel);
                    }
                    else
                    {
                        bloodRoutineRuleModelDetails.NormalCheckAlertDeltaCheckModelDetails.Add((AlertDeltaCheckModel)ruleModel);
                    }
                }
                else if (ruleModel.RelatedNodeID == "AbnormalDeltaCheck")
                {
                    // The abnormal delta check uses the same split, into its own pair of lists.
                    var ruleModelType = ruleModel.GetType();
                    if (ruleModelType == typeof(ParamDeltaCheckModel))
                    {
                        bloodRoutineRuleModelDetails.ParamAbnormalDeltaCheckModelDetails.Add((ParamDeltaCheckModel)ruleModel);
                    }
                    else
                    {
                        bloodRoutineRuleModelDetails.AlertAbnormalDeltaCheckModelDetails.Add((AlertDeltaCheckModel)ruleModel);
                    }
                }
                else if (ruleModel.RelatedNodeID == "ForceNegative")
                {
                    // Each of the three force nodes keeps its RuleCtrModel items in a separate
                    // list.
                    bloodRoutineRuleModelDetails.ForceNegativeModelDetails.Add((RuleCtrModel)ruleModel);
                }
                else if (ruleModel.RelatedNodeID == "ForcePositive")
                {
                    bloodRoutineRuleModelDetails.ForcePositiveModelDetails.Add((RuleCtrModel)ruleModel);
                }
                else if (ruleModel.RelatedNodeID == "ForceMicroCheck")
                {
                    bloodRoutineRuleModelDetails.ForceMicroCheckModelDetails.Add((RuleCtrModel)ruleModel);
                }
                else
                {
                    throw new ArgumentException("not support model");
                }
            }
            return bloodRoutineRuleModelDetails;
        }

        #region Private Methods.
        /// <summary>遍历语句树。</summary>
        /// <param name="graph">走向图。</param>
        /// <param name="statementID">树正在访问的语句。</param>
        /// <param name="visitor">访问器。</param>
        private static void VisitStatement(RuleRouteGraph graph, string statementID, System.Action<RuleRouteStatement> visitor)
        {
            // 获取该起始语句。
            var statements = graph.Statements;
            // Pre-order depth-first walk: the visitor sees a statement before its children, and
            // the children are the child IDs of the relations the statement owns. An unknown ID is
            // skipped without notice. Simple statements are not expanded, because their relations
            // carry rules rather than children.
            var topStatement = statements.Statements.FirstOrDefault(s => s.ID == statementID);
            if (topStatement != null)
            {
                // 获取后进行深度优先访问。
                visitor(topStatement);
                if (topStatement.Type != RuleRouteStatementType.Simple)
                {
                    var leafStatementIDs = statements.Relations.Where(r => r.StatementID == statementID).Select(r => r.ChildStatementID);
                    foreach (var leafStatementID in leafStatementIDs)
                    {
                        // 能获取有子语句的一定是复合语句。
                        VisitStatement(graph, leafStatementID, visitor);
                    }
                }
            }
        }

        /// <summary>检查语句是否是首次规则语句，是则填入提取数组。</summary>
        /// <param name="graph">语句运行图。</param>
        /// <param name="statement">检查语句。</param>
        /// <param name="founds">检查到的产物。</param>
        private static void CheckAndFillFirstTimeRules(RuleRouteGraph graph, RuleRouteStatement statement, List<Rule[]> founds)
        {
            // Only simple statements carry rules, so compound statements are passed over here; the
            // walk still reaches their children.
            if (statement.Type != RuleRouteStatementType.Simple)
            {
                return;
            }

            var preconditions = statement.Precondition;
            // A statement counts as first-time when any variable element of its precondition
            // satisfies ExpressionVariableWords.IsFirstTimeHitVariable.
            var isFirstTimeStatement = preconditions.Any(e => e.Type == ExpressionElementType.Variable && ExpressionVariableWords.IsFirstTimeHitVariable(e.VariableID));
            if (!isFirstTimeStatement)
            {
                return;
            }

            // 获取关联它的关系。
            var statementRelation = graph.Statements.Relations.FirstOrDefault(r => r.StatementID == statement.ID);
            // Uses the statement's first relation. A statement with no relation, or with a rule ID
            // not found in the graph, adds nothing.
            var ruleID = statementRelation == null ? string.Empty : statementRelation.RuleID;
            var rule = string.IsNullOrEmpty(ruleID) ? null : graph.Rules.Rules.FirstOrDefault(r => r.ID == ruleID);
            if (rule != null)
            {
                founds.Add(new[] { new Rule(string.Empty, preconditions), rule });
            }
        }


        /// <summary>创建规则语句中间表述的执行辅助数组。</summary>
        private static Dictionary<RuleStepType, RuleStepInstructions> CreateRuleStepInstructions()
        {
            // ReadCurrentInstruction consults this table for every step. EnterNode and
            // EnterCompoundStatement only advance the cursor. InitNode, InitStatement and
            // ExecuteSimpleStatement need an outside rule result, and their fetchers supply the
            // rule to evaluate. A step type missing from the table makes the lookup throw
            // KeyNotFoundException.
            var instrutions = new Dictionary<RuleStepType, RuleStepInstructions>();
            instrutions[RuleStepType.InitNode] = new RuleStepInstructions(ExecuteInitNode, InitNodeRuleFetcher);
            instrutions[RuleStepType.EnterNode] = new RuleStepInstructions(ExecuteEmptyRuleStep, EmptyRuleFetcher);
            instrutions[RuleStepType.InitStatement] = new RuleStepInstructions(ExecuteInitStatement, InitStatementRuleFetcher);
            instrutions[RuleStepType.ExecuteSimpleStatement] = new RuleStepInstructions(ExecuteSimpleStatement, SimpleStatementRuleFetcher);
            instrutions[RuleStepType.EnterCompoundStatement] = new RuleStepInstructions(ExecuteEmptyRuleStep, EmptyRuleFetcher);
            instrutions[RuleStepType.LeaveCompoundStatement] = new RuleStepInstructions(ExecuteLeaveCompoundStatement, EmptyRuleFetcher);
            instrutions[RuleStepType.LeaveNode] = new RuleStepInstructions(ExecuteLeaveNode, EmptyRuleFetcher);
            return instrutions;
        }

        /// <summary>创建复合语句的统计器。</summary>
        private static Dictionary<RuleRouteStatementType, CompoundStatementCalculator> CreateCompoundStatementCalculators()
        {
            // Maps each compound statement type to its result rule; a compound of any other type
            // reaching ExecuteLeaveCompoundStatement makes the dictionary lookup throw.
            return CollectionAdditory.CreateDictionary<RuleRouteStatementType, CompoundStatementCalculator>(
                new object[]
                {
                    RuleRouteStatementType.CompoundAnd, new CompoundStatementCalculator(CalculateCompoundAndResult),
                    RuleRouteStatementType.CompoundOr, new CompoundStatementCalculator(CalculateCompoundOrResult),
                    RuleRouteStatementType.CompoundPrecendance, new CompoundStatementCalculator(CalculateCompoundPrecendanceResult),
                });
        }

        /// <summary>检查语句关系的有效性。</summary>
        /// <param name="relation">检查关系。</param>
        /// <param name="graph">检查所在图。</param>
        /// <returns>检查结果。</returns>
        private static bool IsStatementRelationValid(RuleRouteStatementRelation relation, RuleRouteGraph graph)
        {
            var statement = default(RuleRouteStatement);
            var isChildStatementValid = false;
            var isRuleIDValid = false;
            var isSuccess = false;

            try
            {
                // The owning statement must exist and have a type other than None.
                statement = graph.Statements.Statements.FirstOrDefault(s => s.ID == relation.StatementID);
                if (statement == null)
                {
                    return false;
                }

                if (statement.Type == RuleRouteStatementType.None)
                {
                    return false;
                }
                else if (statement.Type == RuleRouteStatementType.Simple)
                {
                    // A simple statement's relation must name an existing rule and no child. A
                    // compound statement's relation must name an existing child statement and no
                    // rule.
                    isChildStatementValid = string.IsNullOrEmpty(relation.ChildStatementID);
                    isRuleIDValid = !string.IsNullOrEmpty(relation.RuleID) && graph.Rules.Rules.Any(r => r.ID == relation.RuleID);
                }
                else
                {
                    isChildStatementValid = !string.IsNullOrEmpty(relation.ChildStatementID) && graph.Statements.Statements.Any(s => s.ID == relation.ChildStatementID);
                    isRuleIDValid = string.IsNullOrEmpty(relation.RuleID);
                }
                if ((!isChildStatementValid) || (!isRuleIDValid))
                {
                    return false;
                }
                isSuccess = true;
                return true;
            }
            finally
            {
                // Logged on each rejection together with the statement that was found, which shows
                // which half of the check failed.
                GenericLogger<TraceLogger>.RecordInfoIf(!isSuccess, "Specialist.IsStatementRelationValid:fail, relation is {0}, graph is {1}, statement is {2}, isChildStatementValid is {3}, isRuleIDValid is {4}, isSuccess is {5}.", relation, graph, statement, isChildStatementValid, isRuleIDValid, isSuccess);
            }
        }

        /// <summary>检查节点之间是否成环。</summary>
        /// <param name="nodes">待检查的节点列表。</param>
        /// <returns>true没有环，false有环。</returns>
        private static bool CheckNodeLoop(IList<RuleRouteNode> nodes)
        {
            // Peels the graph layer by layer. Each round counts incoming links among the remaining
            // nodes and removes every node that has none; a round that finds none to remove means
            // a cycle. Example: A→B, B→C removes A, then B, then C, and returns true. A→B, B→A
            // gives both nodes degree 1 in round one and returns false. An empty list also returns
            // false, because the loop body runs once and finds nothing to remove.
            var currentNodes = new List<RuleRouteNode>(nodes);
            do
            {
                // Degrees start at zero for every remaining node ID; the IDs must be unique here,
                // which CheckGraphValid checks first.
                var nodeDegrees = CollectionAdditory.CreateDictionary(currentNodes.Select(n => n.ID).ToList(), new int[currentNodes.Count]);
                foreach (var node in currentNodes)
                {
                    foreach (var nextNodeID in node.NextNodeIDS.Values)
                    {
                        if (string.IsNullOrEmpty(nextNodeID))
                        {
                            continue;
                        }

                        // Every non-empty target is a key. It names a node, which CheckGraphValid
                        // checks first, and a node removed in an earlier round had no incoming
                        // link from any node that still remains.
                        nodeDegrees[nextNodeID] = nodeDegrees[nextNodeID] + 1;
                    }
                }
                var nodeCanRemove = nodeDegrees.Keys.Where(k => nodeDegrees[k] == 0);
                if (nodeCanRemove.Count() <= 0)
                {
                    return false;
                }
                var pathNodes = nodeDegrees.Keys.Except(nodeCanRemove);
                // The remaining IDs are mapped back to the original node objects for the next
                // round.
                currentNodes = pathNodes.Select(id => nodes.First(n => n.ID == id)).ToList();
            }
            while (currentNodes.Count > 0);

            return true;
        }

        /// <summary>检查语句之间是否成环。</summary>
        /// <param name="statementCollection">待检查的语句列表。</param>
        /// <returns>true没有环，false有环。</returns>
        private static bool CheckStatementLoop(RuleRouteStatementCollection statementCollection)
        {
            // Same peeling as CheckNodeLoop, applied to relations. Each round counts, among
            // statements that still own relations, how many relations point at each as a child,
            // then drops every relation of statements with a count of zero. Example: with
            // relations C→A, C→B, A→rule and B→rule, round one drops C's two relations, round two
            // drops those of A and B, and the result is true.
            var currentRelations = new List<RuleRouteStatementRelation>(statementCollection.Relations);
            do
            {
                var statements = currentRelations.Select(r => r.StatementID).Distinct().ToList();
                var statementDegrees = CollectionAdditory.CreateDictionary(statements, new int[statements.Count]);
                foreach (var relation in currentRelations)
                {
                    var childStatementID = relation.ChildStatementID;

                    // 没有跳边。
                    if (string.IsNullOrEmpty(childStatementID))
                    {
                        continue;
                    }
                    // A child ID is a key only if that statement owns relations of its own;
                    // CheckGraphValid calls this method after comparing statement IDs with
                    // relation owners.
                    statementDegrees[childStatementID] = statementDegrees[childStatementID] + 1;
                }
                var statementCanRemove = statementDegrees.Keys.Where(k => statementDegrees[k] == 0);
                if (statementCanRemove.Count() <= 0)
                {
                    return false;
                }

                // statementCanRemove is a deferred query over a degree table that does not change
                // during RemoveAll, so every Contains call in this round sees the same set.
                var removeCount = currentRelations.RemoveAll(r => statementCanRemove.Contains(r.StatementID));
            }
            while (currentRelations.Count > 0);
            return true;
        }
        #region CompoundStatement result calculator

        private static RuleRouteStatementResult CalculateCompoundAndResult(RuleRouteStatement statement, IList<StatementResult> childResults)
        {
            // Unknown children do not count. Example: [Pass, Unknown, Pass] gives Pass, [Pass,
            // Fail] gives Fail, and no children or only Unknown ones give Unknown.
            var validResults = childResults.Where(r => r.Result != RuleRouteStatementResult.Unknown);
            if (validResults.Count() <= 0)
            {
                return RuleRouteStatementResult.Unknown;
            }

            var anyNotPass = validResults.Any(r => r.Result != RuleRouteStatementResult.Pass);
            if (!anyNotPass)
            {
                return RuleRouteStatementResult.Pass;
            }
            return RuleRouteStatementResult.Fail;
        }

        private static RuleRouteStatementResult CalculateCompoundOrResult(RuleRouteStatement statement, IList<StatementResult> childResults)
        {
            // Any Pass wins, and otherwise any known result gives Fail. Example: [Fail, Pass]
            // gives Pass, [Fail, Unknown] gives Fail, and [Unknown] gives Unknown.
            var validResults = childResults.Where(r => r.Result != RuleRouteStatementResult.Unknown);
            if (validResults.Count() <= 0)
            {
                return RuleRouteStatementResult.Unknown;
            }

            var anyPass = validResults.Any(r => r.Result == RuleRouteStatementResult.Pass);
            if (!anyPass)
            {
                return RuleRouteStatementResult.Fail;
            }
            return RuleRouteStatementResult.Pass;
        }

        private static RuleRouteStatementResult CalculateCompoundPrecendanceResult(RuleRouteStatement statement, IList<StatementResult> childResults)
        {
            // Scans the statement's own priority list in order and returns the first value found
            // among the children's results, so child order does not matter. Example: priority
            // [Fail, Pass] with children [Pass, Fail] gives Fail; children [Unknown], with Unknown
            // absent from the list, give Unknown.
            foreach (var result in statement.ChildResultsPriority)
            {
                if (childResults.Any(r => r.Result == result))
                {
                    return result;
                }
            }
            return RuleRouteStatementResult.Unknown;
        }
        #endregion

        #region Generate statement middle language.
        /// <summary>生成初始化节点阶段的规则步骤。</summary>
        /// <param name="cursor">规则步骤游标。</param>
        /// <param name="id">初始化节点id。</param>
        private static void GenerateInitNodeRuleSteps(RuleStepCursor cursor, string id)
        {
            // Appends one InitNode step per entry of the node, in entry order, so the entries are
            // tried in that order.
            var rootNode = cursor.Graph.Nodes.FirstOrDefault(n => n.ID == id);
            rootNode.Entries.ForEach(e => cursor.AddInitNodeStep(id, e.Precondition, e.RootStatementID));
        }

        /// <summary>生成初始化语句阶段的规则步骤。</summary>
        /// <param name="cursor">规则步骤游标。</param>
        /// <param name="index">插入位置。</param>
        /// <param name="id">初始化语句id。</param>
        private static void GenerateInitStatementRuleSteps(RuleStepCursor cursor, int index, string id)
        {
            var graph = cursor.Graph;
            // Inserts only the precondition step for a statement; its body steps are added later,
            // and only if ExecuteInitStatement receives Pass for it.
            var statement = graph.Statements.Statements.FirstOrDefault(s => s.ID == id);
            cursor.InsertInitStatement(index, id, statement.Precondition);
        }

        /// <summary>生成进入/离开节点的规则步骤。</summary>
        /// <param name="cursor">规则步骤游标。</param>
        /// <param name="id">节点id。</param>
        /// <param name="rootStatementID">根语句id。</param>
        private static void GenerateNodeRuleSteps(RuleStepCursor cursor, string id, string rootStatementID)
        {
            var node = default(RuleRouteNode);

            var done = false;
            try
            {
                // Appends EnterNode, then the root's InitStatement, then LeaveNode at the end of
                // the list. The root's body is later inserted right after its InitStatement, so
                // the step just before LeaveNode ends up as the root's last step, which
                // ExecuteLeaveNode reads.
                var graph = cursor.Graph;
                node = graph.Nodes.FirstOrDefault(n => n.ID == id);
                cursor.AddEnterNodeStep(id);
                GenerateInitStatementRuleSteps(cursor, cursor.Steps.Count, rootStatementID);
                cursor.AddLeaveNodeStep(id);
                done = true;
            }
            finally
            {
                if (!done)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "Specialist.GenerateNodeRuleSteps:fail, cursor is {0}, id is {1}, rootStatementID is {2}, node is {3}, isSuccess is {4}.",
                        cursor,
                        id,
                        rootStatementID,
                        node,
                        done);
                }
            }
        }

        /// <summary>生成语句规则步骤。</summary>
        /// <param name="cursor">规则步骤游标。</param>
        /// <param name="index">插入位置。</param>
        /// <param name="id">语句id。</param>
        private static void GenderateStatementRuleSteps(RuleStepCursor cursor, int index, string id)
        {
            var statement = default(RuleRouteStatement);
            var containsEmptyChild = false;

            var done = false;
            try
            {
                var graph = cursor.Graph;
                var statementCollection = graph.Statements;
                var statements = statementCollection.Statements;
                var statementRelations = statementCollection.Relations;
                statement = statements.FirstOrDefault(s => s.ID == id);
                // A simple statement becomes a single ExecuteSimpleStatement step at index.
                if (statement.Type == RuleRouteStatementType.Simple)
                {
                    cursor.InsertSimpleStatementStep(index, id);
                }
                else
                {
                    // A compound statement becomes EnterCompoundStatement, one InitStatement per
                    // child in relation order, and LeaveCompoundStatement, at consecutive indexes.
                    // Example: compound C with children A and B inserted at 5 gives 5 Enter C, 6
                    // Init A, 7 Init B, 8 Leave C. When A's precondition passes, A's steps are
                    // inserted at 7 and push the rest down.
                    var childStatements = statementRelations.Where(r => r.StatementID == id);
                    cursor.InsertEnterCompoundStatementStep(index++, id);
                    foreach (var relation in childStatements)
                    {
                        var childStatementID = relation.ChildStatementID;
                        GenerateInitStatementRuleSteps(cursor, index++, childStatementID);
                    }
                    cursor.InsertLeaveCompoundStatementStep(index++, id);
                }
                done = true;
            }
            finally
            {
                if (!done)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "Specialist.GenderStatementRuleSteps:fail, cursor is {0}, id is {1}, statement is {2}, containsEmptyChild is {3}, isSuccess is {4}.",
                        cursor,
                        id,
                        statement,
                        containsEmptyChild,
                        done);
                }
            }
        }

        /// <summary>获取当前规则步骤步骤的执行辅助数组。</summary>
        /// <param name="cursor">规则步骤游标。</param>
        private static RuleStepInstructions ReadCurrentInstruction(RuleStepCursor cursor)
        {
            var index = cursor.StepIndex;
            var count = cursor.Steps.Count;
            // Returns null when StepIndex is outside the list; this is how
            // ExecuteStatementRuleSteps and GetsRule detect a finished run.
            if (index < 0 || index >= count)
            {
                return null;
            }
            return ruleStepInstructions[((RuleStepType)(cursor.Steps[index][0]))];
        }

        /// <summary>获取当前规则步骤步骤的类型。</summary>
        /// <param name="cursor">规则步骤游标。</param>
        private static RuleStepType GetsCurrentStepType(RuleStepCursor cursor)
        {
            var index = cursor.StepIndex;
            var count = cursor.Steps.Count;
            // Returns None outside the list, so the skip loop in ExecuteInitNode stops at the end.
            if (index < 0 || index >= count)
            {
                return RuleStepType.None;
            }
            return (RuleStepType)(cursor.Steps[index][0]);
        }

        /// <summary>空规则步骤的规则获取器。</summary>
        /// <param name="cursor">规则步骤游标。</param>
        /// <param name="rule">提取的规则。</param>
        /// <param name="needStat">是否需要统计。</param>
        /// <param name="relatedRuleID">关联的那个规则。</param>
        private static void EmptyRuleFetcher(RuleStepCursor cursor, out Rule rule, out bool needStat, out string relatedRuleID)
        {
            // Used for step types that need no rule: there is nothing to evaluate and nothing to
            // count.
            rule = null;
            relatedRuleID = string.Empty;
            needStat = false;
        }

        /// <summary>初始化节点步骤的规则获取器。</summary>
        /// <param name="cursor">规则步骤游标。</param>
        /// <param name="rule">提取的规则。</param>
        /// <param name="needStat">是否需要统计。</param>
        /// <param name="relatedRuleID">关联的那个规则。</param>
        private static void InitNodeRuleFetcher(RuleStepCursor cursor, out Rule rule, out bool needStat, out string relatedRuleID)
        {
            var nodeID = string.Empty;
            var precondition = default(IList<ExpressionElement>);
            var rootStatementID = string.Empty;
            var stepResult = RuleRouteStatementResult.NonDetermined;
            // Reads the step at StepIndex as an InitNode step; only its precondition is used.
            cursor.ReadInitNodeStep(cursor.StepIndex, out nodeID, out precondition, out rootStatementID, out stepResult);
            relatedRuleID = string.Empty;
            rule = new Rule(string.Empty, precondition);
            needStat = false;
        }

        /// <summary>初始化语句步骤的规则获取器。</summary>
        /// <param name="cursor">规则步骤游标。</param>
        /// <param name="rule">提取的规则。</param>
        /// <param name="needStat">是否需要统计。</param>
        /// <param name="relatedRuleID">关联的那个规则。</param>
        private static void InitStatementRuleFetcher(RuleStepCursor cursor, out Rule rule, out bool needStat, out string relatedRuleID)
        {
            var statementID = string.Empty;
            var precondition = default(IList<ExpressionElement>);
            var stepResult = RuleRouteStatementResult.NonDetermined;
            cursor.ReadInitStatementStep(cursor.StepIndex, out statementID, out precondition, out stepResult);
            rule = new Rule(string.Empty, precondition);
            needStat = false;
            // Takes the statement's first relation. For a simple statement this gives its rule's
            // ID; for a compound statement it gives the relation's rule ID, which validation
            // requires to be empty.
            var statementRelation = cursor.Graph.Statements.Relations.FirstOrDefault(r => r.StatementID == statementID);
            relatedRuleID = statementRelation == null ? string.Empty : statementRelation.RuleID;
        }

        /// <summary>简单语句步骤的规则获取器。</summary>
        /// <param name="cursor">规则步骤游标。</param>
        /// <param name="rule">提取的规则。</param>
        /// <param name="needStat">是否需要统计。</param>
        /// <param name="relatedRuleID">关联的那个规则。</param>
        private static void SimpleStatementRuleFetcher(RuleStepCursor cursor, out Rule rule, out bool needStat, out string relatedRuleID)
        {
            rule = null;
            needStat = false;
            relatedRuleID = string.Empty;

            var stepIndex = 0;
            var statementID = string.Empty;
            var stepResult = RuleRouteStatementResult.NonDetermined;
            var relationCount = 0;
            var ruleID = string.Empty;
            var ruleCount = 0;
            var done = false;
            try
            {
                var graph = cursor.Graph;
                stepIndex = cursor.StepIndex;
                statementID = string.Empty;
                cursor.ReadSimpleStatementStep(stepIndex, out statementID, out stepResult);
                var foundRelations = graph.Statements.Relations.Where(r => r.StatementID == statementID);
                relationCount = foundRelations.Count();
                // The first relation names the rule. The run stops with InvalidOperationException,
                // logged below, when that rule ID is empty or does not match exactly one rule.
                ruleID = foundRelations.ElementAt(0).RuleID;
                if (string.IsNullOrEmpty(ruleID))
                {
                    throw new InvalidOperationException("ruleID");
                }
                var founds = graph.Rules.Rules.Where(r => r.ID == ruleID);
                ruleCount = founds.Count();
                if (ruleCount != 1)
                {
                    throw new InvalidOperationException("ruleCount");
                }
                rule = founds.ElementAt(0);
                // Only the actual rule of a simple statement is marked for statistics, never a
                // precondition.
                needStat = true;
                done = true;
            }
            finally
            {
                if (!done)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "Specialist.SimpleRuleFetcher:fail, stepIndex is {0}, statementID is {1}, result is {2}, relationCount is {3}, ruleID is {4}, ruleCount is {5}, isSuccess is {6}.",
                        stepIndex,
                        statementID,
                        stepResult,
                        relationCount,
                        ruleID,
                        ruleCount,
                        done);
                }
            }
        }

        /// <summary>开始规则步骤迭代/从当前语句规则步骤迭代进入下一个规则的执行。</summary>
        /// <param name="cursor">规则步骤游标。</param>
        /// <param name="result">上次规则的执行结果。</param>
        /// <param name="actionsNeedExecute">规则步骤中发生的行动。</param>
        /// <param name="nodeResult">节点结果。</param>
        private static RuleStepCursor ExecuteStatementRuleSteps(
            RuleStepCursor cursor,
            RuleResult? result,
            out List<RuleRouteAction> actionsNeedExecute,
            out RuleRouteStatementResult? nodeResult,
            out List<object[]> finalRuleSteps)
        {
            // Drives the cursor as far as it can go. Each executor either advances and returns
            // true, or returns false because it needs a rule result. The result is given only to
            // the first executor and cleared afterwards, so one outside result is used by exactly
            // one step. When a step waits, the cursor is returned; when StepIndex leaves the list,
            // null is returned and finalRuleSteps is set to the whole step list.
            actionsNeedExecute = new List<RuleRouteAction>();
            nodeResult = null;
            finalRuleSteps = null;
            RuleStepInstructions instruction = null;
            var executeRes = false;
            var done = false;
            try
            {
                instruction = ReadCurrentInstruction(cursor);
                while (instruction != null)
                {
                    // nodeResult is passed by ref so a LeaveNode step can report the result of the
                    // node it leaves; if several nodes finish in one call, the last one is
                    // reported.
                    executeRes = instruction.Executor(cursor, result, actionsNeedExecute, ref nodeResult);
                    if (!executeRes)
                    {
                        done = true;
                        return cursor;
                    }

                    instruction = ReadCurrentInstruction(cursor);
                    result = null;
                }
                done = true;
                finalRuleSteps = cursor.Steps;
                return null;
            }
            finally
            {
                if (!done)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "Specialist.ExecuteStatementRuleSteps:fail, cursor is {0}, result is {1}, actionsNeedExecute is {2}, nodeResult is {3}, instruction is {4}, executeRes is {5}, isSuccess is {6}.",
                        cursor,
                        result,
                        actionsNeedExecute,
                        nodeResult,
                        instruction,
                        executeRes,
                        done);
                }
            }
        }

        /// <summary>执行空的规则步骤。</summary>
        /// <param name="cursor">规则步骤游标。</param>
        /// <param name="result">规则执行结果。</param>
        /// <param name="actions">规则步骤中发生的行动者。</param>
        /// <param name="nodeResult">节点离开结果。</param>
        /// <returns>ture，执行成功；false，执行失败。</returns>
        private static bool ExecuteEmptyRuleStep(RuleStepCursor cursor, RuleResult? result, List<RuleRouteAction> actions, ref RuleRouteStatementResult? nodeResult)
        {
            // EnterNode and EnterCompoundStatement are only markers; ExecuteLeaveCompoundStatement
            // and FilterRuleModel search for them.
            cursor.StepIndex = cursor.StepIndex + 1;
            return true;
        }

        /// <summary>执行离开节点的规则步骤。</summary>
        /// <param name="cursor">规则步骤游标。</param>
        /// <param name="result">规则执行结果。</param>
        /// <param name="actions">规则步骤中发生的行动者。</param>
        /// <param name="nodeResult">节点离开结果。</param>
        /// <returns>ture，执行成功；false，执行失败。</returns>
        private static bool ExecuteLeaveNode(RuleStepCursor cursor, RuleResult? result, List<RuleRouteAction> actions, ref RuleRouteStatementResult? nodeResult)
        {
            // Cleared first, so a failure inside leaves the reported result null.
            nodeResult = null;

            var stepIndex = 0;
            var nodeID = string.Empty;
            var oldNodeResult = RuleRouteStatementResult.NonDetermined;
            var rootStatementID = string.Empty;
            var rootStepType = RuleStepType.None;
            var rootStatementResult = RuleRouteStatementResult.NonDetermined;
            var node = default(RuleRouteNode);
            var nextNodeID = string.Empty;
            var done = false;
            try
            {
                stepIndex = cursor.StepIndex;
                // 获取当前执行去向的结果。
                cursor.ReadLeaveNodeStep(stepIndex, out nodeID, out oldNodeResult);
                // The step just before LeaveNode must be the root statement's last step. If the
                // root's precondition failed, that step is the InitStatement instead, and the run
                // stops with "No statement executed."
                var statementIndex = stepIndex - 1;
                var statementStep = cursor.ReadStep(statementIndex);
                rootStepType = (RuleStepType)(statementStep[0]);
                if (RuleStepType.ExecuteSimpleStatement == rootStepType)
                {
                    cursor.ReadSimpleStatementStep(statementIndex, out rootStatementID, out rootStatementResult);
                }
                else if (RuleStepType.LeaveCompoundStatement == rootStepType)
                {
                    cursor.ReadLeaveCompoundStatementStep(statementIndex, out rootStatementID, out rootStatementResult);
                }
                else
                {
                    throw new InvalidOperationException("No statement executed.");
                }
                // The root statement's result becomes the node's result and chooses the next node.
                cursor.SetLeaveNodeResult(stepIndex, rootStatementResult);
                nodeResult = rootStatementResult;

                // 获取下一个要去的节点结点的ID。
                node = cursor.Graph.Nodes.FirstOrDefault(n => n.ID == nodeID);

                // The node must map every result its root statement produces; a result with no key
                // stops the run with an exception.
                if (!node.NextNodeIDS.ContainsKey(nodeResult.Value))
                {
                    throw new InvalidOperationException("node must contains next node id");
                }
                else
                {
                    nextNodeID = node.NextNodeIDS[nodeResult.Value];
                }
                // An empty next ID ends the route after this node. Otherwise the next node's entry
                // steps are appended, so they follow this LeaveNode.
                if (!string.IsNullOrEmpty(nextNodeID))
                {
                    // 根据走向，生成下一个语句。
                    GenerateInitNodeRuleSteps(cursor, nextNodeID);
                }

                // 迭代器后移。
                cursor.StepIndex = cursor.StepIndex + 1;

                done = true;
                return true;
            }
            finally
            {
                if (!done)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "Specialist.ExecuteLeaveNode:fail, cursor is {0}, result is {1}, actions is {2}, nodeResult is {3}, stepIndex is {4}, nodeID is {5}, oldNodeResult is {6}, rootStatementID is {7}, rootStepType is {8}, rootStatementResult is {9}, node is {10}, nextNodeID is {11}, isSuccess is {12}.",
                        cursor,
                        result,
                        actions,
                        nodeResult,
                        stepIndex,
                        nodeID,
                        oldNodeResult,
                        rootStatementID,
                        rootStepType,
                        rootStatementResult,
                        node,
                        nextNodeID,
                        done);
                }
            }
        }

        /// <summary>将RuleResult转换为内部语句使用的结果。</summary>
        /// <param name="statement">起始处理的语句。</param>
        /// <param name="result">规则执行结果。</param>
        /// <returns>内部语句使用的结果。</returns>
        private static RuleRouteStatementResult ToStepResult(RuleRouteStatement statement, RuleResult result)
        {
            // Maps the outside rule result through the statement's own ResultWhenPass and
            // ResultWhenFail, so a statement can, for example, treat a passing rule as Fail. Any
            // other rule result becomes Unknown.
            switch (result)
            {
                case RuleResult.Pass:
                    return statement.ResultWhenPass;
                case RuleResult.Fail:
                    return statement.ResultWhenFail;
                default:
                    return RuleRouteStatementResult.Unknown;
            }
        }

        /// <summary>将RuleResult转换为内部语句使用的结果。</summary>
        /// <param name="result">规则执行结果。</param>
        /// <returns>内部语句使用的结果。</returns>
        private static RuleRouteStatementResult ToStepResult(RuleResult result)
        {
            // Direct mapping used for preconditions, which are judged as pass or fail as they
            // stand.
            switch (result)
            {
                case RuleResult.Pass:
                    return RuleRouteStatementResult.Pass;
                case RuleResult.Fail:
                    return RuleRouteStatementResult.Fail;
                default:
                    return RuleRouteStatementResult.Unknown;
            }
        }


        /// <summary>执行初始化节点步骤。</summary>
        /// <param name="cursor">规则步骤游标。</param>
        /// <param name="result">规则执行结果。</param>
        /// <param name="actions">规则步骤中发生的行动者。</param>
        /// <param name="nodeResult">节点离开结果。</param>
        /// <returns>ture，执行成功；false，执行失败。</returns>
        private static bool ExecuteInitNode(RuleStepCursor cursor, RuleResult? result, List<RuleRouteAction> actions, ref RuleRouteStatementResult? nodeResult)
        {
            // A null result means this step must wait for the caller to evaluate the entry's
            // precondition.
            if (result == null)
            {
                return false;
            }

            // 获取当前步骤位置及执行结果。
            var stepIndex = cursor.StepIndex;
            var stepResult = ToStepResult(result.Value);
            // 存储新的执行结果。 
            cursor.SetInitNodeStepResult(stepIndex, stepResult);
            // 根据执行结果，判定下一步。
            if (stepResult != RuleRouteStatementResult.Pass)
            {
                // 前置条件未通过，执行下一个前置条件。
                cursor.StepIndex = stepIndex + 1;
            }
            else
            {
                // 读取当前结点的信息。
                var nodeIDIterator = string.Empty;
                // On Pass, the entry's node and root statement are read back. The node's remaining
                // entry steps are then skipped, so later entries are never evaluated, and the
                // node's own steps are appended.
                var preconditionIterator = default(IList<ExpressionElement>);
                var rootStatementIDIterator = string.Empty;
                var rootReulstIterator = RuleRouteStatementResult.NonDetermined;
                cursor.ReadInitNodeStep(stepIndex, out nodeIDIterator, out preconditionIterator, out rootStatementIDIterator, out rootReulstIterator);

                // 跳过剩余的节点初始化步骤。
                while (RuleStepType.InitNode == GetsCurrentStepType(cursor))
                {
                    // Example: entries at 0 and 1, Pass at 0. The loop moves StepIndex to 2, the
                    // end of the list, and EnterNode is then appended at 2.
                    cursor.StepIndex = cursor.StepIndex + 1;
                }

                // 生成语句执行序列。
                GenerateNodeRuleSteps(cursor, nodeIDIterator, rootStatementIDIterator);
            }
            // Reached when the last entry's precondition fails: StepIndex has run past the list
            // and the node has no entry to take.
            if (cursor.StepIndex >= cursor.Steps.Count)
            {
                throw new InvalidOperationException("All preconditions fail.");
            }
            return true;
        }

        /// <summary>执行初始化语句步骤。</summary>
        /// <param name="cursor">规则步骤游标。</param>
        /// <param name="result">规则执行结果。</param>
        /// <param name="actions">规则步骤中发生的行动者。</param>
        /// <param name="nodeResult">节点离开结果。</param>
        /// <returns>ture，执行成功；false，执行失败。</returns>
        private static bool ExecuteInitStatement(RuleStepCursor cursor, RuleResult? result, List<RuleRouteAction> actions, ref RuleRouteStatementResult? nodeResult)
        {
            // A null result means waiting for the statement's precondition to be evaluated.
            if (result == null)
            {
                return false;
            }

            var stepIndex = cursor.StepIndex;
            var stepResult = ToStepResult(result.Value);
            cursor.SetInitStatementStepResult(stepIndex, stepResult);
            if (stepResult == RuleRouteStatementResult.Pass)
            {
                var statementIDIterator = string.Empty;
                var preconditionIterator = default(IList<ExpressionElement>);
                var stepResultIterator = RuleRouteStatementResult.NonDetermined;
                cursor.ReadInitStatementStep(stepIndex, out statementIDIterator, out preconditionIterator, out stepResultIterator);
                // On Pass, the statement's body steps are inserted right after this step and the
                // cursor moves onto them. On any other result the body is never generated, and the
                // next step is the following sibling's InitStatement or the enclosing Leave step.
                GenderateStatementRuleSteps(cursor, stepIndex + 1, statementIDIterator);
                cursor.StepIndex = stepIndex + 1;
            }
            else
            {
                cursor.StepIndex = stepIndex + 1;
            }
            return true;
        }

        /// <summary>执行简单语句步骤。</summary>
        /// <param name="cursor">规则步骤游标。</param>
        /// <param name="result">规则执行结果。</param>
        /// <param name="actions">规则步骤中发生的行动者。</param>
        /// <param name="nodeResult">节点离开结果。</param>
        /// <returns>ture，执行成功；false，执行失败。</returns>
        private static bool ExecuteSimpleStatement(RuleStepCursor cursor, RuleResult? result, List<RuleRouteAction> actions, ref RuleRouteStatementResult? nodeResult)
        {
            var stepIndex = 0;
            var statementID = string.Empty;
            var stepResult = RuleRouteStatementResult.NonDetermined;
            var statement = default(RuleRouteStatement);
            var done = false;
            try
            {
                stepIndex = cursor.StepIndex;
                statementID = string.Empty;
                stepResult = RuleRouteStatementResult.NonDetermined;
                cursor.ReadSimpleStatementStep(stepIndex, out statementID, out stepResult);
                // The step is read before the null check so the log has its values; a null result
                // stops the loop here until the caller supplies the rule's result.
                if (result == null)
                {
                    done = true;
                    return false;
                }
                statement = cursor.Graph.Statements.Statements.FirstOrDefault(s => s.ID == statementID);
                var res = ToStepResult(statement, result.Value);
                // Stored on the step so that ExecuteLeaveCompoundStatement and ExecuteLeaveNode
                // can read it later.
                cursor.SetSimpleStatementStepResult(stepIndex, res);
                // Actions come from the statement's map for the mapped result, not for the raw
                // rule result.
                AddAction(actions, statement, res);
                cursor.StepIndex = cursor.StepIndex + 1;
                done = true;
                return true;
            }
            finally
            {
                if (!done)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "Specialist.ExecuteSimpleStatement:fail, cursor is {0}, result is {1}, actions is {2}, nodeResult is {3}, stepIndex is {4}, statementID is {5}, res is {6}, statement i s{7}, isSuccess is {8}.",
                        cursor,
                        result,
                        actions,
                        nodeResult,
                        stepIndex,
                        statementID,
                        stepResult,
                        statement,
                        done);
                }
            }
        }

        /// <summary>执行结束复合语句步骤。</summary>
        /// <param name="cursor">规则步骤游标。</param>
        /// <param name="result">规则执行结果。</param>
        /// <param name="actions">规则步骤中发生的行动者。</param>
        /// <param name="nodeResult">节点离开结果。</param>
        /// <returns>ture，执行成功；false，执行失败。</returns>
        private static bool ExecuteLeaveCompoundStatement(RuleStepCursor cursor, RuleResult? result, List<RuleRouteAction> actions, ref RuleRouteStatementResult? nodeResult)
        {
            var stepIndex = 0;
            var statementID = string.Empty;
            var statement = default(RuleRouteStatement);
            var beginStepIndex = 0;
            var oldStepResult = RuleRouteStatementResult.NonDetermined;
            var statementIDIterator = string.Empty;
            var statementResultIterator = RuleRouteStatementResult.NonDetermined;
            var stepResult = RuleRouteStatementResult.NonDetermined;
            var done = false;
            try
            {
                stepIndex = cursor.StepIndex;
                cursor.ReadLeaveCompoundStatementStep(stepIndex, out statementID, out oldStepResult);
                statement = cursor.Graph.Statements.Statements.FirstOrDefault(s => s.ID == statementID);
                var compoundSteps = cursor.Steps;

                // The matching EnterCompoundStatement is the nearest earlier step with the same
                // statement ID.
                beginStepIndex = compoundSteps.FindLastIndex(stepIndex, step => (RuleStepType)(step[0]) == RuleStepType.EnterCompoundStatement && statementID == (string)(step[1]));

                var statementResultIterators = new List<StatementResult>();
                // Walks backward collecting only direct children. A simple step adds its result. A
                // nested Leave step adds that compound's result and jumps to just before its Enter
                // step, skipping its inside. InitStatement steps and skipped children add nothing.
                // Example: 5 Enter C, 6 Init A, 7 Exec A, 8 Init B, 9 Exec B, 10 Leave C collects
                // B, then A.
                for (var i = stepIndex - 1; i > beginStepIndex; )
                {
                    var step = cursor.ReadStep(i);
                    var stepType = (RuleStepType)(step[0]);
                    statementIDIterator = string.Empty;
                    switch (stepType)
                    {
                        case RuleStepType.ExecuteSimpleStatement:
                            cursor.ReadSimpleStatementStep(i, out statementIDIterator, out statementResultIterator);
                            statementResultIterators.Add(new StatementResult(statementIDIterator, statementResultIterator));
                            i--;
                            break;
                        case RuleStepType.LeaveCompoundStatement:
                            cursor.ReadLeaveCompoundStatementStep(i, out statementIDIterator, out statementResultIterator);
                            statementResultIterators.Add(new StatementResult(statementIDIterator, statementResultIterator));
                            var findBeginIndex = compoundSteps.FindLastIndex(i, s => (RuleStepType)(s[0]) == RuleStepType.EnterCompoundStatement && statementIDIterator == (string)(s[1]));
                            i = findBeginIndex - 1;
                            break;
                        default:
                            i--;
                            break;
                    }
                }

                // The calculator is chosen by the compound's type. Children skipped by failed
                // preconditions are absent, so an And compound whose children were all skipped
                // yields Unknown.
                stepResult = compoundStatementCalculator[statement.Type](statement, statementResultIterators);
                // Stored on the Leave step so that an enclosing compound's walk, or a following
                // LeaveNode, can read it.
                cursor.SetLeaveCompoundStatementResult(stepIndex, stepResult);
                AddAction(actions, statement, stepResult);
                cursor.StepIndex = cursor.StepIndex + 1;
                done = true;

                return true;
            }
            finally
            {
                if (!done)
                {
                    GenericLogger<TraceLogger>.RecordInfo(
                        "Specialist.ExecuteLeaveCompoundStatement:fail, cursor is {0}, result is {1}, actions is {2}, nodeResult is {3}, stepIndex is {4}, statementID is {5}, statement is {6}, beginStepIndex is {7}, oldStepResult is {8}, statementIDIterator is {9}, statementResultIterator is {10}, stepResult is {11}, isSuccess is {12}.",
                        cursor,
                        result,
                        actions,
                        nodeResult,
                        stepIndex,
                        statementID,
                        statement,
                        beginStepIndex,
                        oldStepResult,
                        statementIDIterator,
                        statementResultIterator,
                        stepResult,
                        done);
                }
            }
        }

        /// <summary>根据语句类型和执行结果增加行动者。</summary>
        /// <param name="actions">行动者列表。</param>
        /// <param name="statement">执行的语句。</param>
        /// <param name="result">语句执行结果。</param>
        private static void AddAction(List<RuleRouteAction> actions, RuleRouteStatement statement, RuleRouteStatementResult result)
        {
            // Unknown produces no actions.
            if (result == RuleRouteStatementResult.Unknown)
            {
                return;
            }

            // Any other result must have an entry in the statement's action map, otherwise the run
            // stops.
            if (!statement.Actions.ContainsKey(result))
            {
                throw new InvalidOperationException("Unexpected calculate result.");
            }

            actions.AddRange(statement.Actions[result]);
        }

        #endregion

        /// <summary>获取规则步骤运行的图。</summary>
        /// <param name="cursorType">游标类型。</param>
        /// <param name="extra">游标类型的附件信息。</param>
        private RuleRouteGraph GetGraph(NavigatorCursorType cursorType, object extra)
        {
            // SpecifiedNode runs one node alone: the node is cloned and every next ID is blanked,
            // so the run ends after it. Statements, rules, parameter units and the model map are
            // taken from the live graph as they are. An unknown node ID returns null, which Begin
            // reports as an invalid graph.
            if (cursorType == NavigatorCursorType.SpecifiedNode)
            {
                var nodeid = extra as string;
                var node = graph.Nodes.FirstOrDefault(n => n.ID == nodeid);
                if (node == null)
                {
                    return null;
                }
                node = (RuleRouteNode)(node.Clone());
                node.NextNodeIDS = node.NextNodeIDS.ToDictionary(p => p.Key, p => string.Empty);
                return new RuleRouteGraph(nodeid, new RuleRouteNode[] { node }, graph.Statements, graph.Rules, graph.ParameterUnits, graph.RuleGraphModelMap);
            }
            else if (cursorType == NavigatorCursorType.SpecialistPrompt)
            {
                // SpecialistPrompt runs a clone of the prompt graph as it is stored.
                return (RuleRouteGraph)(promptGraph.Clone());
            }
            else
            {
                // Any other cursor type runs a clone of the main graph, starting at the node named
                // by extra.
                var newGraph = (RuleRouteGraph)(graph.Clone());
                newGraph.StartNodeID = extra as string;
                return newGraph;
            }
        }

        #region Nested type.
        /// <summary>语句结果获取辅助类型。</summary>
        #region StatementResult

        private class StatementResult
        {
            /// <summary>
            /// Pairs a child statement ID with its result for the compound calculators; the
            /// constructor rejects an empty ID.
            /// </summary>
            string id = string.Empty;

            RuleRouteStatementResult result = RuleRouteStatementResult.Unknown;

            public StatementResult(string srcID, RuleRouteStatementResult srcResult)
            {
                #region Require.

                if (string.IsNullOrEmpty(srcID))
                {
                    throw new ArgumentNullException("srcID");
                }

                #endregion

                id = srcID;
                result = srcResult;
            }

            public string ID
            {
                get
                {
                    return id;
                }
            }

            public RuleRouteStatementResult Result
            {
                get
                {
                    return result;
                }
            }

            public override string ToString()
            {
                return string.Format(
                    CultureInfo.CurrentCulture,
                    "StatementResult(id={0}, result={1})",
                    id,
                    result);
            }
        }

        #endregion

        /// <summary>规则步骤辅助类型。</summary>
        #region RuleStepInstructions

        private class RuleStepInstructions
        {
            /// <summary>
            /// Pairs the action taken when the cursor reaches a step with the function that tells
            /// the caller which rule to evaluate at that step.
            /// </summary>
            RuleStepExecutor executor;

            RuleFetcher ruleFetcher;

            public RuleStepInstructions(RuleStepExecutor srcExecutor, RuleFetcher srcRuleFetcher)
            {
                executor = srcExecutor;
                ruleFetcher = srcRuleFetcher;
            }

            public RuleStepExecutor Executor
            {
                get
                {
                    return executor;
                }
            }

            public RuleFetcher RuleFetcher
            {
                get
                {
                    return ruleFetcher;
                }
            }

            public override string ToString()
            {
                return string.Format(
                    CultureInfo.CurrentCulture,
                    "RuleStepInstructions(executor={0}, ruleFetcher={1})",
                    executor,
                    ruleFetcher);
            }
        }

        #endregion

        /// <summary>规则步骤执行者。</summary>
        private delegate bool RuleStepExecutor(RuleStepCursor cursor, RuleResult? result, List<RuleRouteAction> actions, ref RuleRouteStatementResult? nodeResult);

        /// <summary>规则提取者。</summary>
        /// <param name="cursor">规则步骤游标。</param>
        /// <param name="rule">出口。</param>
        /// <param name="needStat">是否需要统计。</param>
        /// <param name="relatedRuleID">关联的那个规则。</param>
        private delegate void RuleFetcher(RuleStepCursor cursor, out Rule rule, out bool needStat, out string relatedRuleID);

        /// <summary>复合语句结果计算器。</summary>
        /// <param name="statement">计算的符合语句。</param>
        /// <param name="childResults">子语句列表。</param>
        private delegate RuleRouteStatementResult CompoundStatementCalculator(RuleRouteStatement statement, IList<StatementResult> childResults);
        #endregion
        #endregion
        #region Private Members.

        /// <summary>所有规则步骤的执行响应体。</summary>
        private static Dictionary<RuleStepType, RuleStepInstructions> ruleStepInstructions = CreateRuleStepInstructions();

        /// <summary>复合语句计算结果的水平计算器。</summary>
        private static Dictionary<RuleRouteStatementType, CompoundStatementCalculator> compoundStatementCalculator = CreateCompoundStatementCalculators();

        #endregion

    }
}
