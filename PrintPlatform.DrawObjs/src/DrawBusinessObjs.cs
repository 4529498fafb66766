/*
 * A group of drawing objects that also records a type name and a paper type; Clone copies both and
 * then the children through FillCombineObjs.
 */
namespace PrintPlatform.DrawObjs
{
    /// <summary>
    /// 业务对象：模板中按类型名和纸张保存的一组打印对象（如报告头、报告体、报告尾）
    /// </summary>
    public class DrawBusinessObjs : DrawCombineObjs
    {
        public string TypeName { get; set; }

        public PaperType Paper { get; set; }

        public override DrawObject Clone(bool isSameUniqueID)
        {
            DrawBusinessObjs bsObjs = new DrawBusinessObjs();
            bsObjs.TypeName = TypeName;
            bsObjs.Paper = Paper;
            FillCombineObjs(bsObjs, isSameUniqueID);
            return bsObjs;
        }
    }
}
