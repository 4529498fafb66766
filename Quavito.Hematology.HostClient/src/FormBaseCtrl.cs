/*
 * Base dialog form with a drawn caption bar. The title is kept in both the caption label and the
 * form's Text. The close button closes the form, and pressing the mouse on the caption bar hands
 * the window handle to a native helper that moves the window.
 */
using System;
using System.Windows.Forms;
using System.Resources;

using Quavito.Hematology.Utility;
using Quavito.Hematology.PublicControls;

namespace Quavito.Hematology.HostClient
{
    public partial class FormBaseCtrl : MRFormFoundation
    {
        public FormBaseCtrl()
        {
            InitializeComponent();
        }

        #region 属性

        /// <summary>
        /// 标题内容
        /// </summary>
        public string Title
        {
            get
            {
                return lblTitle.Text;
            }
            set
            {
                lblTitle.Text = value;
                // Keeps the form's own Text equal to the label, so code that reads Text sees the
                // same title that is shown.
                Text = value;
            }
        }

       
        /// <summary>
        /// 关闭按钮是否显示
        /// </summary>
        public bool BtnCloseVisible
        {
            get
            {
                return btnClose.Visible;
            }
            set
            {
                btnClose.Visible = value;
            }
        }

        #endregion

        #region 控件事件

        private void OnbtnCloseClick(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        private void OnCaptionBar_MouseDown(object sender, MouseEventArgs e)
        {
            //Move the window
            WindowsNativeMethods.MoveWindow(Handle);
        }
    }
}
