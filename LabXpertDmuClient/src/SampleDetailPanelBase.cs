/*
 * Base for sample detail panels that follow one ISampleViewModel and reload their data when it
 * changes. SetModel moves the change and edit event handlers from the old view model to the new
 * one, and OnDetachApp removes them. On a model change IsFreshed is cleared and RefreshData runs
 * at once only if the panel is active; otherwise OnEnter reloads it on the next display. Derived
 * panels override RefreshData and SetEditState, which is called when editing begins.
 */
using System;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;
using Quavito.Hematology.Logger;

namespace LabXpertDmuClient
{
    public class SampleDetailPanelBase : ModulePanel
    {
        public SampleDetailPanelBase()
        {
            this.Editing = false;
            this.CanEdit = true;
        }

        protected bool IsFreshed { get; set; }

        protected bool Editing { get; set; }

        protected ISampleViewModel ViewModel { get; set; }

        /// <summary>
        /// 是否允许进入编辑状态（质控保存状态则不允许）
        /// </summary>
        protected bool CanEdit { get; set; }

        public virtual void SetModel(ISampleViewModel model)
        {
            if (this.ViewModel != null)
            {
                // Unsubscribing first stops a replaced view model from calling into this panel;
                // passing null only detaches.
                this.ViewModel.ViewModelChanged -= OnViewModelChanged;
                this.ViewModel.BeginEdited -= OnViewModelBeginEdited;
                this.ViewModel.EndEdited -= OnViewModelEndEdited;
            }

            this.ViewModel = model;

            if (model != null)
            {
                this.ViewModel.ViewModelChanged += OnViewModelChanged;
                this.ViewModel.BeginEdited += OnViewModelBeginEdited;
                this.ViewModel.EndEdited += OnViewModelEndEdited;
            }
        }

        protected override void OnDetachApp()
        {
            base.OnDetachApp();

            if (this.ViewModel != null)
            {
                this.ViewModel.ViewModelChanged -= OnViewModelChanged;
                this.ViewModel.BeginEdited -= OnViewModelBeginEdited;
                this.ViewModel.EndEdited -= OnViewModelEndEdited;
            }
        }

        /// <summary>
        /// 每次显示都刷新数据
        /// </summary>
        protected override void OnEnter()
        {
            base.OnEnter();

            this.RefreshData();
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        protected virtual void RefreshData()
        {
            // Marks the data as loaded; OnViewModelChanged clears this flag again.
            this.IsFreshed = true;
        }

        /// <summary>
        /// 设置编辑状态
        /// </summary>
        /// <param name="isEdit"></param>
        protected virtual void SetEditState(bool isEdit)
        {
        }

        /// <summary>
        ///  数据变化
        /// </summary>
        private void OnViewModelChanged(object sender, EventArgs e)
        {
            this.IsFreshed = false;
            //如果当前处于此页面,则刷新数据
            if (this.Isactive)
            {
                this.RefreshData();
            }
        }

        private void OnViewModelBeginEdited(object sender, EventArgs e)
        {
            this.SetEditState(true);
        }

        private void OnViewModelEndEdited(object sender, EventArgs e)
        {
        }
    }
}
