/*
 * Prints or previews the objects currently on the canvas. LoadTemplateData must run first to copy
 * the canvas list into al. PrintTemplate or PreviewTemlate then applies the template header before
 * starting.
 */
using System.Collections;
using PrintPlatform.DrawObjs;
using PrintPlatform.PrintFun;
using PrintPlatform.TemplateManager;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 打印或预览编辑中的模板：对象取自画布，纸张取自模板头
    /// </summary>
    class PrintCustomTemplate : PreviewPrintTemplate
    {
        public void LoadTemplateData(GraphicsList graphicsList)
        {
            // A new list on each call, so objects from an earlier load are dropped rather than
            // added to.
            al = new ArrayList();
            foreach (DrawObject obj in graphicsList.DrawList)
            {
                al.Add(obj);
            }
        }

        public bool PrintTemplate(TplHeadInfo info)
        {
            SetHeadInfo(info);
            return StartPrint(1);
        }

        public bool PreviewTemlate(TplHeadInfo info)
        {
            SetHeadInfo(info);
            return StartPreview(null);
        }
    }
}
