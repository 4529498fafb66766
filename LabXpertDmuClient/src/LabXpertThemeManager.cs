/*
 * Static theme values for the client: fixed sizes and timing numbers for the operator views, a
 * check of whether the configured view is the operator view, and font factories.
 */
using Quavito.Hematology.ClientCommonTypes;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.CustomControls;
using System.Drawing;
using System.Windows.Forms;

namespace LabXpertDmuClient
{
    public  class LabXpertThemeManager
    {
        /// <summary>
        /// OperatorView的DataGridViewHeader文字大小。
        /// </summary>
        public  const int secondMenuFontSize = 9;

        /// <summary>
        /// OperatorView的DataGridViewHeader行数。
        /// </summary>
        public static int OperatorDgvHeaderHeight {
            get {
                return 30;
            }
        }

        public static int OperatorDgvRowHeight {
            get {
                return 57;
            }
        }

        /// <summary>
        /// 刷新时间内
        /// </summary>
        public static int BreathInterval {
            get {
                return 400;
            }
        }

        public static int ShowProcessTimeOut {
            get {
                return 3000;
            }
        }

        public static bool IsOperatorView {
            get {
                // The config is read again on every access, so a changed view type shows up on the
                // next read.
                ClientViewConfig cfg = ConfigProvider.ReadConfig<ClientViewConfig>();
                return ClientViewType.Operator == cfg.ViewType;
            }
        }

       

        /// <summary>
        /// Picks the font family by UI language, Microsoft Yahei for Chinese and Arial otherwise;
        /// each call builds a new Font, which is IDisposable and owned by the caller.
        /// </summary>
        public static Font GetLanguageFont(float size, FontStyle style = FontStyle.Regular, GraphicsUnit unit = GraphicsUnit.Point) {
            if (UIHelper.IsChinese) {
                return new Font("Microsoft Yahei", size, style, unit);
            } else {
                return new Font("Arial", size, style, unit);
            }
        }

        public static Font GetFont(string name, float size, FontStyle style = FontStyle.Regular, GraphicsUnit unit = GraphicsUnit.Point) {
            return new Font(name, size, style, unit);
        }
    }
}
