/*
 * Extends MRBackImgButton into a toggle whose five state images switch between a selected set and
 * an unselected set. Each set lives in its own fields, preloaded from project resources. The
 * IsSelected setter copies the matching set into the inherited FloatImg, PressImg, FocusImg,
 * DisableImg and NormalImg properties. A mouse click lets the base class handle it first, then
 * flips IsSelected and raises SelectedChanged; setting IsSelected from code switches the images
 * without raising the event.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Quavito.Hematology.PublicControls.Properties;

namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 控件说明：
    /// 比起MRBackImgButton，本控件稍微复杂的地方是能够切换自己的图片
    /// </summary>
    public class MRBackImgSelectedButton : MRBackImgButton
    {
        public MRBackImgSelectedButton()
        {
            // Field initializers have already loaded the resource images, so this pushes the
            // unselected set into the base image properties from the start.
            this.IsSelected = false;            
        }

        /// <summary>
        /// Backing value for IsSelected; the shown code writes it only through the property, so the
        /// base images stay in step with it.
        /// </summary>
        private bool isSelected;

        /// <summary>
        /// Replacing a Selected or Unselected image only stores it; the base image properties pick
        /// it up the next time IsSelected is assigned.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        DesignerSerializationVisibility(
          DesignerSerializationVisibility.Hidden)]
        public Image SelectedDisableImg
        {
            get { return selectedDisableImg; }
            set { selectedDisableImg = value; }
        }


        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        DesignerSerializationVisibility(
          DesignerSerializationVisibility.Hidden)]
        public Image SelectedFloatImg
        {
            get { return selectedFloatImg; }
            set { selectedFloatImg = value; }
        }


        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        DesignerSerializationVisibility(
          DesignerSerializationVisibility.Hidden)]
        public Image SelectedFocusImg
        {
            get { return selectedFocusImg; }
            set { selectedFocusImg = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        DesignerSerializationVisibility(
          DesignerSerializationVisibility.Hidden)]
        public Image SelectedNormalImg
        {
            get { return selectedNormalImg; }
            set { selectedNormalImg = value; }
        }


        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        DesignerSerializationVisibility(
          DesignerSerializationVisibility.Hidden)]
        public Image SelectedPressImg
        {
            get { return selectedPressImg; }
            set { selectedPressImg = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        DesignerSerializationVisibility(
          DesignerSerializationVisibility.Hidden)]
        public Image UnselectedDisableImg
        {
            get { return unselectedDisableImg; }
            set { unselectedDisableImg = value; }
        }


        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        DesignerSerializationVisibility(
          DesignerSerializationVisibility.Hidden)]
        public Image UnselectedFloatImg
        {
            get { return unselectedFloatImg; }
            set { unselectedFloatImg = value; }
        }


        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        DesignerSerializationVisibility(
          DesignerSerializationVisibility.Hidden)]
        public Image UnselectedFocusImg
        {
            get { return unselectedFocusImg; }
            set { unselectedFocusImg = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        DesignerSerializationVisibility(
          DesignerSerializationVisibility.Hidden)]
        public Image UnselectedNormalImg
        {
            get { return unselectedNormalImg; }
            set { unselectedNormalImg = value; }
        }


        [EditorBrowsable(EditorBrowsableState.Never),
        Browsable(false),
        DesignerSerializationVisibility(
          DesignerSerializationVisibility.Hidden)]
        public Image UnselectedPressImg
        {
            get { return unselectedPressImg; }
            set { unselectedPressImg = value; }
        }


        private Image selectedDisableImg = Resources.ChooseSelectedInvalid;

        private Image selectedNormalImg = Resources.ChooseSelected;

        private Image selectedFloatImg = Resources.ChooseSelectedFloat;

        private Image selectedFocusImg = Resources.ChooseSelectedFocus;

        /// <summary>
        /// Both press images reuse the focus artwork from resources, so pressed and focused look
        /// the same until the press images are replaced.
        /// </summary>
        private Image selectedPressImg = Resources.ChooseSelectedFocus;

        private Image unselectedDisableImg = Resources.ChooseUnselectedInvalid;

        private Image unselectedNormalImg = Resources.ChooseUnselected;

        private Image unselectedFloatImg = Resources.ChooseUnselectedFloat;

        private Image unselectedFocusImg = Resources.ChooseUnselectedFocus;

        private Image unselectedPressImg = Resources.ChooseUnselectedFocus;

        /// <summary>
        /// 获取或设置一个值，用于判断控件图片是否处于选中状态
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            // Assigning the same value again still reassigns all five base images, which is how
            // replaced set images are applied.
            set
            {
                isSelected = value;

                if (isSelected)
                {
                    FloatImg = selectedFloatImg;
                    PressImg = selectedPressImg;
                    FocusImg = selectedFocusImg;
                    DisableImg = selectedDisableImg;
                    //经评估认为不要使用SelectedChanged事件来通知改变至选中，改在类属性Selected的SET中即可，这样更简单且不会因为注册的事件被挂起而无法体现（修改）到控件上，
                    NormalImg = selectedNormalImg;
                }
                else
                {
                    FloatImg = unselectedFloatImg;
                    PressImg = unselectedPressImg;
                    FocusImg = unselectedFocusImg;
                    DisableImg = unselectedDisableImg;
                    NormalImg = unselectedNormalImg;
                }
            }
        }

        public event EventHandler SelectedChanged;

        /// <summary>
        /// 重写系统的响应鼠标事件方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // Base handling runs before the toggle, so MouseClick subscribers still see the
            // selection as it was before the click.
            base.OnMouseClick(e);

            this.IsSelected = !this.isSelected;

            // Raised with null event data, so handlers must not read their EventArgs; a subclass
            // cannot raise this event, so clicks are the only trigger.
            if (SelectedChanged != null)
                SelectedChanged.Invoke(this, null);
        }
    }
}
