/*
 * Converts table draw objects to and from XML elements for print templates. Writing produces one
 * element named after the table's runtime type. Its serializable fields become JSON-encoded
 * attributes, or nested elements for fields with sub-fields, followed by a column collection and a
 * row collection whose rows hold cell elements. Reading runs the reverse path: a subclass supplies
 * an empty table through CreateTable, and FillTableBase clears it, restores its fields, then
 * rebuilds columns and rows, binding each cell to a column by its column type. Because of that
 * binding, columns have to be on the table before rows are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using PrintPlatform.DrawObjs;
using PrintPlatform.Common;
using Quavito.Hematology.Utility;

namespace PrintPlatform.TemplateManager
{
    public class TableTemplateSerializer : ITemplateSerialize
    {
        /// <summary>
        /// The reader compares child names against these exact strings, so writer and reader must
        /// share them; XML written under a different name would lose its columns, rows or cells on
        /// read.
        /// </summary>
        readonly string ColCollectionName = "ColumnCollection";
        readonly string RowColletionName = "RowColletion";
        /// <summary>
        /// Attribute on each cell element holding the JSON-encoded column type, used on read to
        /// find the column a cell belongs to.
        /// </summary>
        readonly string ColumnTypeName = "ColumnType";

        /// <summary>
        /// In this base class the result is null, because CreateTable returns null and
        /// FillTableBase ignores a null table; only subclasses that override CreateTable yield a
        /// filled table.
        /// </summary>
        public virtual DrawObject ReadDrawObject(XmlElement tableXe)
        {
            if (tableXe == null)
                return null;

            TableBase table = CreateTable();
            FillTableBase(tableXe, table);
            return table;
        }

        /// <summary>
        /// Null arguments, or a draw object that is not a TableBase, make this a silent no-op, so
        /// nothing is appended to root in those cases.
        /// </summary>
        public virtual void WriteDrawObject(XmlDocument xmlDoc, XmlElement root, DrawObject drawObj)
        {
            if (xmlDoc == null || root == null || drawObj == null)
                return;

            var table = drawObj as TableBase;
            if (table == null)
                return;

            WriteTable(xmlDoc, root, table);
        }

        /// <summary>
        /// Factory hook for the concrete table type that ReadDrawObject fills; returning null here
        /// makes reading a no-op until a subclass overrides it.
        /// </summary>
        protected virtual TableBase CreateTable()
        {
            return null;
        }

        private void WriteTable(XmlDocument xmlDoc, XmlElement root, TableBase table)
        {
            if (xmlDoc == null || root == null || table == null)
                return;

            // The element name is the runtime type name, e.g. a ParamTableEx is written as a
            // ParamTableEx element; reading never checks this name, since the table type comes
            // from CreateTable instead.
            string tableName = table.GetType().Name;
            XmlElement tableDrawElement = xmlDoc.CreateElement(tableName);          
            // Table-level fields go first, then the column collection, then the row collection;
            // the reader needs columns before rows because cells are matched against the columns
            // already loaded.
            WriteFieldContent(xmlDoc, tableDrawElement, table.CreateSerializeFields());

            // Write columns
            List<TableColumn> columns = table.CurrentColumns;
            this.WriteTableColumn(xmlDoc, columns, tableDrawElement);

            // Write Print Rows.
            List<TableRow> rows = table.CurrentPrintRows;
            this.WriteTableRow(xmlDoc, rows, tableDrawElement);

            // The table element is attached to root only after all its children have been built.
            root.AppendChild(tableDrawElement);
        }

        /// <summary>
        /// Each field with ExtendFieldInfos becomes a child element named after the field, and its
        /// sub-fields are written into it by recursion. Every other field becomes an attribute
        /// named after the field, whose text is the value converted to JSON using the field's
        /// declared Type rather than the value's runtime type.
        /// </summary>
        protected static void WriteFieldContent(XmlDocument xmlDoc, XmlElement contentXe,
            List<SerialFieldInfo> serialFields)
        {
            if (xmlDoc == null || contentXe == null || serialFields == null)
                return;
            
            foreach (var fieldInfo in serialFields)
            {
                // Has sub fields, enter recursion.
                if (fieldInfo.ExtendFieldInfos != null)
                {
                    XmlElement extendXe = xmlDoc.CreateElement(fieldInfo.Name);
                    WriteFieldContent(xmlDoc, extendXe, fieldInfo.ExtendFieldInfos);
                    contentXe.AppendChild(extendXe);
                }
                else
                {
                    contentXe.SetAttribute(fieldInfo.Name,
                        DataContractJsonSerializerHelper.Instance
                        .ConvertToJsonString(fieldInfo.Type, fieldInfo.Value));
                }
            }

        }
 

        /// <summary>
        /// Null columns are skipped, so the collection can hold fewer TableColumn elements than the
        /// list has items; the ColumnCollection element is appended even when the list is empty.
        /// </summary>
        private void WriteTableColumn(XmlDocument xmlDoc, List<TableColumn> columns, XmlElement tableXe)
        {
            if (columns == null || tableXe == null)
                return;

            XmlElement columnsXe = xmlDoc.CreateElement(ColCollectionName);
            string columnName = typeof(TableColumn).Name;
            // Write Column.
            foreach (var col in columns)
            {
                if (col == null)
                    continue;

                XmlElement columnXe = xmlDoc.CreateElement(columnName);
                WriteFieldContent(xmlDoc, columnXe, col.CreateSerializeFields());

                columnsXe.AppendChild(columnXe);
            }
            tableXe.AppendChild(columnsXe);
        }

        /// <summary>
        /// Writes one TableRow element per print row, in list order; a row with no cells still
        /// yields an empty TableRow element because WriteTableCell returns early.
        /// </summary>
        private void WriteTableRow(XmlDocument xmlDoc, List<TableRow> rows, XmlElement tableXe)
        {
            if (xmlDoc == null || rows == null || tableXe == null)
                return;

            XmlElement rowsXe = xmlDoc.CreateElement(RowColletionName);
            string rowName = typeof(TableRow).Name;

            foreach (var row in rows)
            {
                XmlElement rowXe = xmlDoc.CreateElement(rowName);  //新建一个节点

                this.WriteTableCell(xmlDoc, rowXe, row.Cells);

                rowsXe.AppendChild(rowXe);
            }
            
            tableXe.AppendChild(rowsXe);
        }

        /// <summary>
        /// Each non-null cell becomes a TableCell element carrying its serializable fields; on read
        /// a cell is kept only if a ColumnType attribute among them names an existing column.
        /// </summary>
        private void WriteTableCell(XmlDocument xmlDoc, XmlElement rowXe, List<TableCell> cells)
        {
            if (xmlDoc == null || rowXe == null)
                return;
            if (cells == null || cells.Count <= 0)
                return;

            string cellName = typeof(TableCell).Name;      
            foreach (var col in cells)
            {
                if (col == null)
                    continue;
                 
                //新建一个节点
                XmlElement cellXe = xmlDoc.CreateElement(cellName);

                WriteFieldContent(xmlDoc, cellXe, col.CreateSerializeFields());

                rowXe.AppendChild(cellXe);
            }
        }


        /// <summary>
        /// Replaces columns and print rows with empty lists, so that if the XML lacks either
        /// collection the read table ends up with none of that kind.
        /// </summary>
        private static void ClearTable(TableBase table)
        {
            if (table == null)
                return;

            table.UpdateColumns(new List<TableColumn>());
            table.UpdatePrintRows(new List<TableRow>());
        }

        /// <summary>
        /// Order matters here: clear, restore table fields from attributes, then walk the children.
        /// Children are cast to XmlElement, so the table element is expected to contain only
        /// element nodes, and unknown child names are ignored. Cells are matched against
        /// table.CurrentColumns at the moment their row collection is read, so the column
        /// collection must be processed first.
        /// </summary>
        protected void FillTableBase(XmlElement tableXe, TableBase table)
        {
            if (tableXe == null || table == null)
                return;

            ClearTable(table);
            // Read other fields.
            FillFieldContent(tableXe, table, table.CreateSerializeFields());

            // A table element that has attributes only ends here, with the empty columns and rows
            // set by ClearTable.
            if (!tableXe.HasChildNodes)
                return;

            // Read columns and print rows.
            foreach (XmlElement childNode in tableXe.ChildNodes)
            {
                // Read columns.
                if (childNode.Name == ColCollectionName)
                {
                    // Update column list.
                    table.UpdateColumns(ReadTableColumn(childNode, table));
                }
                // Read rows.
                else if (childNode.Name == RowColletionName)
                {
                    // Update rows.
                    table.UpdatePrintRows(ReadTableRow(childNode, table));
                }

            }

        }


        /// <summary>
        /// Builds a fresh TableColumn bound to the table for each TableColumn child and fills it
        /// from that element. Other child names are skipped, and null or childless input gives an
        /// empty list, never null.
        /// </summary>
        private List<TableColumn> ReadTableColumn(XmlElement colCollectionXe, TableBase table)
        {
            if (colCollectionXe == null || table == null)
                return new List<TableColumn>();

            List<TableColumn> columns = new List<TableColumn>();
            if (!colCollectionXe.HasChildNodes)
                return columns;

            string columnName = typeof(TableColumn).Name;
            TableColumn col = null;
            List<SerialFieldInfo> columnFields = null;

            foreach (XmlElement colNode in colCollectionXe.ChildNodes)
            {
                if (colNode.Name != columnName)
                    continue;
                col = new TableColumn(table, string.Empty);
                columnFields = col.CreateSerializeFields();
                FillFieldContent(colNode, col, columnFields);
                columns.Add(col);
            }

            return columns;

        }

        /// <summary>
        /// Each TableRow child yields a new TableRow bound to the table, whose Cells come from
        /// ReadTableCellPerRow; other child names are skipped and the result is never null.
        /// </summary>
        private List<TableRow> ReadTableRow(XmlElement rowCollectionXe, TableBase table)
        {
            if (rowCollectionXe == null || table == null)
                return new List<TableRow>();

            List<TableRow> rows = new List<TableRow>();
            if (!rowCollectionXe.HasChildNodes)
                return rows;

            string rowName = typeof(TableRow).Name;
            TableRow row = null;

            foreach (XmlElement rowNode in rowCollectionXe.ChildNodes)
            {
                if (rowNode.Name != rowName)
                    continue;
                row = new TableRow(table);

                row.Cells = ReadTableCellPerRow(rowNode, table);

                rows.Add(row);
            }

            return rows;
        }


        /// <summary>
        /// Each cell element is bound to the column whose ColumnType equals the cell's decoded
        /// ColumnType attribute; cells with no matching column are dropped, and kept cells follow
        /// element order in the row.
        /// </summary>
        private List<TableCell> ReadTableCellPerRow(XmlElement rowXe, TableBase table)
        {
            List<TableCell> cells = new List<TableCell>();
            if (!rowXe.HasChildNodes)
                return cells;

            // Index columns by column type.
            var columns = table.CurrentColumns;
            // ToDictionary throws if two columns share a ColumnType or one is null, so column
            // types must be unique and non-null within a table.
            var columnByColumnTypeDicty = columns.ToDictionary(k => k.ColumnType, v => v);

            string cellName = typeof(TableCell).Name;

            foreach (XmlElement cellNode in rowXe.ChildNodes)
            {
                if (cellNode.Name != cellName)
                    continue;

                // The attribute is stored JSON-encoded like every other field, so it is decoded to
                // a string before the lookup.
                string columnType = (string)DataContractJsonSerializerHelper.Instance
                    .ConvertToObject(typeof(string), cellNode.GetAttribute(ColumnTypeName));
                if (!columnByColumnTypeDicty.ContainsKey(columnType))
                    continue;

                TableCell cell = new TableCell(columnByColumnTypeDicty[columnType], false);

                FillFieldContent(cellNode, cell, cell.CreateSerializeFields());

                cells.Add(cell);

            }

            return cells;
        }


        // Set attribute values for the specified objects,
        // and each data item must focus on the matching property for the object name.
        private static void SetSerializeFieldInfo(object obj, List<SerialFieldInfo> fieldValues)
        {
            if (obj == null)
                return;

            if (fieldValues == null)
                return;

            foreach (SerialFieldInfo valueInfo in fieldValues)
            {
                if (valueInfo == null)
                    continue;
                Type objType = obj.GetType();
                // Fields with no public property of that name on the object's runtime type are
                // skipped; a value that cannot be assigned to the property's type makes SetValue
                // throw.
                var itemProperty = objType.GetProperty(valueInfo.Name);
                if (null == itemProperty)
                    continue;
                itemProperty.SetValue(obj, valueInfo.Value, null);
            }
        }
        /// <summary>
        /// 从XmlElement获取对应属性值
        /// </summary>
        protected static void FillFieldContent(XmlElement objXe, object obj,
            List<SerialFieldInfo> serializeFields)
        {
            if (objXe == null || obj == null || serializeFields == null)
                return;

            // Every field is reset to DefValue before conversion, so values left from an earlier
            // fill of the same SerialFieldInfo list do not carry over.
            foreach (var itemInfo in serializeFields)
            {
                // Set the default value.
                itemInfo.Value = itemInfo.DefValue;

                // If there are sub fields, populate sub fields recursively.
                if (itemInfo.ExtendFieldInfos != null)
                {
                    FillExtendFieldContent(objXe, itemInfo);
                    continue;
                }

                // GetAttribute returns an empty string for a missing attribute, and that empty
                // string is what ConvertToObject receives in that case.
                itemInfo.ConvertToObject(objXe.GetAttribute(itemInfo.Name));
            }

            // Properties are assigned only once all fields, nested ones included, have been
            // converted.
            SetSerializeFieldInfo(obj, serializeFields);
        }

        /// <summary>
        /// A field with sub-fields is read from child elements named after the field. Its
        /// sub-fields are filled into the object held in info.Value, which is its DefValue at this
        /// point, and SetSerializeFieldInfo then assigns that object to the parent property. With
        /// no matching child, the field keeps DefValue.
        /// </summary>
        private static void FillExtendFieldContent(XmlElement xe, SerialFieldInfo info)
        {
            if (xe == null || info == null)
                return;

            if (!xe.HasChildNodes)
                return;

            var extendItems = info.ExtendFieldInfos;
            foreach (XmlElement childNode in xe.ChildNodes)
            {
                if (childNode.Name != info.Name)
                    continue;
                // If several children share the field's name, each fills the same object in turn.
                FillFieldContent(childNode, info.Value, extendItems);
            }

        }

       
    }



    /// <summary>
    /// Multi-parameter analyser serialization class.
    /// </summary>
    public class ParamTableTemplateSerializer : TableTemplateSerializer
    {
        /// <summary>
        /// Supplies the empty ParamTable that ReadDrawObject fills from XML.
        /// </summary>
        protected override TableBase CreateTable()
        {
            return new ParamTable(0, 0, 0, 0);
        }
    }

    /// <summary>
    ///  A1c chroma analyser serialization class.
    /// </summary>
    public class A1cChromaTableTemplateSerializer : TableTemplateSerializer
    {
        /// <summary>
        /// Supplies the empty A1cChromaTable that ReadDrawObject fills from XML.
        /// </summary>
        protected override TableBase CreateTable()
        {
            return new A1cChromaTable(0, 0, 0, 0);
        }
    }

    /// <summary>
    /// Multi-parameter analyser serialization class.
    /// </summary>
    public class ParamTableExTemplateSerializer : TableTemplateSerializer
    {
        /// <summary>
        /// Before FillTableBase reads the rest of the table, the version field is filled onto
        /// InnerVersionObj from the table element's attributes. It uses the single field returned
        /// by GetVersionSerializeField.
        /// </summary>
        public override DrawObject ReadDrawObject(XmlElement tableXe)
        {
            if (tableXe == null)
                return null;

            TableBase table = CreateTable();
            ParamTableEx parmTableEx = table as ParamTableEx;
            if(parmTableEx != null)
            {
                FillFieldContent(tableXe,parmTableEx.InnerVersionObj, 
                    new List<SerialFieldInfo>(){ parmTableEx.InnerVersionObj.GetVersionSerializeField()});
            }

            FillTableBase(tableXe, table);

            return table;
        }

        /// <summary>
        /// For a ParamTableEx, the version is changed on the caller's own table object before the
        /// base writer serializes it; other draw objects pass straight to the base writer.
        /// </summary>
        public override void WriteDrawObject(XmlDocument xmlDoc, XmlElement root, DrawObject drawObj)
        {
            ParamTableEx table = drawObj as ParamTableEx;
            if(table != null )
            {
                // Mark the table as the newest version before saving.
                table.InnerCurrentVersion = table.InnerNewestVersion;
            }
            base.WriteDrawObject(xmlDoc, root, drawObj);
        }

        /// <summary>
        /// Must return a ParamTableEx, otherwise the version read in ReadDrawObject is skipped.
        /// </summary>
        protected override TableBase CreateTable()
        {
            return new ParamTableEx(0, 0, 0, 0);
        }
    }
}
