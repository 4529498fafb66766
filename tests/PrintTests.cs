/*
 * Exercises the print platform on template files the tests write themselves. It covers filling a
 * serial template through PrintFun, running the TemplateUpgrade entry point, parsing templates
 * with TemplateReader, and round-tripping a ParamTableEx through its serializer. It also covers
 * converting a template to the 3107 and 5500-plus formats, and disposing a copied TableColumn.
 * Each test instance writes into its own temporary folder, which Dispose removes; the upgrade test
 * instead works on folders beside the test binaries and puts them back afterwards. The
 * "PrintTemplate" collection keeps xUnit from running these tests in parallel with the other tests
 * of that collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using PrintPlatform.DrawObjs;
using PrintPlatform.PrintFun;
using PrintPlatform.TemplateConverter;
using PrintPlatform.TemplateManager;
using Xunit;

namespace Quavito.Hematology.Tests
{
    /// <summary>The print platform's jobs and the rules they rest on, on template files the tests write.</summary>
    [Collection("PrintTemplate")]
    public class PrintTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own uniquely named
        /// folder and no two tests share files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "hema-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Created before any test body runs, because WriteTemplate and the converters write
        /// straight into it.
        /// </summary>
        public PrintTests() { Directory.CreateDirectory(dir); }

        /// <summary>
        /// An IOException, such as one from a file still held open, is ignored so that cleanup
        /// cannot fail a test that passed; other exceptions still propagate.
        /// </summary>
        public void Dispose() { try { Directory.Delete(dir, true); } catch (IOException) { } }

        /// <summary>
        /// Builds a template file from raw text: head is pasted unescaped into the Template start
        /// tag and body between the tags, so callers must pass well-formed attribute and element
        /// text unless they want a broken file, as the "&lt;TextRect" body later does.
        /// </summary>
        private string WriteTemplate(string name, string head, string body)
        {
            string path = Path.Combine(dir, name);
            // File.WriteAllText writes UTF-8 without a byte order mark, which matches the encoding
            // the declaration names.
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Template " + head + ">\n" + body + "\n</Template>");
            return path;
        }

        [Fact]
        public void PrintFun_ReadsSerialTemplateAndFillsRepeatedRowsAsNewBands()
        {
            // One band at y=20 holds the two fields IDS_PARAM and IDS_VALUE, and IDS_SIGN sits
            // alone at y=40, so a copied band can be told apart from the rest of the page.
            string tpl = WriteTemplate("Serial.xml", "Name=\"Results\" PaperType=\"CUSTOM\" PaperSize=\"80,100\" PrintType=\"Serial\"",
                "<TextRect ScrPoint=\"5,5\" Width=\"70\" Height=\"8\" Type=\"Title\" Text=\"Results\" IsPrint=\"True\" />\n" +
                "<TextRect ScrPoint=\"5,20\" Width=\"30\" Height=\"6\" Type=\"Edit\" PrintID=\"IDS_PARAM\" IsPrint=\"True\" />\n" +
                "<TextRect ScrPoint=\"40,20\" Width=\"30\" Height=\"6\" Type=\"Edit\" PrintID=\"IDS_VALUE\" IsPrint=\"True\" />\n" +
                "<TextRect ScrPoint=\"5,40\" Width=\"70\" Height=\"6\" Type=\"Edit\" PrintID=\"IDS_SIGN\" IsPrint=\"True\" />");

            // Drawing the page needs an installed printer and gdi32 (UnitChange), so the job is
            // followed here up to the filled page.
            var print = new PrintFun();
            Assert.True(print.ReadTemplate(tpl));

            Assert.True(print.SetPrintData("IDS_PARAM", "WBC"));
            Assert.True(print.SetPrintData("IDS_VALUE", "6.5"));
            // After the first value the field is still the template's single object; filling it
            // adds nothing.
            Assert.Equal(1, print.GetSpecialObjectCountInTpl("IDS_PARAM"));
            // A second value for a filled field copies its whole row band below it, blank.
            Assert.True(print.SetPrintData("IDS_PARAM", "RBC"));
            // Both fields of the y=20 band are copied together, so each now has two objects, while
            // IDS_SIGN, outside the band, stays at one (checked below).
            Assert.Equal(2, print.GetSpecialObjectCountInTpl("IDS_PARAM"));
            Assert.Equal(2, print.GetSpecialObjectCountInTpl("IDS_VALUE"));
            // Index 1 is the copy made by the second IDS_PARAM value; it starts blank, and the
            // next IDS_VALUE value goes into it.
            Assert.False(print.PrintCtrlIDHasSetDate("IDS_VALUE", 1));
            Assert.True(print.SetPrintData("IDS_VALUE", "4.5"));
            Assert.True(print.PrintCtrlIDHasSetDate("IDS_VALUE", 1));
            Assert.Equal(1, print.GetSpecialObjectCountInTpl("IDS_SIGN"));
            // A PrintID that matches no object in the template is rejected with false.
            Assert.False(print.SetPrintData("IDS_NONE", "x"));
        }

        [Fact]
        public void TemplateUpgrade_FirstUpgradeWith3201CopiesTheBundledTemplates()
        {
            // The source set the upgrade copies from sits in NewTemplate under the startup folder;
            // the target PrintTemplate is a sibling of that folder.
            string newTemplate = Path.Combine(Application.StartupPath, "NewTemplate");
            string printTemplate = Path.GetFullPath(Path.Combine(Application.StartupPath, "..", "PrintTemplate"));
            // The server's shipped set stands there beside the tests: it is put aside and back.
            string shipped = printTemplate + ".shipped";
            // Moving the existing set aside lets the test see exactly what the upgrade writes, and
            // the finally block restores it.
            if (Directory.Exists(printTemplate)) Directory.Move(printTemplate, shipped);
            Directory.CreateDirectory(Path.Combine(newTemplate, "Blood"));
            File.WriteAllText(Path.Combine(newTemplate, "Version.xml"), "<Version version=\"2.1\" />");
            File.WriteAllText(Path.Combine(newTemplate, "Blood", "Report.xml"), "<Template Name=\"Report\" />");

            // The entry point is given a language and may change the thread's cultures, so both
            // are saved here and restored in finally for the tests that follow.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture, uiCulture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // Main is private and static, so it is reached by loading the TemplateUpgrade
                // assembly and reflecting on its Program type.
                MethodInfo main = Assembly.Load("TemplateUpgrade").GetType("TemplateUpgrade.Program")
                    .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
                main.Invoke(null, new object[] { new[] { "English", "upgrade", "3201" } });

                // The version file must arrive byte for byte, which shows the bundled set was
                // copied rather than regenerated.
                Assert.Equal("<Version version=\"2.1\" />", File.ReadAllText(Path.Combine(printTemplate, "Version.xml")));
                Assert.True(File.Exists(Path.Combine(printTemplate, "Blood", "Report.xml")));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
                // The order matters: both the source set and whatever the upgrade wrote are
                // deleted before the saved set is moved back, since Directory.Move fails when the
                // target folder already exists.
                Directory.Delete(newTemplate, true);
                if (Directory.Exists(printTemplate)) Directory.Delete(printTemplate, true);
                if (Directory.Exists(shipped)) Directory.Move(shipped, printTemplate);
            }
        }

        [Fact]
        public void TemplateReader_ReadsHeaderObjectsAndBusinessBlocks()
        {
            // The header carries every attribute ReadTemplateInfo reports, and the body holds one
            // object of each kind plus an element the reader does not know.
            string tpl = WriteTemplate("Report.xml",
                "Name=\"Blood\" PaperType=\"A5\" PaperSize=\"148,210\" PrintType=\"Serial\" Direction=\"Horizontal\" IsOnePageTwoReport=\"True\"",
                "<TextRect ScrPoint=\"10,20\" Width=\"60\" Height=\"8\" Type=\"Fix\" Text=\"Name:\" PrintID=\"IDS_NAME\" IsPrint=\"True\"" +
                " TextColor=\"-65536\" TextFont=\"DejaVu Sans,12,1\" Align=\"Mid\" GroupIndex=\"2\" />\n" +
                "<Line StartPoint=\"5,30\" EndPoint=\"140,30\" BorderLineWidth=\"2\" IsPrint=\"True\" />\n" +
                "<BusinessObjs TypeName=\"Head\" PaperType=\"A4\"><TextRect ScrPoint=\"1,1\" Width=\"5\" Height=\"5\" PrintID=\"IDS_A4\" /></BusinessObjs>\n" +
                "<BusinessObjs TypeName=\"Head\" PaperType=\"A5\"><TextRect ScrPoint=\"2,2\" Width=\"5\" Height=\"5\" PrintID=\"IDS_A5\" /><Rgn /></BusinessObjs>\n" +
                "<TableProperty ScrPoint=\"10,40\" Width=\"100\" Height=\"50\" PrintID=\"PRINTID_TABLE_PROPERTY\">" +
                "<TextRect ScrPoint=\"10,40\" Width=\"50\" Height=\"6\" PrintID=\"PRINTID_TABLE_HEAD\" /><Cell ScrPoint=\"10,46\" Width=\"50\" Height=\"6\" PrintID=\"PRINTID_STAT_STATIS\" /></TableProperty>\n" +
                "<UnknownThing />");

            // Only the Template element's attributes are read here; the objects are parsed
            // separately by Read.
            TplHeadInfo head = TemplateReader.ReadTemplateInfo(tpl);
            Assert.Equal("Blood", head.TemplateName);
            Assert.Equal(PaperType.A5, head.PaperType);
            Assert.Equal(new Size(148, 210), head.PaperSize);
            Assert.Equal(PrintType.Serial, head.PrintType);
            Assert.Equal(Direction.Horizontal, head.Direction);
            Assert.True(head.IsOnePageTwoReport);
            // A missing file yields null rather than an exception.
            Assert.Null(TemplateReader.ReadTemplateInfo(Path.Combine(dir, "none.xml")));

            // Top-level objects in document order; the unknown element is left out.
            ArrayList objs = new TemplateReader().Read(tpl);
            // Five objects result: the text, the line, both business blocks and the table;
            // UnknownThing is dropped.
            Assert.Equal(5, objs.Count);
            var text = Assert.IsType<DrawTextRect>(objs[0]);
            Assert.Equal(new Rectangle(10, 20, 60, 8), new Rectangle(text.ScrPoint, new Size(text.Width(), text.Height())));
            Assert.Equal(TextType.Fix, text.Type);
            Assert.Equal("Name:", text.Text);
            Assert.Equal("IDS_NAME", text.PrintID);
            // TextColor -65536 is the ARGB integer 0xFFFF0000, which is opaque red.
            Assert.Equal(Color.Red.ToArgb(), text.TextColor.ToArgb());
            // BackColor is absent from the XML, so the object keeps a white default.
            Assert.Equal(Color.White.ToArgb(), text.BackColor.ToArgb());
            // The font text "DejaVu Sans,12,1" is family, size in points, and style, where 1 is
            // FontStyle.Bold.
            Assert.Equal(12f, text.TextFont.SizeInPoints);
            Assert.True(text.TextFont.Bold);
            Assert.Equal(Alignment.Mid, text.Align);
            Assert.Equal(2, text.GroupIndex);
            var line = Assert.IsType<DrawLine>(objs[1]);
            Assert.Equal(new Point(5, 30), line.StartPoint);
            Assert.Equal(new Point(140, 30), line.EndPoint);
            Assert.Equal(2, line.BorderLineWidth);
            // objs[3] is the second block, the A5 one, and its list keeps both children, the
            // TextRect and the Rgn.
            var block = Assert.IsType<DrawBusinessObjs>(objs[3]);
            Assert.Equal(PaperType.A5, block.Paper);
            Assert.Equal(2, block.ObjList.Count);
            Assert.IsType<DrawRgn>(block.ObjList[1]);
            var table = Assert.IsType<DrawTableProperty>(objs[4]);
            // The table keeps its nested TextRect and Cell, in document order, as sub-objects
            // rather than top-level objects.
            Assert.Equal(new[] { "PRINTID_TABLE_HEAD", "PRINTID_STAT_STATIS" }, table.subObjs.Select(o => o.PrintID));

            // A business block is looked up by type name and paper.
            DrawBusinessObjs a4 = TemplateReader.ReadDrawBusinessObjs(tpl, "Head", PaperType.A4);
            // The A4 block is chosen by paper even though the A5 block shares its type name.
            Assert.Equal("IDS_A4", a4.ObjList.Single().PrintID);
            // No block matches the pair "Head" and B5, so the lookup returns null.
            Assert.Null(TemplateReader.ReadDrawBusinessObjs(tpl, "Head", PaperType.B5));

            // A file that does not parse gives no template at all.
            Assert.Null(new TemplateReader().Read(WriteTemplate("Broken.xml", "Name=\"x\"", "<TextRect")));
        }

        [Fact]
        public void TableSerializer_WritesParamTableThatTemplateReaderReadsBack()
        {
            // The rectangle is x 10, y 50, width 180, height 100, which the read-back table must
            // report unchanged.
            var table = new ParamTableEx(10, 50, 180, 100) { PrintID = "PRINTID_TABLE_BLOOD", RowBorderStyle = PrintBorderStyle.Bottom };
            table.RowHeight = 6;
            table.TextFont = new Font("DejaVu Sans", 11, FontStyle.Bold);
            table.HeaderBgColor = Color.FromArgb(10, 20, 30);
            // The two columns are weighted 20 and 10; the weights, not pixel widths, are what must
            // survive the round trip.
            table.UpdateColumns(new List<TableColumn>
            {
                new TableColumn(table, ParamTableColumnType.ParamItem) { FillWeight = 20 },
                new TableColumn(table, ParamTableColumnType.ParamResult) { FillWeight = 10 },
            });
            var row = new TableRowData();
            row.AddCellData(new TableCellData(ParamTableColumnType.ParamItem, "WBC"));
            row.AddCellData(new TableCellData(ParamTableColumnType.ParamResult, "6.5"));
            // The row is stored in the table itself so that the serializer writes its cell texts
            // along with the layout.
            Assert.True(table.FillRowData(row));

            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("Template"));
            // The serializer is found by the type's simple name, "ParamTableEx", and writes the
            // table under the Template root, making the saved file a template with one object.
            SerializerManager.Instance.GetSerializer(typeof(ParamTableEx).Name).WriteDrawObject(doc, doc.DocumentElement, table);
            string path = Path.Combine(dir, "Table.xml");
            doc.Save(path);

            // Reading the file back must yield exactly one object, and it must again be a
            // ParamTableEx.
            var read = Assert.IsType<ParamTableEx>(new TemplateReader().Read(path).Cast<object>().Single());
            Assert.Equal("PRINTID_TABLE_BLOOD", read.PrintID);
            Assert.Equal(new Rectangle(10, 50, 180, 100), read.Rectangle);
            Assert.Equal(6f, read.RowHeight);
            Assert.Equal(PrintBorderStyle.Bottom, read.RowBorderStyle);
            Assert.Equal(11f, read.TextFont.SizeInPoints);
            Assert.True(read.TextFont.Bold);
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), read.HeaderBgColor.ToArgb());
            Assert.Equal(new[] { ParamTableColumnType.ParamItem, ParamTableColumnType.ParamResult }, read.CurrentColumns.Select(c => c.ColumnType));
            Assert.Equal(new[] { 20, 10 }, read.CurrentColumns.Select(c => c.FillWeight));
            Assert.Equal(new[] { "WBC", "6.5" }, read.CurrentPrintRows.Single().Cells.Select(c => c.Text));
        }

        [Fact]
        public void Tpl3107Converter_WritesDeviceTemplateInDots()
        {
            string src = WriteTemplate("Src.xml", "Name=\"Rec\" PaperType=\"A4\" PaperSize=\"210,297\"",
                "<TextRect ScrPoint=\"10,20\" Width=\"50\" Height=\"5\" Align=\"Mid\" PrintID=\"IDS_NAME\" IsPrintBorderLine=\"True\" TextFont=\"DejaVu Sans,9,0\" />\n" +
                "<BusinessObjs TypeName=\"Body\" PaperType=\"A4\"><Line StartPoint=\"0,30\" EndPoint=\"100,30\" />" +
                "<PicRect ScrPoint=\"10,40\" Width=\"40\" Height=\"20\" PrintID=\"IDV_SCATTER_DIFF\" /></BusinessObjs>");
            string des = Path.Combine(dir, "3107.tpl");

            // Tpl3107Info is disposable, so it is released when the conversion ends.
            using (var info = new Tpl3107Info())
                Assert.True(new Tpl3107Converter(info).TplTo3107(des, src));

            var doc = new XmlDocument();
            doc.Load(des);
            XmlElement root = doc.DocumentElement;
            // The root attributes name the device, the paper, the orientation, a page capacity of
            // 1, and a default font size of 12.
            Assert.Equal(new[] { "printer", "A4", "portrait", "1", "12" },
                new[] { "device", "papersize", "orient", "pagecapacity", "defaultfontsize" }.Select(root.GetAttribute));
            // The four sections must come in this order and be the root's only children.
            Assert.Equal(new[] { "header", "static", "dynamic", "tail" }, root.ChildNodes.Cast<XmlElement>().Select(e => e.Name));
            // A printer has 72 dots per inch: 10 mm is 28.3 dots, rounded with an extra half to 29.
            string dynamic = string.Join(" ", root["dynamic"].ChildNodes.Cast<XmlElement>()
                .Select(e => e.Name + "(" + string.Join(",", e.Attributes.Cast<XmlAttribute>().Select(a => a.Name + "=" + a.Value)) + ")"));
            // Traced: the text box's x1 is 10 mm, giving 29, and its y1 is 20 mm, giving 57. The
            // width of 50 mm is 142 dots, so x2 = 29 + 142 = 171, and the height of 5 mm adds 15
            // to give y2 = 72; the text sits on that bottom line. The scatter's y is its bottom
            // edge: 40 + 20 = 60 mm, giving 171.
            Assert.Equal("rect(x1=29,y1=57,x2=171,y2=72) text(x_begin=29,x_end=171,align=center,y=72,str=IDS_NAME,size=9) " +
                "line(x1=0,y1=86,x2=284,y2=86) scatter(x=29,y=171,width=114,height=57,data=IDV_SCATTER_DIFF)", dynamic);
        }

        [Fact]
        public void Tpl3107Converter_SkipsACommentUnderTheRoot()
        {
            // An XML comment placed before the line checks that conversion moves past non-element
            // nodes under the root.
            string src = WriteTemplate("SrcComment.xml", "Name=\"Rec\" PaperType=\"A4\" PaperSize=\"210,297\"",
                "<!-- result line -->\n<Line StartPoint=\"0,30\" EndPoint=\"100,30\" />");
            string des = Path.Combine(dir, "3107c.tpl");

            using (var info = new Tpl3107Info())
                Assert.True(new Tpl3107Converter(info).TplTo3107(des, src));

            var doc = new XmlDocument();
            doc.Load(des);
            // The line still converts, with y1 86 from 30 mm as in the previous test.
            XmlElement line = (XmlElement)doc.DocumentElement["dynamic"].SelectSingleNode("line");
            Assert.Equal("86", line.GetAttribute("y1"));
        }

        [Fact]
        public void Tpl55Converter_WritesConstantAndGroupSections()
        {
            const string body =
                "<TextRect ScrPoint=\"10,20\" Width=\"50\" Height=\"5\" PrintID=\"IDS_TITLE\" TextFont=\"DejaVu Sans,9,0\" />\n" +
                "<TextRect ScrPoint=\"10,40\" Width=\"50\" Height=\"5\" Align=\"Right\" PrintID=\"IDVS_RESULT\" IDVM=\"IDVSM_WBC\" TextFont=\"DejaVu Sans,9,0\" />";
            string src = WriteTemplate("Src55.xml", "Name=\"55\" PaperType=\"A4\" PaperSize=\"210,297\"", body);
            string des = Path.Combine(dir, "55.txt");

            // Traced at 2.8368 dots per mm on an 842.5-dot page, the title's x of 10 mm gives 28.
            // Its y is the page height less its bottom edge at 25 mm (70.9), giving 772. The
            // right-aligned result is placed by its right edge (60 mm, giving 170) and its bottom
            // (45 mm, giving 715).
            Assert.True(new Tpl55Converter().TplTo5500Plus(des, src));

            // 0.0394 inch per mm at 72 dpi, with y measured up from the bottom of the 297 mm page:
            // constant items print in place, an IDVS item goes into a FOR group under its own id
            // and shows its IDVM value.
            Assert.Equal("#HEAD\nVERSION=1.0.0\nHEIGHT=0\n#DAEH\n\n" +
                "#CONSTS\nNONE\n9\nselectfont\n28 772 moveto\n$IDS_TITLE\nshow\n\n#STSNOC\n\n" +
                "#VALUES\nIDVM_PRINT_NUM_CT\nIDVM_PRINT_POSARRAY_CT\nMAXNUM_PERPAGE=1\n\n" +
                "&FOR\nIDVS_RESULT\nDX=0\nDY=0\n\n9\nselectfont\n@170\n715\n$IDVSM_WBC\n" +
                "dup stringwidth pop 4 -1 roll exch sub 3 -1 roll moveto show\n&ROF\n\nshowpage\n", File.ReadAllText(des));

            // Two reports per page: the constant items move into the first FOR group, which steps
            // down half the page (843 / 2).
            src = WriteTemplate("Src55Two.xml", "Name=\"55\" PaperType=\"A4\" PaperSize=\"210,297\" IsOnePageTwoReport=\"True\"", body);
            // The same output path is written again, so the file now holds only the
            // two-reports-per-page conversion.
            Assert.True(new Tpl55Converter().TplTo5500Plus(des, src));
            string two = File.ReadAllText(des);
            // The constants section is left empty because its items now print inside the FOR
            // group.
            Assert.Contains("#CONSTS\nNONE\n#STSNOC\n", two);
            Assert.Contains("MAXNUM_PERPAGE=2\n\n&FOR\nIDVS_RESULT\nDX=0\nDY=421\n\n9\nselectfont\n@28\n772\nmoveto\n$IDS_TITLE\n", two);
        }

        [Fact]
        public void Tpl55Converter_ReusedForTwoReportsPerPageStillMovesTheConstants()
        {
            string src = WriteTemplate("Src55Reuse.xml", "Name=\"55\" PaperType=\"A4\" PaperSize=\"210,297\" IsOnePageTwoReport=\"True\"",
                "<TextRect ScrPoint=\"10,20\" Width=\"50\" Height=\"5\" PrintID=\"IDS_TITLE\" TextFont=\"DejaVu Sans,9,0\" />\n" +
                "<TextRect ScrPoint=\"10,40\" Width=\"50\" Height=\"5\" PrintID=\"IDVS_RESULT\" IDVM=\"IDVSM_WBC\" TextFont=\"DejaVu Sans,9,0\" />");
            string des = Path.Combine(dir, "55r.txt");
            var converter = new Tpl55Converter();

            // One converter instance writes the same file twice; the checked text comes from the
            // second run, which overwrote the first.
            Assert.True(converter.TplTo5500Plus(des, src));
            Assert.True(converter.TplTo5500Plus(des, src));
            Assert.Contains("@28\n772\nmoveto\n$IDS_TITLE\n", File.ReadAllText(des));
        }

        [Fact]
        public void TableColumn_DisposingACopyLeavesTheOriginalHeaderFont()
        {
            // The copy is built from column and disposed at once; the original's header font must
            // still be usable and keep its 9-point size.
            var column = new TableColumn(new ParamTableEx(0, 0, 100, 50), ParamTableColumnType.ParamItem);
            new TableColumn(column).Dispose();
            Assert.Equal(9f, column.HeaderStyle.Font.SizeInPoints);
        }
    }
}
