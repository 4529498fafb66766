using System;
using System.Drawing;
using PrintPlatform.DrawObjs;

using PrintArgs = System.Drawing.Printing.PrintPageEventArgs;
using Quavito.Hematology.Logger;

namespace LabXpertDmuClient
{
    /// <summary>
    /// One printable item. The constructor picks the kind: an id makes Text, a single index makes
    /// TableHead, and row and column make TableData. Fields outside that kind keep their defaults:
    /// head index 0, colSpan 1, row and column 0.
    /// </summary>
    public class PrintDataObj
    {
        private string id;
        private string data;
        private int tableHeadIndex = 0;
        private int colSpan = 1;
        private int column;
        private int row;

        private PrintObjProperty objProperty;

        private PrintDataType type;

        public PrintDataObj(string id, string data)
        {
            this.id = id;
            this.data = data;
            this.type = PrintDataType.Text;
        }

        public PrintDataObj(string id, string data, PrintObjProperty objProp)
        {
            this.id = id;
            this.data = data;
            this.type = PrintDataType.Text;
            // Set through the property, while the other constructors assign the field directly.
            // Both store the same value.
            this.ObjProperty = objProp;
        }

        public PrintDataObj(int index, string data)
        {
            this.tableHeadIndex = index;
            this.data = data;
            this.type = PrintDataType.TableHead;
        }

        public PrintDataObj(int index, string data, PrintObjProperty objProp)
        {
            this.tableHeadIndex = index;
            this.data = data;
            this.type = PrintDataType.TableHead;
            this.objProperty = objProp;
        }

        public PrintDataObj(int row, int column, string data, int colSpan)
        {
            this.column = column;
            this.row = row;
            this.data = data;
            this.type = PrintDataType.TableData;
            this.colSpan = colSpan;
        }

        public PrintDataObj(int row, int column, string data, PrintObjProperty objProp, int colSpan)
        {
            this.column = column;
            this.row = row;
            this.data = data;
            this.type = PrintDataType.TableData;
            this.objProperty = objProp;
            this.colSpan = colSpan;
        }

        /// <summary>
        /// Overloads without a colSpan argument leave it at 1.
        /// </summary>
        public PrintDataObj(int row, int column, string data)
        {
            this.column = column;
            this.row = row;
            this.data = data;
            this.type = PrintDataType.TableData;
        }

        public PrintDataObj(int row, int column, string data, PrintObjProperty objProp)
        {
            this.column = column;
            this.row = row;
            this.data = data;
            this.type = PrintDataType.TableData;
            this.objProperty = objProp;
        }

        public string Id
        {
            get { return this.id; }
        }

        public string Data
        {
            get { return this.data; }
        }

        public PrintDataType Type
        {
            get { return this.type; }
        }

        public int TableHeadIndex
        {
            get { return this.tableHeadIndex; }
        }

        public int ColSpan
        {
            get { return this.colSpan; }
        }

        public int Column
        {
            get { return this.column; }
        }

        public int Row
        {
            get { return this.row; }
        }

        public PrintObjProperty ObjProperty
        {
            get { return this.objProperty; }
            set { this.objProperty = value; }
        }
    }

    /// <summary>
    /// PrtFlag records which of TextPrt and FontPrt were supplied. The one that was not supplied
    /// stays at its default, so check the flag before reading.
    /// </summary>
    public class PrintObjProperty
    {
        PropertyFlag prtflag;
        TextProperty txtprt;
        FontProperty fontprt;
        bool useColorProInBlackPrinter;
        public PrintObjProperty(TextProperty txt, bool useColorProIfBalck)
        {
            this.txtprt = txt;
            this.prtflag = PropertyFlag.Text;
            useColorProInBlackPrinter = useColorProIfBalck;
        }

        /// <summary>
        /// With a font only, UseColorProInBlackPrinter stays false.
        /// </summary>
        public PrintObjProperty(FontProperty font)
        {
            this.fontprt = font;
            this.prtflag = PropertyFlag.Font;
        }

        public PrintObjProperty(TextProperty txt, FontProperty font, bool useColorProIfBalck)
        {
            this.txtprt = txt;
            this.fontprt = font;
            // Both flags are combined, so test each one with a bit mask rather than by equality.
            this.prtflag = PropertyFlag.Text | PropertyFlag.Font;
            useColorProInBlackPrinter = useColorProIfBalck;
        }

        public TextProperty TextPrt
        {
            get { return this.txtprt; }
            // Assigning TextPrt does not change PrtFlag.
            set { this.txtprt = value; }
        }

        public FontProperty FontPrt
        {
            get { return this.fontprt; }
        }

        public PropertyFlag PrtFlag
        {
            get { return this.prtflag; }
        }

        public bool UseColorProInBlackPrinter
        {
            get { return useColorProInBlackPrinter; }
            set { useColorProInBlackPrinter = value; }
        }
    }
}
