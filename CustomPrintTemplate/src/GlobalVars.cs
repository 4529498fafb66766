using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 当前模板可选的预定义数据（IDVM），属性窗口的IdvmName从中选择
    /// </summary>
    public static class IDVM_GlobalVars
    {
        public static string[] listOfIDVM;

        public static void Clear()
        {
            if (listOfIDVM != null)
            {
                Array.Clear(listOfIDVM, 0, listOfIDVM.Length);
            }
        }

        public static void SetItemValue(int index, string value)
        {
            listOfIDVM[index] = value;
        }
    }

    /// <summary>
    /// 当前模板选用的打印ID
    /// </summary>
    public static class PrintID_GlobalVars
    {
        public static string[] listOfPrintID;

        public static void Clear()
        {
            if (listOfPrintID != null)
            {
                Array.Clear(listOfPrintID, 0, listOfPrintID.Length);
            }
        }

        public static void SetItemValue(int index, string value)
        {
            listOfPrintID[index] = value;
        }
    }

    /// <summary>
    /// 预定义数据：从IDVM_GlobalVars中选择，也可输入
    /// </summary>
    public class IDVMConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(IDVM_GlobalVars.listOfIDVM ?? new string[0]);
        }
    }

    /// <summary>
    /// 图片文件：打开文件对话框选择
    /// </summary>
    public class PicFileEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Image files (*.bmp;*.jpg;*.png;*.gif)|*.bmp;*.jpg;*.jpeg;*.png;*.gif|All files (*.*)|*.*";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    return dialog.FileName;
                }
            }
            return value;
        }
    }
}
