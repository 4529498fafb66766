/*
 * Drives one shared print engine. Print serialises print and preview jobs under a lock, clears the
 * engine's temporary files before and after each job, and hands the engine to the task.
 * SetPrintData pushes a single data object into an engine and chooses plain or attributed setters
 * from the object's property flags. PrintTempPath and GetHospitalLogoPath build file paths for
 * temporary output and for the hospital logo.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using PrintPlatform.DrawObjs;


namespace LabXpertDmuClient
{
    public static class PrintHelper
    {
        /// <summary>
        /// Creates the PrintTemp folder under the user temp directory on any read where it is
        /// absent, so callers can write into the returned path directly.
        /// </summary>
        public static string PrintTempPath
        {
            get
            {
                string path = Path.Combine(Path.GetTempPath(), "PrintTemp");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
        /// <summary>
        /// A null or empty name falls back to defaultLogo.png in the Hospital\Custom folder of the
        /// template directory; whether the file exists is not checked.
        /// </summary>
        public static string GetHospitalLogoPath(string logoFileName)
        {
            string path = Path.Combine(ApplicationEnvironment.PrintTemplateDir, "Hospital", "Custom",
                string.IsNullOrEmpty(logoFileName) ? "defaultLogo.png" : logoFileName);
            return path;
        }
        public static void SetPrintData(PrintDataObj obj, PrintPlatform.PrintFun.PrintFun fun)
        {
            // With no property object or a None flag, the plain setters are used and no colour or
            // font attributes reach the engine.
            if (obj.ObjProperty == null || obj.ObjProperty.PrtFlag == PropertyFlag.None)
            {
                //不使用彩打专用属性属性
                switch (obj.Type)
                {
                    case PrintDataType.Text:
                        fun.SetPrintData(obj.Id, obj.Data);
                        break;
                    case PrintDataType.TableHead:
                        fun.SetPrintTableHeadData(obj.TableHeadIndex, obj.Data);
                        break;
                    case PrintDataType.TableData:
                        fun.SetPrintTableData(obj.Row, obj.Column, obj.Data, obj.ColSpan);
                        break;
                    case PrintDataType.Graphics:
                        //暂不支持带属性的图形打印
                        break;
                }
            }
            else
            {
                PropertyFlag flag = obj.ObjProperty.PrtFlag;

                //黑白打印机的处理，去掉彩色属性
                if (!fun.IsColorPrinting() && !obj.ObjProperty.UseColorProInBlackPrinter
                    && ((flag & PropertyFlag.Text) == PropertyFlag.Text))
                {
                    // On a monochrome printer, unless the object opts in to keeping colour, its
                    // text attributes are replaced by a zero flag and zero back and text colours
                    // before anything is sent.
                    PrintPlatform.DrawObjs.TextProperty p = obj.ObjProperty.TextPrt;
                    uint propertyFlag = 0u;
                    propertyFlag &= ~6u;
                    p.PropertyFlag = propertyFlag;
                    p.BackColor = 0;
                    p.TexTColor = 0;
                    obj.ObjProperty.TextPrt = p;
                }

                switch (obj.Type)
                {
                    case PrintDataType.Text:
                        fun.SetExTextPrintData(obj.Id, obj.Data, obj.ObjProperty.TextPrt);
                        break;
                    case PrintDataType.TableHead:
                        fun.SetPrintTableHeadData(obj.TableHeadIndex, obj.Data, obj.ObjProperty.TextPrt);
                        break;
                    case PrintDataType.TableData:
                        // Table cells pick a setter by the exact flag value; a flag holding any
                        // other combination of bits sends nothing for the cell.
                        if (flag == (PropertyFlag.Text | PropertyFlag.Font))
                        {
                            fun.SetExPrintTableData(obj.Row, obj.Column, obj.Data, obj.ObjProperty.TextPrt,
                                obj.ObjProperty.FontPrt, obj.ColSpan);
                        }
                        else if (flag == PropertyFlag.Font)
                        {
                            fun.SetExFontPrintTableData(obj.Row, obj.Column, obj.Data,
                                obj.ObjProperty.FontPrt, obj.ColSpan);
                        }
                        else if (flag == PropertyFlag.Text)
                        {
                            fun.SetExTextPrintTableData(obj.Row, obj.Column, obj.Data,
                                obj.ObjProperty.TextPrt, obj.ColSpan);
                        }
                        break;
                    case PrintDataType.Graphics:
                        //暂不支持带属性的图形打印
                        break;
                }
            }
        }
        public static void Print(IPrintTask task, bool preview)
        {
            //防止重入
            lock (syncObj)
            {
                PrintFun.ClearTempFile();//打印前先清理临时目录中的文件
                // If the templates are not ready, the job is dropped without notice after the
                // first temp cleanup.
                if (!Program.WaitPrintTemplateInit())//确保模板文件已经初始化
                {
                    return;
                }
                if (preview)
                {
                    task.Preview(PrintFun);
                }
                else
                {
                    task.Print(PrintFun);
                }
                PrintFun.ClearTempFile();//清理临时目录中的文件
            }
        }

        /// <summary>
        /// Created lazily by the PrintFun property with SetOnePageTwoReport and
        /// SetTaskPageSeriesFlag set to false, then reused for every later job.
        /// </summary>
        private static PrintPlatform.PrintFun.PrintFun printFun;
        private static PrintPlatform.PrintFun.PrintFun PrintFun
        {
            get
            {
                if (printFun == null)
                {
                    printFun = new PrintPlatform.PrintFun.PrintFun();
                    printFun.SetOnePageTwoReport(false);
                    printFun.SetTaskPageSeriesFlag(false);
                }
                return printFun;
            }
        }

        /// <summary>
        /// Lock object that keeps Print calls on different threads from overlapping on the shared
        /// engine.
        /// </summary>
        private static object syncObj = new object();
    }
}
