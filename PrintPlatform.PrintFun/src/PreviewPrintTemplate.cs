/*
 * Loads a saved template by name and either shows it in a print preview dialog or sends it to the
 * printer, drawing every template object onto the page. ReadTempleForPreview must run first,
 * because it sets the head info that StartPrint and StartPreview read for paper size, paper type
 * and direction. Both of those entry points reset the copy counters and call SetPaper before any
 * page is produced. OnPrintPage walks the inherited object list from back to front, calling Move
 * with the inherited offsets and marking each object as holding print data only while it draws.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

using PrintPlatform.Common;
using PrintPlatform.DrawObjs;
using PrintPlatform.TemplateManager;
using System.Collections.Generic;

namespace PrintPlatform.PrintFun
{
    public class PreviewPrintTemplate : PrintEngine
    {
        public bool ReadTempleForPreview(string name)
        {
            // The head info is set before the body is read, because SetPaper and both start
            // methods later take the paper size, paper type and direction from it. The return
            // value reflects only the body read.
            SetHeadInfo(ReadHeadTemplate(name));
            return ReadOriginalTemplate(name);
        }

        public override bool StartPrint(int copies)
        {          

            // The copy counters are reset so that each call starts with zero copies printed, and
            // totalCopys holds the number requested.
            totalCopys = copies;
            printCopys=0;
            bool ret = true;
            // Only Direction.Horizontal selects landscape; any other direction prints portrait.
            bool landScape = headInfo.Direction == Direction.Horizontal ? true:false;
            SetPaper(headInfo.PaperSize.Width, headInfo.PaperSize.Height,landScape);

            try
            {
                // Print raises the print events that reach OnPrintPage. Any exception thrown there
                // is logged and turned into a false return instead of propagating.
                Print();
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
                ret = false;
            }

            return ret;
        }

        public override bool StartPreview(Form owner)
        {
            bool ret = true;

            PrintPreviewDialog preview=new PrintPreviewDialog();

            // A null or already disposed owner is ignored, and the dialog opens without an owner.
            if ((owner!=null) && (!owner.IsDisposed))
            {
                preview.Owner=owner;
            }

            // Preview always runs as a single copy, whatever count StartPrint last used.
            totalCopys = 1;
            printCopys = 0;
            preview.ClientSize = new System.Drawing.Size(400,300);
            preview.Location = new System.Drawing.Point(29,29);
            preview.Name = "PrintPreviewDialog1";
            preview.MinimumSize = new System.Drawing.Size(375, 250);
            preview.MinimizeBox = true;
            preview.UseAntiAlias = true;
            // Because the window opens maximized, the client size and location set above take
            // effect only when the user restores it.
            preview.WindowState = FormWindowState.Maximized;         
            bool landScape = headInfo.Direction == Direction.Horizontal ? true : false;       
            SetPaper(headInfo.PaperSize.Width, headInfo.PaperSize.Height,landScape);

            // While the dialog is open, the document name is swapped for the copy count ("1"). It
            // is restored afterwards even when ShowDialog throws, because the catch block does not
            // return.
            string name = DocumentName;            
            DocumentName = totalCopys.ToString();
            preview.Document= this;

            try
            {
                // ShowDialog blocks until the user closes the preview, and the dialog renders its
                // pages through OnPrintPage.
                preview.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
                ret = false;
            }

            DocumentName = name;

            return ret;
        }
        

        //打印
        protected override void OnPrintPage(PrintPageEventArgs e)
        {            
            // Objects are drawn from the last list entry to the first. Entries earlier in the list
            // are therefore painted later and end up on top.
            int objCount = al.Count;

            // Pixel units make object coordinates map to device pixels rather than the page's
            // default display unit.
            e.Graphics.PageUnit=GraphicsUnit.Pixel;
            for (int m=objCount-1;m>=0;m--)
            {
                DrawObject dOb=al[m] as DrawObject;
                // The object's own data flag is saved, forced to true only for the Print call, and
                // then restored. Drawing the page therefore does not change whether the object
                // counts as filled.
                bool bSetData=dOb.HasSetData();
                dOb.HasSetPrintData=true;
                dOb.Move(offsetX, offsetY);
                dOb.Print(e.Graphics);
                dOb.HasSetPrintData=bSetData;
            }
        }


        /// <summary>
        /// 获取打印机支持的纸张大小
        /// </summary>
        /// <param name="w">宽</param>
        /// <param name="h">高</param>
        private void SetPaper(int w, int h, bool landScape)
        {
            // Millimetres are converted to hundredths of an inch, rounded to the nearest value.
            // For example, 210 mm gives (210*3937+500)/1000 = 827, and 297 mm gives 1169.
            int wa = (w * 3937 + 500) / 1000;
            int ha = (h * 3937 + 500) / 1000;
            // An A4 template ignores its stored size and uses the fixed A4 size, 827 by 1169
            // hundredths of an inch.
            if (headInfo.PaperType == PaperType.A4)
            {
                wa = 827; ha = 1169;
            }

            // Paper sizes come from the printer's settings. If the printer lists none, the paper
            // size is left as it was and only the orientation at the end is set.
            int count = PrinterSettings.PaperSizes.Count;
            if (count > 0)
            {
                PaperSize[] paperSizeSupports = new PaperSize[count];
                ((System.Collections.ICollection)this.PrinterSettings.PaperSizes).CopyTo(paperSizeSupports, 0);
                bool hasFound = false;
                for (int index = 0; index < count; index++)
                {
                    PaperSize paperSizeTest = paperSizeSupports[index];
                    if (!hasFound)
                    {
                        // A printer size matches in either orientation, as judged by IsEquals, so
                        // an 827 by 1169 request also matches a 1169 by 827 entry. The first match
                        // in the printer's list wins.
                        if (
                            (IsEquals(paperSizeTest.Height, ha) && IsEquals(paperSizeTest.Width, wa))
                            || (IsEquals(paperSizeTest.Height, wa) && IsEquals(paperSizeTest.Width, ha))
                            )
                        {
                            this.DefaultPageSettings.PaperSize = paperSizeTest;
                            hasFound = true;
                            break;
                        }
                    }
                }
                if (!hasFound)
                {
                    // When nothing matches, a custom size is built. For landscape, width and
                    // height are swapped in both the size and its name, and the Landscape flag set
                    // below turns the page.
                    if (landScape)
                    {
                        string paperSizeName = string.Format("Custom size({0} * {1} mm)", h.ToString(), w.ToString());
                        var customPaperSize = new PaperSize(paperSizeName, ha, wa);
                        this.DefaultPageSettings.PaperSize = customPaperSize;
                    }
                    else
                    {
                        string paperSizeName = string.Format("Custom size({0} * {1} mm)", w.ToString(), h.ToString());
                        var customPaperSize = new PaperSize(paperSizeName, wa, ha);
                        this.DefaultPageSettings.PaperSize = customPaperSize;
                    }
                }

            }

            // The orientation is set even when the printer listed no paper sizes.
            this.DefaultPageSettings.Landscape = landScape;
        }
    }    
}
