namespace Quavito.Hematology.PublicControls
{
    /// <summary>
    /// 视图与应用的绑定
    /// </summary>
    public interface IAppViewBinding
    {
        /// <summary>
        /// 绑定应用
        /// </summary>
        void AttachApp();

        /// <summary>
        /// 解除绑定应用
        /// </summary>
        void DetachApp();
    }
}
