/*
 * Holds one typed value of an expression (a number, text, bool, variable reference, patient age
 * and others) and converts it to and from a ConfigStoreDictionary. The static elementDescriptions
 * table drives the whole class: each ExpressionElementType row names the CLR type its value must
 * have and a pair of writer and reader functions. ToStoreObject always writes four fields named in
 * fieldmap, letting the type's writer fill its own field and default the rest. ToConfigObject
 * reads the Type field first, then picks that type's reader to rebuild val.
 */
using System;
using System.Globalization;
using System.Linq;
using Quavito.Hematology.ConfigService;
using Quavito.Hematology.Utility;
 

namespace Quavito.Hematology.CommonTypes
{
    public class ExpressionElement : IConfigData, IEquatable<ExpressionElement>, ICloneable
    {
        public ExpressionElement()
        {
        }

        /// <summary>
        /// Validates against elementDescriptions, so an element built here always matches its table
        /// row; for example (Number, 5) is rejected because 5 boxes as Int32, not Double, and only
        /// (Number, 5.0) passes.
        /// </summary>
        public ExpressionElement(ExpressionElementType srcType, object srcVal)
        {
            if (srcVal == null)
            {
                throw new ArgumentNullException("srcVal");
            }
            if (!elementDescriptions.Any(d => d.Type == srcType && d.ValType == srcVal.GetType()))
            {
                throw new ArgumentException("Invalid element type or type mismatch.");
            }
            type = srcType;
            val = srcVal;
        }

        /// <summary>
        /// Copy constructor used by Clone. Values that implement ICloneable are cloned; boxed
        /// double and bool values are shared as they are. A string is ICloneable, but its Clone
        /// returns the same instance.
        /// </summary>
        public ExpressionElement(ExpressionElement src)
        {
            if (src == null)
            {
                throw new ArgumentNullException("src");
            }
            type = src.type;
            if(src.val is ICloneable)
            {
                val = (src.val as ICloneable).Clone();
            }
            else
            {
                val = src.val;
            }
        }
        
        /// <summary>
        /// Sets only the type and leaves val null; used by CreateCalculateOnlyElement, which
        /// assigns the value afterwards.
        /// </summary>
        private ExpressionElement(ExpressionElementType srcType)
        {
            type = srcType;
        }

        #region 公共属性
        /// <summary>
        /// Each read builds a new instance, so callers may change Val on the result without
        /// affecting later reads.
        /// </summary>
        public static ExpressionElement True
        {
            get { return new ExpressionElement(ExpressionElementType.Bool, true); }
        }

        public static ExpressionElement False
        {
            get { return new ExpressionElement(ExpressionElementType.Bool, false); }
        }

        public string TemplateName
        {
            get { return templateName; }
        }

        public ExpressionElementType Type
        {
            get { return type; }
        }

        /// <summary>
        /// The setter does no check against elementDescriptions, unlike the public two-argument
        /// constructor.
        /// </summary>
        public object Val
        {
            get { return val; }
            set { val = value; }
        }

