/*
 * Holds two attributes that tag fields: one with a pair of print IDs, one with a display name and
 * a show-in-table flag. A static helper reads them once from ParamTableColumnType and
 * ChromaTableColumnType into string-keyed dictionaries when the type is initialized. The column
 * lists, localized display names and the show-in-table flag are all answered from those cached
 * dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// Marks a field with the print ID for a column's header and the print ID for its values; both
    /// are fixed at construction.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class ColumnPrintIDAttribute : Attribute
    {
        public string PrintID
        {
            get
            {
                return printId;
            }
        }

        public string HeaderPrintID
        {
            get
            {
                return headerPrintId;
            }
        }

        public ColumnPrintIDAttribute(string headerPrintId, string printId)
        {
            this.headerPrintId = headerPrintId;
            this.printId = printId;
        }
        string headerPrintId = string.Empty;
        string printId = string.Empty;
    }
    /// <summary>
    /// Marks a field with a resource key for its display name and a flag for whether the column
    /// appears in the table.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    class ColumnDisplayNameAttribute : Attribute
    {
        public string DisplayName
        {
            get
            {
                return displayName;
            }
        }
        public bool IsDisplayToTable
        {
            get
            {
                return isDisplayToTable;
            }
        }

        public ColumnDisplayNameAttribute(string name,bool isDisplay)
        {
            this.displayName = name;
            this.isDisplayToTable = isDisplay;
        }
        string displayName = string.Empty;
        bool isDisplayToTable=false;
    }

    public static class ColumnTypeHelper
    {
        /// <summary>
        /// The static initializers read the attributes once. The keys of the display-name
        /// dictionaries, not the print ID ones, decide which columns each table supports.
        /// </summary>
        static Dictionary<string, ColumnPrintIDAttribute> paramPrintIDAttrs =
                  Common.ReflectionHelper.ReadStaticAttributes<string, ColumnPrintIDAttribute>(typeof(ParamTableColumnType));
        static Dictionary<string, ColumnDisplayNameAttribute> paramColDisplayAttrs =
                  Common.ReflectionHelper.ReadStaticAttributes<string, ColumnDisplayNameAttribute>(typeof(ParamTableColumnType));        

        
        static Dictionary<string,ColumnPrintIDAttribute> chromaPrintIDAttrs =
                  Common.ReflectionHelper.ReadStaticAttributes<string, ColumnPrintIDAttribute>(typeof(ChromaTableColumnType));
        static Dictionary<string, ColumnDisplayNameAttribute> chromaColDisplayAttrs =
                  Common.ReflectionHelper.ReadStaticAttributes<string, ColumnDisplayNameAttribute>(typeof(ChromaTableColumnType));

        /// <summary>
        /// Built from the keys of the display-name dictionary, so the print ID dictionary has no
        /// effect on it; each call returns a new list.
        /// </summary>
        public static List<string> AllParamTableSupportColumn
        {
            get
            {
                return paramColDisplayAttrs.Keys.ToList();
            }
        }

        public static List<string> AllChromaTableSupportColumn
        {
            get
            {
                return chromaColDisplayAttrs.Keys.ToList();
            }
        }

        /// <summary>
        /// An unknown column gives an empty string. A known column has its stored key resolved
        /// through Common.ResourceManager.GetString.
        /// </summary>
        public static string GetParamTableColumnDisplayName(string col)
        {
            if (!paramColDisplayAttrs.ContainsKey(col))
            {
                return string.Empty;
            }
            return Common.ResourceManager.GetString(paramColDisplayAttrs[col].DisplayName);
        }
        /// <summary>
        /// Returns false both for an unknown column and for a known column whose attribute was
        /// built with isDisplay false.
        /// </summary>
        public static bool GetParamTableColumnIsDisplayName(string col)
        {
            return paramColDisplayAttrs.ContainsKey(col) && paramColDisplayAttrs[col].IsDisplayToTable;
        }

        /// <summary>
        /// Same lookup as the parameter-table version, made against the chroma dictionary.
        /// </summary>
        public static string GetChromaTableColumnDisplayName(string col)
        {
            if (!chromaColDisplayAttrs.ContainsKey(col))
            {
                return string.Empty;
            }
            return Common.ResourceManager.GetString(chromaColDisplayAttrs[col].DisplayName);
        }        
    }
}
