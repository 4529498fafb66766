/*
 * Provides the base class for settings pages. It offers virtual data hooks that do nothing by
 * default and thin wrappers around CompareHelper for comparing JSON snapshots.
 */
namespace LabXpertDmuClient
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using Quavito.Hematology.PublicControls;
    using System.Windows.Forms;

    public class SetupBase : ModulePanel
    {
        /// <summary>
        /// Backing field for SrcDic, a snapshot that subclasses may use with HasChange.
        /// </summary>
        private Dictionary<string, string> srcDic;

        private IContainer components;

        public SetupBase()
        {
            this.InitializeComponent();
            this.AutoScaleMode = AutoScaleMode.None;
        }

        protected Dictionary<string, string> SrcDic
        {
            get
            {
                return this.srcDic;
            }

            set
            {
                this.srcDic = value;
            }
        }

        /// <summary>
        /// No-op by default; subclasses override it to load their models.
        /// </summary>
        public virtual void SetData(object data)
        {
            return;
        }

        /// <summary>
        /// Returns null unless a subclass overrides it.
        /// </summary>
        public virtual object GetData()
        {
            return null;
        }

        /// <summary>
        /// Reports no changes unless a subclass overrides it.
        /// </summary>
        public virtual bool IsDataChanged()
        {
            return false;
        }

        public virtual void SetReadonly(bool isReadonly)
        {
            return;
        }

        /// <summary>
        /// Passes the array and the field name unchanged to CompareHelper.GetJsonDicFromArray.
        /// </summary>
        protected Dictionary<string, string> GetJsonDicFromArray(
            object[] array,
            string filed)
        {
            return CompareHelper.GetJsonDicFromArray(array, filed);
        }

        /// <summary>
        /// The parameters shadow the srcDic field; the dictionaries passed in are the ones
        /// compared.
        /// </summary>
        protected bool HasChange(
            Dictionary<string, string> srcDic,
            Dictionary<string, string> newDic)
        {
            return CompareHelper.HasChange(srcDic, newDic);
        }

        /// <summary>
        /// The class constraint on T matches the one required by CompareHelper.GetListFromJsonDic.
        /// </summary>
        protected List<T> GetListFromJsonDic<T>(Dictionary<string, string> dic) where T : class
        {
            return CompareHelper.GetListFromJsonDic<T>(dic);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        }
    }
}
