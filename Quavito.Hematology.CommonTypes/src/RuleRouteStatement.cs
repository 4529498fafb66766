/*
 * Holds one rule-route statement: an id, a statement type, a list of precondition expression
 * elements, the result values reported on pass and on fail, an ordered list of child results, and
 * a map from result to action lists. The full constructor and the copy constructor both call Clone
 * on every precondition element and every action, and put the child priorities into a new list.
 * ToStoreObject writes each field into a ConfigStoreDictionary under the keys in fieldmaps.
 * ToConfigObject reads them back in the same order and returns false at the first value that does
 * not parse. The private static overloads write and read one result-to-actions entry. Equality
 * compares every field, while the hash code uses only the id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.CommonTypes
{
    /// <summary>
    /// Defines how to calc a rule statement result by rule and route.
    /// This is a recursive type, it may contains child rule statements.
    /// </summary>
    public class RuleRouteStatement : ICloneable, IEquatable<RuleRouteStatement>, IConfigData
    {
        #region Private Fields
        private readonly string templateName = "RuleRouteStatement";

        /// <summary>
        /// Starts empty rather than null, so a default-constructed statement can still be hashed,
        /// since GetHashCode calls id.GetHashCode.
        /// </summary>
        private string id = string.Empty;
        
        private RuleRouteStatementType type;

        private List<ExpressionElement> precondition = new List<ExpressionElement>();

        /// <summary>
        /// Has no initializer, so a default-constructed statement holds the enum's zero value here,
        /// while resultWhenFail starts as Fail.
        /// </summary>
        private RuleRouteStatementResult resultWhenPass;
        private RuleRouteStatementResult resultWhenFail = RuleRouteStatementResult.Fail;

        /// <summary>
        /// Order matters: it is written, read and compared element by element in sequence.
        /// </summary>
        private List<RuleRouteStatementResult> childResultsPriority = new List<RuleRouteStatementResult>();

        /// <summary>
        /// Keyed by result, so there is at most one action list per result value.
        /// </summary>
        private Dictionary<RuleRouteStatementResult, IList<RuleRouteAction>> actions = new Dictionary<RuleRouteStatementResult, IList<RuleRouteAction>>();
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every field at its initializer; ToConfigObject can fill the instance afterwards.
        /// </summary>
        public RuleRouteStatement()
        {
        }

        public RuleRouteStatement(string srcID, RuleRouteStatementType srcType, IList<ExpressionElement> srcPrecondition, RuleRouteStatementResult srcResultWhenPass, RuleRouteStatementResult srcResultWhenFail, IList<RuleRouteStatementResult> srcChildResultsPriority, IDictionary<RuleRouteStatementResult, IList<RuleRouteAction>> srcActions)
        {
            // The id must be non-empty, the type must not be None, and all three collections must
            // be non-null. The two result values are not checked.
            if (string.IsNullOrEmpty(srcID))
            {
                throw new ArgumentNullException("srcID");
            }
            if (srcType == RuleRouteStatementType.None)
            {
                throw new ArgumentException("Invalid type.");
            }
            if (srcPrecondition == null)
            {
                throw new ArgumentNullException("srcPrecondition");
            }
            if (srcChildResultsPriority == null)
            {
                throw new ArgumentNullException("srcChildResultsPriority");
            }
            if (srcActions == null)
            {
                throw new ArgumentNullException("srcActions");
            }

            this.id = srcID;
            this.type = srcType;

            // Each element is added through its Clone call rather than by reference to the
            // caller's element.
            this.precondition.AddRange(srcPrecondition.Select(c => (ExpressionElement)c.Clone()));
            this.resultWhenPass = srcResultWhenPass;
            this.resultWhenFail = srcResultWhenFail;
            // A new list, so later changes to the caller's list do not reach this statement.
            this.childResultsPriority = new List<RuleRouteStatementResult>(srcChildResultsPriority);
            // Builds a new dictionary whose values are new lists of cloned actions; a null action
            // list in srcActions makes Select throw.
            this.actions = srcActions.ToDictionary(p => p.Key, p => (IList<RuleRouteAction>)p.Value.Select(a => (RuleRouteAction)a.Clone()).ToList());
        }

        /// <summary>
        /// Shorthand for a two-outcome statement: pass maps to Pass, fail maps to Fail, there are
        /// no child priorities, and the two action lists are keyed by Pass and Fail.
        /// </summary>
        public RuleRouteStatement(string srcID, RuleRouteStatementType srcType, IList<ExpressionElement> srcPrecondition, IList<RuleRouteAction> srcActionsWhenPass, IList<RuleRouteAction> srcActionsWhenFail)
            : this(
            srcID, 
            srcType, 
            srcPrecondition, 
            RuleRouteStatementResult.Pass, 
            RuleRouteStatementResult.Fail, 
            new RuleRouteStatementResult[] { }, 
            CollectionAdditory.CreateDictionary<RuleRouteStatementResult, IList<RuleRouteAction>>(RuleRouteStatementResult.Pass, srcActionsWhenPass, RuleRouteStatementResult.Fail, srcActionsWhenFail))
        {
        }

        /// <summary>
        /// Constructor of copy.
        /// </summary>
        /// <param name="src"></param>
        public RuleRouteStatement(RuleRouteStatement src)
        {
            // Copies the same way as the full constructor but does not re-validate id or type, so
            // a default-constructed source with an empty id can be copied.
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            this.id = src.id;
            this.type = src.type;

            this.precondition.AddRange(src.precondition.Select(c => (ExpressionElement)c.Clone()));
            this.resultWhenPass = src.resultWhenPass;
            this.resultWhenFail = src.resultWhenFail;
            this.childResultsPriority = new List<RuleRouteStatementResult>(src.childResultsPriority);
            this.actions = src.actions.ToDictionary(p => p.Key, p => (IList<RuleRouteAction>)p.Value.Select(a => (RuleRouteAction)a.Clone()).ToList());
        }
        #endregion

        #region Public Properties
        public string TemplateName
        {
            get { return this.templateName; }
        }

        public string ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public RuleRouteStatementType Type
        {
            // Read-only; only the constructors and ToConfigObject assign it.
            get { return this.type; }
        }

        /// <summary>
        /// Expression list, they should be &&, but you can use OP_BRACKET_LEFT and OP_BRACKET_RIGHT to change the priority.
        /// </summary>
        public List<ExpressionElement> Precondition
        {
            // Returns the live list, so callers that add or remove elements change this statement
            // and its equality.
            get { return this.precondition; }
        }

        public RuleRouteStatementResult ResultWhenPass
        {
            get { return this.resultWhenPass; }
        }

        public RuleRouteStatementResult ResultWhenFail
        {
            get { return this.resultWhenFail; }
        }

        /// <summary>
        /// Describe the priority to calc.
        /// </summary>
        public IList<RuleRouteStatementResult> ChildResultsPriority
        {
            get { return this.childResultsPriority; }
        }

        /// <summary>
        /// Define the actions when pass and when faile.
        /// </summary>
        public Dictionary<RuleRouteStatementResult, IList<RuleRouteAction>> Actions
        {
            // Returns the live dictionary, so edits made through it are stored and compared with
            // this statement.
            get { return this.actions; }
        }
        #endregion

        #region Public Methods

        public static bool operator ==(RuleRouteStatement obj1, RuleRouteStatement obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(RuleRouteStatement obj1, RuleRouteStatement obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Writes the id as text and the type as its enum name. Pass and fail results and each
        /// child priority become invariant-culture integer strings. Preconditions and actions
        /// become array nodes of embedded dictionaries, each array carrying a template describe
        /// node.
        /// </summary>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary objDict = new ConfigStoreDictionary();
            objDict.Add(fieldmaps[0], new ConfigNode(this.id));
            objDict.Add(fieldmaps[1], new ConfigNode(this.type.ToString()));

            objDict.Add(fieldmaps[2], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The template element is the store form of a default-constructed ExpressionElement.
            objDict[fieldmaps[2]].ArrayDescribeNode = new ConfigNode(new ExpressionElement().ToStoreObject());
            this.precondition.ForEach(c => objDict[fieldmaps[2]].ArrayNode.Add(new ConfigNode(c.ToStoreObject())));

            objDict[fieldmaps[3]] = new ConfigNode(((int)this.resultWhenPass).ToString(CultureInfo.InvariantCulture));
            objDict[fieldmaps[4]] = new ConfigNode(((int)this.resultWhenFail).ToString(CultureInfo.InvariantCulture));

            objDict[fieldmaps[5]] = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            // The describe node for the priority array is the integer string "-1", not an entry of
            // the list.
            objDict[fieldmaps[5]].ArrayDescribeNode = new ConfigNode((-1).ToString(CultureInfo.InvariantCulture));
            foreach (RuleRouteStatementResult res in this.childResultsPriority)
            {
                objDict[fieldmaps[5]].ArrayNode.Add(new ConfigNode(((int)res).ToString(CultureInfo.InvariantCulture)));
            }

            objDict[fieldmaps[6]] = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            // The template entry pairs Unknown with an empty action list, built by the private
            // helper.
            objDict[fieldmaps[6]].ArrayDescribeNode = new ConfigNode(ToStoreObject(RuleRouteStatementResult.Unknown, new List<RuleRouteAction>()));
            foreach (KeyValuePair<RuleRouteStatementResult, IList<RuleRouteAction>> pair in this.actions)
            {
                // Each dictionary entry becomes one embedded dictionary with Result and Actions
                // keys.
                objDict[fieldmaps[6]].ArrayNode.Add(new ConfigNode(ToStoreObject(pair.Key, pair.Value)));
            }

            return objDict;
        }

        /// <summary>
        /// Reads fields in fieldmaps order and overwrites this instance as it goes. On a false
        /// return, fields read before the failing one keep their new values, and the rest keep
        /// their old ones.
        /// </summary>
        public bool ToConfigObject(ConfigStoreDictionary storeObj)
        {
            if (storeObj == null)
            {
                throw new ArgumentNullException("storeObj");
            }

            // Taken as is, with no non-empty check like the one in the constructor.
            this.id = storeObj[fieldmaps[0]].ValueNode;
            // Enum.TryParse accepts the name written by ToStoreObject and also numeric strings.
            // Unlike the constructor, it does not reject None.
            if (!Enum.TryParse(storeObj[fieldmaps[1]].ValueNode, out this.type))
            {
                return false;
            }

            // Cleared first so the stored array replaces, rather than extends, the current list.
            this.precondition.Clear();
            foreach (ConfigNode comp in storeObj[fieldmaps[2]].ArrayNode)
            {
                ExpressionElement element = new ExpressionElement();
                if (!element.ToConfigObject(comp.EmbedNode))
                {
                    return false;
                }
                this.precondition.Add(element);
            }

            int valueInt = 0;
            if (!int.TryParse(storeObj[fieldmaps[3]].ValueNode, NumberStyles.Any, CultureInfo.InvariantCulture, out valueInt))
            {
                return false;
            }
            // The cast does not check that the integer is a defined member of
            // RuleRouteStatementResult.
            this.resultWhenPass = (RuleRouteStatementResult)valueInt;

            valueInt = 0;
            if (!int.TryParse(storeObj[fieldmaps[4]].ValueNode, NumberStyles.Any, CultureInfo.InvariantCulture, out valueInt))
            {
                return false;
            }
            this.resultWhenFail = (RuleRouteStatementResult)valueInt;

            this.childResultsPriority.Clear();
            foreach (ConfigNode comp in storeObj[fieldmaps[5]].ArrayNode)
            {
                valueInt = 0;
                if (!int.TryParse(comp.ValueNode, NumberStyles.Any, CultureInfo.InvariantCulture, out valueInt))
                {
                    return false;
                }
                this.childResultsPriority.Add((RuleRouteStatementResult)valueInt);
            }

            // Cleared before refilling; a stored array with two entries for the same result makes
            // Dictionary.Add throw ArgumentException instead of returning false.
            this.actions.Clear();
            foreach (ConfigNode comp in storeObj[fieldmaps[6]].ArrayNode)
            {
                RuleRouteStatementResult resKey = RuleRouteStatementResult.Unknown;
                IList<RuleRouteAction> resValue = null;
                if (!ToConfigObject(comp.EmbedNode, out resKey, out resValue))
                {
                    return false;
                }

                this.actions.Add(resKey, resValue);
            }

            return true;
        }

        public object Clone()
        {
            return new RuleRouteStatement(this);
        }

        /// <summary>
        /// Precondition and priority lists must match in order. The action keys must match as sets,
        /// checked by UniqueCollectionEquals. Each key's action list is then checked with
        /// UniqueCollectionEquals. Indexing other.actions[k] is reached only after the key sets are
        /// compared.
        /// </summary>
        public bool Equals(RuleRouteStatement other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return id == other.id
                && type == other.type
                && precondition.SequenceEqual(other.precondition)
                && resultWhenPass == other.resultWhenPass
                && resultWhenFail == other.resultWhenFail
                && childResultsPriority.SequenceEqual(other.childResultsPriority)
                && CollectionAdditory.UniqueCollectionEquals(actions.Keys, other.actions.Keys)
                && actions.Keys.All(k => CollectionAdditory.UniqueCollectionEquals(actions[k], other.actions[k]));
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as RuleRouteStatement);
        }

        /// <summary>
        /// Uses only the id, which is consistent with Equals because equal statements always have
        /// equal ids.
        /// </summary>
        public override int GetHashCode()
        {
            return this.id.GetHashCode();
        }

        public override string ToString()
        {
            // The collections are formatted through their own ToString, so the output shows their
            // type names rather than their contents.
            return string.Format(CultureInfo.CurrentCulture, "RuleRouteStatement(id={0}, type={1}, precondition={2}, resultWhenPass={3}, resultWhenFail={4}, childResultsPriority={5}, actions={6});)", this.id, this.type, this.precondition, this.resultWhenPass,this.resultWhenFail, this.childResultsPriority, this.actions);
        }
        #endregion

        /// <summary>
        /// Stores one action entry as the result's integer string plus an array of action store
        /// objects, with EmptyAction's store form as the array template.
        /// </summary>
        private static ConfigStoreDictionary ToStoreObject(RuleRouteStatementResult result, IList<RuleRouteAction> actions)
        {
            ConfigStoreDictionary objDict = new ConfigStoreDictionary();
            objDict[actionFieldmaps[0]] = new ConfigNode(((int)result).ToString(CultureInfo.InvariantCulture));
            objDict[actionFieldmaps[1]] = new ConfigNode(ConfigNodeStyle.ArrayStyle);
            objDict[actionFieldmaps[1]].ArrayDescribeNode = new ConfigNode(RuleRouteAction.EmptyAction.ToStoreObject());
            foreach (RuleRouteAction action in actions)
            {
                objDict[actionFieldmaps[1]].ArrayNode.Add(new ConfigNode(action.ToStoreObject()));
            }
            return objDict;
        }

        /// <summary>
        /// Both out values are assigned before any early return, so callers get Unknown and a
        /// possibly partial list on failure; the instance overload then returns false without using
        /// them.
        /// </summary>
        private static bool ToConfigObject(ConfigStoreDictionary storeObj, out RuleRouteStatementResult result, out IList<RuleRouteAction> actions)
        {
            result = RuleRouteStatementResult.Unknown;
            actions = new List<RuleRouteAction>();

            int valueInt = 0;
            if (!int.TryParse(storeObj[actionFieldmaps[0]].ValueNode, NumberStyles.Any, CultureInfo.InvariantCulture, out valueInt))
            {
                return false;
            }
            result = (RuleRouteStatementResult)valueInt;

            foreach (ConfigNode comp in storeObj[actionFieldmaps[1]].ArrayNode)
            {
                RuleRouteAction action = new RuleRouteAction();
                if (!action.ToConfigObject(comp.EmbedNode))
                {
                    return false;
                }
                actions.Add(action);
            }

            return true;
        }

        /// <summary>
        /// Key names for the stored form; the index order is shared by ToStoreObject and
        /// ToConfigObject, and renaming a key stops previously stored data from being read.
        /// </summary>
        private static readonly string[] fieldmaps = new string[]
        {
            "ID",
            "Type",
            "Precondition",
            "ResultWhenPass",
            "ResultWhenFail",
            "ChildResultsPriority",
            "Actions"
        };
        /// <summary>
        /// Keys for one entry of the Actions array, shared by the two private helpers.
        /// </summary>
        private static readonly string[] actionFieldmaps = new string[]
        {
            "Result",
            "Actions",
        };
    }
}
