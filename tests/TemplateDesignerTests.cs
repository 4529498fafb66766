/*
 * Drives the template designer's forms without a user and checks what they write, using the print
 * platform's TemplateReader. Each test gets its own temporary folder. RunDesigner copies the
 * designer's config beside the test runner, then runs the test's steps on an STA thread with the
 * designer's static events hooked, and rethrows any failure on the test thread. Mouse and Find
 * replay drags on the DrawArea canvas through reflection. AnswerDialogs polls for modal dialogs
 * and answers them, and the saved files are read back afterwards to check the result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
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
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh, uniquely named
        /// folder under the temp path.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "hema-" + Guid.NewGuid().ToString("N"));

        public TemplateDesignerTests() { Directory.CreateDirectory(dir); }

        /// <summary>
        /// Only IOException is swallowed, so a file still held open does not fail the test; any
        /// other exception from the delete still propagates.
        /// </summary>
        public void Dispose() { try { Directory.Delete(dir, true); } catch (IOException) { } }

        private static void Mouse(Control control, string handler, int x, int y)
        {
            // A left button press with one click at (x, y) and no wheel movement.
            var args = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            // The protected handler is looked up on Control, but Invoke dispatches virtually, so
            // DrawArea's override runs exactly as it would for a real mouse event.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });
        }

        /// <summary>
        /// Searches depth-first in Controls order and returns the first control whose simple type
        /// name matches, ignoring namespace; returns null when nothing matches.
        /// </summary>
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

        /// <summary>The template set the server ships beside the programs, and its report.</summary>
        private static readonly string ShippedSet = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrintTemplate");
        /// <summary>
        /// The report's file name inside a language folder of the shipped set; the tests take it
        /// from BloodCell/English.
        /// </summary>
        private const string Report = "BloodCell_BloodRoutine_Blood_A4_Y_2_NoMicro_Common_Common_0_0.xml";

        /// <summary>Runs the steps on a window thread with the handlers the main window gives the
        /// canvas and the open-template check (MainForm_Load), and rethrows what they threw.</summary>
        private static void RunDesigner(Action steps)
        {
            // The designer reads its settings and print IDs from ConfigFile beside the program
            // that runs it, here the test runner.
            string shipped = Path.Combine(Path.GetDirectoryName(typeof(MakeTemplateForm).Assembly.Location), "ConfigFile");
            // Application.StartupPath is the test runner's folder, which is where the designer
            // looks for ConfigFile.
            string config = Path.Combine(Application.StartupPath, "ConfigFile");
            foreach (string source in Directory.GetFiles(shipped, "*.xml", SearchOption.AllDirectories))
            {
                // Cutting shipped.Length + 1 characters drops the ConfigFile prefix and its
                // separator, so subfolders are recreated under the runner's ConfigFile; File.Copy
                // overwrites earlier copies.
                string target = Path.Combine(config, source.Substring(shipped.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(source, target, true);
            }
            // DrawArea is reached by name through reflection; its events are static, which is why
            // handlers are added with a null target.
            Type area = typeof(MakeTemplateForm).Assembly.GetType("CustomPrintTemplate.DrawArea");
            // No-op handlers stand where the main window would refresh the property grid and
            // canvas, so the events have subscribers when the canvas raises them.
            Delegate refresh = (DelegateEventRefreshProperty)(o => { }), redraw = (DelegateEventRefreshDrawArea)(() => { });
            // Answers false for every template name asked about.
            MakeTemplateForm.DelegateEventOpenTemplate notOpen = name => false;
            // Set on the UI thread and read only after Join returns, which orders the write before
            // the read.
            Exception error = null;
            // Windows Forms controls need a single-threaded apartment, so the steps run on a
            // thread of their own instead of the test thread.
            var ui = new Thread(() =>
            {
                area.GetEvent("EventRefreshProperty").AddEventHandler(null, refresh);
                area.GetEvent("EventRefreshDrawArea").AddEventHandler(null, redraw);
                MakeTemplateForm.EventOpenTemplate += notOpen;
                // An exception left unhandled on this thread would end the whole process, so it is
                // kept and asserted on the test thread.
                try { steps(); }
                catch (Exception ex) { error = ex; }
                finally
                {
                    // The static events outlive each test, so the handlers are removed even when
                    // the steps throw.
                    area.GetEvent("EventRefreshProperty").RemoveEventHandler(null, refresh);
                    area.GetEvent("EventRefreshDrawArea").RemoveEventHandler(null, redraw);
                    MakeTemplateForm.EventOpenTemplate -= notOpen;
                }
            });
            ui.SetApartmentState(ApartmentState.STA);
            // A background thread cannot keep the process alive if the designer hangs past the
            // timeout.
            ui.IsBackground = true;
            ui.Start();
            // Fails after 90 seconds; a thread still running is left behind as a background
            // thread.
            Assert.True(ui.Join(TimeSpan.FromSeconds(90)), "the designer did not finish");
            Assert.Null(error);
        }

        /// <summary>Draws a line across the page with the line tool, as a user drags it.</summary>
        private static void DrawLine(MakeTemplateForm mf, int y)
        {
            mf.SetActiveTool(DrawToolType.Line);
            Control canvas = Find(mf, "DrawArea");
            Mouse(canvas, "OnMouseDown", 60, y);
            Mouse(canvas, "OnMouseMove", 400, y);
            Mouse(canvas, "OnMouseUp", 400, y);
            // The main window marks the template changed as the drawn object's properties show.
            mf.IsChanged = true;
        }

        /// <summary>
        /// Counts only DrawLine objects among everything the reader returns, so other drawn objects
        /// do not affect the before and after comparisons.
        /// </summary>
        private static int Lines(string file) { return new TemplateReader().Read(file).OfType<DrawLine>().Count(); }

        /// <summary>Answers the designer's modal dialogs while it waits on them: a file dialog takes
        /// the next path, a message box its first button, and the message shown is kept.</summary>
        private static System.Windows.Forms.Timer AnswerDialogs(Queue<string> paths, List<string> messages)
        {
            // Mono's file dialogs open in the folder they showed last (~/.mono/mwf_config), else in
            // ~/Desktop; one that is gone refuses every path with a message box that nothing answers.
            typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue").Invoke(null, new object[] { "FileDialog", "LastFolder", Path.GetTempPath() });
            // HashSet.Add returns false for a form already handled, so each dialog is answered
            // once even if it stays visible over several ticks.
            var answered = new HashSet<Form>();
            // A Forms timer ticks on the UI thread's message loop, which keeps running while a
            // modal dialog waits, so the dialog can be answered from inside its own wait.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The snapshot is taken with ToArray because clicking a button closes the dialog
                // and changes Application.OpenForms.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && answered.Add(f)).ToArray())
                {
                    Control[] controls = dialog.Controls.Cast<Control>().ToArray();
                    if (dialog.GetType().Name == "MessageBoxForm")
                    {
                        // The message box's text is read from its private field so tests can check
                        // which message was shown.
                        messages.Add((string)dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog));
                        // The first button confirms, so a yes-or-no question is answered Yes.
                        controls.OfType<Button>().First().PerformClick();
                        continue;
                    }
                    // Any other modal form is treated as a file dialog: its one editable combo box
                    // is the file name field, and each dialog takes the next queued path in order.
                    controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = paths.Dequeue();
                    controls.OfType<Button>().Single(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                }
            };
            // Returned so the caller disposes it in a using block, which stops the polling.
            timer.Start();
            return timer;
        }

        [Fact]
        public void Designer_SavesTitleAndTableTheTemplateReaderReads()
        {
            string file = Path.Combine(dir, "Designed.xml");
            bool saved = false;
            RunDesigner(() =>
            {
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
                    // A table of 3 columns at (10, 60), 150 wide and 12 high; the checks below
                    // expect 6 sub-objects, the first three being the header cells.
                    mf.InsterTable(new TablePara { srcX = 10, srcY = 60, width = 150, height = 12, column = 3 });
                    mf.IsChanged = true;
                    saved = mf.SaveCurrentTemplate();
                    mf.Close();
                }
            });
            // The save result is captured on the UI thread and asserted only after the thread
            // ends.
            Assert.True(saved);

            var reader = new TemplateReader();
            ArrayList objects = reader.Read(file);
            TplHeadInfo head = reader.ReadTemplateInfo();
            Assert.Equal("Designed", head.TemplateName);
            Assert.Equal(PaperType.A4, head.PaperType);
            // Exactly one text rectangle must be a title, and it must carry the common title print
            // ID.
            DrawTextRect title = objects.OfType<DrawTextRect>().Single(t => t.Type == TextType.Title);
            Assert.Equal("PRINTID_COMMON_TITLE", title.PrintID);
            // The parameter table keeps every column type its factory supports, so the count is
            // compared with a fresh ParamTable.
            Assert.Equal(new ParamTable().GetSupportColumnType().Count, objects.OfType<ParamTable>().Single().CurrentColumns.Count);
            DrawTableProperty table = objects.OfType<DrawTableProperty>().Single();
            // Three columns give 6 sub-objects, and the first three take the head print IDs in
            // column order.
            Assert.Equal(6, table.subObjs.Count);
            Assert.Equal(new[] { "PRINTID_TABLE_HEAD1", "PRINTID_TABLE_HEAD2", "PRINTID_TABLE_HEAD3" },
                table.subObjs.Take(3).Select(o => o.PrintID).ToArray());
        }

        [Fact]
        public void Designer_WizardMakesATemplateOfItsPaper()
        {
            string file = Path.Combine(dir, "Wizard.xml");
            var messages = new List<string>();
            RunDesigner(() =>
            {
                // The start dialog's "Template wizard" opens it as MainForm.Wizard does: step 1
                // takes a paper, Next shows step 2, Finish hands the template's information on.
                using (var wizard = new WizardForm())
                using (var mf = new MakeTemplateForm())
                using (AnswerDialogs(new Queue<string>(), messages))
                {
                    wizard.Show();
                    Control step1 = Find(wizard, "Step1");
                    ((ComboBox)step1.GetType().GetField("comboBoxPaperType", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(step1)).SelectedItem = "A5";
                    foreach (string button in new[] { "btnNext", "btnFinish" })
                        ((Button)typeof(WizardForm).GetField(button, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wizard)).PerformClick();
                    // Finish must close the wizard with OK before its information is used.
                    Assert.Equal(DialogResult.OK, wizard.DialogResult);
                    // wizard.info carries the A5 paper chosen in step 1 into the new template.
                    mf.CreateNewTemplate(wizard.info);
                    mf.MakeFormType = MakeFormType.Template;
                    mf.DocName = file;
                    mf.IsChanged = true;
                    Assert.True(mf.SaveCurrentTemplate());
                }
            });
            // No message box may appear while the wizard and save run.
            Assert.Empty(messages);
            TplHeadInfo head = TemplateReader.ReadTemplateInfo(file);
            Assert.Equal(PaperType.A5, head.PaperType);
            // The saved paper size must equal the size the designer derives for A5.
            Assert.Equal(MakeTemplateForm.GetSizeByPaperType(PaperType.A5), head.PaperSize);
            // Step 1 opens on the print type list's second entry, paginal.
            Assert.Equal(PrintType.Paginal, head.PrintType);
        }

        [Fact]
        public void Designer_SavesAnOpenedTemplateInPlace()
        {
            // A copy of the shipped report saved under a name of its own, as Mono's dialogs give it.
            string file = Path.Combine(dir, "FromTpl1.xml");
            // The test works on a copy so the shipped report is never written to.
            File.Copy(Path.Combine(ShippedSet, "BloodCell", "English", Report), file);
            // Counted before the designer opens the file, so the assertion below can expect
            // exactly one more line.
            int lines = Lines(file);
            RunDesigner(() =>
            {
                using (var mf = new MakeTemplateForm())
                {
                    Assert.True(mf.OpenTemplate(file));
                    mf.Show();
                    DrawLine(mf, 600);
                    Assert.True(mf.SaveTemplate());
                    // Saving an opened template must keep its path instead of asking for a new
                    // one.
                    Assert.Equal(file, mf.DocName);
                }
            });
            Assert.Equal(lines + 1, Lines(file));
        }

        [Fact]
        public void Designer_ExportsTheWorkingCopyAndImportsItBackInPlace()
        {
            // The working copies, the set the server ships, in a folder of the test's own.
            string work = Path.Combine(dir, "PrintTemplate");
            // File.Copy without overwrite is enough because the folder is new for each test.
            foreach (string source in Directory.GetFiles(ShippedSet, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(work, source.Substring(ShippedSet.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(source, target);
            }
            string copy = Path.Combine(work, "BloodCell", "English", Report), package = Path.Combine(dir, "Blood.etpl"), text = Path.Combine(dir, "Notes.etpl");
            File.WriteAllText(text, "not a package");
            // shown is filled on the UI thread and checked after RunDesigner returns.
            int lines = Lines(copy), shown = 0;
            var messages = new List<string>();
            RunDesigner(() =>
            {
                using (var main = new MainForm())
                using (System.Windows.Forms.Timer answers = AnswerDialogs(new Queue<string>(new[] { package, package, text }), messages))
                {
                    // Points the main window's private working folder at the test's copy, so
                    // export and import touch only these files.
                    typeof(MainForm).GetField("workingTemplateDir", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, work);
                    var mf = new MakeTemplateForm { MdiParent = main };
                    Assert.True(mf.OpenTemplate(copy));
                    mf.Show();
                    // Makes this designer the main window's current form, so the menu handlers act
                    // on it.
                    typeof(MainForm).GetField("curForm", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, mf);
                    // Calls a private menu handler directly with a null sender and empty
                    // arguments.
                    Action<string> click = handler => typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { null, EventArgs.Empty });
                    // Export saves the drawn line first and packs the working copy.
                    DrawLine(mf, 600);
                    // Trace: the package holds lines + 1 lines; after the second drawn line is
                    // saved, the working copy holds lines + 2.
                    click("toolStripMenuItemExportTemplate_Click");
                    DrawLine(mf, 700);
                    Assert.True(mf.SaveTemplate());
                    // Import, confirmed, puts the package back over it and reloads the open window.
                    click("toolStripMenuItemImportTemplate_Click");
                    // Reads the canvas's live list of drawn objects to see what the reloaded
                    // window now shows.
                    object drawn = Find(mf, "DrawArea").GetType().GetProperty("GraphicsList").GetValue(Find(mf, "DrawArea"));
                    shown = ((IEnumerable)drawn.GetType().GetProperty("DrawList").GetValue(drawn)).OfType<DrawLine>().Count();
                    // A file that is no package is refused.
                    click("toolStripMenuItemImportTemplate_Click");
                }
            });
            // After the import, both the file and the window must be back at lines + 1, not lines
            // + 2.
            Assert.True(File.Exists(package), "no package written");
            Assert.Equal(lines + 1, Lines(copy));
            Assert.Equal(lines + 1, shown);
            // Two message boxes in all: the first answers the import confirmation, and the second
            // is the refusal of the text file.
            Assert.Equal(2, messages.Count);
            Assert.Equal("IDS_NOTE_IMPORT_EXCEPTION", messages[1]);
        }

        [Fact]
        public void Designer_CloseStopsWhileAChangedTemplateFailsToSave()
        {
            string file = Path.Combine(dir, "Unsaved.xml");
            File.Copy(Path.Combine(ShippedSet, "BloodCell", "English", Report), file);
            bool cancel = false, changed = false;
            var messages = new List<string>();
            RunDesigner(() =>
            {
                using (var main = new MainForm())
                using (AnswerDialogs(new Queue<string>(), messages))
                {
                    // The changed template comes first, its folder gone, so saving it (Yes) fails;
                    // the unchanged one after it is asked nothing.
                    var mf = new MakeTemplateForm { MdiParent = main };
                    Assert.True(mf.OpenTemplate(file));
                    mf.Show();
                    DrawLine(mf, 600);
                    // The folder "gone" is never created, so saving to this path fails.
                    mf.DocName = Path.Combine(dir, "gone", "Unsaved.xml");
                    // A second, unchanged designer, which the closing check must not ask about.
                    new MakeTemplateForm { MdiParent = main }.Show();
                    // Starts uncancelled, so Cancel is true afterwards only if the handler set it.
                    var closing = new FormClosingEventArgs(CloseReason.UserClosing, false);
                    // The closing handler is invoked directly, as a user closing the main window
                    // would trigger it.
                    typeof(MainForm).GetMethod("MainForm_FormClosing", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { main, closing });
                    cancel = closing.Cancel;
                    changed = mf.IsChanged;
                }
            });
            // Exactly one message box is expected while closing, the template stays marked
            // changed, and closing is cancelled.
            Assert.Single(messages);
            Assert.True(cancel);
            Assert.True(changed);
        }

        [Fact]
        public void Designer_PastedTableTakesItsOwnCellsBesideTheCopiedOne()
        {
            List<DrawTableProperty> tables = null;
            RunDesigner(() =>
            {
                using (var mf = new MakeTemplateForm())
                {
                    mf.Show();
                    mf.InsterTable(new TablePara { srcX = 10, srcY = 60, width = 150, height = 12, column = 3 });
                    // The table and its cells are selected, copied and pasted, as Ctrl+A, C, V do.
                    Control canvas = Find(mf, "DrawArea");
                    object drawn = canvas.GetType().GetProperty("GraphicsList").GetValue(canvas);
                    // SelectAll picks the table together with its cells, so Copy takes them all.
                    drawn.GetType().GetMethod("SelectAll").Invoke(drawn, null);
                    mf.Copy();
                    mf.Paste();
                    // The canvas's table list must hold the original and the pasted table.
                    tables = (List<DrawTableProperty>)canvas.GetType().GetProperty("TableList").GetValue(canvas);
                }
            });
            Assert.Equal(2, tables.Count);
            Assert.Equal(6, tables[0].subObjs.Count);
            Assert.Equal(6, tables[1].subObjs.Count);
            // The two tables must share no cell, as compared by Intersect's default equality for
            // the cell type.
            Assert.Empty(tables[0].subObjs.Intersect(tables[1].subObjs));
        }

        [Fact]
        public void TypeNameIsExist_FindsANameBeforeAFileWithoutBusinessObjects()
        {
            string user = Path.Combine(dir, "User.xml"), empty = Path.Combine(dir, "Empty.xml");
            // The name appears as a TypeName attribute on a BusinessObjs element in the first
            // file.
            File.WriteAllText(user, "<Objs><BusinessObjs TypeName=\"Head1\" /></Objs>");
            // The second file has no BusinessObjs element at all.
            File.WriteAllText(empty, "<Objs />");
            // The matching file comes before the empty one, so the name must be found even though
            // a file without business objects follows it.
            Assert.True(MakeTemplateForm.TypeNameIsExist("Head1", new[] { user, empty }));
        }
    }
}
