using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using LabXpertDmuClient;
using PrintPlatform.PrintFun;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.LabXpertServices;
using Xunit;

namespace Quavito.Hematology.Tests
{
    /// <summary>A sample's report on the shipped template set, printed to CUPS's PDF printer and
    /// previewed, through the client's PrintBase and the platform's PrintFun; the L-J QC graph's printed image.</summary>
    [Collection("PrintTemplate")]
    public class PrintReportTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "hema-" + Guid.NewGuid().ToString("N"));

        public PrintReportTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { try { Directory.Delete(dir, true); } catch (IOException) { } }

        /// <summary>The report the client prints for a sample: the shipped template, filled by LoadData
        /// the way the sample print fills it.</summary>
        private sealed class SampleReport : PrintBase
        {
            private readonly string barcode;

            public SampleReport(string barcode)
            {
                this.barcode = barcode;
                PrintTemplatePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrintTemplate", "BloodCell", "English",
                    "BloodCell_BloodRoutine_Blood_A4_Y_2_NoMicro_Common_Common_0_0.xml");
            }

            protected override bool LoadData(PrintFun printFun)
            {
                printFun.SetPrintData("PRINTID_COMMON_TITLE", "Blood routine report");
                printFun.SetPrintData("IDS_SAMPLEID", "Sample ID:");
                printFun.SetPrintData("PRINTID_SAMPLEINFO_SAMPLEPRINTID", "S-0001");
                printFun.SetPrintData("PRINTID_SAMPLEINFO_SAMPLEBARCODE", barcode);
                foreach (var row in new[] { new[] { "WBC", "6.5", "10^9/L", "5.5-19.5" }, new[] { "RBC", "7.1", "10^12/L", "5.0-10.0" } })
                {
                    printFun.SetPrintData("PRINTID_REPORT_ITEM_ITEMCODE", row[0]);
                    printFun.SetPrintData("PRINTID_REPORT_ITEM_RESULT", row[1]);
                    printFun.SetPrintData("PRINTID_REPORT_ITEM_UNIT", row[2]);
                    printFun.SetPrintData("PRINTID_REPORT_REF_RANGE", row[3]);
                }
                return true;
            }
        }

        private string Barcode()
        {
            string file = Path.Combine(dir, "barcode.bmp");
            var writer = new ZXing.BarcodeWriter { Format = ZXing.BarcodeFormat.CODE_128, Options = new ZXing.Common.EncodingOptions { Height = 60, Width = 200 } };
            using (Bitmap bitmap = writer.Write("S-0001")) bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Bmp);
            return file;
        }

        [Fact]
        public void SampleReport_PrintsToThePdfPrinter()
        {
            Assert.Equal("PDF", new PrinterSettings().PrinterName);
            DateTime start = DateTime.Now.AddSeconds(-1);

            new SampleReport(Barcode()).Print(new PrintFun());
            TakePdfPage(start);
        }

        /// <summary>Waits for the PDF file of a job printed since start, checks and removes it.</summary>
        internal static void TakePdfPage(DateTime start)
        {
            // CUPS hands the job to cups-pdf, which writes one PDF file per job.
            string pdfDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            string page = null;
            for (int i = 0; i < 300 && page == null; i++, Thread.Sleep(100))
                page = Directory.Exists(pdfDir) ? Directory.GetFiles(pdfDir, "*.pdf").FirstOrDefault(f => File.GetLastWriteTime(f) >= start && new FileInfo(f).Length > 0) : null;
            Assert.True(page != null, "no PDF page under " + pdfDir);
            Assert.StartsWith("%PDF", File.ReadAllText(page).Substring(0, 4));
            File.Delete(page);
        }

        [Fact]
        public void SampleReport_PreviewShowsItsPage()
        {
            Image shown = null;
            // The preview dialog is modal: once it has drawn its page, the page is taken and the dialog closed.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            int ticks = 0;
            timer.Tick += (s, e) =>
            {
                PrintPreviewDialog dialog = Application.OpenForms.OfType<PrintPreviewDialog>().FirstOrDefault();
                if (dialog == null) return;
                var pages = (Array)typeof(PrintPreviewControl).GetField("page_infos", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog.PrintPreviewControl);
                if ((pages == null || pages.Length == 0) && ++ticks < 150) return;
                timer.Stop();
                if (pages != null && pages.Length > 0) shown = (Image)((PreviewPageInfo)pages.GetValue(0)).Image.Clone();
                dialog.Close();
            };
            timer.Start();

            new SampleReport(Barcode()).Preview(new PrintFun());
            timer.Dispose();

            Assert.NotNull(shown);
            // An A4 page, upright, with the report drawn on it.
            Assert.True(shown.Height > shown.Width);
            var bitmap = new Bitmap(shown);
            int dark = 0;
            for (int x = 0; x < bitmap.Width; x += 2)
                for (int y = 0; y < bitmap.Height; y += 2)
                    if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f) dark++;
            Assert.True(dark > 100, "the preview page is blank");
        }

        [Fact]
        public void LJGraphPrint_DrawsEveryPointOfItsRange()
        {
            // Seven points out of control (drawn red), their dates on the axis, and the print range set as the QC
            // screen's print sets it, over the span its print dialog starts on.
            var dates = new SortedSet<DateTime>(Enumerable.Range(12, 7).Select(day => new DateTime(2026, 11, day, 9, 0, 0)));
            var chart = new MultiQCTrendCtrl2D { Size = new Size(1380, 665) };
            var values = dates.Select(d => new OneqcValue { QCValue = 9.0, IsValid = true }).ToArray();
            chart.AddData("WBC", new QCResult("WBC", new TargetLimitNode { Target = 6.5, UpLimit = 7.5, LowLimit = 5.5 }, values, "F1"));
            for (int i = 0; i < dates.Count; i++) chart.AddQCInfo(i, new OneqcInfo { QCTime = dates.ElementAt(i) });
            chart.Render();
            chart.StartIndexPrinted = QCGraphHelper.GetStartIndex(dates, dates.Min);
            chart.EndIndexPrinted = QCGraphHelper.GetEndIndex(dates, dates.Max);

            string[] files = QCGraphPrintHelper.GetGraphicsFiles(chart, true);

            int spots = 0;
            bool inSpot = false;
            using (var page = new Bitmap(files.Single()))
                for (int x = 0; x < page.Width; x++)
                {
                    bool red = Enumerable.Range(0, page.Height).Any(y => page.GetPixel(x, y).ToArgb() == Color.Red.ToArgb());
                    if (red && !inSpot) spots++;
                    inSpot = red;
                }
            File.Delete(files[0]);
            Assert.Equal(dates.Count, spots);
        }

        [Fact]
        public void AnalyzeModeWords_TheClientReceivesKeepTheirCodes()
        {
            // The sample report prints the analysis mode the client looks up in the copy it receives at login.
            var serializer = new DataContractSerializer(typeof(AnalyzeModeWordsProvider));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, AnalyzeModeWordsProvider.Instance);
                stream.Position = 0;
                var copy = (AnalyzeModeWordsProvider)serializer.ReadObject(stream);
                Assert.Equal("CDR", copy.CDR);
                Assert.Equal(AnalyzeModeWordsProvider.Instance.ModeIdsMap["CDR"], copy.ModeIdsMap["CDR"]);
            }
        }
    }

    public partial class AnalyzerLisTests
    {
        /// <summary>The lab client's own print path in a domain of its own, logged in to the server: the
        /// sample it asks the server for, printed as its print command prints it, then previewed; gives the
        /// result rows (name, result, unit, reference range) of the previewed pages.</summary>
        public sealed class LabClientPrint : MarshalByRefObject
        {
            public string[] Print(string data, int port, string identifier)
            {
                // The client's data folder, with the server's template set as the client downloads it at start.
                typeof(ApplicationEnvironment).GetField("userDataRootDir", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, data);
                var client = new LabClientTests.LabClient();
                client.Connect(ApplicationEnvironment.UserConfigDir, port);
                string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrintTemplate");
                foreach (string file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
                {
                    string copy = ApplicationEnvironment.PrintTemplateDir + file.Substring(shipped.Length);
                    Directory.CreateDirectory(Path.GetDirectoryName(copy));
                    File.Copy(file, copy);
                }
                typeof(Program).GetField("printTemplateCopyCompleteSignal", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new ManualResetEvent(true));
                Assert.Equal("Succeed", client.Login("Admin", "Admin"));
                // As the login form does on a login.
                PrintWorker.Instance.SyncPrintInfo();

                // As the print command's worker does.
                var dto = ClientServiceOP.Instance.SampleManagerService.GetSampleModelDtoWithoutHistoryResult(identifier, default(ReportType), null);
                foreach (var test in dto.GetCurrentPrintTests(new List<ReportType> { ReportType.BloodRoutine }))
                    SamplePrint.PrintUsingSampleModelDto(dto, test.ModelReportType, PrintContentType.Report);

                // The same report previewed, as the print helper previews a report: the rows of its pages
                // (name, result, unit, reference range), read while the preview shows them.
                var rows = new List<string>();
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    PrintPreviewDialog dialog = Application.OpenForms.OfType<PrintPreviewDialog>().FirstOrDefault();
                    if (dialog == null) return;
                    timer.Stop();
                    foreach (string page in Directory.GetFiles(PrintHelper.PrintTempPath, "*.xml"))
                        rows.AddRange(XDocument.Load(page).Root.Elements("TextRect")
                            .Where(t => ((string)t.Attribute("PrintID") ?? string.Empty).StartsWith("PRINTID_REPORT_"))
                            .GroupBy(t => ((string)t.Attribute("ScrPoint")).Split(',')[1])
                            .Select(row => string.Join(" ", row.Select(t => (string)t.Attribute("Text"))).Trim())
                            .Where(row => row.Length > 0));
                    dialog.Close();
                };
                timer.Start();
                PrintHelper.Print(new BloodSamplePrint(dto, ReportType.BloodRoutine), true);
                timer.Dispose();
                client.Leave();
                return rows.ToArray();
            }
        }

        [Fact]
        public void AnalyzerSample_PrintsThroughTheClientsPrintPath()
        {
            // The server's language, which the client takes at login, is English, the template set's.
            ServerTests.RunMain("Upgrade", "Upgrade.Program", data, "0", "English");
            StartServer();
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string identifier;
            try
            {
                using (TcpClient analyzer = ConnectAnalyzer(listener))
                    identifier = SendResult(analyzer.GetStream(), "S-0819", "ProjectType", "BL", "TestMode", "CBC+DIFF");
            }
            finally
            {
                listener.Stop();
            }
            // A BC-60R Vet analyzer is set, and the sample is set in the database as one of that model,
            // which the server reads at its next start.
            var analyzers = new AnalyzerAppManagerDispatchServiceClient(binding, Address("AnalyzerAppManagerDispatchService"));
            Assert.True(analyzers.SetAnalyzers(clientId, new[] { new AnalyzerInfo { Name = "BC-60R Vet", Channel = CommonTypes.AnalyzerChannelType.CommportChannel,
                IVDs = new List<IVDInfo> { new IVDInfo { Name = "BC-60R Vet", IP = "127.0.0.1", SerialNo = "SN-60", InstrumentType = InstrumentType.BC60R_VET } } } }, true));
            analyzers.Close();
            // The server now holds print settings for the model, as after the print settings page's first entry.
            var print = new PrintAppDispatcherClient(binding, Address("PrintAppDispatcherService"));
            Assert.NotEmpty(print.GetPrintDetails(clientId, InstrumentType.BC60R_VET).BlReportParams);
            print.Close();
            ServerStartTests.StopServer(server, pid);
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(data, "Xpert.db")))
            using (var command = new SQLiteCommand("UPDATE Test SET InstrumentType = @type WHERE SampleKey = @id", connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("@type", (int)InstrumentType.BC60R_VET);
                command.Parameters.AddWithValue("@id", identifier);
                Assert.Equal(1, command.ExecuteNonQuery());
            }
            StartServer();
            // The admin the test logged in leaves, so that the client logs in.
            var login = new UserLoginDispatchServiceClient(binding, Address("UserLoginDispatchService"));
            login.Logout(clientId);
            login.Close();
            DateTime start = DateTime.Now.AddSeconds(-1);

            string[] rows = null;
            LabClientTests.InDomain<LabClientPrint>(client => rows = client.Print(Path.Combine(dir, "client"), port, identifier));
            PrintReportTests.TakePdfPage(start);
            // Its rows with their values in the units the client reads from the server, each once, and their
            // ranges (low-result-high-digits); PLT, sent without a range, leaves its bounds empty.
            Assert.Equal(new[] { "IDS_PARAMETER_WBC 6.50 10^9/L 4.00-6.50-10.00-2", "IDS_PARAMETER_RBC 4.20 10^12/L 3.50-4.20-5.50-2", "IDS_PARAMETER_PLT 210 10^9/L -210--0" }, rows);
        }
    }
}
