/*
 * Lays out a template for serial printing on one continuous sheet and prints or previews it.
 * Setting a print ID that already holds a value does not overwrite it. Instead the band of objects
 * spanning that object's height is cloned into a gap opened just below it, and everything lower
 * moves down, so repeated values stack vertically. Table rows are added the same way in
 * FillTableData. paperHeight grows with each insertion and is later passed to SetPaper. StartPrint
 * and StartPreview fill the table, size the paper and save the page file, which OnPrintPage reads
 * back and draws once per copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using PrintPlatform.DrawObjs;
using PrintPlatform.TemplateManager;


namespace PrintPlatform.PrintFun
{
    /// <summary>
    /// 串行打印类
    /// </summary>
    public class PrintSerial : PrintEngine
    {
        //比行打印内容间最小距离
        private int spaceLen=2;
        
        /// <summary>
        /// 打印纸页总高度
        /// </summary>
        private int paperHeight;

        #region 覆盖函数
        /// <summary>
        /// paperHeight starts as the lowest BottomY of any object in al once base initialisation
        /// has run. Every insertion adds to it, so it must be set here before any data is set.
        /// </summary>
        public override void Init()
        {
            base.Init();
            paperHeight =GetTemplateHeight(); 
        }

        /// <summary>
        /// Fills the object found for id. A first value is stored in place. A repeated value
        /// triggers the insertion path below. Returns false only when no object carries the id.
        /// </summary>
        public override bool SetPrintData(string id, string value)
        {
            bool ret = true;
            int index = 0;//返回被倒换对象索引
            FindIDResult findRe = FindIDResult.NoFind;
            // FindPrintObj returns the first unset object with this id, or else the last set one.
            // Repeated calls therefore always act on the newest copy.
            DrawObject obj = FindPrintObj(id, ref findRe, ref index);
            switch (findRe)
            {
                case FindIDResult.NoFind:
                    {
                        ret = false;
                        break;                 
                    }
                case FindIDResult.FindAndNoSet:
                    {
                        obj.SetData(value);
                        break;
                    }
                // Example: obj spans Y 100–120 and spaceLen is 2, so deltaY is 22. Objects with
                // TopY of 120 or more move down 22 and paperHeight grows by 22. Clones of objects
                // lying wholly within 100–120 land at 122–142, and the new value goes into the
                // clone of obj.
                case FindIDResult.FindAndSet:
                    {
                        int baseLineY = obj.BottomY();
                        //原来的目标对象离打印模板上边缘的距离
                        int deltaY = obj.BottomY() - obj.TopY() + spaceLen;
                        // The move must run before CopyPrintObjs. The clones are appended to al
                        // afterwards, so MovePrintObj does not shift them out of the gap it has
                        // just opened.
                        paperHeight += deltaY;
                        //剩余对象下移
                        MovePrintObj(baseLineY, deltaY);
                       
                        // obj itself is not moved because its top lies above the baseline. top is
                        // therefore still its original top and matches the band being copied.
                        int top = obj.TopY();
                        //大块对象，包含重复设值对象
                        ArrayList copyObjs = CopyPrintObjs(top, baseLineY);
                        int order = 0;
                        // The clone of obj always exists, because obj lies inside its own band.
                        // Searching the copies by id picks the first clone with that id.
                        DrawObject curObj = FindObjInCopyObs(copyObjs, id, ref order);
                        curObj.SetData(value);
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// Same flow as SetPrintData(id, value). The difference is that the object must also match
        /// groupIndex, while the copy lookup afterwards matches by id alone.
        /// </summary>
        public override bool SetPrintData(int groupIndex, string id, string value)
        {
            bool ret = true;
            int index = 0;//返回被倒换对象索引
            FindIDResult findRe = FindIDResult.NoFind;
            DrawObject obj = FindPrintObj(groupIndex, id, ref findRe, ref index);//查找需要倒换值的对象
            switch (findRe)
            {
                case FindIDResult.NoFind:
                    {
                        ret = false;
                        break;
                    }
                case FindIDResult.FindAndNoSet:
                    {
                        obj.SetData(value);
                        break;
                    }
                case FindIDResult.FindAndSet:
                    {
                        int baseLineY = obj.BottomY();
                        //原来的目标对象离打印模板上边缘的距离
                        int deltaY = obj.BottomY() - obj.TopY() + spaceLen;
                        //剩余对象下移
                        paperHeight += deltaY; MovePrintObj(baseLineY, deltaY);

                        int top = obj.TopY();
                        //大块对象，包含重复设值对象
                        ArrayList copyObjs = CopyPrintObjs(top, baseLineY);
                        int order = 0;
                        DrawObject curObj = FindObjInCopyObs(copyObjs, id, ref order);
                        curObj.SetData(value);
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// Overwrites the found object's value in place, whether or not it was already set. No rows
        /// are inserted and paperHeight is unchanged. When every match is set, the last one found
        /// is the one replaced.
        /// </summary>
        public override bool ResetPrintData(int groupIndex, string id, string value)
        {

            bool ret = true;
            int index = 0;//返回被倒换对象索引
            FindIDResult findRe = FindIDResult.NoFind;
            DrawObject obj = FindPrintObj(groupIndex, id, ref findRe, ref index);//查找需要倒换值的对象
            switch (findRe)
            {
                case FindIDResult.NoFind:
                    {
                        ret = false;
                        break;
                    }
                case FindIDResult.FindAndNoSet:
                case FindIDResult.FindAndSet:
                    {
                        obj.SetData(value);
                        break;
                    }
            }
            return ret;
        }

        
        /// <summary>
        /// Sets value, text properties and font on a text object. A repeated ID inserts a copied
        /// band exactly as SetPrintData does. Properties are applied to the clone, not the
        /// original.
        /// </summary>
        public override bool SetExPrintData(string id, string value, TextProperty property, FontProperty font)
        {
            bool ret = true;
            int index = 0;//返回被倒换对象索引
            FindIDResult findRe = FindIDResult.NoFind;
            DrawObject obj = FindPrintObj(id, ref findRe, ref index);
            // A not-found search gives a null obj, which also fails this type test. Missing IDs
            // therefore return false here, before the switch is reached.
            if (!(obj is DrawTextRect))
            {
                return false;
            }
            if (!FontValid(font))
            {
                return false;
            }
            
            switch (findRe)
            {
                case FindIDResult.NoFind:
                    {
                        ret = false;
                        break;
                    }
                case FindIDResult.FindAndNoSet:
                    {
                        // ReserveProperty receives the object's position in al before its text and
                        // font are changed. That position is the key CopyPrintObjs later looks up
                        // in hashDroToIndex.
                        ReserveProperty(obj, index);
                        SetTextProperty(obj, property);
                        SetFontProperty(obj, font);
                        obj.SetData(value);
                        break;
                    }
                case FindIDResult.FindAndSet:
                    {
                        //做串打印的插入对象操作
                        int baseLineY = obj.BottomY();
                        //原来的目标对象离打印模板上边缘的距离
                        int deltaY = obj.BottomY() - obj.TopY() + spaceLen;
                        //剩余对象下移
                        paperHeight += deltaY; MovePrintObj(baseLineY, deltaY);

                        int top = obj.TopY();
                        //大块对象，包含重复设值对象
                        ArrayList copyObjs = CopyPrintObjs(top, baseLineY);
                        int order = 0;
                        DrawObject curObj = FindObjInCopyObs(copyObjs, id, ref order);
                        // Clones were appended to the end of al in the same order as copyObjs.
                        // Example: al now holds 13 objects, 3 were copied and order is 1, so index
                        // is 13 - 3 + 1 = 11.
                        index = al.Count - copyObjs.Count + order;//目标对象在all中的位置
                        ReserveProperty(curObj, index);
                        SetTextProperty(curObj, property);
                        SetFontProperty(curObj, font);
                        curObj.SetData(value);
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// Group-matched form of SetExPrintData with text properties and font. It has the same
        /// validation, insertion and property steps as the ungrouped form.
        /// </summary>
        public override bool SetExPrintData(int groupIndex, string id, string value, 
            TextProperty property, FontProperty font)
        {
            bool ret = true;
            int index = 0;//返回被倒换对象索引
            FindIDResult findRe = FindIDResult.NoFind;
            DrawObject obj = FindPrintObj(groupIndex, id, ref findRe, ref index);
            if (!(obj is DrawTextRect))
            {
                return false;
            }
            if (!FontValid(font))
            {
                return false;
            }
            switch (findRe)
            {
                case FindIDResult.NoFind:
                    {
                        ret = false;
                        break;
                    }
                case FindIDResult.FindAndNoSet:
                    {
                        ReserveProperty(obj, index);
                        SetTextProperty(obj, property);
                        SetFontProperty(obj, font);
                        obj.SetData(value);
                        break;
                    }
                case FindIDResult.FindAndSet:
                    {
                        //做串打印的插入对象操作
                        int baseLineY = obj.BottomY();
                        //原来的目标对象离打印模板上边缘的距离
                        int deltaY = obj.BottomY() - obj.TopY() + spaceLen;
                        //剩余对象下移
                        paperHeight += deltaY; MovePrintObj(baseLineY, deltaY);

                        int top = obj.TopY();
                        //大块对象，包含重复设值对象
                        ArrayList copyObjs = CopyPrintObjs(top, baseLineY);
                        int order = 0;
                        DrawObject curObj = FindObjInCopyObs(copyObjs, id, ref order);
                        index = al.Count - copyObjs.Count + order;//目标对象在all中的位置

                        ReserveProperty(curObj, index);
                        SetTextProperty(curObj, property);
                        SetFontProperty(curObj, font);
                        curObj.SetData(value);
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// Text-property-only variant. No font is given, so FontValid is not checked. Otherwise it
        /// follows the same find, insert and ReserveProperty steps.
        /// </summary>
        public override bool SetExPrintData(string id, string value, TextProperty property)
        {
            bool ret = true;
            int index = 0;//返回被倒换对象索引
            FindIDResult findRe = FindIDResult.NoFind;
            DrawObject obj = FindPrintObj(id, ref findRe, ref index);
            if (!(obj is DrawTextRect))
            {
                return false;
            }
            switch (findRe)
            {
                case FindIDResult.NoFind:
                    {
                        ret = false;
                        break;
                    }
                case FindIDResult.FindAndNoSet:
                    {
                        ReserveProperty(obj, index);
                        SetTextProperty(obj, property);
                        obj.SetData(value);
                        break;
                    }
                case FindIDResult.FindAndSet:
                    {
                        //做串打印的插入对象操作
                        int baseLineY = obj.BottomY();
                        //原来的目标对象离打印模板上边缘的距离
                        int deltaY = obj.BottomY() - obj.TopY() + spaceLen;
                        //剩余对象下移
                        paperHeight += deltaY; MovePrintObj(baseLineY, deltaY);

                        int top = obj.TopY();
                        //大块对象，包含重复设值对象
                        ArrayList copyObjs = CopyPrintObjs(top, baseLineY);
                        int order = 0;
                        DrawObject curObj = FindObjInCopyObs(copyObjs, id, ref order);
                        index = al.Count - copyObjs.Count + order;//目标对象在all中的位置
                        
                        ReserveProperty(curObj, index);
                        SetTextProperty(curObj, property);
                        curObj.SetData(value);
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// Grouped text-property-only variant. It matches the object by both groupIndex and id
        /// before inserting or setting.
        /// </summary>
        public override bool SetExPrintData(int groupIndex, string id, string value, TextProperty property)
        {
            bool ret = true;
            int index = 0;//返回被倒换对象索引
            FindIDResult findRe = FindIDResult.NoFind;
            DrawObject obj = FindPrintObj(groupIndex, id, ref findRe, ref index);
            if (!(obj is DrawTextRect))
            {
                return false;
            }
            switch (findRe)
            {
                case FindIDResult.NoFind:
                    {
                        ret = false;
                        break;
                    }
                case FindIDResult.FindAndNoSet:
                    {
                        ReserveProperty(obj, index);
                        SetTextProperty(obj, property);
                        obj.SetData(value);
                        break;
                    }
                case FindIDResult.FindAndSet:
                    {
                        //做串打印的插入对象操作
                        int baseLineY = obj.BottomY();
                        //原来的目标对象离打印模板上边缘的距离
                        int deltaY = obj.BottomY() - obj.TopY() + spaceLen;
                        //剩余对象下移
                        paperHeight += deltaY; MovePrintObj(baseLineY, deltaY);

                        int top = obj.TopY();
                        //大块对象，包含重复设值对象
                        ArrayList copyObjs = CopyPrintObjs(top, baseLineY);
                        int order = 0;
                        DrawObject curObj = FindObjInCopyObs(copyObjs, id, ref order);
                        index = al.Count - copyObjs.Count + order;//目标对象在all中的位置

                        ReserveProperty(curObj, index);
                        SetTextProperty(curObj, property);
                        curObj.SetData(value);
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// Font-only variant. The font must pass FontValid before anything changes, and the text
        /// properties are left as they are.
        /// </summary>
        public override bool SetExPrintData(string id, string value, FontProperty font)
        {
            bool ret = true;
            int index = 0;//返回被倒换对象索引
            FindIDResult findRe = FindIDResult.NoFind;
            DrawObject obj = FindPrintObj(id, ref findRe, ref index);
            if (!(obj is DrawTextRect))
            {
                return false;
            }
            if (!FontValid(font))
            {
                return false;
            }
            switch (findRe)
            {
                case FindIDResult.NoFind:
                    {
                        ret = false;
                        break;
                    }
                case FindIDResult.FindAndNoSet:
                    {
                        ReserveProperty(obj, index);
                        SetFontProperty(obj, font);
                        obj.SetData(value);
                        break;
                    }
                case FindIDResult.FindAndSet:
                    {
                        //做串打印的插入对象操作
                        int baseLineY = obj.BottomY();
                        //原来的目标对象离打印模板上边缘的距离
                        int deltaY = obj.BottomY() - obj.TopY() + spaceLen;
                        //剩余对象下移
                        paperHeight += deltaY; MovePrintObj(baseLineY, deltaY);

                        int top = obj.TopY();
                        //大块对象，包含重复设值对象
                        ArrayList copyObjs = CopyPrintObjs(top, baseLineY);
                        int order = 0;
                        DrawObject curObj = FindObjInCopyObs(copyObjs, id, ref order);
                        index = al.Count - copyObjs.Count + order;//目标对象在all中的位置
                        
                        ReserveProperty(curObj, index);
                        SetFontProperty(curObj, font);
                        curObj.SetData(value);
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// Grouped font-only variant. It rejects a non-text object or an invalid font before the
        /// search result is used.
        /// </summary>
        public override bool SetExPrintData(int groupIndex, string id, string value, FontProperty font)
        {
            bool ret = true;
            int index = 0;//返回被倒换对象索引
            FindIDResult findRe = FindIDResult.NoFind;
            DrawObject obj = FindPrintObj(groupIndex, id, ref findRe, ref index);
            if (!(obj is DrawTextRect))
            {
                return false;
            }
            if (!FontValid(font))
            {
                return false;
            }
            switch (findRe)
            {
                case FindIDResult.NoFind:
                    {
                        ret = false;
                        break;
                    }
                case FindIDResult.FindAndNoSet:
                    {
                        ReserveProperty(obj, index);
                        SetFontProperty(obj, font);
                        obj.SetData(value);
                        break;
                    }
                case FindIDResult.FindAndSet:
                    {
                        //做串打印的插入对象操作
                        int baseLineY = obj.BottomY();
                        //原来的目标对象离打印模板上边缘的距离
                        int deltaY = obj.BottomY() - obj.TopY() + spaceLen;
                        //剩余对象下移
                        paperHeight += deltaY; MovePrintObj(baseLineY, deltaY);

                        int top = obj.TopY();
                        //大块对象，包含重复设值对象
                        ArrayList copyObjs = CopyPrintObjs(top, baseLineY);
                        int order = 0;
                        DrawObject curObj = FindObjInCopyObs(copyObjs, id, ref order);
                        index = al.Count - copyObjs.Count + order;//目标对象在all中的位置

                        ReserveProperty(curObj, index);
                        SetFontProperty(curObj, font);
                        curObj.SetData(value);
                        break;
                    }
            }
            return ret;
        }

        /// <summary>
        /// copies sets how many pages OnPrintPage emits. Any exception during table fill, paper
        /// setup, saving or printing returns false.
        /// </summary>
        public override bool StartPrint(int copies)
        {
            totalCopys = copies;		// 设置副本的打印次数
            printCopys = 0;
            bool ret = true;
            try
            {
                // FillTableData adds table rows and grows paperHeight. It has to run before
                // SetPaper so the paper is sized for the expanded layout.
                if (hasTableCtrl)
                {
                    FillTableData();
                }
                // The width comes from the template header and the height from the accumulated
                // paperHeight. Orientation chooses how a custom size is built.
                SetPaper(headInfo.PaperSize.Width,paperHeight,headInfo.Direction);
                SavePrintTempFile();
                
                // Print drives OnPrintPage, which reads the page file written by SavePrintTempFile
                // just above. That file must exist before this call.
                Print();
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Shows one copy in a maximized modal preview window. It fills the table and sizes the
        /// paper exactly as StartPrint does. Only an exception thrown while the dialog is shown
        /// makes it return false.
        /// </summary>
        public override bool StartPreview(Form owner)
        {
            totalCopys = 1;		// 设置副本的打印次数
            printCopys = 0;
            bool ret = true;

            //设置打印预览窗口
            using (PrintPreviewDialog printPreview = new PrintPreviewDialog())
            {
                // A closed owner form is skipped so the dialog is not parented to a disposed
                // window.
                if (owner != null && !owner.IsDisposed)
                {
                    printPreview.Owner = owner;
                }
                printPreview.ClientSize = new Size(400, 300);
                printPreview.Location = new Point(29, 29);
                printPreview.Name = "PrintPreview";
                printPreview.MinimumSize = new System.Drawing.Size(375, 250);
                printPreview.MinimizeBox = true;
                printPreview.UseAntiAlias = true;
                printPreview.WindowState = FormWindowState.Maximized;
                //直接预览,不重改文件名
                {
                    // Unlike StartPrint, an exception in the table fill, paper setup or file save
                    // is not caught here and leaves this method.
                    if (hasTableCtrl)
                    {
                        FillTableData();
                    }

                    SetPaper(headInfo.PaperSize.Width, paperHeight, headInfo.Direction);
                   
                    //设置纸张方向
                    DefaultPageSettings.Landscape = (headInfo.Direction == Direction.Horizontal) ? true : false;
                    //设置文档（页码，用于更新进度状态）
                    string oldDocument = this.DocumentName;
                    PrintController oldController = this.PrintController;
                    // DocumentName holds the current page number while the dialog is open and is
                    // restored afterwards, and so is the print controller the preview put in.
                    this.DocumentName = curPageNum.ToString();
                    // 设置打印预览窗口的打印文档，该文档为更改后的文档类实例
                    printPreview.Document = this;
                    //保存产生的打印模板页
                    SavePrintTempFile();
                    //显示预览窗口
                    try
                    {
                        printPreview.ShowDialog();
                    }
                    catch (Exception)
                    {
                        ret = false;
                    }

                    // Both values are restored after the dialog closes, including when ShowDialog
                    // threw and ret was set to false.
                    this.DocumentName = oldDocument;
                    this.PrintController = oldController;
                }
            }

            return ret;
        }
        #endregion

        #region 重载函数
        /// <summary>
        /// 打印每一页时调用的函数，重载基类同名函数 
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // Each page is rebuilt from the saved file printTempPath\<printPageNum>.xml.
            // printPageNum is not changed here, so every copy draws the same saved page.
            TemplateReader reader = new TemplateReader();
            string filename = printTempPath + "\\" + printPageNum.ToString() + ".xml";
            ArrayList wAL = reader.Read(filename);
            e.Graphics.PageUnit = GraphicsUnit.Pixel;//坐标单位是像素点
            for (int i = 0; i < wAL.Count; i++)
            {
                if (wAL[i] is DrawObject)
                {
                    DrawObject obj = wAL[i] as DrawObject;
                    SetPageData(obj);
                    // The objects are freshly read for every page. The offsetX and offsetY shift
                    // is therefore applied once per page and never accumulates across copies.
                    obj.Move(offsetX, offsetY);
                    obj.Print(e.Graphics);
                }
            }
            // Counts emitted pages against totalCopys. Example: copies 3 gives pages at counts 1,
            // 2 and 3, and only the last stops. copies 0 still prints one page, because 1 < 0 is
            // false only after the first page has been drawn.
            printCopys++;
            if (printCopys < totalCopys)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }

        /// <summary>
        /// 从模板对象数组中查找对象(按id)
        /// </summary>
        /// <param name="id">模板对象的id</param>
        /// <param name="result">查找结果</param>
        /// <param name="index">对象索引</param>
        /// <returns>模板控件对象</returns>
        protected override DrawObject FindPrintObj(string id, ref FindIDResult result, ref int index)
        {
            // Scans all of al without stopping at a set match. The result is the first match
            // without data (FindAndNoSet) or, if all matches are set, the last one (FindAndSet).
            // With no match it returns null with NoFind and index 0.
            index = 0;
            result = FindIDResult.NoFind;
            DrawObject retObj = null;
            int count = al.Count;
            for (int i = 0; i < count; i++)
            {
                DrawObject obj = al[i] as DrawObject;
                // Entries in al are cast with as and not checked for null here. A non-DrawObject
                // entry would throw on PrintID.
                if (obj.PrintID == id)
                {
                    retObj = obj;
                    index = i;//记录对象位置     
                    //判断该对象是否被设置值
                    if (obj.HasSetData())
                    {
                        result = FindIDResult.FindAndSet;
                    }
                    else
                    {
                        result = FindIDResult.FindAndNoSet;
                        break;
                    }
                }
            }
            return retObj;
        }

        /// <summary>
        /// 从模板对象数组中查找对象(按id和组号)
        /// </summary>
        /// <param name="id">模板对象的id</param>
        /// <param name="result">查找结果</param>
        /// <param name="index">对象索引</param>
        /// <param name="groupIndex">输入参数，输入的组号</param>
        /// <returns>模板控件对象</returns>
        protected override DrawObject FindPrintObj(int groupIndex, string id, ref FindIDResult result, ref int index)
        {
            // Same search as the id-only form, but an object counts only when its GroupIndex
            // equals groupIndex as well.
            index = 0;
            result = FindIDResult.NoFind;
            DrawObject retObj = null;
            int count = al.Count;
            for (int i = 0; i < count; i++)
            {
                DrawObject obj = al[i] as DrawObject;
                if (obj.PrintID == id && obj.GroupIndex == groupIndex)
                {
                    retObj = obj;
                    index = i;//记录对象位置 
                    //判断该对象是否被设置值
                    if (obj.HasSetData())
                    {
                        result = FindIDResult.FindAndSet;
                    }
                    else
                    {
                        result = FindIDResult.FindAndNoSet;
                        break;
                    }
                }
            }
            return retObj;
        }
        #endregion


       #region 辅助函数

        /// <summary>
        /// 移动打印对象
        /// </summary>
        /// <param name="baseLineY">基准线</param>
        /// <param name="deltaY">移动距离</param>
        private void MovePrintObj(int baseLineY, int deltaY)
        {
            // Shifts down every object whose top is at or below baseLineY. An object that starts
            // above the line and ends below it stays where it is.
            int count = al.Count;
            for (int i = 0; i < count; i++)
            {
                DrawObject obj = al[i] as DrawObject;
                if (obj != null && obj.TopY() >= baseLineY)
                {
                    obj.Move(0, deltaY);
                }
            }
        }
        /// <summary>
        /// 根据对象top 以及bottom选择copy对象并移动
        /// 将复制对象写入原来对象数组AL中
        /// </summary>
        /// <param name="top">top</param>
        /// <param name="bottom">bottom</param>
        /// <returns>复制对象数组</returns>
        private ArrayList CopyPrintObjs(int top, int bottom)
        {
            // Clones every object lying wholly between top and bottom, moves each clone down by
            // the band height plus spaceLen, and clears its value. Each clone is appended to al
            // and also returned, in scan order, so callers can find their target and its position
            // in al.
            ArrayList wAL = new ArrayList();
            int count = al.Count;
            for (int i = 0; i < count; i++)
            {
                DrawObject obj = al[i] as DrawObject;
                if (obj != null && obj.TopY() >= top && obj.BottomY() <= bottom)
                {
                    DrawObject tempObj = obj.Clone(false);//无值,id正确
                    //copy对象位置移动
                    tempObj.Move(0, bottom - top + spaceLen);
                    //设置值设为空
                    tempObj.ClearSetData();
                    // When the source object's position has a reserved entry, a clone that is not
                    // PageRepeatPrint takes its text style from that entry. Page-repeat objects
                    // keep the cloned style.
                    if (hashDroToIndex.ContainsKey(i))
                    {
                        DrawObject drawObject = hashDroToIndex[i] as DrawObject;
                        if (!tempObj.PageRepeatPrint)
                        {
                            tempObj.SetTextStyle(drawObject.GetTextStyle());
                        }
                    }
                    //同时写入AL数组中
                    al.Add(tempObj);
                    //写入临时数组用于查找（查找文本对象id两个文本框分离）
                    wAL.Add(tempObj);
                }
            }
            return wAL;
        }

        /// <summary>
        /// 为拷贝的对象设值
        /// </summary>
        /// <param name="copyObjs">拷贝对象数组</param>
        /// <param name="id">拷贝对象ID</param>
        /// <param name="value">设给拷贝对象的值</param>
        private void SetDataInCopyObjs(ArrayList copyObjs, string id, string value)
        {
            // Gives value to the first copied object whose PrintID equals id. Later objects with
            // the same id are left untouched.
            int count = copyObjs.Count;
            for (int i = 0; i < count; i++)
            {
                DrawObject obj = copyObjs[i] as DrawObject;
                if (obj != null && obj.PrintID == id)
                {
                    obj.SetData(value);
                    break;
                }
            }
        }

        /// <summary>
        /// 得到当前模板页打印所需纸张高度
        /// </summary>
        /// <returns>高度</returns>
        private int GetTemplateHeight()
        {
            // Returns the lowest BottomY found in al, or 0 when al holds no DrawObject.
            int height = 0;
            int count = al.Count;
            for (int i = 0; i < count; i++)
            {
                DrawObject obj = al[i] as DrawObject;
                if (obj != null && height < obj.BottomY())
                {
                    height = obj.BottomY();
                }
            }
            return height;
        }

        /// <summary>
        /// 设置纸张
        /// </summary>
        /// <param name="w">宽度（毫米）</param>
        /// <param name="h">高度（毫米）</param>
        private void SetPaper(int w, int h,Direction dire)
        {
            // Converts w and h from millimetres to hundredths of an inch, rounding to nearest,
            // which is the unit PaperSize uses. It then uses a printer paper size that matches, or
            // builds a custom one. With no paper sizes available the current paper size is kept.
            OriginAtMargins = false;
            //比较查找新纸张大小
            int newWidth = (3937 * w + 500) / 1000;
            // Example: w 210 gives (826770 + 500) / 1000 = 827, and h 297 gives 1169. The
            // printer's default non-printable height is then added to the height.
            int newHeight = (3937 * h + 500) / 1000;

            //调整到最接近打印机分辨率
            newHeight += PrinterSettings.DefaultPageSettings.PaperSize.Height
                        - Convert.ToInt32(PrinterSettings.DefaultPageSettings.PrintableArea.Height);

            bool isFind = false;
            int paperSizeCount = PrinterSettings.PaperSizes.Count;
            // With no paper sizes reported, the method returns before any comparison.
            // OriginAtMargins has already been set to false by that point.
            if (paperSizeCount < 1)
            {
                //获取不到可用纸型
                return;
            }

            PaperSize[] ps = new PaperSize[paperSizeCount];
            ((System.Collections.ICollection)PrinterSettings.PaperSizes).CopyTo(ps, 0);
            PaperSize tempPaper;//打印机支持的纸型
            //循环查找，看是否需要更改打印纸型
            for (int i = 0; i < paperSizeCount; i++)
            {
                tempPaper = ps[i];
                // The first supported paper whose height and width both satisfy IsEquals with the
                // targets is chosen, and the search stops there.
                if (IsEquals(tempPaper.Height, newHeight) 
                    && IsEquals(tempPaper.Width, newWidth))
                {
                    DefaultPageSettings.PaperSize = tempPaper;
                    isFind = true;
                    break;
                }
            }

            //没找到添加新类型纸型
            if (!isFind)
            {
                // For vertical direction the PaperSize is given newHeight as its width and
                // newWidth as its height, and its name lists h first. Horizontal keeps width and
                // height in order.
                if (dire == Direction.Vertical)
                {
                    string userName = string.Format("Custom size({0} * {1} mm)", h.ToString(), w.ToString());
                    PaperSize size = new PaperSize(userName, newHeight, newWidth);
                    DefaultPageSettings.PaperSize = size;
                }
                else
                {
                    string userName = string.Format("Custom size({0} * {1} mm)", w.ToString(), h.ToString());
                    PaperSize size = new PaperSize(userName, newWidth, newHeight);
                    DefaultPageSettings.PaperSize = size;
                }
            }
        }

        /// <summary>
        /// Returns the first copy whose PrintID equals id and sets order to its position in
        /// copyObjs. It returns null with order 0 when none matches.
        /// </summary>
        private DrawObject FindObjInCopyObs(ArrayList copyObjs,string id,ref int order)
        {
            DrawObject retObj = null;
            order = 0;
            int count = copyObjs.Count;
            for (int i = 0; i < count; i++)
            {
                DrawObject obj = copyObjs[i] as DrawObject;
                if (obj != null && obj.PrintID == id)
                {
                    retObj = obj;
                    order = i;
                    break;
                }
            }
            return retObj;
        }

        #region table func

        /// <summary>
        /// 填充表格数据部分
        /// </summary>
        private void FillTableData()
        {
            //有效列
            int dataCol = 0;
            // dataCol is the number of columns actually filled, dataTableColumn + 1 capped at the
            // template's column count. Example: dataTableColumn 4 with 3 template columns gives 3,
            // and dataTableColumn 1 gives 2.
            if ((dataTableColumn + 1) > tableCtrlInfo.drawCells.Count)
            {
                dataCol = tableCtrlInfo.drawCells.Count;
            }
            else
            {
                dataCol = dataTableColumn + 1;
            }

            //表头
            List<Point> tableHeadLineList = new List<Point>();
            // Header cells are filled only up to dataCol and take their text from tableHead by
            // column. When borders are on, the four corner points of each bordered cell are
            // collected for AddTableHeadLine.
            for (int col = 0; col < tableCtrlInfo.drawHead.Count; col++)
            {
                DrawTextRect tempTable = tableCtrlInfo.drawHead[col] as DrawTextRect;

                if (col < dataCol)
                {
                    //先设置值,因为om索引对应问题
                    tempTable.SetData(tableHead[col]);

                    //文本属性,下拉框项
                    if (hashTableHeadIndexToTxtproperty.ContainsKey(col))
                    {
                        TextProperty property = hashTableHeadIndexToTxtproperty[col] as TextProperty;
                        SetTextProperty(tempTable, property);
                    }
                    //文本边框
                    if (tableCtrlInfo.drPropTable.IsPrintBorderLine)//总体开关
                    {
                        if (tableCtrlInfo.headBorderLine[col])
                        {
                            tableHeadLineList.Add(new Point(tempTable.LeftX(), tempTable.TopY()));
                            tableHeadLineList.Add(new Point(tempTable.LeftX(), tempTable.BottomY()));

                            tableHeadLineList.Add(new Point(tempTable.RightX(), tempTable.TopY()));
                            tableHeadLineList.Add(new Point(tempTable.RightX(), tempTable.BottomY()));
                        }
                    }
                }
            }

            AddTableHeadLine(tableHeadLineList);

            //表数据
            //循环k+1行
            List<DrawObject> tempMultiLineRowList = new List<DrawObject>();
           //表格要增加行
            for (int row = 0; row <= dataTableRow; row++)
            {
                // Row 0 uses the template row itself. Each later row clones every template column
                // and moves it down by row times its own height before adding it to al.
                if (row > 0)
                {
                    //都从第0行拷贝
                    tempMultiLineRowList.Clear();
                    DrawObject tempDrawCell = null;
                    for (int col = 0; col < tableCtrlInfo.drawCells.Count; col++)
                    {
                        tempDrawCell = tableCtrlInfo.drawCells[col].Clone(false);
                        int move_row=row * tempDrawCell.Height();
                        tempDrawCell.Move(0,move_row);

                        //考虑下边缘重复设值问题
                        tempMultiLineRowList.Add(tempDrawCell);
                        al.Add(tempDrawCell);
                    }

                    //判断更新下边日单元位置
                    if (tempDrawCell != null)
                    {
                        // The last column's clone gives the row top and height. Objects
                        // starting at or below the new row's top, other than the new row
                        // itself, move down one row, and paperHeight grows by the same amount.
                        int bottomY = tempDrawCell.TopY();
                        int deltaY = tempDrawCell.Height();
                        MovePrintObj(bottomY, deltaY);
                        foreach (DrawObject newCell in tempMultiLineRowList)
                        {
                            newCell.Move(0, -deltaY);
                        }
                        // Example: the template row has top 200 and height 20. Row 1 clones at
                        // 220, a footer at 220 moves to 240, and the clones return to 220. For row
                        // 2 the clones land at 240 and the footer moves to 260, while paperHeight
                        // gains 20 each time.
                        paperHeight =paperHeight + deltaY;
                    }
                }

                //每行处理有效和无效列
                for (int col = 0; col < tableCtrlInfo.drawCells.Count; col++)
                {
                    // The key is Point(row, col), with the row in X and the column in Y. Only
                    // cells with a stored value get font, text property, value and column-span
                    // handling.
                    Point key = new Point(row, col);
                    //查有效存储用于设值
                    if (hashPosToValue.ContainsKey(key))
                    {
                        //有效列
                        DrawObject fillData = null;
                        //区别取数据行与第0模板行
                        if (row != 0)
                        {
                            // Later rows take the clone made in this pass for that column. Row 0
                            // writes straight into the template cells in rowCell.
                            fillData = tempMultiLineRowList[col];
                        }
                        else
                        {
                            fillData = rowCell[col];
                        }

                        //设置字形
                        if (hashPosToFont.ContainsKey(key))
                        {
                            FontProperty font = hashPosToFont[key] as FontProperty;
                            SetFontProperty(fillData, font);
                        }
                        //行文本属性
                        if (hashPosToTxtproperty.ContainsKey(key))
                        {
                            TextProperty property = hashPosToTxtproperty[key] as TextProperty;
                            SetTextProperty(fillData, property);
                        }

                        //设置值
                        string tempStr = hashPosToValue[key] as string;
                        fillData.SetData(tempStr);

                        // Width adjustment for a merged cell runs after the value is set and uses
                        // the same position key.
                        SetColSpanWidth(fillData,col,key);
                    }//有效列END
                }
            }//循环k+1行 END

            // Border lines are added only after every row is placed, so they span the final number
            // of rows.
            AddPrintTableLine();
        }

        /// <summary>
        /// 为备打印数据的单元格添加外框线
        /// </summary>
        private void AddPrintTableLine()
        {
            // Draws the grid only when the table has border properties and its print-border switch
            // is on.
            if (tableCtrlInfo.drPropTable == null || !tableCtrlInfo.drPropTable.IsPrintBorderLine)
            {
                return;
            }
            ArrayList printAL = al;

            int dataCol = 0;
            if ((dataTableColumn + 1) > tableCtrlInfo.drawCells.Count)
            {
                dataCol = tableCtrlInfo.drawCells.Count;
            }
            else
            {
                dataCol = dataTableColumn + 1;
            }

            //表格左上坐标
            int xAxis_0 = 0;
            int yAxis_0 = 0;
            //表格右下坐标
            int xAxis_1 = 0;
            int yAxis_1 = 0;

            // The grid spans from the left of column 0 to the right of the last filled column. At
            // least one column is required, since dataCol - 1 indexes rowCell.
            xAxis_0 = rowCell[0].LeftX();
            xAxis_1 = rowCell[dataCol - 1].RightX();
            yAxis_0 = yAxis_1 = rowCell[0].TopY();
            
            printAL.Add(new DrawLine(xAxis_0, yAxis_0, xAxis_1, yAxis_1));//单元行
            // One top line, then one line at the bottom of each of the dataTableRow + 1 rows, all
            // spaced by row 0's height. Example: top 200, height 20, three rows gives lines at
            // 200, 220, 240 and 260.
            for (int rowNum = 0; rowNum <= dataTableRow; rowNum++)
            {
                yAxis_0 = yAxis_1 = rowCell[0].BottomY() + rowNum * rowCell[0].Height();
                printAL.Add(new DrawLine(xAxis_0, yAxis_0, xAxis_1, yAxis_1));
            }
            
            //设置表格的最左边线和最右边线
            yAxis_0 = rowCell[0].TopY();
            // Vertical lines run from the table top down through all rows. One sits at the left
            // edge of column 0 and one at the right edge of each filled column.
            yAxis_1 = rowCell[0].TopY()
                        + (dataTableRow + 1) * rowCell[0].Height();

            xAxis_0 = xAxis_1 = rowCell[0].LeftX();
            printAL.Add(new DrawLine(xAxis_0, yAxis_0, xAxis_1, yAxis_1));
            for (int colNum = 0; colNum < dataCol; colNum++)
            {
                xAxis_0 = xAxis_1 = rowCell[colNum].RightX();
                printAL.Add(new DrawLine(xAxis_0, yAxis_0, xAxis_1, yAxis_1));
            }
        }
        #endregion table func
        #endregion
    }

   
}
