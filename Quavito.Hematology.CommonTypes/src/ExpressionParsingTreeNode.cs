/*
 * Represents one node of the parse tree built by ExpressionInterpreter. A node is a leaf holding
 * one ExpressionElement token, an inner node holding children in right-hand-side order, or an
 * empty node standing for the empty production. TerminalCount drives the interpreter's token index
 * and its final completeness check. The other methods walk the tree depth-first, left to right:
 * they print it with tab indentation, find the first or all subtrees of a symbol, and collect leaf
 * tokens in the order they appeared in the parsed expression.
 */
namespace Quavito.Hematology.CommonTypes
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    /// <summary>表达式语法树的节点。</summary>
    public class ExpressionParsingTreeNode
    {
        /// <summary>子节点类型。</summary>
        private string type = string.Empty;

        /// <summary>值。</summary>
        private ExpressionElement nodeValue;

        /// <summary>所有子节点。</summary>
        private List<ExpressionParsingTreeNode> children = new List<ExpressionParsingTreeNode>();

        /// <summary>Initializes a new instance of the <see cref="ExpressionParsingTreeNode" /> class.	</summary>
        /// <param name="srcType">节点类型。</param>
        /// <exception cref="System.ArgumentNullException">srcType</exception>
        public ExpressionParsingTreeNode(string srcType)
        {
            // Only null is rejected. The interpreter passes string.Empty here to build the
            // empty-production node, which has no value and no children.
            if (srcType == null)
            {
                throw new ArgumentNullException("srcType");
            }

            this.type = srcType;
        }

        /// <summary>Initializes a new instance of the <see cref="ExpressionParsingTreeNode" /> class.</summary>
        /// <param name="srcType">当前语法树节点的类型。</param>
        /// <param name="srcNodeValue">一节点所表示的表达式。</param>
        /// <exception cref="System.ArgumentNullException">
        /// Ex.ExpressionParsingTreeNode_ValueCanntoBeNull
        /// or
        /// Ex.ExpressionParsingTreeNode_ValueCanntoBeNull
        /// </exception>
        public ExpressionParsingTreeNode(string srcType, ExpressionElement srcNodeValue)
        {
            if (srcType == null)
            { 
                throw new ArgumentNullException("srcType"); 
            }

            // A leaf requires a token. A node whose value is null is read as an inner or empty
            // node by TerminalCount and NodeType.
            if (srcNodeValue == null)
            {
                throw new ArgumentNullException("srcNodeValue");
            }

            this.type = srcType;
            this.nodeValue = srcNodeValue;
        }

        /// <summary>Initializes a new instance of the <see cref="ExpressionParsingTreeNode" /> class.	</summary>
        /// <param name="srcType">节点类型。</param>
        /// <param name="srcChildren">子节点类型。</param>
        /// <exception cref="System.ArgumentNullException">srcType</exception>
        public ExpressionParsingTreeNode(string srcType, IList<ExpressionParsingTreeNode> srcChildren)
        {
            if (srcType == null)
            {
                throw new ArgumentNullException("srcType");
            }

            if (srcChildren == null)
            {
                throw new ArgumentNullException("srcChildren");
            }

            this.type = srcType;
            // The child references are copied into this node's own list, so later changes to the
            // caller's list don't change the tree.
            this.children.AddRange(srcChildren);
        }

        /// <summary>
        /// Gets Type
        /// </summary>
        public string Type
        {
            get
            {
                return this.type;
            }
        }

        /// <summary>
        /// Gets NodeValue
        /// </summary>
        public ExpressionElement NodeValue
        {
            get
            {
                return this.nodeValue;
            }
        }

        /// <summary>
        /// Gets Children
        /// </summary>
        public List<ExpressionParsingTreeNode> Children
        {
            get
            {
                // The live list is returned, so adding or removing children through it changes
                // TerminalCount and every walk below.
                return this.children;
            }
        }

        /// <summary>Gets the total count of terminal nodes in this tree.</summary>
        public int TerminalCount
        {
            get
            {
                // A leaf counts 1 and ignores any children. An inner node sums its children, and
                // an empty node sums nothing, giving 0. A tree for 2 + 3 counts 3: its three
                // leaves count 1 each and its empty Extension nodes count 0.
                return this.nodeValue != null ? 1 : this.children.Select(n => n.TerminalCount).Sum();
            }
        }

        /// <summary>
        /// Gets NodeType
        /// </summary>
        public ExpressionParsingTreeNodeType NodeType
        {
            get
            {
                // A node with no value and no children is the empty-production node, reported as
                // None.
                if (this.nodeValue == null && this.children.Count <= 0)
                {
                    return ExpressionParsingTreeNodeType.None;
                }

                return this.nodeValue != null 
                    ? ExpressionParsingTreeNodeType.Terminal 
                    : ExpressionParsingTreeNodeType.NonTerminal;
            }
        }

        /// <summary>将此对象序列化。</summary>
        /// <returns>表达此对象的字符串。</returns>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.CurrentCulture,
                "ExpressionParsingTreeNode(type={0}, nodeValue={1}, children={2})",
                this.type,
                this.nodeValue,
                this.children);
        }

        /// <summary>树型写方法。</summary>
        /// <returns>表达式。</returns>
        public string WriteTree()
        {
            StringBuilder builder = new StringBuilder();
            this.WriteTree(builder, 0);
            return builder.ToString();
        }

        /// <summary>树型写方法。</summary>
        /// <param name="builder">表达式缓存。</param>
        /// <param name="identCount">缩进数。</param>
        public void WriteTree(StringBuilder builder, int identCount)
        {
            #region Check Arguments
            if (builder == null)
            {
                throw new ArgumentNullException("builder");
            }
            #endregion

            // Each depth level adds one tab, and children are written at identCount + 1.
            for (int i = 0; i < identCount; i++)
            {
                builder.Append('\t');
            }

            builder.Append(this.type);

            // A leaf writes its type and its value, formatted by the value's ToString, on one
            // line. An inner node writes its type alone and then its children on the lines below.
            if (this.nodeValue != null)
            {
                builder.AppendFormat(" {0}", this.nodeValue);
                builder.AppendLine();
            }
            else
            {
                builder.AppendLine();
                this.children.ForEach(c => c.WriteTree(builder, identCount + 1));
            }
        }

        /// <summary>获取指定类型的树。</summary>
        /// <param name="treeType">树类型。</param>
        /// <returns>指定类型的树。</returns>
        public ExpressionParsingTreeNode GetsTree(string treeType)
        {
            #region Check Arguments
            if (string.IsNullOrEmpty(treeType))
            {
                throw new ArgumentNullException("treeType");
            }
            #endregion

            #region Tree
            // This is a pre-order search. The node is checked before its children, and children
            // are checked left to right, so the outermost, leftmost match wins.
            if (treeType == this.type)
            {
                return this;
            }

            foreach (ExpressionParsingTreeNode child in this.children)
            {
                var tree = child.GetsTree(treeType);
                if (tree != null)
                {
                    return tree;
                }
            }

            return null;
            #endregion
        }

        /// <summary>获取所有指定类型的树。</summary>
        /// <param name="treeType">树类型。</param>
        /// <param name="trees">指定类型的集合。</param>
        public void GetsTrees(string treeType, List<ExpressionParsingTreeNode> trees)
        {
            #region Check Arguments
            if (string.IsNullOrEmpty(treeType))
            {
                throw new ArgumentNullException("treeType");
            }

            if (trees == null)
            {
                throw new ArgumentNullException("trees");
            }
            #endregion

            #region 获取指定类型的树
            // A match is added and its children are still searched, so nested nodes of the same
            // type are collected too, each parent before its children.
            if (this.type == treeType)
            {
                trees.Add(this);
            }

            this.children.ForEach(c => c.GetsTrees(treeType, trees));
            #endregion
        }

        /// <summary>获取终结符。</summary>
        /// <param name="terminals">获得的终结符的集合。</param>
        public void GetsTerminals(List<ExpressionElement> terminals)
        {
            #region 参数检查
            if (terminals == null)
            {
                throw new ArgumentNullException("terminals");
            }
            #endregion

            #region 获取终结符
            // Only leaves contribute. The interpreter gives each leaf one consecutive token, so
            // the list comes back in expression order.
            if (this.nodeValue != null)
            {
                terminals.Add(this.nodeValue);
            }
            else
            {
                this.children.ForEach(c => c.GetsTerminals(terminals));
            }
            #endregion
        }
    }
}
