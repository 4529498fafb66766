/*
 * Builds the CustomPropertyCollection that describes a drawing object, a text, picture, strip,
 * line or template header, as a list of labelled, categorised entries bound to that object's
 * members. A PropertyNameParse built from the constructor's file name turns each member name into
 * a label and a description. The public entry point dispatches on the object's runtime type to one
 * builder per type. Each builder adds entries in a fixed order, and some entries depend on
 * MainForm.ConfigType or on the text type. PropertyElement is the record that passes one lookup
 * result from the parser to the builders.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using PrintPlatform.DrawObjs;
using PrintPlatform.TemplateManager;

namespace CustomPrintTemplate
{
    public class CustomPropertyManger
    {
        /// <summary>
        /// Resolves each member name to the label and description passed to CustomProperty; it is
        /// created once per manager from the file named in the constructor.
        /// </summary>
        PropertyNameParse pnp;
        /// <summary>
        /// Category labels: common tags basic entries and advance tags advanced ones; each entry
        /// added below takes one of the two.
        /// </summary>
        string common;
        string advance;
        /// <summary>
        /// When non-empty, these static labels replace the built-in defaults. The constructor
        /// copies them once, so setting them only affects managers created afterwards.
        /// </summary>
        public static string Common;
        public static string Advance;
        public CustomPropertyManger(string docName)
        {
            pnp = new PropertyNameParse(docName);
            common = "常规";
            advance = "高级";
            if (!string.IsNullOrEmpty(Common))
            {
                common = Common;
            }
            if (!string.IsNullOrEmpty(Advance))
            {
                advance = Advance;
            }
        }

        /// <summary>
        /// Tests o against each supported type with separate if statements rather than else-if, so
        /// a later match overwrites an earlier result. An object of any other type, or null, yields
        /// the empty collection created first.
        /// </summary>
        public CustomPropertyCollection GetObjectPropertyCollection(object o)
        {
            CustomPropertyCollection collection = new CustomPropertyCollection();

            if (o is DrawStrip)
            {
                collection = GetObjectPropertyCollection((DrawStrip)o);
            }
            if (o is DrawPicRect)
            {
                collection = GetObjectPropertyCollection((DrawPicRect)o);
            }
            if (o is DrawTextRect)
            {
                collection = GetObjectPropertyCollection((DrawTextRect)o);
            }
            if (o is DrawLine)
            {
                collection = GetObjectPropertyCollection((DrawLine)o);
            }
            if (o is TplHeadInfo)
            {
                collection = GetObjectPropertyCollection((TplHeadInfo)o);
            }
            return collection;
        }

        /// <summary>
        /// Header entries bound to the TplHeadInfo. The name, paper type and paper size go under
        /// the common category, and the remaining flags go under the advanced one.
        /// </summary>
        private CustomPropertyCollection GetObjectPropertyCollection(TplHeadInfo tplInfo)
        {
            CustomPropertyCollection collection = new CustomPropertyCollection();
            PropertyElement pe = new PropertyElement();
            pe = pnp.GetPropertyElementByEnName("TemplateName");
            collection.Add(new CustomProperty(pe.LanName,"TemplateName",common,pe.Comment,tplInfo));

            pe = pnp.GetPropertyElementByEnName("PaperType");
            collection.Add(new CustomProperty(pe.LanName, "PaperType", common, pe.Comment, tplInfo));

            pe = pnp.GetPropertyElementByEnName("PaperSize");
            collection.Add(new CustomProperty(pe.LanName, "PaperSize", common, pe.Comment, tplInfo));

            pe = pnp.GetPropertyElementByEnName("IsOnePageTwoReport");
            // Boolean members are paired with BoolValueConverter, and other enumerated members
            // with their own converter types, passed as the last argument.
            collection.Add(new CustomProperty(pe.LanName, "IsOnePageTwoReport", advance, pe.Comment, tplInfo,
                typeof(BoolValueConverter)));

            // MainForm.ConfigType is read on every call, so the Direction entry follows the
            // configuration current at the time of the call and is left out only under Tpl5500.
            if (ConfigType.Tpl5500 != MainForm.ConfigType)
            {
                pe = pnp.GetPropertyElementByEnName("Direction");
                collection.Add(new CustomProperty(pe.LanName, "Direction", advance, pe.Comment, tplInfo,
                    typeof(DirectionConverter)));
            }

            pe = pnp.GetPropertyElementByEnName("PrintType");
            collection.Add(new CustomProperty(pe.LanName, "PrintType", advance, pe.Comment, tplInfo,
                typeof(PrintTypeConverter)));

            pe = pnp.GetPropertyElementByEnName("EnableGroupIndex");
            collection.Add(new CustomProperty(pe.LanName, "EnableGroupIndex", advance, pe.Comment, tplInfo,
                typeof(BoolValueConverter)));

            pe = pnp.GetPropertyElementByEnName("DoubleColumn");
            collection.Add(new CustomProperty(pe.LanName, "DoubleColumn", advance, pe.Comment, tplInfo,
                typeof(BoolValueConverter)));

            return collection;
        }

        /// <summary>
        /// Line entries. Name and PrintID use the longer CustomProperty form, which takes a
        /// property-name array, typeof(string), two empty strings and two true flags, while the
        /// other entries use the shorter form.
        /// </summary>
        private CustomPropertyCollection GetObjectPropertyCollection(DrawLine line)
        {
            CustomPropertyCollection collection = new CustomPropertyCollection();
            PropertyElement pe = new PropertyElement();

            pe = pnp.GetPropertyElementByEnName("Name");
            collection.Add(new CustomProperty(pe.LanName, new string[] { "Name" }, typeof(string), "", "",
             true, true, common, pe.Comment, line));

            pe = pnp.GetPropertyElementByEnName("PrintID");
            collection.Add(new CustomProperty(pe.LanName, new string[] { "PrintID" }, typeof(string), "", "",
             true, true, common, pe.Comment, line));

            pe = pnp.GetPropertyElementByEnName("IsPrint");
            collection.Add(new CustomProperty(pe.LanName, "IsPrint", common, pe.Comment, line,
                typeof(BoolValueConverter)));

            pe = pnp.GetPropertyElementByEnName("IsSelected");
            collection.Add(new CustomProperty(pe.LanName, "IsSelected", common, pe.Comment, line,
                typeof(BoolValueConverter)));

            pe = pnp.GetPropertyElementByEnName("StartPoint");
            collection.Add(new CustomProperty(pe.LanName, "StartPoint", common, pe.Comment, line));

            pe = pnp.GetPropertyElementByEnName("EndPoint");
            collection.Add(new CustomProperty(pe.LanName, "EndPoint", common, pe.Comment, line));

            pe = pnp.GetPropertyElementByEnName("GroupIndex");
            collection.Add(new CustomProperty(pe.LanName, "GroupIndex", common, pe.Comment, line));

            // Border colour and style are offered only under Tpl3150Vertical; border width is
            // added under every configuration.
            if (ConfigType.Tpl3150Vertical == MainForm.ConfigType)
            {
                pe = pnp.GetPropertyElementByEnName("BorderLineColor");
                collection.Add(new CustomProperty(pe.LanName, "BorderLineColor", advance, pe.Comment, line));

                pe = pnp.GetPropertyElementByEnName("BorderLineStyle");
                collection.Add(new CustomProperty(pe.LanName, "BorderLineStyle", advance, pe.Comment, line,
                    typeof(DashStyleConverter)));
            }

            pe = pnp.GetPropertyElementByEnName("EveryPagePrint");
            collection.Add(new CustomProperty(pe.LanName, "EveryPagePrint", advance, pe.Comment, line,
                typeof(BoolValueConverter)));

            pe = pnp.GetPropertyElementByEnName("PageRepeatPrint");
            collection.Add(new CustomProperty(pe.LanName, "PageRepeatPrint", advance, pe.Comment, line,
                typeof(BoolValueConverter)));

            // IdvmName is optional. When the mapping file is loaded but has no entry for it, the
            // lookup returns null and the entry is skipped. The other lookups here are used
            // without a null check, so a loaded mapping file must define them.
            pe = pnp.GetPropertyElementByEnName("IdvmName");
            if (pe != null)
            {
                collection.Add(new CustomProperty(pe.LanName, "IdvmName", advance, pe.Comment, line,
                    typeof(IDVMConverter)));
            }

            pe = pnp.GetPropertyElementByEnName("BorderLineWidth");
            collection.Add(new CustomProperty(pe.LanName, "BorderLineWidth", advance, pe.Comment, line));

            return collection;
        }

        /// <summary>
        /// Text entries. It starts with the Name and PrintID pair chosen by text.Type, then adds
        /// display, layout and border entries. IdvmName is considered only for Edit text.
        /// </summary>
        private CustomPropertyCollection GetObjectPropertyCollection(DrawTextRect text)
        {
            CustomPropertyCollection collection = new CustomPropertyCollection();
            PropertyElement pe = new PropertyElement();

            // The element returned here is replaced by the next lookup; only the two entries the
            // helper adds to collection carry forward.
            pe = AddIDAndNameByType(text, collection, pe);

            pe = pnp.GetPropertyElementByEnName("IsPrint");
            collection.Add(new CustomProperty(pe.LanName, "IsPrint", common, pe.Comment, text,
                typeof(BoolValueConverter)));

            pe = pnp.GetPropertyElementByEnName("IsSelected");
            collection.Add(new CustomProperty(pe.LanName, "IsSelected", common, pe.Comment, text,
                typeof(BoolValueConverter)));

            pe = pnp.GetPropertyElementByEnName("Align");
            collection.Add(new CustomProperty(pe.LanName, "Align", common, pe.Comment, text,
                typeof(AlignmentConverter)));

            pe = pnp.GetPropertyElementByEnName("IsCharAlignment");
            collection.Add(new CustomProperty(pe.LanName, "IsCharAlignment", common, pe.Comment, text,
                typeof(BoolValueConverter)));

            pe = pnp.GetPropertyElementByEnName("IsRotated");
            collection.Add(new CustomProperty(pe.LanName, "IsRotated", common, pe.Comment, text,
                typeof(BoolValueConverter)));

            pe = pnp.GetPropertyElementByEnName("NoWrap");
            collection.Add(new CustomProperty(pe.LanName, "NoWrap", common, pe.Comment, text,
                typeof(BoolValueConverter)));

            // The label and description are looked up under StringTrimming, while the entry is
            // bound to the member StrTrimming.
            pe = pnp.GetPropertyElementByEnName("StringTrimming");
            collection.Add(new CustomProperty(pe.LanName, "StrTrimming", common, pe.Comment, text,
                typeof(TrimmingConverter)));

            pe = pnp.GetPropertyElementByEnName("ScrPoint");
            collection.Add(new CustomProperty(pe.LanName, "ScrPoint", common, pe.Comment, text));

            pe = pnp.GetPropertyElementByEnName("Text");
            collection.Add(new CustomProperty(pe.LanName, "Text", common, pe.Comment, text));

            pe = pnp.GetPropertyElementByEnName("TextFont");
            collection.Add(new CustomProperty(pe.LanName,"TextFont",common,pe.Comment,text));

            pe = pnp.GetPropertyElementByEnName("RectWidth");
            collection.Add(new CustomProperty(pe.LanName, "RectWidth", common, pe.Comment, text));


            pe = pnp.GetPropertyElementByEnName("RectHeight");
            collection.Add(new CustomProperty(pe.LanName, "RectHeight", common, pe.Comment, text));

            pe = pnp.GetPropertyElementByEnName("GroupIndex");
            collection.Add(new CustomProperty(pe.LanName, "GroupIndex", common, pe.Comment, text));

            pe = pnp.GetPropertyElementByEnName("TextColor");
            collection.Add(new CustomProperty(pe.LanName, "TextColor", advance, pe.Comment, text));

            pe = pnp.GetPropertyElementByEnName("LineAlign");
            collection.Add(new CustomProperty(pe.LanName, "LineAlign", advance, pe.Comment, text,
                typeof(LineAlignmentConverter)));

            pe = pnp.GetPropertyElementByEnName("IsPrintBorderLine");
            collection.Add(new CustomProperty(pe.LanName, "IsPrintBorderLine", advance, pe.Comment, text,
                typeof(BoolValueConverter)));

            // Background colour, border colour and border style are added only under
            // Tpl3150Vertical, as they are for pictures, strips and the line's border entries.
            if (ConfigType.Tpl3150Vertical == MainForm.ConfigType)
            {
                pe = pnp.GetPropertyElementByEnName("BackColor");
                collection.Add(new CustomProperty(pe.LanName, "BackColor", advance, pe.Comment, text));

                pe = pnp.GetPropertyElementByEnName("BorderLineColor");
                collection.Add(new CustomProperty(pe.LanName, "BorderLineColor", advance, pe.Comment, text));

                pe = pnp.GetPropertyElementByEnName("BorderLineStyle");
                collection.Add(new CustomProperty(pe.LanName, "BorderLineStyle", advance, pe.Comment, text,
                                    typeof(DashStyleConverter)));
            }

            pe = pnp.GetPropertyElementByEnName("BorderLineWidth");
            collection.Add(new CustomProperty(pe.LanName, "BorderLineWidth", advance, pe.Comment, text));

            pe = pnp.GetPropertyElementByEnName("EveryPagePrint");
            collection.Add(new CustomProperty(pe.LanName, "EveryPagePrint", advance, pe.Comment, text,
                typeof(BoolValueConverter)));

            pe = pnp.GetPropertyElementByEnName("PageRepeatPrint");
            collection.Add(new CustomProperty(pe.LanName, "PageRepeatPrint", advance, pe.Comment, text,
                typeof(BoolValueConverter)));
            // Fix text and any other text type get no IdvmName entry, even when the mapping file
            // defines one.
            if (text.Type == TextType.Edit)
            {
                pe = pnp.GetPropertyElementByEnName("IdvmName");
                if (pe != null)
                {
                    collection.Add(new CustomProperty(pe.LanName, "IdvmName", advance, pe.Comment, text,
                        typeof(IDVMConverter)));
                }
            }

            return collection;
        }

        /// <summary>
        /// Adds the Name and PrintID entries for a text according to its type. Edit text gets Name
        /// with NameEditor. Fix text gets LabelNameEditor under Tpl3150Vertical and NameEditor
        /// otherwise. Any other type gets Name in the longer form. PrintID is added in the longer
        /// form in all three cases. The PrintID element looked up last is returned.
        /// </summary>
        private PropertyElement AddIDAndNameByType(DrawTextRect text, CustomPropertyCollection collection, PropertyElement pe)
        {
            switch (text.Type)
            {
                case TextType.Edit:
                    {
                        pe = pnp.GetPropertyElementByEnName("Name");
                        collection.Add(new CustomProperty(pe.LanName, "Name", common, pe.Comment, text,
                            typeof(NameEditor)));
                        pe = pnp.GetPropertyElementByEnName("PrintID");
                        collection.Add(new CustomProperty(pe.LanName, new string[] { "PrintID" }, typeof(string), string.Empty, string.Empty,
                    true, true, common, pe.Comment, text));
                        break;
                    }
                case TextType.Fix:
                    {
                        pe = pnp.GetPropertyElementByEnName("Name");
                        if (ConfigType.Tpl3150Vertical == MainForm.ConfigType)
                        {
                            collection.Add(new CustomProperty(pe.LanName, "Name", common, pe.Comment, text,
                                typeof(LabelNameEditor)));
                        }
                        else
                        {
                            collection.Add(new CustomProperty(pe.LanName, "Name", common, pe.Comment, text,
                                typeof(NameEditor)));
                        }
                        pe = pnp.GetPropertyElementByEnName("PrintID");
                        collection.Add(new CustomProperty(pe.LanName, new string[] { "PrintID" }, typeof(string), string.Empty, string.Empty,
                    true, true, common, pe.Comment, text));
                        break;
                    }
                default:
                    {
                        pe = pnp.GetPropertyElementByEnName("Name");

                        collection.Add(new CustomProperty(pe.LanName, new string[] { "Name" }, typeof(string), "", "",
                          true, true, common, pe.Comment, text));

                        pe = pnp.GetPropertyElementByEnName("PrintID");
                        collection.Add(new CustomProperty(pe.LanName, new string[] { "PrintID" }, typeof(string), string.Empty, string.Empty,
                    true, true, common, pe.Comment, text));
                        break;
                    }
            }
            return pe;
        }

        /// <summary>
        /// Picture entries. PicFileName with PicFileEditor appears only under Tpl3150Vertical, and
        /// the width and height entries change form under Tpl5500.
        /// </summary>
        private CustomPropertyCollection GetObjectPropertyCollection(DrawPicRect pic)
        {
            CustomPropertyCollection collection = new CustomPropertyCollection();
            PropertyElement pe = new PropertyElement();
            pe = pnp.GetPropertyElementByEnName("Name");
            collection.Add(new CustomProperty(pe.LanName, "Name", common, pe.Comment, pic,
                typeof(NameEditor)));

            pe = pnp.GetPropertyElementByEnName("PrintID");

            collection.Add(new CustomProperty(pe.LanName, new string[] { "PrintID" }, typeof(string), string.Empty, string.Empty,
                    true, true, common, pe.Comment, pic));

            if (ConfigType.Tpl3150Vertical == MainForm.ConfigType)
            {
                pe = pnp.GetPropertyElementByEnName("PicFileName");
                collection.Add(new CustomProperty(pe.LanName, "PicFileName", common, pe.Comment, pic,
                    typeof(PicFileEditor)));
            }

            pe = pnp.GetPropertyElementByEnName("IsPrint");
            collection.Add(new CustomProperty(pe.LanName, "IsPrint", common, pe.Comment, pic,
                typeof(BoolValueConverter)));

            pe = pnp.GetPropertyElementByEnName("IsSelected");
            collection.Add(new CustomProperty(pe.LanName, "IsSelected", common, pe.Comment, pic,
                typeof(BoolValueConverter)));

            pe = pnp.GetPropertyElementByEnName("ScrPoint");
            collection.Add(new CustomProperty(pe.LanName, "ScrPoint", common, pe.Comment, pic));

            // Under Tpl5500 the width and height use the longer form with typeof(string) and the
            // true flags; under any other configuration they use the shorter form, like text and
            // strips.
            if (ConfigType.Tpl5500 == MainForm.ConfigType)
            {
                pe = pnp.GetPropertyElementByEnName("RectWidth");


                collection.Add(new CustomProperty(pe.LanName, new string[] { "RectWidth" }, typeof(string), "", "",
              true, true, common, pe.Comment, pic));

                pe = pnp.GetPropertyElementByEnName("RectHeight");
                collection.Add(new CustomProperty(pe.LanName, new string[] { "RectHeight" }, typeof(string), "", "",
              true, true, common, pe.Comment, pic));
            }
            else
            {
                pe = pnp.GetPropertyElementByEnName("RectWidth");
                collection.Add(new CustomProperty(pe.LanName, "RectWidth", common, pe.Comment, pic));

                pe = pnp.GetPropertyElementByEnName("RectHeight");
                collection.Add(new CustomProperty(pe.LanName, "RectHeight", common, pe.Comment, pic));
            }

            pe = pnp.GetPropertyElementByEnName("GroupIndex");
            collection.Add(new CustomProperty(pe.LanName, "GroupIndex", common, pe.Comment, pic));

            pe = pnp.GetPropertyElementByEnName("IsPrintBorderLine");
            collection.Add(new CustomProperty(pe.LanName, "IsPrintBorderLine", advance, pe.Comment, pic,
                typeof(BoolValueConverter)));

            if (ConfigType.Tpl3150Vertical == MainForm.ConfigType)
            {
                pe = pnp.GetPropertyElementByEnName("BackColor");
                collection.Add(new CustomProperty(pe.LanName, "BackColor", advance, pe.Comment, pic));

                pe = pnp.GetPropertyElementByEnName("BorderLineColor");
                collection.Add(new CustomProperty(pe.LanName, "BorderLineColor", advance, pe.Comment, pic));

                pe = pnp.GetPropertyElementByEnName("BorderLineStyle");
                collection.Add(new CustomProperty(pe.LanName, "BorderLineStyle", advance, pe.Comment, pic,
                                        typeof(DashStyleConverter)));
            }

            pe = pnp.GetPropertyElementByEnName("BorderLineWidth");
            collection.Add(new CustomProperty(pe.LanName, "BorderLineWidth", advance, pe.Comment, pic));

            pe = pnp.GetPropertyElementByEnName("EveryPagePrint");
            collection.Add(new CustomProperty(pe.LanName, "EveryPagePrint", advance, pe.Comment, pic,
                typeof(BoolValueConverter)));

            pe = pnp.GetPropertyElementByEnName("PageRepeatPrint");
            collection.Add(new CustomProperty(pe.LanName, "PageRepeatPrint", advance, pe.Comment, pic,
                typeof(BoolValueConverter)));
            // The last four lookups are each optional: an entry is added only when the mapping
            // file yields an element for it.
            pe = pnp.GetPropertyElementByEnName("IdvmName");
            if (pe != null)
            {
                collection.Add(new CustomProperty(pe.LanName, "IdvmName", advance, pe.Comment, pic,
                    typeof(IDVMConverter)));
            }
            pe = pnp.GetPropertyElementByEnName("PictureMode");
            if (pe != null)
            {
                // PictureMode is paired with the framework's System.ComponentModel.EnumConverter
                // rather than one of the custom converters used elsewhere.
                collection.Add(new CustomProperty(pe.LanName, "PictureMode", common, pe.Comment, pic,
                    typeof(System.ComponentModel.EnumConverter)));
            }
            pe = pnp.GetPropertyElementByEnName("Align");
            if (pe != null)
            {
                collection.Add(new CustomProperty(pe.LanName, "Align", common, pe.Comment, pic,
                    typeof(AlignmentConverter)));
            }
            pe = pnp.GetPropertyElementByEnName("LineAlign");
            if (pe != null)
            {
                collection.Add(new CustomProperty(pe.LanName, "LineAlign", common, pe.Comment, pic,
                    typeof(LineAlignmentConverter)));
            }
            return collection;
        }

        /// <summary>
        /// Strip entries. Unlike the other types, PrintID uses the shorter form with
        /// PrintIDConverter. Strip-only entries include ParamValue, NormalColor, LowValueColor,
        /// HighValueColor, RectDis and ParaRectWidth.
        /// </summary>
        private CustomPropertyCollection GetObjectPropertyCollection(DrawStrip strip)
        {
            CustomPropertyCollection collection = new CustomPropertyCollection();
            PropertyElement pe = new PropertyElement();
            pe = pnp.GetPropertyElementByEnName("Name");
            collection.Add(new CustomProperty(pe.LanName, "Name", common, pe.Comment, strip,
                typeof(NameEditor)));

            pe = pnp.GetPropertyElementByEnName("PrintID");
            collection.Add(new CustomProperty(pe.LanName, "PrintID", common, pe.Comment, strip,
                typeof(PrintIDConverter)));

            pe = pnp.GetPropertyElementByEnName("ParamValue");
            collection.Add(new CustomProperty(pe.LanName, "ParamValue", common, pe.Comment, strip));

            pe = pnp.GetPropertyElementByEnName("IsPrint");
            collection.Add(new CustomProperty(pe.LanName, "IsPrint", common, pe.Comment, strip,
                typeof(BoolValueConverter)));

            pe = pnp.GetPropertyElementByEnName("IsSelected");
            collection.Add(new CustomProperty(pe.LanName, "IsSelected", common, pe.Comment, strip,
                typeof(BoolValueConverter)));

            pe = pnp.GetPropertyElementByEnName("ScrPoint");
            collection.Add(new CustomProperty(pe.LanName, "ScrPoint", common, pe.Comment, strip));

            pe = pnp.GetPropertyElementByEnName("RectWidth");
            collection.Add(new CustomProperty(pe.LanName, "RectWidth", common, pe.Comment, strip));

            pe = pnp.GetPropertyElementByEnName("RectHeight");
            collection.Add(new CustomProperty(pe.LanName, "RectHeight", common, pe.Comment, strip));

            pe = pnp.GetPropertyElementByEnName("NormalColor");
            collection.Add(new CustomProperty(pe.LanName, "NormalColor", common, pe.Comment, strip));

            pe = pnp.GetPropertyElementByEnName("LowValueColor");
            collection.Add(new CustomProperty(pe.LanName, "LowValueColor", common, pe.Comment, strip));

            pe = pnp.GetPropertyElementByEnName("HighValueColor");
            collection.Add(new CustomProperty(pe.LanName, "HighValueColor", common, pe.Comment, strip));

            pe = pnp.GetPropertyElementByEnName("GroupIndex");
            collection.Add(new CustomProperty(pe.LanName, "GroupIndex", common, pe.Comment, strip));

            pe = pnp.GetPropertyElementByEnName("IsPrintBorderLine");
            collection.Add(new CustomProperty(pe.LanName, "IsPrintBorderLine", advance, pe.Comment, strip,
                typeof(BoolValueConverter)));

            if (ConfigType.Tpl3150Vertical == MainForm.ConfigType)
            {
                pe = pnp.GetPropertyElementByEnName("BackColor");
                collection.Add(new CustomProperty(pe.LanName, "BackColor", advance, pe.Comment, strip));

                pe = pnp.GetPropertyElementByEnName("BorderLineColor");
                collection.Add(new CustomProperty(pe.LanName, "BorderLineColor", advance, pe.Comment, strip));

                pe = pnp.GetPropertyElementByEnName("BorderLineStyle");
                collection.Add(new CustomProperty(pe.LanName, "BorderLineStyle", advance, pe.Comment, strip,
                                    typeof(DashStyleConverter)));
            }

            pe = pnp.GetPropertyElementByEnName("BorderLineWidth");
            collection.Add(new CustomProperty(pe.LanName, "BorderLineWidth", advance, pe.Comment, strip));

            pe = pnp.GetPropertyElementByEnName("RectDis");
            collection.Add(new CustomProperty(pe.LanName, "RectDis", advance, pe.Comment, strip));

            pe = pnp.GetPropertyElementByEnName("ParaRectWidth");
            collection.Add(new CustomProperty(pe.LanName, "ParaRectWidth", advance, pe.Comment, strip));

            pe = pnp.GetPropertyElementByEnName("EveryPagePrint");
            collection.Add(new CustomProperty(pe.LanName, "EveryPagePrint", advance, pe.Comment, strip,
                typeof(BoolValueConverter)));

            pe = pnp.GetPropertyElementByEnName("PageRepeatPrint");
            collection.Add(new CustomProperty(pe.LanName, "PageRepeatPrint", advance, pe.Comment, strip,
                typeof(BoolValueConverter)));

            pe = pnp.GetPropertyElementByEnName("IdvmName");
            if (pe != null)
            {
                collection.Add(new CustomProperty(pe.LanName, "IdvmName", advance, pe.Comment, strip,
                    typeof(IDVMConverter)));
            }
            return collection;
        }

    }
    /// <summary>
    /// One mapping entry: PropertyName is the member name, LanName the label passed to
    /// CustomProperty, and Comment the description passed with it.
    /// </summary>
    public class PropertyElement
    {
        public string PropertyName;
        public string LanName;
        public string Comment;
        public PropertyElement()
        {
        }
    }

    /// <summary>
    /// Reads the XML mapping between member names and labels. It answers lookups in either
    /// direction, and when no file is loaded it echoes the name back.
    /// </summary>
    public class PropertyNameParse
    {
        private string docName;
        private System.Xml.XmlDocument xmlDoc;
        private System.Xml.XmlElement root;
        private System.Xml.XPath.XPathNavigator nav;
        /// <summary>
        /// A null or empty name throws ArgumentNullException. An existing file is loaded at once,
        /// and XmlDocument.Load throws if its content is not well-formed XML.
        /// </summary>
        public PropertyNameParse(string docName)
        {
            this.docName = docName;
            if (string.IsNullOrEmpty(docName))
            {
                throw new ArgumentNullException("docName");
            }
            System.IO.FileInfo fi = new System.IO.FileInfo(docName);
            if (fi.Exists)
            {
                xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.Load(docName);
                root = xmlDoc.DocumentElement;
                nav = xmlDoc.CreateNavigator();
            }
            else
            {
                // Construction still completes, leaving nav null, so every later lookup takes the
                // fallback branch and returns the given name as both member name and label.
                System.Windows.Forms.MessageBox.Show(docName + " is not found!");
            }
        }

        /// <summary>
        /// Selects every Name element, at any depth, whose PropertyName attribute equals
        /// propertyName, and reads the first one in document order. Example: a query for Text
        /// copies the LanName and Comment attributes of that element, and a missing attribute comes
        /// back as an empty string. With a loaded document and no match, it returns null.
        /// </summary>
        public PropertyElement GetPropertyElementByEnName(string propertyName)
        {
            PropertyElement pe = new PropertyElement();
            if (nav == null)
            {
                // Without a loaded file the member name serves as the display name.
                pe.PropertyName = propertyName;
                pe.LanName = propertyName;
                pe.Comment = string.Empty;
                return pe;
            }
            System.Xml.XPath.XPathNodeIterator nodeIte = nav.Select("//Name[@PropertyName='" + propertyName + "']");
            if (nodeIte.Count > 0)
            {
                // The iterator starts before the first node, so MoveNext must run before Current
                // refers to the match.
                nodeIte.MoveNext();
                pe.PropertyName = propertyName;
                pe.LanName = nodeIte.Current.GetAttribute("LanName", nodeIte.Current.NamespaceURI);
                pe.Comment = nodeIte.Current.GetAttribute("Comment", nodeIte.Current.NamespaceURI);
            }
            else
            {
                pe = null;
            }
            return pe;
        }

        /// <summary>
        /// The reverse of GetPropertyElementByEnName. It matches on the LanName attribute and fills
        /// PropertyName from the element; it returns null when a loaded document has no match, and
        /// the given name itself when nothing is loaded.
        /// </summary>
        public PropertyElement GetPropertyElementByLanName(string lanName)
        {
            PropertyElement pe = new PropertyElement();
            if (nav == null)
            {
                pe.PropertyName = lanName;
                pe.LanName = lanName;
                pe.Comment = string.Empty;
                return pe;
            }
            // As with the forward lookup, the first matching element in document order wins when
            // several share the same label.
            System.Xml.XPath.XPathNodeIterator nodeIte = nav.Select("//Name[@LanName='" + lanName + "']");
            if (nodeIte.Count > 0)
            {
                nodeIte.MoveNext();
                pe.PropertyName = nodeIte.Current.GetAttribute("PropertyName", nodeIte.Current.NamespaceURI);
                pe.LanName = lanName;
                pe.Comment = nodeIte.Current.GetAttribute("Comment", nodeIte.Current.NamespaceURI);
            }
            else
            {
                pe = null;
            }
            return pe;
        }
    }


}
