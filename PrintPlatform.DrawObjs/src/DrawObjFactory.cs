/*
 * Creates table drawing objects at a given position from a singleton registry that maps an exact
 * Type to a builder. The builders for ParamTable, A1cChromaTable and ParamTableEx all take the
 * same steps. Each sizes the table from header height, row count and row height, adds a
 * TableColumn for every column type the table reports as supported, and then applies row settings.
 * It finishes with a top border plus a header bottom border, black border lines, a default group
 * column style and the header height.
 */
using System;
using System.Collections.Generic;
using System.Drawing;


namespace PrintPlatform.DrawObjs
{
    public class DrawObjFactory
    {
        /// <summary>
        /// The single shared instance, created by the static field initializer when the class is
        /// first used.
        /// </summary>
        public static DrawObjFactory Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// The lookup is by exact type, so a subclass of a registered type, or any unregistered
        /// type, returns null; callers must check for it.
        /// </summary>
        public DrawObject Create(Type type, int x,int y)
        {
            if (factoryMethods.ContainsKey(type))
            {
                return factoryMethods[type](x, y);
            }
            return null;
        }

        private DrawObjFactory()
        {
            InitFactoryMethod();
        }
        private static ParamTable CreateParamTable(int x,int y)
        {
            // Height example: 5 + 20 * 4 = 85, giving a table 100 wide and 85 high at (x, y).
            int defaultHeaderHeight = 5;
            int defaultRowCountPerColmun = 20;
            int defaultRowHeight = 4;
            int defaultColumnWidth = 100;

            int defaultTableHeight = defaultHeaderHeight + defaultRowCountPerColmun * defaultRowHeight;
            ParamTable table = new ParamTable(x, y, defaultColumnWidth, defaultTableHeight);
            // Each supported column type becomes one column, in the order the table returns them,
            // and the whole list is applied at once through UpdateColumns.
            List<string>  colTypes = table.GetSupportColumnType();
            List<TableColumn> columns = new List<TableColumn>();
            foreach (string col in colTypes)
            {
                TableColumn tableColumn = new TableColumn(table, col);
                columns.Add(tableColumn);
            }
            table.UpdateColumns(columns);
            // Row settings are applied after the columns; RowCountPerColmun gets the same count
            // that was used in the height above.
            table.RowHeight = defaultRowHeight;
            table.RowCountPerColmun = defaultRowCountPerColmun;
            table.Style = new TableStyle
                              {
                                  BorderStyle = PrintBorderStyle.Top,
                                  PrintHeaderBottomBorder = true
                              };
            table.BorderLineColor = Color.Black;
            table.GroupColumnStyle = new TableGroupColumnStyle();
            table.HeaderHeight = defaultHeaderHeight;
            return table;
        }

        private static A1cChromaTable CreateChromaTable(int x, int y)
        {
            int defaultHeaderHeight = 5;
            // Same steps as CreateParamTable but with 10 rows, so the height is 5 + 10 * 4 = 45.
            int defaultRowCountPerColmun = 10;
            int defaultRowHeight = 4;
            int defaultColumnWidth = 100;

            int defaultTableHeight = defaultHeaderHeight + defaultRowCountPerColmun * defaultRowHeight;
            A1cChromaTable table = new A1cChromaTable(x, y, defaultColumnWidth, defaultTableHeight);
            List<string> colTypes = table.GetSupportColumnType();
            List<TableColumn> columns = new List<TableColumn>();
            foreach (string col in colTypes)
            {
                TableColumn tableColumn = new TableColumn(table, col);
                columns.Add(tableColumn);
            }
            table.UpdateColumns(columns);
            table.RowHeight = defaultRowHeight;
            table.RowCountPerColmun = defaultRowCountPerColmun;
            table.Style = new TableStyle
            {
                BorderStyle = PrintBorderStyle.Top,
                PrintHeaderBottomBorder = true
            };
            table.BorderLineColor = Color.Black;
            table.GroupColumnStyle = new TableGroupColumnStyle();
            table.HeaderHeight = defaultHeaderHeight;
            return table;
        }

        private static ParamTableEx CreateParamTableEx(int x, int y)
        {
            int defaultHeaderHeight = 5;
            // Same defaults as CreateParamTable, giving a table 100 by 85.
            int defaultRowCountPerColmun = 20;
            int defaultRowHeight = 4;
            int defaultColumnWidth = 100;

            int defaultTableHeight = defaultHeaderHeight + defaultRowCountPerColmun * defaultRowHeight;
            ParamTableEx table = new ParamTableEx(x, y, defaultColumnWidth, defaultTableHeight);
            List<string> colTypes = table.GetSupportColumnType();
            List<TableColumn> columns = new List<TableColumn>();
            foreach (string col in colTypes)
            {
                TableColumn tableColumn = new TableColumn(table, col);
                columns.Add(tableColumn);
            }
            table.UpdateColumns(columns);
            table.RowHeight = defaultRowHeight;
            table.RowCountPerColmun = defaultRowCountPerColmun;
            table.Style = new TableStyle
            {
                BorderStyle = PrintBorderStyle.Top,
                PrintHeaderBottomBorder = true
            };
            table.BorderLineColor = Color.Black;
            table.GroupColumnStyle = new TableGroupColumnStyle();
            table.HeaderHeight = defaultHeaderHeight;
            return table;
        }

        private void InitFactoryMethod()
        {
            // This guard builds the registry only once; the private constructor is its only caller
            // here.
            if (this.factoryMethods!=null)
            {
                return;
            }
            this.factoryMethods = new Dictionary<Type, Func<int, int, DrawObject>>();
            // Each static builder is wrapped in a Func; Dictionary.Add would throw if a type were
            // registered twice.
            this.factoryMethods.Add(typeof(ParamTable),new Func<int, int, DrawObject>(CreateParamTable));
            this.factoryMethods.Add(typeof(A1cChromaTable), new Func<int, int, DrawObject>(CreateChromaTable));
            this.factoryMethods.Add(typeof(ParamTableEx), new Func<int, int, DrawObject>(CreateParamTableEx));
        }

        private Dictionary<Type, Func<int, int, DrawObject>> factoryMethods;
        /// <summary>
        /// The static initializer runs the private constructor, which fills factoryMethods before
        /// Instance can be read.
        /// </summary>
        private static DrawObjFactory instance=new DrawObjFactory();
    }
}