        /// <summary>
        /// Returns the ID only for Variable elements; every other type yields an empty string
        /// rather than null.
        /// </summary>
        public string VariableID
        {
            get
            {
                if(Type == ExpressionElementType.Variable)
                {
                    return (val as VariableExpressionElementValue).ID;
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        #endregion

        public static bool operator ==(ExpressionElement obj1, ExpressionElement obj2)
        {
            return ObjectHelper.Equals(obj1, obj2);
        }

        public static bool operator !=(ExpressionElement obj1, ExpressionElement obj2)
        {
            return !ObjectHelper.Equals(obj1, obj2);
        }
        
        #region 公共方法
        /// <summary>
        /// Skips the elementDescriptions check, so val may be of any type as long as it is not
        /// null.
        /// </summary>
        public static ExpressionElement CreateCalculateOnlyElement(ExpressionElementType type, object val)
        {
            if (val == null)
            {
                throw new ArgumentNullException("val");
            }
            return new ExpressionElement(type) { Val = val };
        }

        #endregion

        #region IConfigData 接口实现

        /// <summary>
        /// Example: a Number element holding 2.5 gives Type "Number", Val "2.5" in invariant
        /// culture, and default nodes for PatientAgeVal and VariableExpressionVal. The same writer
        /// is called once per value field, and each writer fills only its own field.
        /// </summary>
        public ConfigStoreDictionary ToStoreObject()
        {
            var storeObj = new ConfigStoreDictionary();
            storeObj.Add(fieldmap[0], new ConfigNode(type.ToString()));
            // First throws if type has no row in elementDescriptions.
            var func = (from d in elementDescriptions where d.Type == type select d.FuncToConfigNode).First();
            storeObj.Add(fieldmap[1], func(val, fieldmap[1]));
            storeObj.Add(fieldmap[2], func(val, fieldmap[2]));
            storeObj.Add(fieldmap[3], func(val, fieldmap[3]));
            return storeObj;
        }

        /// <summary>
        /// Returns false when the Type field does not parse as an enum name or when the type's
        /// reader returns null; that reader is picked by the parsed type, so the order of these
        /// steps matters.
        /// </summary>
        public bool ToConfigObject(ConfigStoreDictionary storeObj)
        {
            if(storeObj == null)
            {
                throw new ArgumentNullException("storeObj");
            }

            // TryParse writes straight into the type field, so type is set before the value is
            // read.
            if(!Enum.TryParse(storeObj[fieldmap[0]].ValueNode, out type))
            {
                return false;
            }
            var func = (from d in elementDescriptions where d.Type == type select d.FuncToConfigObject).First();
            var configObj = func(storeObj);
            if(configObj == null)
            {
                return false;
            }
            val = configObj;
            return true;
        }
        #endregion

        #region ICloneable 接口实现
        /// <summary>
        /// Returns a separate ExpressionElement built by the copy constructor.
        /// </summary>
        public object Clone()
        {
            return new ExpressionElement(this);
        }
        #endregion

        #region IEquatable<ExpressionElement> 接口实现
        /// <summary>
        /// Two elements are equal when type matches and object.Equals on the values is true, so
        /// boxed 2.5 equals another boxed 2.5.
        /// </summary>
        public bool Equals(ExpressionElement other)
        {
            if(object.ReferenceEquals(other, null))
            {
                return false;
            }
            return this.type == other.type && object.Equals(this.val, other.val);
        }
        #endregion

        public override bool Equals(object obj)
        {
            return Equals(obj as ExpressionElement);
        }

        /// <summary>
        /// Hashes only val; this stays consistent with Equals, because elements that compare equal
        /// always have equal values.
        /// </summary>
        public override int GetHashCode()
        {
            return val == null ? 0 : val.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "ExpressionElement(type={0}, val={1})", type, val);
        }

        /// <summary>
        /// Writers share this pattern: they fill only the field their type owns and delegate every
        /// other field name to CreateDefaultConfigNode.
        /// </summary>
        private static ConfigNode TextToConfigNode(object val, string fieldname)
        {
            if (fieldname != fieldmap[1])
            {
                return CreateDefaultConfigNode(fieldname);
            }

            return new ConfigNode((string)val);
        }

        private static ConfigNode DoubleToConfigNode(object val, string fieldname)
        {
            if (fieldname != fieldmap[1])
            {
                return CreateDefaultConfigNode(fieldname);
            }
            // Invariant culture keeps the decimal point as "." so ConfigNodeToDouble can read the
            // value back on any machine culture.
            return new ConfigNode(((double)val).ToString(CultureInfo.InvariantCulture));
        }

        private static ConfigNode BoolToConfigNode(object val, string fieldname)
        {
            if (fieldname != fieldmap[1])
            {
                return CreateDefaultConfigNode(fieldname);
            }
            return new ConfigNode(((bool)val).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Patient-age values are stored as an embedded dictionary under fieldmap[2], not as text.
        /// </summary>
        private static ConfigNode PatientAgeToConfigNode(object val, string fieldname)
        {
            if(fieldname != fieldmap[2])
            {
                return CreateDefaultConfigNode(fieldname);
            }
            return new ConfigNode((val as PatientAgeExpressionElementValue).ToStoreObject());
        }

        private static ConfigNode VariableToConfigNode(object val, string fieldname)
        {
            if(fieldname != fieldmap[3])
            {
                return CreateDefaultConfigNode(fieldname);
            }
            return new ConfigNode((val as VariableExpressionElementValue).ToStoreObject());
        }

        private static object ConfigNodeToText(ConfigStoreDictionary storeObj)
        {
            return storeObj[fieldmap[1]].ValueNode;
        }

        /// <summary>
        /// Returning null instead of throwing makes ToConfigObject report false for an unparsable
        /// number.
        /// </summary>
        private static object ConfigNodeToDouble(ConfigStoreDictionary storeObj)
        {
            double dbl = 0.0;
            // NumberStyles.Any with the invariant culture also accepts group separators, so
            // "1,234.5" reads back as 1234.5.
            if (!double.TryParse(storeObj[fieldmap[1]].ValueNode, NumberStyles.Any, CultureInfo.InvariantCulture, out dbl))
            {
                return null;
            }
            return dbl;
        }

        private static object ConfigNodeToBool(ConfigStoreDictionary storeObj)
        {
            bool val = false;
            if (!bool.TryParse(storeObj[fieldmap[1]].ValueNode, out val))
            {
                return null;
            }
            return val;
        }

        /// <summary>
        /// Reads the embedded dictionary written by PatientAgeToConfigNode and returns null when
        /// the value object rejects it.
        /// </summary>
        private static object ConfigNodeToPatientAge(ConfigStoreDictionary storeObj)
        {
            var obj = new PatientAgeExpressionElementValue();
            if (!obj.ToConfigObject(storeObj[fieldmap[2]].EmbedNode))
            {
                return null;
            }
            return obj;
        }

        private static object ConfigNodeToVariable(ConfigStoreDictionary storeObj)
        {
            var obj = new VariableExpressionElementValue();
            if (!obj.ToConfigObject(storeObj[fieldmap[3]].EmbedNode))
            {
                return null;
            }
            return obj;
        }

        /// <summary>
        /// Default content for fields a type does not use: empty text for Val and a store object
        /// from a new value object for the two embedded fields.
        /// </summary>
        private static ConfigNode CreateDefaultConfigNode(string fieldname)
        {
            if(fieldname == fieldmap[1])
            {
                return new ConfigNode(string.Empty);
            }
            else if(fieldname == fieldmap[2])
            {
                var keyVal = new PatientAgeExpressionElementValue();
                return new ConfigNode(keyVal.ToStoreObject());
            }
            else if(fieldname == fieldmap[3])
            {
                var keyVal = new VariableExpressionElementValue();
                return new ConfigNode(keyVal.ToStoreObject());
            }
            // The writers only call this with fieldmap[1] to fieldmap[3], so this null is not
            // reached from them.
            return null;
        }

        private ExpressionElementType type;
        private object val;

        private readonly string templateName = "ExpressionElement";

        /// <summary>
        /// Index 0 holds the type name, 1 the plain text value, 2 the patient-age dictionary and 3
        /// the variable dictionary; writers and readers address fields by these indexes.
        /// </summary>
        private static string[] fieldmap = { "Type", "Val", "PatientAgeVal", "VariableExpressionVal" };
        
        /// <summary>
        /// One row per supported type; None, Mark, Text, Rule and SampleId all share the string
        /// writer and reader.
        /// </summary>
        private static ExpressionElementDescription[] elementDescriptions = 
        {
            new ExpressionElementDescription(ExpressionElementType.None, typeof(string), TextToConfigNode, ConfigNodeToText),
            new ExpressionElementDescription(ExpressionElementType.Mark, typeof(string), TextToConfigNode, ConfigNodeToText),
            new ExpressionElementDescription(ExpressionElementType.Number, typeof(double), DoubleToConfigNode, ConfigNodeToDouble),
            new ExpressionElementDescription(ExpressionElementType.Text, typeof(string), TextToConfigNode, ConfigNodeToText),
            new ExpressionElementDescription(ExpressionElementType.Bool, typeof(bool), BoolToConfigNode, ConfigNodeToBool),
            new ExpressionElementDescription(ExpressionElementType.Variable, typeof(VariableExpressionElementValue), 
            VariableToConfigNode, ConfigNodeToVariable),
            new ExpressionElementDescription(ExpressionElementType.Rule, typeof(string), TextToConfigNode, ConfigNodeToText),
            new ExpressionElementDescription(ExpressionElementType.PatientAge, typeof(PatientAgeExpressionElementValue), 
            PatientAgeToConfigNode, ConfigNodeToPatientAge),
            new ExpressionElementDescription(ExpressionElementType.SampleId, typeof(string), TextToConfigNode, ConfigNodeToText)
        };

        /// <summary>
        /// Immutable table row binding a type to its value type and its pair of writer and reader
        /// functions; the constructor rejects null arguments.
        /// </summary>
        private struct ExpressionElementDescription
        {
            public ExpressionElementDescription(ExpressionElementType srcType, Type srcValType, Func<object, string, ConfigNode> srcFuncToConfigNode,
                Func<ConfigStoreDictionary, object> srcFuncToConfigObject)
            {
                if (srcValType == null)
                {
                    throw new ArgumentNullException("srcValType");
                }
                if (srcFuncToConfigNode == null)
                {
                    throw new ArgumentNullException("srcFuncToConfigNode");
                }
                if (srcFuncToConfigObject == null)
                {
                    throw new ArgumentNullException("srcFuncToConfigObject");
                }
                type = srcType;
                valType = srcValType;
                funcToConfigNode = srcFuncToConfigNode;
                funcToConfigObject = srcFuncToConfigObject;
            }

            public ExpressionElementType Type
            {
                get { return type; }
            }

            public Type ValType
            {
                get { return valType; }
            }

            public Func<object, string, ConfigNode> FuncToConfigNode
            {
                get { return funcToConfigNode; }
            }

            public Func<ConfigStoreDictionary, object> FuncToConfigObject
            {
                get { return funcToConfigObject; }
            }

            private ExpressionElementType type;
            private Type valType;
            private Func<object, string, ConfigNode> funcToConfigNode;
            private Func<ConfigStoreDictionary, object> funcToConfigObject;
        }
    }
}
