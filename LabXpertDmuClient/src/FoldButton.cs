/*
 * Button that switches its background between two images, one for the folded state and one for the
 * unfolded state. Setting either image or IsFold refreshes the background only when the value
 * actually changes. A click flips the state and refreshes the background before the base click
 * handling runs.
 */
using System;
using System.ComponentModel;

using Quavito.Hematology.PublicControls;
using System.Drawing;

namespace LabXpertDmuClient {
    public class FoldButton : MRButton {
        #region 字段
        private Image foldImg;
        private Image unFoldImg;
        private bool isFold;
        #endregion 字段

        #region 公有属性
        /// <summary>
        /// 展开图片【折叠按钮的图片】
        /// </summary>
        public Image FoldImg {
            get {
                return this.foldImg;
            }
            set {
                if (this.foldImg == value) {
                    return;
                }
                this.foldImg = value;
                this.RefreshBackGround();
            }
        }

        /// <summary>
        /// 关闭图片【折叠按钮的图片】
        /// </summary>
        public Image UnFoldImg {
            get {
                return this.unFoldImg;
            }
            set {
                if (this.unFoldImg == value) {
                    return;
                }
                this.unFoldImg = value;
                this.RefreshBackGround();
            }
        }

        /// <summary>
        /// 折叠/展开功能
        /// </summary>
        [DefaultValue(false)]
        public bool IsFold {
            get {
                return this.isFold;
            }
            set {
                if (this.isFold != value) {
                    this.isFold = value;
                    this.RefreshBackGround();
                }
            }
        }
        #endregion 公有属性

        #region protected function
        /// <summary>
        /// 点击切换按钮的样式
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e) {
            // Flips the field directly rather than through IsFold, so RefreshBackGround runs
            // exactly once here. base.OnClick comes last, so Click handlers already see the new
            // state and image.
            this.isFold = !this.isFold;
            this.RefreshBackGround();
            base.OnClick(e);
        }

        /// <summary>
        /// 切换按钮的的样式
        /// </summary>
        protected override void RefreshBackGround() {
            // A null image for the current state leaves the button with no background image.
            if (this.isFold) {
                this.BackgroundImage = this.foldImg;
            }
            else {
                this.BackgroundImage = this.unFoldImg;
            }
        }
        #endregion protected function
    }
}
