/*
 * Records an ordered trace of rule evaluation over one RuleRouteGraph as a list of untyped steps.
 * Each step is an object array whose slot 0 holds a RuleStepType, and the remaining slots follow a
 * layout fixed by that type. The Add and Insert methods build those layouts, and the Read and Set
 * methods reach the same slots by position. Inserting at an index lets statement steps be placed
 * before steps already recorded. Every result slot starts as Unknown, and the Set methods fill it
 * in later.
 */
using System;
using System.Collections.Generic;
using Quavito.Hematology.CommonTypes;

namespace Quavito.Hematology.CoreDomains
{
    public class RuleStepCursor
    {
        /// <summary>
        /// A null graph is rejected because FindRuleModel reads the graph each time a statement
        /// step is created.
        /// </summary>
        public RuleStepCursor(RuleRouteGraph srcGraph)
        {
            if (srcGraph == null)
            {
                throw new ArgumentNullException("srcGraph");
            }
            this.graph = srcGraph;
        }


        public RuleRouteGraph Graph
        {
            get
            {
                return this.graph;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made through it are seen by every Read and
        /// Set method.
        /// </summary>
        public List<object[]> Steps
        {
            get
            {
                return this.steps;
            }
        }

        /// <summary>
        /// This is a plain stored position that no Insert method adjusts, so inserting at or before
        /// it shifts the step it points at by one.
        /// </summary>
        public int StepIndex
        {
            get
            {
                return this.stepIndex;
            }
            set
            {
                this.stepIndex = value;
            }
        }

        #region Step Operations

        #region Insert Step

        /// <summary>
        /// Layout: [InitNode, nodeID, precondition, rootStatementID, result, rule model]; the model
        /// is looked up for the root statement and may be null.
        /// </summary>
        internal void AddInitNodeStep(string nodeID, IList<ExpressionElement> precondition, string rootStatementID)
        {
            this.steps.Add(
                new object[] 
                {
                    RuleStepType.InitNode,
                    nodeID,
                    precondition,
                    rootStatementID,
                    RuleRouteStatementResult.Unknown,
                    FindRuleModel(rootStatementID)
                }
            );
        }

        /// <summary>
        /// Layout: [InitStatement, statementID, precondition, result, rule model]. As with
        /// List.Insert, index ranges from 0 to Count and later steps move up by one; for example,
        /// inserting at 2 in a list of 5 turns the old step 2 into step 3.
        /// </summary>
        internal void InsertInitStatement(int index, string statementID, IList<ExpressionElement> precondition)
        {
            this.steps.Insert(
                index,
                new object[] 
                {
                    RuleStepType.InitStatement,
                    statementID,
                    precondition,
                    RuleRouteStatementResult.Unknown,
                    FindRuleModel(statementID)
                }
            );
        }

        /// <summary>
        /// Layout: [EnterNode, nodeID], with no result slot, matching EnterNodeStepNodeIDIndex = 1.
        /// </summary>
        internal void AddEnterNodeStep(string nodeID)
        {
            this.steps.Add(
                new object[] 
                {
                    RuleStepType.EnterNode,
                    nodeID
                }
            );
        }

        /// <summary>
        /// Layout: [LeaveNode, nodeID, result]; the result is written later by SetLeaveNodeResult.
        /// </summary>
        internal void AddLeaveNodeStep(string nodeID)
        {
            this.steps.Add(
                new object[] 
                {
                    RuleStepType.LeaveNode,
                    nodeID,
                    RuleRouteStatementResult.Unknown
                }
            );
        }

        /// <summary>
        /// Layout: [ExecuteSimpleStatement, statementID, result, rule model], matching the public
        /// index constants 2 and 3.
        /// </summary>
        internal void InsertSimpleStatementStep(int index, string statementID)
        {
            this.steps.Insert(
                index,
                new object[] 
                {
                    RuleStepType.ExecuteSimpleStatement,
                    statementID,
                    RuleRouteStatementResult.Unknown,
                    FindRuleModel(statementID)
                }
            );
        }

        /// <summary>
        /// Layout: [EnterCompoundStatement, statementID, rule model], with no result slot.
        /// </summary>
        internal void InsertEnterCompoundStatementStep(int index, string statementID)
        {
            this.steps.Insert(
                index,
                new object[] 
                {
                    RuleStepType.EnterCompoundStatement,
                    statementID,
                    FindRuleModel(statementID)
                }
            );
        }

        /// <summary>
        /// Layout: [LeaveCompoundStatement, statementID, result, rule model]; slot 2 is the one
        /// SetLeaveCompoundStatementResult writes.
        /// </summary>
        internal void InsertLeaveCompoundStatementStep(int index, string statementID)
        {
            this.steps.Insert(
                index,
                new object[] 
                {
                    RuleStepType.LeaveCompoundStatement,
                    statementID,
                    RuleRouteStatementResult.Unknown,
                    FindRuleModel(statementID)
                }
            );
        }

        #endregion Insert Step

        #region Read Step

        /// <summary>
        /// Delegates to the full overload and keeps only the node ID; the initial local values are
        /// overwritten by that call.
        /// </summary>
        internal void ReadInitNodeStep(int index, out string nodeID)
        {
            IList<ExpressionElement> precondition = null;
            string rootStatementID = string.Empty;
            RuleRouteStatementResult result = RuleRouteStatementResult.Unknown;
            this.ReadInitNodeStep(index, out nodeID, out precondition, out rootStatementID, out result);

        }

        /// <summary>
        /// The Read methods cast fixed slots, so index must name a step of the matching kind. A
        /// step of another kind gives an InvalidCastException or IndexOutOfRangeException instead
        /// of a value.
        /// </summary>
        internal void ReadInitNodeStep(int index, out string nodeID, out IList<ExpressionElement> precondition, out string rootStatementID,
            out RuleRouteStatementResult result)
        {
            object[] values = this.ReadStep(index);
            nodeID = (string)values[1];
            precondition = (IList<ExpressionElement>)values[2];
            rootStatementID = (string)values[3];
            result = (RuleRouteStatementResult)values[4];
        }

        internal void ReadInitStatementStep(int index, out string statementID, out IList<ExpressionElement> precondition,
            out RuleRouteStatementResult result)
        {
            object[] values = this.ReadStep(index);
            statementID = (string)values[1];
            precondition = (IList<ExpressionElement>)values[2];
            result = (RuleRouteStatementResult)values[3];
        }

        internal void ReadEnterNodeStep(int index, out string nodeID)
        {
            object[] values = this.ReadStep(index);
            nodeID = (string)values[EnterNodeStepNodeIDIndex];
        }

        internal void ReadSimpleStatementStep(int index, out string statementID, out RuleRouteStatementResult result)
        {
            object[] values = this.ReadStep(index);
            statementID = (string)values[1];
            result = (RuleRouteStatementResult)values[ExecuteSimpleStatementStepResultIndex];
        }

        /// <summary>
        /// Writes into the stored array itself, because ReadStep returns the list element by
        /// reference, so the step does not need to be re-added.
        /// </summary>
        internal void SetInitNodeStepResult(int index, RuleRouteStatementResult result)
        {
            object[] values = this.ReadStep(index);
            values[4] = result;
        }

        internal void SetInitStatementStepResult(int index, RuleRouteStatementResult result)
        {
            object[] values = this.ReadStep(index);
            values[3] = result;
        }

        internal void SetSimpleStatementStepResult(int index, RuleRouteStatementResult result)
        {
            object[] values = this.ReadStep(index);
            values[ExecuteSimpleStatementStepResultIndex] = result;
        }


        internal void ReadLeaveNodeStep(int index, out string nodeID,
            out RuleRouteStatementResult nodeResult)
        {
            object[] values = this.ReadStep(index);
            nodeID = (string)values[1];
            nodeResult = (RuleRouteStatementResult)values[2];
        }

        internal void ReadLeaveCompoundStatementStep(int index, out string statementID,
            out RuleRouteStatementResult result)
        {
            object[] values = this.ReadStep(index);
            statementID = (string)values[1];
            result = (RuleRouteStatementResult)values[2];
        }

        /// <summary>
        /// Slot 2 holds the result in both the LeaveNode and LeaveCompoundStatement layouts, which
        /// is why these two setters use the same index.
        /// </summary>
        internal void SetLeaveNodeResult(int index, RuleRouteStatementResult result)
        {
            object[] values = this.ReadStep(index);
            values[2] = result;
        }

        internal void SetLeaveCompoundStatementResult(int index, RuleRouteStatementResult result)
        {
            object[] values = this.ReadStep(index);
            values[2] = result;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when index is negative or not less than Steps.Count,
        /// as List indexing does.
        /// </summary>
        internal object[] ReadStep(int index)
        {
            return this.steps[index];
        }

        #endregion Read Step

        #endregion Step Operations

        /// <summary>
        /// Returns null when the graph has no model map or when the ID has no entry, so a step's
        /// model slot may hold null.
        /// </summary>
        private RuleModelBase FindRuleModel(string statementID)
        {
            RuleGraphModelMap graphModelMap = this.Graph.RuleGraphModelMap;
            if (graphModelMap == null)
            {
                return null;
            }
            RuleModelBase result = null;
            if (graphModelMap.RuleModelCollections.ContainsKey(statementID))
            {
                result = this.Graph.RuleGraphModelMap.RuleModelCollections[statementID];
            }
            return result;
        }

        private RuleRouteGraph graph;

        /// <summary>
        /// Slot positions inside an ExecuteSimpleStatement step, made public so outside code can
        /// read the untyped arrays from Steps.
        /// </summary>
        public const int ExecuteSimpleStatementStepRuleModelIndex = 3;
        public const int ExecuteSimpleStatementStepResultIndex = 2;

        public const int EnterNodeStepNodeIDIndex = 1;

        private int stepIndex;

        private List<object[]> steps = new List<object[]>();
    }
}
