/*
 * Upgrades the SQLite database files in a directory given on the command line, then applies the
 * same upgrades to the copies packed in a BackData archive and repacks it. Main first sets up
 * logging, the SQLite provider and the configuration roots, then runs Update, UpgradeDBImage,
 * UpdateBasic and CheckAndUpgradeQCDB in that order. Problems are gathered as short messages and
 * written to standard error when Main ends. The XML helpers rewrite rule-route configuration: they
 * replace mapped variable IDs, prefix affected param-check rule expressions with a guard on their
 * variable, and turn pass/fail fields of graph nodes and statements into arrays keyed by result.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using Quavito.Hematology.Applications;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.DataBaseService;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.Xpert.UpdateDB
{
    /// <summary>
    /// Main program
    /// </summary>
    public static partial class Program
    {
        /// <summary>
        /// Password
        /// </summary>
        private static readonly string password = string.Empty;

        /// <summary>
        /// Upgrade expression parameter variable name map
        /// </summary>
		private static readonly Dictionary<string, string> upgradeExpressionParameterVariableNameMap = new Dictionary<string, string>
		{

		};

        /// <summary>
        /// Funs to load
        /// </summary>
        public static void FunToLoad()
        {

        }

        /// <summary>
        /// Main program
        /// </summary>
        /// <param name="args">Arguments</param>
        public static void Main(string[] args)
        {
            // Holds one short message per problem; the finally block hands it to
            // WriteErrorDetailsToStdError, so messages from the early return and from the catch
            // block both reach standard error.
            List<string> errorDetailList = new List<string>();

            try
            {
                // Both loggers are configured before anything else so that failures in the steps
                // below can be recorded.
                GenericLogger<ExceptionLogger>.SetSaveFile(AppDomain.CurrentDomain.BaseDirectory, "UpdateDbException.log", 10, 52428800);
                GenericLogger<TraceLogger>.SetSaveFile(AppDomain.CurrentDomain.BaseDirectory, "UpdateDbTrace.csv", 10, 52428800);

                // The provider must be initialized before any of the database calls below run.
                DataAccess.InitProvider("System.Data.SQLite");

                // get args
                if (args == null || args.Length <= 0)
                {
                    // With no directory argument nothing is upgraded; the return still passes
                    // through finally, so the message is printed.
                    GenericLogger<TraceLogger>.RecordInfo("args error!");
                    errorDetailList.Add("Arguments invalid.");
                    return;
                }

                string dbDir = args[0];
                GenericLogger<TraceLogger>.RecordInfo("dbdir = {0}", dbDir);
                // The optional second argument is the database password; when it is absent, every
                // open below uses an empty string.
                string pass = args.Length > 1 ? args[1] : string.Empty;

                string mainDBPath = string.Empty;
                string basicDBPath = string.Empty;
                string mainQCDBPath = string.Empty;
                // Any exception from building the paths is logged here and rethrown to the outer
                // handler, which classifies and reports it.
                try
                {
                    mainDBPath = Path.Combine(dbDir, "Xpert.db");
                    basicDBPath = Path.Combine(dbDir, "XpertBasic.db");
					mainQCDBPath = Path.Combine(dbDir, "XpertQC.db");
                }
                catch (Exception ex)
                {
                    GenericLogger<ExceptionLogger>.RecordInfo(ex);
                    throw;
                }

                GenericLogger<TraceLogger>.RecordInfo("MainDBFile = {0}, BasicDBFile = {1}", mainDBPath, basicDBPath);

                // Configuration is set up before any upgrade step runs: read-only files come from
                // a Config folder beside the executable, user files from UserConfig\Config under
                // the database directory.
                ConfigKeeper.Initializes(VersionConfig.ProductIdentity, VersionConfig.ConfigVersion);
                ConfigKeeper.ReadOnlyConfigRootPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory + "Config");
                ConfigKeeper.UserConfigRootPath = Path.Combine(dbDir, @"UserConfig\Config");
                ConfigProvider.InitializeUIThread(Thread.CurrentThread);

                // A missing main database is reported as an error, but processing continues with
                // the basic and QC databases.
                if (File.Exists(mainDBPath))
                {
                    // The result only decides whether the image upgrade runs; the later steps run
                    // either way.
                    bool processResult = Update(mainDBPath, pass);

                    // need reading lis and other tasks config, in upgrade image.
                    if (processResult)
                    {
                        UpgradeDBImage(BuildConnectString(mainDBPath, pass));
                    }
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("Main DB not exist! {0}", mainDBPath);
                    errorDetailList.Add("No existing main db.");
                }

                if (File.Exists(basicDBPath))
                {
                    // The main database path is passed even when that file does not exist.
                    UpdateBasic(mainDBPath, basicDBPath, pass);
                }
                else
                {
                    GenericLogger<TraceLogger>.RecordInfo("Basic DB not exist! {0}", basicDBPath);
                }

                // Runs whether or not either database exists; the live databases pass true here,
                // while the backup copy passes false.
                CheckAndUpgradeQCDB(mainDBPath, mainQCDBPath, pass, true);

                // Get BackData
                string backDataPath = Path.Combine(dbDir, "BackData");
                // BackData is a single archive file, not a folder; it is unpacked into TmpData
                // under the same directory and repacked after the upgrades.
                if (File.Exists(backDataPath))
                {
                    string tmpPath = Path.Combine(dbDir, "TmpData");

                    new ZipCompression().DecompressFolder(backDataPath, tmpPath);

                    string tmpMainDBPathInBakFile = Path.Combine(tmpPath, "Xpert.db");
                    if (File.Exists(tmpMainDBPathInBakFile))
                    {
                        // The result is not checked here, and the backup copy gets no image
                        // upgrade.
                        Update(tmpMainDBPathInBakFile, pass);
                    }
                    else
                    {
                        GenericLogger<TraceLogger>.RecordInfo("Bak Main DB not exist! {0}", tmpMainDBPathInBakFile);
                    }

                    string tmpSubDBPathInBakFile = Path.Combine(tmpPath, "XpertBasic.db");
                    if (File.Exists(tmpSubDBPathInBakFile))
                    {
                        UpdateBasic(tmpMainDBPathInBakFile, tmpSubDBPathInBakFile, pass);
                    }
                    else
                    {
                        GenericLogger<TraceLogger>.RecordInfo("Bak Basic DB not exist! {0}", tmpSubDBPathInBakFile);
                    }

					string tmpQCDBPathInBakFile = Path.Combine(tmpPath, "XpertQC.db");
					if (File.Exists(tmpQCDBPathInBakFile))
					{
                        CheckAndUpgradeQCDB(tmpMainDBPathInBakFile, tmpQCDBPathInBakFile, pass, false);
                    }
					else
					{
						GenericLogger<TraceLogger>.RecordInfo("Bak QC DB not exist. {0}", tmpQCDBPathInBakFile);
					}             
                    // 更新后的备份数据库压缩回备份目录
                    string bakFile = string.Empty;
                    // Repacks the upgraded TmpData contents over the BackData archive, gives
                    // everyone full control of the file, then deletes the temporary folder.
                    new ZipCompression().CompressFolder(backDataPath, tmpPath, true, out bakFile);
                    FileSystemOperator.SetFileEveryoneFullCtrl(backDataPath);
                    FileSystemOperator.DeleteDir(tmpPath, true);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are classified so that the message printed to standard error
                // separates likely database corruption from other failures.
                DBDamagedStatus dbDamagedStatus = DBOptService.CheckDBDamagedStatus(ex);
                if (dbDamagedStatus != DBDamagedStatus.None)
                {
                    errorDetailList.Add("DB could be corrupted.");
                }
                else
                {
                    errorDetailList.Add("Meet exception in process.");
                }

                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                // Only critical exceptions propagate after logging; all others are absorbed, and
                // the message list is the sole report.
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
            }
            finally
            {
                WriteErrorDetailsToStdError(errorDetailList);
            }
        }

        /// <summary>
        /// Upgrade expression parameter variable name
        /// </summary>
        /// <param name="rulepath">Rule path</param>
        public static void UpgradeExpressionParameterVariableName(string rulepath)
		{
			// Loads the whole rule file with whitespace preserved, so the save keeps its layout.
			int variableUpgradedCount = 0;

			XmlDocument doc = new XmlDocument();
			doc.PreserveWhitespace = true;
			doc.Load(rulepath);
			// Selects the ID of every variable token in rule expressions; an ID is replaced only
			// when it is a key of the map, otherwise it stays as it is.
			XmlNodeList nodes = doc.SelectNodes("/CstmRoot/RuleRouteGraph/Rules/Rules/Rules/Expression/Expression/VariableExpressionVal/ID");
			foreach (XmlNode node in nodes)
			{
				string id = node.InnerText;
				if (upgradeExpressionParameterVariableNameMap.ContainsKey(id))
				{
					node.InnerText = upgradeExpressionParameterVariableNameMap[id];
					variableUpgradedCount++;
				}
			}

			// The file is saved even when no ID changed; only the trace line depends on the count.
			doc.Save(rulepath);

			if (variableUpgradedCount > 0)
			{
				GenericLogger<TraceLogger>.RecordInfo(
					"Program.UpgradeExpressionParameterVariableName:variable upgraded, count is {0}",
					variableUpgradedCount);
			}
		}

		/// <summary>
		/// Upgrade param check rule strictly
		/// </summary>
		/// <param name="ruleNode">Rule node</param>
		public static void UpgradeParamCheckRuleStrictly(XmlNode ruleNode)
		{
			// please double check the inner implementation if creating new expression elements.

			// Func to create example expression node for division by zero check;
			Func<XmlDocument, string, string, string, XmlNode> createDivisionByZeroCheckXml = (document, type, val, varid) =>
				{
					// Builds one expression token element: Type and Val, a PatientAgeVal with an
					// empty Age and type Day, and a VariableExpressionVal whose ID stays empty
					// when varid is empty.
					XmlNode expressionNode = document.CreateNode(XmlNodeType.Element, "Expression", string.Empty);

					XmlNode typeNode = document.CreateNode(XmlNodeType.Element, "Type", string.Empty);
					typeNode.InnerText = type;

					XmlNode valNode = document.CreateNode(XmlNodeType.Element, "Val", string.Empty);
					valNode.InnerText = val;

					XmlNode patientAgeValNode = document.CreateNode(XmlNodeType.Element, "PatientAgeVal", string.Empty);
					patientAgeValNode.AppendChild(document.CreateNode(XmlNodeType.Element, "Age", string.Empty));
					XmlNode ageType = document.CreateNode(XmlNodeType.Element, "Type", string.Empty);
					ageType.InnerText = AgeType.Day.ToString();
					patientAgeValNode.AppendChild(ageType);

					XmlNode variableExpressionValNode = document.CreateNode(XmlNodeType.Element, "VariableExpressionVal", string.Empty);
					XmlNode idNode = document.CreateNode(XmlNodeType.Element, "ID", string.Empty);
					if (!string.IsNullOrEmpty(varid))
					{
						idNode.InnerText = varid;
					}

					variableExpressionValNode.AppendChild(idNode);
					variableExpressionValNode.AppendChild(document.CreateNode(XmlNodeType.Element, "Extra", string.Empty));

					expressionNode.AppendChild(typeNode);
					expressionNode.AppendChild(valNode);
					expressionNode.AppendChild(patientAgeValNode);
					expressionNode.AppendChild(variableExpressionValNode);

					return expressionNode;
				};

			// The rule's Expression element holds its tokens as child Expression elements, in
			// evaluation order.
			XmlNode ruleExpressionNode = ruleNode.SelectSingleNode("./Expression");

			List<XmlNode> ruleExpressionElementNodes = ToList(ruleExpressionNode.SelectNodes("./Expression"));
			string markType = ExpressionElementType.Mark.ToString();
			string numberType = ExpressionElementType.Number.ToString();
			string variableType = ExpressionElementType.Variable.ToString();
			string operatorType = ExpressionElementType.Mark.ToString();
			// A rule is rewritten only if it contains a Number token; exceptCase records whether
			// an opening parenthesis is already present.
			bool generalCase = ruleExpressionElementNodes.Any((n) => n.SelectSingleNode("./Type").InnerText == numberType);
			bool exceptCase = ruleExpressionElementNodes.Any((n) => n.SelectSingleNode("./Type").InnerText == markType
				&& n.SelectSingleNode("./Val").InnerText == "(");

			if (!generalCase)
			{
				// no need to upgrade except case, because it maybe targetLower.isnull.
				return;
			}

			// First throws when no Variable token exists, so every rule that gets past the Number
			// check must contain a variable; the first one found is the variable used in the
			// guard.
			XmlNode varibaleExpressionElementNode = ruleExpressionElementNodes.First((n) => n.SelectSingleNode("./Type").InnerText == variableType);
			string matchedVariableID = varibaleExpressionElementNode.SelectSingleNode("./VariableExpressionVal/ID").InnerText;
			// With whitespace preserved, this may be a whitespace text node; inserting before it
			// still puts the new tokens at the front.
			XmlNode firstExpressionElement = ruleExpressionNode.ChildNodes[0];
			// Without an existing parenthesis, the whole expression is wrapped in "(" and ")", and
			// the anchor moves to the new "(" so the guard goes in front of it.
			if (!exceptCase)
			{
				ruleExpressionNode.InsertBefore(createDivisionByZeroCheckXml(ruleNode.OwnerDocument, markType, "(", string.Empty), firstExpressionElement);
				ruleExpressionNode.AppendChild(createDivisionByZeroCheckXml(ruleNode.OwnerDocument, markType, ")", string.Empty));
				firstExpressionElement = ruleExpressionNode.ChildNodes[0];
			}

			// Each token is inserted before the same anchor, so they appear in call order; for
			// tokens X > 5 with no parenthesis the result reads ( X != * ) && ( X > 5 ).
			ruleExpressionNode.InsertBefore(createDivisionByZeroCheckXml(ruleNode.OwnerDocument, markType, "(", string.Empty), firstExpressionElement);
			ruleExpressionNode.InsertBefore(createDivisionByZeroCheckXml(ruleNode.OwnerDocument, variableType, string.Empty, matchedVariableID), firstExpressionElement);
			ruleExpressionNode.InsertBefore(createDivisionByZeroCheckXml(ruleNode.OwnerDocument, markType, "!=", string.Empty), firstExpressionElement);
			ruleExpressionNode.InsertBefore(createDivisionByZeroCheckXml(ruleNode.OwnerDocument, operatorType, "*", string.Empty), firstExpressionElement);
			ruleExpressionNode.InsertBefore(createDivisionByZeroCheckXml(ruleNode.OwnerDocument, markType, ")", string.Empty), firstExpressionElement);
			ruleExpressionNode.InsertBefore(createDivisionByZeroCheckXml(ruleNode.OwnerDocument, markType, "&&", string.Empty), firstExpressionElement);
		}

		/// <summary>
		/// Upgrade param check rule strictly
		/// </summary>
		/// <param name="rulepath">Rule path</param>
		public static void UpgradeParamCheckRuleStrictly(string rulepath)
		{
			// Idea of upgradeing:
			//  for all param check rules that affected by the upgrading, add custom equals to float condition.

			string systemppath = string.Empty;
			string tempdir = string.Empty;
			bool decompressFolderRes = false;
			string tempRuleFilePath = string.Empty;

			XmlNode graphNode = null;
			List<XmlNode> statementRelationNodes = null;
			List<XmlNode> ruleNodes = null;
			XmlNode sampleAlertCheckNode = null;
			XmlNodeList sampleAlertCheckRootStatementNodes = null;

			string sampleAlertCheckRootStatementID = string.Empty;

			bool compressFileRes = false;
			bool deleteTempdirRes = false;

			try
			{
				// Each run works in its own randomly named folder under the system temp path.
				systemppath = Path.GetTempPath();
				tempdir = Path.Combine(systemppath, Path.GetRandomFileName());

				// 1. copy original file to local, decompress it.
				decompressFolderRes = new ZipCompression().DecompressFolder(rulepath, tempdir);
				// The rule path is an archive; Rule.xml inside it is the file that gets edited.
				tempRuleFilePath = Path.Combine(tempdir, "Rule.xml");

				// 2. extract rule route configure by XmlDocument, and edit according as the idea.
				XmlDocument doc = new XmlDocument();
				doc.PreserveWhitespace = true;
				doc.Load(tempRuleFilePath);

				// The root rule-route graph; every selection below is relative to it.
				graphNode = doc.SelectSingleNode("/CstmRoot/RuleRouteGraph");
				statementRelationNodes = ToList(graphNode.SelectNodes("./Statements/Relations/Relations"));
				ruleNodes = ToList(graphNode.SelectNodes("./Rules/Rules/Rules"));
				// Finds the graph node whose ID is ParamAlertCheck; its entries name the root
				// statements whose rules are upgraded.
				sampleAlertCheckNode = graphNode.SelectSingleNode(
					string.Format(
						CultureInfo.CurrentCulture,
						"./Nodes/Nodes[ID=\"{0}\"]",
						"ParamAlertCheck"));

				// Rules are found two levels down: the relations of each root statement give child
				// statement IDs, and the relations of those children give rule IDs.
				sampleAlertCheckRootStatementNodes = sampleAlertCheckNode.SelectNodes("./Entries/Entries/RootStatementID");
				List<string> affectedRuleIDS = new List<string>();
				foreach (XmlNode idNode in sampleAlertCheckRootStatementNodes)
				{
					sampleAlertCheckRootStatementID = idNode.InnerText;
					// Relations whose StatementID equals the current root statement ID.
					IEnumerable<XmlNode> affectedRelations = from n in statementRelationNodes
															 where n.SelectSingleNode("./StatementID").InnerText == sampleAlertCheckRootStatementID
															 select n;

					IEnumerable<XmlNode> childIDEnumerable = from n in affectedRelations select n.SelectSingleNode("./ChildStatementID");
					// Empty child IDs are dropped and duplicates removed before the children's
					// relations are matched.
					List<string> childStatementIDS = (from n in childIDEnumerable select n.InnerText)
						.Where((id) => !string.IsNullOrEmpty(id))
						.Distinct()
						.ToList();

					IEnumerable<XmlNode> affectedRelationsOfChild = from n in statementRelationNodes
																	where childStatementIDS.Contains(n.SelectSingleNode("./StatementID").InnerText)
																	select n;

					affectedRuleIDS.AddRange(from n in affectedRelationsOfChild
											 select n.SelectSingleNode("./RuleID").InnerText);
				}

				// Empty rule IDs are dropped and each rule is kept once, so no rule gets the guard
				// twice in one run.
				affectedRuleIDS = affectedRuleIDS.Where((id) => !string.IsNullOrEmpty(id)).ToList().Distinct().ToList();
				// Matches rule elements by their ID child against the collected rule IDs.
				List<XmlNode> affectedRuleNodes = (from n in ruleNodes
												   where affectedRuleIDS.Contains(n.SelectSingleNode("./ID").InnerText)
												   select n).ToList();
				affectedRuleNodes.ForEach((n) =>
				{
					UpgradeParamCheckRuleStrictly(n);
					return;
				});

				// The edited XML is saved to the temp copy and then compressed back over the
				// original archive path.
				doc.Save(tempRuleFilePath);

				// 3. compress the local file and copy to original path.
				compressFileRes = new ZipCompression().CompressFile(tempRuleFilePath, rulepath);

				// 4. remove local file.
				deleteTempdirRes = FileSystemOperator.DeleteDir(tempdir, true);
			}
			catch (Exception ex)
			{
				// Exceptions are logged and rethrown; the temp folder is removed only on success.
				GenericLogger<ExceptionLogger>.RecordInfo(ex);
				throw;
			}
			finally
			{
				// Runs on success and on failure; the recorded results and nodes show which stage
				// was reached.
				GenericLogger<TraceLogger>.RecordInfo(
					"UpgradeParamCheckRuleStrictly:finished, " +
					"systemppath is {0}, " +
					"tempdir is {1}, " +
					"decompressFolderRes is {2}, " +
					"tempRuleFilePath is {3}, " +
					"graphNode is {4}, " +
					"statementRelationNodes is {5}, " +
					"ruleNodes is {6}, " +
					"sampleAlertCheckNode is {7}, " +
					"sampleAlertCheckRootStatementNodes is {8}, " +
					"sampleAlertCheckRootStatementID is {9}, " +
					"compressFileRes is {10}, " +
					"deleteTempdirRes is {11}.",
					systemppath,
					tempdir,
					decompressFolderRes,
					tempRuleFilePath,
					graphNode,
					statementRelationNodes,
					ruleNodes,
					sampleAlertCheckNode,
					sampleAlertCheckRootStatementNodes,
					sampleAlertCheckRootStatementID,
					compressFileRes,
					deleteTempdirRes);
			}
		}

		/// <summary>
		/// Upgrade multi branch graph node
		/// </summary>
		/// <param name="node">Node</param>
		public static void UpgradeMultiBranchGraphNode(XmlNode node)
		{
			// Converts a graph node's two branch fields into one NextNodeIDS array with one entry
			// per result; both branch elements must be present, since their text is read directly.
			XmlNode nextNodeIDWhenPassNode = null;
			XmlNode nextNodeIDWhenFailNode = null;

			nextNodeIDWhenPassNode = node.SelectSingleNode("./NextNodeIDWhenPass");
			nextNodeIDWhenFailNode = node.SelectSingleNode("./NextNodeIDWhenFail");

			Dictionary<RuleRouteStatementResult, string> nextNodeIDMap = new Dictionary<RuleRouteStatementResult, string>()
			{
				{ RuleRouteStatementResult.Pass,nextNodeIDWhenPassNode.InnerText},
				{ RuleRouteStatementResult.Fail,nextNodeIDWhenFailNode.InnerText}
			};

			// Create next node id nodes
			XmlNode nextNodeIDSNode = node.OwnerDocument.CreateElement("NextNodeIDS");
			// An empty array attribute on NextNodeIDS marks it as a list.
			XmlAttribute array = node.OwnerDocument.CreateAttribute("array");
			array.Value = string.Empty;
			nextNodeIDSNode.Attributes.Append(array);
			// Each entry is a NextNodeIDS element holding Result and NodeID.
			foreach (KeyValuePair<RuleRouteStatementResult, string> kvp in nextNodeIDMap)
			{
				// Create next node id node
				XmlNode nextNodeIDNode = node.OwnerDocument.CreateElement("NextNodeIDS");

				// Create result node
				XmlNode resultNode = node.OwnerDocument.CreateElement("Result");
				// The result is written as the enum's integer value in invariant culture, so the
				// text does not depend on the machine's culture.
				resultNode.InnerText = ((int)kvp.Key).ToString(CultureInfo.InvariantCulture);

				// Create node id node
				XmlNode nodeIDNode = node.OwnerDocument.CreateElement("NodeID");
				nodeIDNode.InnerText = kvp.Value;

				// Append result and node id to next node id
				nextNodeIDNode.AppendChild(resultNode);
				nextNodeIDNode.AppendChild(nodeIDNode);

				// Append next node id node to next node id nodes
				nextNodeIDSNode.AppendChild(nextNodeIDNode);
			}

			// Remove next node id when pass and fail
			node.RemoveChild(nextNodeIDWhenPassNode);
			// The old branch elements are removed and the new array is appended as the node's last
			// child.
			node.RemoveChild(nextNodeIDWhenFailNode);

			// Insert next node id nodes to node
			node.AppendChild(nextNodeIDSNode);
		}

		/// <summary>
		/// Upgrade multi branch graph statement
		/// </summary>
		/// <param name="statement">Statement</param>
		public static void UpgradeMultiBranchGraphStatement(XmlNode statement)
		{
			// A template attribute; each element gets its own clone, because one attribute node
			// cannot be attached to several elements.
			XmlAttribute array = statement.OwnerDocument.CreateAttribute("array");
			array.Value = string.Empty;

			// Each container holds wrapper elements that are also named ActionsWhenPass or
			// ActionsWhenFail, and the actions sit inside those wrappers.
			XmlNode actionsWhenPassNode = statement.SelectSingleNode("ActionsWhenPass");
			XmlNode actionsWhenFailNode = statement.SelectSingleNode("ActionsWhenFail");

			// The loop below replaces each value in this map with the rebuilt Actions array.
			Dictionary<RuleRouteStatementResult, XmlNode> resultActionsMap = new Dictionary<RuleRouteStatementResult, XmlNode>()
			{
				{ RuleRouteStatementResult.Pass,actionsWhenPassNode},
				{ RuleRouteStatementResult.Fail,actionsWhenFailNode}
			};

			// Flattened actions list whose type is XmlNode.
			foreach (RuleRouteStatementResult key in resultActionsMap.Keys.ToList())
			{
				// The keys are copied to a list first, because this loop assigns dictionary
				// values, which would break a live enumeration of the keys.
				XmlNode actionsNode = resultActionsMap[key];
				XmlNode revisedActionsNode = statement.OwnerDocument.CreateElement("Actions");
				revisedActionsNode.Attributes.Append((XmlAttribute)array.Clone());

				// Selects the wrapper elements whether they are named for pass or fail.
				List<XmlNode> actionNodeWrappers = ToList(actionsNode.SelectNodes("(./ActionsWhenPass)|(./ActionsWhenFail)"));
				foreach (XmlNode wrapper in actionNodeWrappers)
				{
					XmlNode newActionNodeWrapper = statement.OwnerDocument.CreateElement("Actions");
					foreach (XmlNode nd in wrapper.ChildNodes)
					{
						// The children are cloned rather than moved, so the old container stays
						// whole until it is removed below.
						newActionNodeWrapper.AppendChild(nd.Clone());
					}

					revisedActionsNode.AppendChild(newActionNodeWrapper);
				}

				// The map now holds the rebuilt Actions array, which is detached until it is
				// appended below.
				resultActionsMap[key] = revisedActionsNode;
			}

			// Pass and Fail results are written as their integer enum values.
			XmlNode resultWhenPassNode = statement.OwnerDocument.CreateElement("ResultWhenPass");
			resultWhenPassNode.InnerText = ((int)RuleRouteStatementResult.Pass).ToString(CultureInfo.InvariantCulture);

			XmlNode resultWhenFailNode = statement.OwnerDocument.CreateElement("ResultWhenFail");
			resultWhenFailNode.InnerText = ((int)RuleRouteStatementResult.Fail).ToString(CultureInfo.InvariantCulture);

			// Added as an empty array; nothing fills it here.
			XmlNode childResultsPriorityNode = statement.OwnerDocument.CreateElement("ChildResultsPriority");
			childResultsPriorityNode.Attributes.Append((XmlAttribute)array.Clone());

			// Outer Actions array: one item per result, holding Result and that result's rebuilt
			// actions.
			XmlNode actionsNodeArray = statement.OwnerDocument.CreateElement("Actions");
			actionsNodeArray.Attributes.Append((XmlAttribute)array.Clone());
			foreach (KeyValuePair<RuleRouteStatementResult, XmlNode> kvp in resultActionsMap)
			{
				XmlNode actionsNodeMapping = statement.OwnerDocument.CreateElement("Actions");

				XmlNode resultNode = statement.OwnerDocument.CreateElement("Result");
				resultNode.InnerText = ((int)kvp.Key).ToString(CultureInfo.InvariantCulture);

				actionsNodeMapping.AppendChild(resultNode);
				actionsNodeMapping.AppendChild(kvp.Value);

				actionsNodeArray.AppendChild(actionsNodeMapping);
			}

			// The old pass/fail containers are removed and the four new elements are appended in
			// this order at the end of the statement.
			statement.RemoveChild(actionsWhenPassNode);
			statement.RemoveChild(actionsWhenFailNode);
			statement.AppendChild(resultWhenPassNode);
			statement.AppendChild(resultWhenFailNode);
			statement.AppendChild(childResultsPriorityNode);
			statement.AppendChild(actionsNodeArray);
		}

		/// <summary>
		/// Upgrade multi branch graph
		/// </summary>
		/// <param name="doc">Docment</param>
		public static void UpgradeMultiBranchGraph(XmlDocument doc)
		{
			// Upgrades every graph node, then every statement, editing the document in memory; the
			// caller saves it.
			XmlNode graph = null;
			List<XmlNode> nodes = null;
			List<XmlNode> statements = null;
			try
			{
				graph = doc.SelectSingleNode("/CstmRoot/RuleRouteGraph");
				// Both selections are copied to lists before any edits, so changes made per
				// element do not disturb the iteration.
				nodes = ToList(graph.SelectNodes("./Nodes/Nodes"));
				statements = ToList(graph.SelectNodes("./Statements/Statements/Statements"));
				nodes.ForEach((n) =>
				{
					UpgradeMultiBranchGraphNode(n);
					return;
				});
				statements.ForEach((n) =>
				{
					UpgradeMultiBranchGraphStatement(n);
					return;
				});
			}
			catch (Exception ex)
			{
				// Exceptions are logged and rethrown, which stops the upgrade partway through; the
				// elements already changed stay changed in the document.
				GenericLogger<ExceptionLogger>.RecordInfo(ex);
				throw;
			}
			finally
			{
				// The finished trace is written on success and on failure.
				GenericLogger<TraceLogger>.RecordInfo("Program.UpgradeMultiBranchGraph:finished.");
			}
		}
    }
}
