/*
 * Tree node that holds one kind of content: a string value, an ordered list of child nodes with an
 * optional describe node as template, or an embedded ConfigStoreDictionary of named children. The
 * NodeStye setter switches the kind and allocates the matching container. The emty flag decides
 * whether a switch keeps or resets existing storage. Clone makes a deep copy through the same
 * setter, so the copy never shares containers with the source.
 */
namespace Quavito.Hematology.ConfigService
{
   using System.Collections.Generic;

	public class ConfigNode
	{ 
        private ConfigStoreDictionary embedNode                         = null;
        private List<ConfigNode> arrayNode                              = null;
        private ConfigNode arrayDescribeNode                            = null;


		/// <summary>
		/// Stays true only after the parameterless constructor or the setter's default branch.
		/// Clone returns a bare empty node whenever it is set.
		/// </summary>
		private bool emty																		= true;

		private ConfigNodeStyle nodeStyle                       = ConfigNodeStyle.ValueStyle;

		private string valueNode =  string.Empty;

        #region Constructor

        /// <summary>
        /// Assigns the field directly and bypasses the setter, so no list or dictionary is
        /// allocated.
        /// </summary>
        public ConfigNode()
        {
            nodeStyle = ConfigNodeStyle.EmptyStyle;

            emty = true;
        }

        /// <summary>
        /// emty is set first so the setter allocates a fresh container. A style other than value,
        /// array or embed falls to the setter's default branch.
        /// </summary>
        public ConfigNode(ConfigNodeStyle nodetype)
        {
            this.emty = true;

            this.NodeStye = nodetype;
        }

        /// <summary>
        /// A null value is stored as given.
        /// </summary>
        public ConfigNode(string value)
        {
            this.nodeStyle = ConfigNodeStyle.ValueStyle;

            this.valueNode = value;

            this.emty = false;
        }

        /// <summary>
        /// The setter allocates the list because emty starts true, and AddRange then copies the
        /// elements. A null array throws. ArrayDescribeNode is left null.
        /// </summary>
        public ConfigNode(ConfigNode[] array)
        {
            this.NodeStye = ConfigNodeStyle.ArrayStyle;

            arrayNode.AddRange(array);
        }

        /// <summary>
        /// Keeps the given dictionary by reference, so later changes to it show through this node.
        /// </summary>
        public ConfigNode(ConfigStoreDictionary nodes)
        {
            this.nodeStyle = ConfigNodeStyle.EmbedStyle;

            this.embedNode = nodes;

            this.emty = false;
        }
 
        #endregion
			
		#region Properties

		public bool IsEmty
		{
			get
			{
				return emty;
			}
        }

		public ConfigNodeStyle NodeStye
		{
			get
			{
				return nodeStyle;
			}

			set
			{
				nodeStyle = value;

				// A switch to array or embed keeps an existing container of that kind on a
				// non-empty node. Only when that container is missing does it clear the other
				// content. Example: an embed node switched to array has no list, so its value and
				// dictionary are dropped and a new list is created.
				switch(nodeStyle)
				{
				// Clears the containers but keeps valueNode, so a node that held a value before
				// keeps that string.
				case ConfigNodeStyle.ValueStyle:
					{
						nodeStyle = ConfigNodeStyle.ValueStyle;

						arrayNode = null;

						embedNode = null;
                        
                        emty = false;
						break;
					}

				case ConfigNodeStyle.ArrayStyle:
					{
                        if (emty)
                        {
                            arrayNode = new List<ConfigNode>();
                        }
                        else
                        {
                            if (arrayNode == null)
                            {
                                valueNode = string.Empty;
                                embedNode = null;
                                arrayNode = new List<ConfigNode>();
                            }
                        }

                        emty = false;
						nodeStyle = ConfigNodeStyle.ArrayStyle;
						break;
					}

				case ConfigNodeStyle.EmbedStyle:
					{
                        if (emty)
                        {
                            embedNode = new ConfigStoreDictionary();
                        }
                        else
                        {
                            if (embedNode == null)
                            {
                                valueNode = string.Empty;
                                arrayNode = null;
                                embedNode = new ConfigStoreDictionary();
                            }
                        }

                        emty = false;
						nodeStyle = ConfigNodeStyle.EmbedStyle;
						break;
					}

				// Any other style is recorded as EmbedStyle with no dictionary and the node marked
				// empty.
				default:
					{
						nodeStyle = ConfigNodeStyle.EmbedStyle;

						valueNode = string.Empty;

						arrayNode = null;

						embedNode = null;
						emty = true;
						break;
					}
				}
			}
		}

		public string ValueNode
		{
			get
			{
				return valueNode;
			}

			set
			{
				valueNode = value;
			}
		}

		public ConfigStoreDictionary EmbedNode
		{
			get
			{
				return embedNode;
			}

			set
			{
				embedNode = value;
			}
		}

		public List<ConfigNode> ArrayNode
		{
			get
			{
				return arrayNode;
			}

			// Assigning null empties the current list in place instead of replacing it. This
			// throws when the node has no list.
			set
            {
                if (value == null)
                {
                    arrayNode.Clear();
                }
                else
                {
                    arrayNode = value;
                }
			}
		}

        public ConfigNode ArrayDescribeNode
        {
            get
            {
                return arrayDescribeNode;
            }

            set
            {
                arrayDescribeNode = value;
            }

        }
		#endregion
        #region Public Methods
        /// <summary>
        /// The copy is built as a new empty node and then given this node's style, so the setter
        /// allocates its own list or dictionary before the children are copied in.
        /// </summary>
        public ConfigNode Clone()
        {
            ConfigNode node = new ConfigNode();

            if (this.emty)
            {
                return node;
            }

            // The target is still empty here, so the setter always allocates new containers rather
            // than reusing any.
            node.NodeStye = this.nodeStyle;

            switch (this.nodeStyle)
            {
                case ConfigNodeStyle.ValueStyle:
                    {
                        node.valueNode = this.valueNode;
                        break;
                    }
                case ConfigNodeStyle.ArrayStyle:
                    {
                        // ArrayDescribeNode may be unset, as the array constructor leaves it; the
                        // copy then leaves it unset as well.
                        node.arrayDescribeNode = this.arrayDescribeNode == null ? null : this.arrayDescribeNode.Clone();

                        foreach (ConfigNode n in arrayNode)
                        {
                            node.arrayNode.Add(n.Clone());
                        }

                        break;
                    }

                // Every child node is cloned as well, so nested content is copied all the way
                // down.
                case ConfigNodeStyle.EmbedStyle:
                    {
                        foreach (System.Collections.Generic.KeyValuePair<string,ConfigNode> pair in embedNode)
                        {
                            node.embedNode.Add(pair.Key,pair.Value.Clone());
                        }

                        break;
                    }
            }

            return node;
        }
        #endregion

    }
}
