/*
 * Maps element names to serializers for object types that have their own template format, and
 * defines the color-lump serializer. TemplateWriter looks up an object's runtime type name here
 * before trying its built-in branches. The color-lump serializer reads an element into a new
 * DrawColorLump and writes one back under its type name, using the base class's field fill and
 * write helpers.
 */
using System.Collections.Generic;
using System.Xml;
using PrintPlatform.DrawObjs;

namespace PrintPlatform.TemplateManager
{
    /// <summary>
    /// 自定义打印对象的序列化器登记表，按模板中的元素名（即对象的类型名）查找
    /// </summary>
    public class SerializerManager
    {
        /// <summary>
        /// A single shared registry; no member adds entries after construction.
        /// </summary>
        private static readonly SerializerManager instance = new SerializerManager();

        private readonly Dictionary<string, ITemplateSerialize> serializers = new Dictionary<string, ITemplateSerialize>
        {
            { typeof(ParamTable).Name, new ParamTableTemplateSerializer() },
            { typeof(A1cChromaTable).Name, new A1cChromaTableTemplateSerializer() },
            { typeof(ParamTableEx).Name, new ParamTableExTemplateSerializer() },
            { typeof(DrawColorLump).Name, new ColorLumpTemplateSerializer() }
        };

        public static SerializerManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 没有登记的名称返回null
        /// </summary>
        public ITemplateSerialize GetSerializer(string name)
        {
            ITemplateSerialize serializer;
            // The null check is needed because Dictionary throws on a null key; names that are not
            // registered also give null.
            return (name != null && serializers.TryGetValue(name, out serializer)) ? serializer : null;
        }
    }

    /// <summary>
    /// 色块的序列化：一个以类型名命名的元素，字段写作属性，先读版本字段再读其余字段
    /// </summary>
    public class ColorLumpTemplateSerializer : TableTemplateSerializer
    {
        public override DrawObject ReadDrawObject(XmlElement xe)
        {
            if (xe == null)
            {
                return null;
            }
            DrawColorLump lump = new DrawColorLump();
            // The version field is read first, into the inner version object, and then the lump's
            // own fields are read from the same element.
            FillFieldContent(xe, lump.InnerVersionObj,
                new List<SerialFieldInfo>() { lump.InnerVersionObj.GetVersionSerializeField() });
            FillFieldContent(xe, lump, lump.CreateSerializeFields());
            return lump;
        }

        public override void WriteDrawObject(XmlDocument xmlDoc, XmlElement root, DrawObject drawObj)
        {
            DrawColorLump lump = drawObj as DrawColorLump;
            if (xmlDoc == null || root == null || lump == null)
            {
                return;
            }
            // The object is stamped with its newest version before its fields are written.
            lump.InnerCurrentVersion = lump.InnerNewestVersion;
            // The element is named after the runtime type, which is the same key the registry
            // uses.
            XmlElement lumpXe = xmlDoc.CreateElement(lump.GetType().Name);
            WriteFieldContent(xmlDoc, lumpXe, lump.CreateSerializeFields());
            root.AppendChild(lumpXe);
        }
    }
}
