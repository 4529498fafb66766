using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CustomPrintTemplate;
using PrintPlatform.DrawObjs;
using PrintPlatform.TemplateManager;
using Xunit;

namespace Quavito.Hematology.Tests
{
    /// <summary>The template designer (CustomPrintTemplate) against the print platform's reader.</summary>
    public class TemplateDesignerTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "hema-" + Guid.NewGuid().ToString("N"));

        public TemplateDesignerTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { try { Directory.Delete(dir, true); } catch (IOException) { } }

        private static void Mouse(Control control, string handler, int x, int y)
        {
            var args = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });
        }

        private static Control Find(Control parent, string typeName)
        {
            foreach (Control c in parent.Controls)
            {
                if (c.GetType().Name == typeName) return c;
                Control found = Find(c, typeName);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void Designer_SavesTitleAndTableTheTemplateReaderReads()
        {
            string file = Path.Combine(dir, "Designed.xml");
            // The designer reads its settings and print IDs from ConfigFile beside the program
            // that runs it, here the test runner.
            string shipped = Path.Combine(Path.GetDirectoryName(typeof(MakeTemplateForm).Assembly.Location), "ConfigFile");
            string config = Path.Combine(Application.StartupPath, "ConfigFile");
            foreach (string source in Directory.GetFiles(shipped, "*.xml", SearchOption.AllDirectories))
            {
                string target = Path.Combine(config, source.Substring(shipped.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                if (!File.Exists(target)) File.Copy(source, target);
            }
            Exception error = null;
            bool saved = false;
            var ui = new Thread(() =>
            {
                try
                {
                    // The main window's handlers for the canvas's refresh events (MainForm_Load).
                    Type area = typeof(MakeTemplateForm).Assembly.GetType("CustomPrintTemplate.DrawArea");
                    area.GetEvent("EventRefreshProperty").AddEventHandler(null, (DelegateEventRefreshProperty)(o => { }));
                    area.GetEvent("EventRefreshDrawArea").AddEventHandler(null, (DelegateEventRefreshDrawArea)(() => { }));
                    using (var mf = new MakeTemplateForm())
                    {
                        mf.TplHeadInfo.TemplateName = "Designed";
                        mf.MakeFormType = MakeFormType.Template;
                        mf.DocName = file;
                        mf.Show();
                        // The title is drawn with the title tool, as a user drags it on the page.
                        mf.SetActiveTool(DrawToolType.TitleRect);
                        Control canvas = Find(mf, "DrawArea");
                        Mouse(canvas, "OnMouseDown", 60, 20);
                        Mouse(canvas, "OnMouseMove", 400, 80);
                        Mouse(canvas, "OnMouseUp", 400, 80);
                        // A parameter table with its tool: the platform's factory gives it its columns and style.
                        mf.SetActiveTool(DrawToolType.ParamTable);
                        Mouse(canvas, "OnMouseDown", 60, 300);
                        Mouse(canvas, "OnMouseUp", 60, 300);
                        mf.InsterTable(new TablePara { srcX = 10, srcY = 60, width = 150, height = 12, column = 3 });
                        mf.IsChanged = true;
                        saved = mf.SaveCurrentTemplate();
                        mf.Close();
                    }
                }
                catch (Exception ex) { error = ex; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(TimeSpan.FromSeconds(60)), "the designer did not finish");
            Assert.Null(error);
            Assert.True(saved);

            var reader = new TemplateReader();
            ArrayList objects = reader.Read(file);
            TplHeadInfo head = reader.ReadTemplateInfo();
            Assert.Equal("Designed", head.TemplateName);
            Assert.Equal(PaperType.A4, head.PaperType);
            DrawTextRect title = objects.OfType<DrawTextRect>().Single(t => t.Type == TextType.Title);
            Assert.Equal("PRINTID_COMMON_TITLE", title.PrintID);
            Assert.Equal(new ParamTable().GetSupportColumnType().Count, objects.OfType<ParamTable>().Single().CurrentColumns.Count);
            DrawTableProperty table = objects.OfType<DrawTableProperty>().Single();
            Assert.Equal(6, table.subObjs.Count);
            Assert.Equal(new[] { "PRINTID_TABLE_HEAD1", "PRINTID_TABLE_HEAD2", "PRINTID_TABLE_HEAD3" },
                table.subObjs.Take(3).Select(o => o.PrintID).ToArray());
        }
    }
}
