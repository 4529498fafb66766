namespace PrintPlatform.TemplateManager
{
    using System.Xml;
    using PrintPlatform.DrawObjs;

    /// <summary>
    /// 模板序列化接口
    /// </summary>
    public interface ITemplateSerialize
    {
        /// <summary>
        /// 读取模板文件中的打印域到绘图对象
        /// </summary>
        /// <param name="xe"></param>
        /// <returns></returns>
        DrawObject ReadDrawObject(XmlElement xe);

        /// <summary>
        /// 写打印域到模板文件中
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="root"></param>
        /// <param name="drawObj"></param>
        void WriteDrawObject(XmlDocument xmlDoc, XmlElement root, DrawObject drawObj);
    }
}
