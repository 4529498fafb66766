/*
 * Holds the layout settings of a sample list view: column names and widths, the detail panel
 * width, the expert hint splitter height, whether the detail panel is collapsed, and which tabs
 * the detail and list panels show. Each class writes itself to a ConfigStoreDictionary keyed by
 * the strings in its fieldsmap or fieldmap array and reads itself back from one, so the key order
 * must stay the same in both directions. Lists of nested objects are stored as array-style nodes
 * whose ArrayDescribeNode holds the store form of a default item, or an empty string for plain
 * values, and whose entries are added one per element. Reading goes the other way: a fresh default
 * item is created for each embedded node and filled by its own ToConfigObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;

using Quavito.Hematology.CommonTypes;
namespace LabXpertDmuClient
{
    using Quavito.Hematology.LabXpertServices;
    /// <summary>
    /// One column of the list: a name and a pixel width. Two items are equal when both name and
    /// width match, and the hash uses the name alone, so equal items always hash alike while items
    /// differing only in width share a hash.
    /// </summary>
    public class ListViewColumnItem : IConfigData, IEquatable<ListViewColumnItem>, ICloneable
    {
        #region 字段与属性

        #region 私有字段

        /// <summary>
        /// Width given to a column made by the parameterless constructor, and passed to
        /// CfgConverter.To as the second argument when the stored width is read back.
        /// </summary>
        private const int DefaultWidth = 80;//default col width

        private readonly string templateName = typeof(ListViewColumnItem).Name;//orm template name
        /// <summary>
        /// Index 0 is the key for the name and index 1 the key for the width; ToStoreObject and
        /// ToConfigObject both index this array, so reordering it swaps the stored values.
        /// </summary>
        private string[] fieldsmap = new string[] { "ColName", "Width" };//ORM data store setting

        private string colName = string.Empty;/// <summary> col name /// </summary>
        private int width = DefaultWidth;/// <summary> /// Default size=80  col width/// </summary>

        #endregion

        #region IConfigData Members

	    public string TemplateName
        {
            get { return templateName; }
        }
	    #endregion

        #region public Property

        /// <summary>
        /// col name
        /// </summary>
        public string ColName
        {
            get { return colName; }
        }

        /// <summary>
        /// Default size=80  col width
        /// </summary>
        public int Width
        {
            get { return width; }
        }

        #endregion

        #endregion

        /// <summary>
        /// Needed by ListViewLayoutConfig, which builds an empty item and then fills it through
        /// ToConfigObject, and which also serializes a default item as the array's describe node.
        /// </summary>
        public ListViewColumnItem()
        {

        }

        #region constructed function

        public ListViewColumnItem(string srcColName, int srcWidth)
        {
            colName = srcColName;
            width = srcWidth;
        }

        /// <summary>
        /// Copies both fields; a string and an int need no deeper copy, so the new item changes
        /// independently of src.
        /// </summary>
        public ListViewColumnItem(ListViewColumnItem src)
        {
            colName = src.colName;
            width = src.width;
        }

        #endregion

        #region IClonable Members

        /// <summary>
        /// Equality and inequality are both routed through ObjectHelper.Equals, so the two
        /// operators always give opposite answers.
        /// </summary>
        public static bool operator ==(ListViewColumnItem obj1, ListViewColumnItem obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(ListViewColumnItem obj1, ListViewColumnItem obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public object Clone()
        {
            return new ListViewColumnItem(this);
        }

        #endregion

        #region IConfigData Members

        /// <summary>
        /// The width is turned into text with CfgConverter.ToString so every value in the
        /// dictionary is a string node.
        /// </summary>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObj = new ConfigStoreDictionary();
            storeObj.Add(fieldsmap[0], new ConfigNode(colName));
            storeObj.Add(fieldsmap[1], new ConfigNode(CfgConverter.ToString(width)));
            return storeObj;
        }

        /// <summary>
        /// Overwrites both fields from the dictionary and returns true whenever it finishes without
        /// throwing; a null dictionary throws before any field changes.
        /// </summary>
        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            colName = storeObject[fieldsmap[0]].ValueNode;
            width = CfgConverter.To(storeObject[fieldsmap[1]].ValueNode, DefaultWidth);
            return true;
        }

        #endregion

        #region IEquatable<ListViewColumnItem> Members

        /// <summary>
        /// A null argument gives false; otherwise the check compares the fields directly rather
        /// than calling any overridden member.
        /// </summary>
        public bool Equals(ListViewColumnItem other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            return colName == other.colName && width == other.width;
        }

        #endregion

        #region Override Members

        /// <summary>
        /// Any object that is not a ListViewColumnItem becomes null through the as cast, and the
        /// typed Equals then returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as ListViewColumnItem);
        }

        public override int GetHashCode()
        {
            return colName.GetHashCode();
        }

        #endregion
    }

    /// <summary>
    /// Layout settings for the whole list view, stored under the template name passed to the base
    /// constructor.
    /// </summary>
    public class ListViewLayoutConfig : BaseConfigData
    {
        /// <summary>
        /// Internal so other types in this assembly can read the default detail width.
        /// </summary>
        internal const int ListViewDetailDefaultWidth = 635;
        private const int ExpertHintDefaultSplitHeight = 400;        
        internal const int ListViewListDefaultMinWidth = 645;

        private bool isDetailPlateCollapsed = false;

        /// <summary>
        /// Keys in order: detail width, splitter height, collapsed flag, column array; shared by
        /// all instances because it is static.
        /// </summary>
        private static readonly string[] fieldsmap = new string[] { "ListViewDetailWidth", "ExpertHintSplitHeight", 
            "IsDetailPlateCollapsed", "ColCollection"};//ORM data store m_setting
        /// <summary>
        /// ListView界面的在detail显示模式的宽度
        /// </summary>
        private int listViewDetailWidth = ListViewDetailDefaultWidth;

        /// <summary>
        /// 专家提示面板的分割条的高度
        /// </summary>
        private int expertHintSplitHeight = ExpertHintDefaultSplitHeight;

        /// <summary>
        /// 一整张小表列布局的信息
        /// </summary>
        private List<ListViewColumnItem> colCollection = new List<ListViewColumnItem>();

        /// <summary>
        /// The string passed to the base class is the template name under which this configuration
        /// is stored.
        /// </summary>
        public ListViewLayoutConfig()
            : base("ListViewLayoutConfig")
        {

        }

        /// <summary>
        /// Gets or sets the width of the list view detail.
        /// </summary>
        /// <value>The width of the list view detail.</value>
        public int ListViewDetailWidth
        {
            get { return listViewDetailWidth; }
            set { listViewDetailWidth = value; }
        }

        /// <summary>
        /// Gets or sets the height of the expert hint split.
        /// </summary>
        /// <value>The height of the expert hint split.</value>
        public int ExpertHintSplitHeight
        {
            get { return expertHintSplitHeight; }
            set { expertHintSplitHeight = value; }
        }

        public bool IsDetailPlateCollapsed
        {
            get
            {
                return isDetailPlateCollapsed;
            }
            set
            {
                isDetailPlateCollapsed = value;
            }
        }

        /// <summary>
        /// 获取或者设置整张小表列布局的信息
        /// </summary>
        public List<ListViewColumnItem> ColCollection
        {
            // The getter hands out the live list and the setter keeps the caller's list itself, so
            // edits through either reference change this configuration.
            get { return colCollection; }
            set { colCollection = value; }
        }

        #region IConfigData Members

        /// <summary>
        /// Produces four entries; the column array's describe node is the store form of a default
        /// column, that is an empty name and width 80.
        /// </summary>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObj = new ConfigStoreDictionary();
            storeObj.Add(fieldsmap[0], new ConfigNode(CfgConverter.ToString(listViewDetailWidth)));
            storeObj.Add(fieldsmap[1], new ConfigNode(CfgConverter.ToString(expertHintSplitHeight)));
            // bool.ToString writes "True" or "False", which bool.TryParse in ToConfigObject reads
            // back.
            storeObj.Add(fieldsmap[2], new ConfigNode(this.isDetailPlateCollapsed.ToString()));
            storeObj.Add(fieldsmap[3], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            storeObj[fieldsmap[3]].ArrayDescribeNode = new ConfigNode(new ListViewColumnItem().ToStoreObject());
            foreach (ListViewColumnItem colItem in colCollection)
            {
                // Each column becomes an embedded dictionary node, in list order, so the column
                // order on screen survives a round trip.
                storeObj[fieldsmap[3]].ArrayNode.Add(new ConfigNode(colItem.ToStoreObject()));
            }
            return storeObj;
        }

        /// <summary>
        /// The two sizes are assigned before the collapsed flag is checked, so when the flag cannot
        /// be parsed the method returns false with the new sizes already set but the flag and the
        /// column list still holding their old values.
        /// </summary>
        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            // Each size is read with its own default constant as the second argument to
            // CfgConverter.To.
            listViewDetailWidth = CfgConverter.To(storeObject[fieldsmap[0]].ValueNode, ListViewDetailDefaultWidth);
            expertHintSplitHeight = CfgConverter.To(storeObject[fieldsmap[1]].ValueNode, ExpertHintDefaultSplitHeight);
            bool isCollapsedValue = false;
            if (!bool.TryParse(storeObject[fieldsmap[2]].ValueNode, out isCollapsedValue))
            {
                return false;
            }
            isDetailPlateCollapsed = isCollapsedValue;
            // The existing list is cleared in place, so anyone holding it through ColCollection
            // sees the new columns.
            colCollection.Clear();
            foreach (var node in storeObject[fieldsmap[3]].ArrayNode)
            {
                ListViewColumnItem colItem = new ListViewColumnItem();
                // Each array entry carries its column as an embedded dictionary, which a fresh
                // default item then reads.
                if (!colItem.ToConfigObject(node.EmbedNode))
                {
                    return false;
                }
                colCollection.Add(colItem);
            }
            return true;
        }

        #endregion
    }

    /// <summary>
    /// The tabs shown in the detail panel, kept as an ordered list of TagItemType values.
    /// </summary>
    public class ListViewDetailPlateTabCollection : IConfigData, IEquatable<ListViewDetailPlateTabCollection>, ICloneable
    {
        private readonly string templateName = "DetailPlateTabCollection";
        /// <summary>
        /// Single key under which the tab array is stored.
        /// </summary>
        private static string[] fieldmap = new string[] { "TabCollection" };
        private List<TagItemType> displayTabs = new List<TagItemType>();

        #region properties
        public List<TagItemType> DisplayTabs
        {
            get { return displayTabs; }
            set { displayTabs = value; }
        }
        #endregion
        #region constructed function

        public ListViewDetailPlateTabCollection()
        {
        }

        /// <summary>
        /// Keeps the caller's list rather than a copy, so later changes to that list show up here.
        /// </summary>
        public ListViewDetailPlateTabCollection(List<TagItemType> displayTabs)
        {
            if (null == displayTabs)
            {
                throw new ArgumentNullException("displayTabs");
            }
            this.displayTabs = displayTabs;
        }

        public ListViewDetailPlateTabCollection(ListViewDetailPlateTabCollection src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            // Copies the list; the elements are enum values, so the copy is fully independent of
            // src.
            displayTabs = new List<TagItemType>(src.displayTabs);
        }

        #endregion

        #region IConfigData Members

	    public string TemplateName
        {
            get { return templateName; }
        }

        public object Clone()
        {
            return new ListViewDetailPlateTabCollection(this);
        }

	    /// <summary>
	    /// Each tab is stored by its enum name, and the empty describe node marks the entries as
	    /// plain values.
	    /// </summary>
	    public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObj = new ConfigStoreDictionary();
            storeObj.Add(fieldmap[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            storeObj[fieldmap[0]].ArrayDescribeNode = new ConfigNode(string.Empty);
            foreach (TagItemType tagItem in displayTabs)
            {
                storeObj[fieldmap[0]].ArrayNode.Add(new ConfigNode(tagItem.ToString()));
            }
            return storeObj;
        }

        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }
            // Cleared in place, so a list shared through the constructor or DisplayTabs is
            // refilled as well.
            displayTabs.Clear();
            foreach (var node in storeObject[fieldmap[0]].ArrayNode)
            {
                // Enum.Parse throws for a name that is not a TagItemType member, so one bad entry
                // stops the read with the list only partly refilled.
                displayTabs.Add((TagItemType)Enum.Parse(typeof(TagItemType), node.ValueNode));
            }
            return true;
        }

		#endregion

        #region IEquatable<ListViewDetailPlateTagItemCollection> Members

        public bool Equals(ListViewDetailPlateTabCollection other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Two collections are equal only when they hold the same tabs in the same order.
            return CollectionAdditory.OrderedEquals(displayTabs, other.displayTabs);
        }

        #endregion

        #region Object Members

        public override bool Equals(object obj)
        {
            return Equals(obj as ListViewDetailPlateTabCollection);
        }

        public override int GetHashCode()
        {
            return displayTabs.GetHashCode();
        }

        #endregion
    }

    /// <summary>
    /// The tabs of the list panel together with the names of columns whose width is fixed.
    /// </summary>
    public class ListViewListPlateTabCollection : IConfigData, IEquatable<ListViewListPlateTabCollection>, ICloneable
    {
        #region 私有变量
        private readonly string templateName = "ListPlateTabCollection";
        /// <summary>
        /// Index 0 is the key for the tab array and index 1 the key for the fixed column array.
        /// </summary>
        private string[] fieldsmap = new string[] { "DisplayTabs", "FixedCols" };
        private List<ListViewListPlateTabItem> displayTabs = new List<ListViewListPlateTabItem>();

        private List<string> fixedCols = new List<string>();//fixed the cols width
        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the display tabs.
        /// </summary>
        /// <value>The display tabs.</value>
        public List<ListViewListPlateTabItem> DisplayTabs
        {
            get { return displayTabs; }
            set { displayTabs = value; }
        }

        /// <summary>
        /// Gets or sets the fixed cols.
        /// </summary>
        /// <value>The fixed cols.</value>
        public List<string> FixedCols
        {
            get { return fixedCols; }
            set { fixedCols = value; }
        }

        #endregion

        #region constructed function

        public ListViewListPlateTabCollection()
        {

        }

        public ListViewListPlateTabCollection(List<ListViewListPlateTabItem> displayTabs, List<string> fixedCols)
        {
            if (null == displayTabs)
            {
                throw new ArgumentNullException("displayTabs");
            }
            if (null == fixedCols)
            {
                throw new ArgumentNullException("fixedCols");
            }

            // Each tab is cloned, so later edits to the caller's items do not reach this
            // collection.
            this.displayTabs = displayTabs.Select(t => (ListViewListPlateTabItem)t.Clone()).ToList();
            this.fixedCols = new List<string>(fixedCols);
        }

        public ListViewListPlateTabCollection(ListViewListPlateTabCollection src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }
            // Copy constructor used by Clone: tabs are cloned one by one and the fixed column
            // names go into a new list.
            this.displayTabs = src.displayTabs.Select(t => (ListViewListPlateTabItem)t.Clone()).ToList();
            this.fixedCols = new List<string>(src.fixedCols);
        }

        #endregion

        #region IClonable Members

        public static bool operator ==(ListViewListPlateTabCollection obj1, ListViewListPlateTabCollection obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(ListViewListPlateTabCollection obj1, ListViewListPlateTabCollection obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        public object Clone()
        {
            return new ListViewListPlateTabCollection(this);
        }

        #endregion
        #region IConfigData Members

	    public string TemplateName
        {
            get { return templateName; }
        }

        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObj = new ConfigStoreDictionary();
            storeObj.Add(fieldsmap[0], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            // The describe node is the store form of a default tab: empty name, no columns and no
            // report filter.
            storeObj[fieldsmap[0]].ArrayDescribeNode = new ConfigNode(new ListViewListPlateTabItem().ToStoreObject());
            foreach (ListViewListPlateTabItem tabItemItem in displayTabs)
            {
                storeObj[fieldsmap[0]].ArrayNode.Add(new ConfigNode(tabItemItem.ToStoreObject()));
            }
            storeObj.Add(fieldsmap[1], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            storeObj[fieldsmap[1]].ArrayDescribeNode = new ConfigNode(string.Empty);
            foreach (string col in fixedCols)
            {
                storeObj[fieldsmap[1]].ArrayNode.Add(new ConfigNode(col));
            }
            return storeObj;
        }

        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }
            // A new list is created rather than clearing the old one, so lists handed out earlier
            // through DisplayTabs stay as they were.
            displayTabs = new List<ListViewListPlateTabItem>();
            foreach (var node in storeObject[fieldsmap[0]].ArrayNode)
            {
                ListViewListPlateTabItem tabItem = new ListViewListPlateTabItem();
                // On a false result the method returns at once, with displayTabs holding the tabs
                // read so far and fixedCols not yet touched.
                if (!tabItem.ToConfigObject(node.EmbedNode))
                {
                    return false;
                }
                displayTabs.Add(tabItem);
            }
            fixedCols = new List<string>();
            foreach (var node in storeObject[fieldsmap[1]].ArrayNode)
            {
                fixedCols.Add(node.ValueNode);
            }
            return true;
        }
	    #endregion

        #region IEquatable<ListViewListPlateTabCollection> Members

        public bool Equals(ListViewListPlateTabCollection other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Both lists must match in order; tab comparison uses ListViewListPlateTabItem.Equals.
            return CollectionAdditory.OrderedEquals(displayTabs, other.displayTabs) && CollectionAdditory.OrderedEquals(fixedCols, other.fixedCols);
        }

        #endregion

        #region Object Members

        public override bool Equals(object obj)
        {
            return Equals(obj as ListViewListPlateTabCollection);
        }

        public override int GetHashCode()
        {
            return displayTabs.GetHashCode();
        }

        #endregion
    }

    /// <summary>
    /// One tab of the list panel: its name, the columns it shows, when it is shown, and the report
    /// types that can make it visible.
    /// </summary>
    public class ListViewListPlateTabItem : IConfigData, IEquatable<ListViewListPlateTabItem>, ICloneable
    {
        #region 字段与属性

        #region 私有字段
        private readonly string templateName = "ListPlateTabItem";
        /// <summary>
        /// Keys in order: tab name, column array, show state, report type array.
        /// </summary>
        private string[] fieldsmap = new string[] { "TabName", "Cols", "IsShow", "ReportFilter" };//ORM data store setting
        private string tabName = string.Empty;
        private List<string> displayCols = new List<string>();
        private List<ReportType> reportTypesFilter = new List<ReportType>();
        /// <summary>
        /// Decides in TabIsShow whether the tab is always shown, never shown, or shown according to
        /// the report filter.
        /// </summary>
        private SampleListPlateTabShowState showState;
        #endregion

        #region public properties
        public string TemplateName
        {
            get { return templateName; }
        }

        public string TabName
        {
            get { return tabName; }
            set { tabName = value; }
        }

        public List<string> DisplayCols
        {
            get { return displayCols; }
            set { displayCols = value; }
        }

        public SampleListPlateTabShowState ShowState
        {
            get { return showState; }
            set { showState = value; }
        }

        public List<Quavito.Hematology.CommonTypes.ReportType> ReportTypesFilter
        {
            get { return reportTypesFilter; }
            set { reportTypesFilter = value; }
        }
        #endregion

        #endregion

        #region constructed function

        public ListViewListPlateTabItem()
        {
        }

        /// <summary>
        /// A null or empty tab name and a null column list throw; the column list is copied, while
        /// the report filter list is kept as given and may be null.
        /// </summary>
        public ListViewListPlateTabItem(string tabName, List<string> displayCols, SampleListPlateTabShowState srcShowState, List<Quavito.Hematology.CommonTypes.ReportType> srcFilterReportTypes)
        {
            if (string.IsNullOrEmpty(tabName))
            {
                throw new ArgumentNullException("tabName");
            }
            if (null == displayCols)
            {
                throw new ArgumentNullException("displayCols");
            }

            this.tabName = tabName;
            this.displayCols = new List<string>(displayCols);
            showState = srcShowState;
            this.reportTypesFilter = srcFilterReportTypes;
        }

        public ListViewListPlateTabItem(ListViewListPlateTabItem src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            this.tabName = src.tabName;
            this.displayCols = new List<string>(src.displayCols);
            showState = src.showState;
            // The report filter list is shared with src rather than copied, so a clone and its
            // source see the same filter list.
            reportTypesFilter = src.reportTypesFilter;
        }

        #endregion

        #region IClonable Members

        public static bool operator ==(ListViewListPlateTabItem obj1, ListViewListPlateTabItem obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(ListViewListPlateTabItem obj1, ListViewListPlateTabItem obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }

        /// <summary>
        /// Show always gives true and NoShow always gives false; any other state defers to the
        /// report filter.
        /// </summary>
        public bool TabIsShow(SampleListPlateTabShowCondition condition)
        {
            if (showState == SampleListPlateTabShowState.Show)
            {
                return true;
            }
            else if (showState == SampleListPlateTabShowState.NoShow)
            {
                return false;
            }
            else
            {
                bool isPass = PassReportsFilter(condition, reportTypesFilter);
                return isPass;
            }
        }

        public object Clone()
        {
            return new ListViewListPlateTabItem(this);
        }

        #endregion

        #region IConfigData Members

        /// <summary>
        /// The show state is stored as the text from ToText, which FromText turns back into a state
        /// when reading.
        /// </summary>
        public ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary storeObj = new ConfigStoreDictionary();
            storeObj.Add(fieldsmap[0], new ConfigNode(tabName));
            storeObj.Add(fieldsmap[1], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            storeObj[fieldsmap[1]].ArrayDescribeNode = new ConfigNode(string.Empty);
            foreach (string col in displayCols)
            {
                storeObj[fieldsmap[1]].ArrayNode.Add(new ConfigNode(col));
            }
            storeObj.Add(fieldsmap[2], new ConfigNode(showState.ToText()));

            storeObj.Add(fieldsmap[3], new ConfigNode(ConfigNodeStyle.ArrayStyle));
            storeObj[fieldsmap[3]].ArrayDescribeNode = new ConfigNode(string.Empty);
            // A null filter is written as an empty array, and ToConfigObject then reads it back as
            // an empty list.
            if (null != reportTypesFilter)
            foreach (ReportType reportType in reportTypesFilter)
            {
                storeObj[fieldsmap[3]].ArrayNode.Add(new ConfigNode(reportType.ToString()));
            }

            return storeObj;
        }

        public bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }
            tabName = storeObject[fieldsmap[0]].ValueNode;
            displayCols = new List<string>();
            foreach (var node in storeObject[fieldsmap[1]].ArrayNode)
            {
                displayCols.Add(node.ValueNode);
            }

            // Show is passed as the second argument to FromText when the stored text is read.
            showState = SampleListPlateTabShowStateHelper.FromText(storeObject[fieldsmap[2]].ValueNode, SampleListPlateTabShowState.Show);

            // A new filter list is built here, so a list shared through the copy constructor is
            // left unchanged.
            reportTypesFilter = new List<ReportType>();
            foreach (var node in storeObject[fieldsmap[3]].ArrayNode)
            {
                ReportType reportType = ReportType.BloodRoutine;
                // Entries that are not names of ReportType are skipped without error, so the
                // method always returns true once it gets this far.
                bool isSucess = Enum.TryParse(node.ValueNode, out reportType);
                if (isSucess)
                {
                    reportTypesFilter.Add(reportType);
                }
            }
            return true;
        }

        #endregion

        #region IEquatable<ListViewListPlateTabItem> Members

        public bool Equals(ListViewListPlateTabItem other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Tab names are compared after passing both through ResManager.GetStrOrId, columns
            // must match in order, and the report filter is not compared, so two tabs differing
            // only in their filters are equal.
            return ResManager.GetStrOrId(tabName) == ResManager.GetStrOrId(other.tabName) && CollectionAdditory.OrderedEquals(displayCols, other.displayCols) && showState == other.showState;
        }

        #endregion

        #region Override Members

        public override bool Equals(object obj)
        {
            return Equals(obj as ListViewListPlateTabItem);
        }

        public override int GetHashCode()
        {
            return tabName.GetHashCode();
        }

        #endregion

        /// <summary>
        /// Returns true when there is nothing to test: a null condition, null condition report
        /// types, or a null or empty filter. Otherwise true only when the two sets share a report
        /// type; for a filter of {BloodRoutine}, a condition of {BloodRoutine} gives a one-item
        /// intersection and so true, while an empty condition list gives none and so false.
        /// </summary>
        private bool PassReportsFilter(SampleListPlateTabShowCondition condition, List<ReportType> reportFilter)
        {
            // The check reads the reportTypesFilter field, which TabIsShow also passes in as the
            // argument.
            if (null != condition && null != condition.ReportTypes && null != reportTypesFilter && reportTypesFilter.Count > 0)
            {
                var intersectReports = condition.ReportTypes.Intersect(reportTypesFilter);
                if (intersectReports.Count() > 0)
                {
                    return true;
                }
                else
                    return false;
            }
            else
                return true;
        }
    }
}
