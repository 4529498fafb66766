/*
 * Stores the window location as a configuration entry, writing X and Y under the fieldmap keys and
 * reading them back in ToConfigObject.
 */
using System;
using System.Drawing;
using System.Globalization;
using Quavito.Hematology.ConfigService;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 配置数据：界面布局信息
    /// </summary>
    public class ViewLayoutConfig : BaseConfigDataWithFile
    {
        private static string[] fieldmap = new[] { 
            "LocationX",
            "LocationY"
        };

        /// <summary>
        /// 窗口位置信息
        /// </summary>
        private PointF location;

        /// <summary>
        /// 窗口位置信息
        /// </summary>
        public PointF Location
        {
            get
            {
                return this.location;
            }

            set
            {
                location = value;
            }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "ViewLayoutConfig(location={0})", this.location);
        }

        /// <summary>
        /// 构造默认对象
        /// </summary>
        public ViewLayoutConfig()
            : base("ViewLayoutConfig", "ViewLayoutConfig")
        {
            location = PointF.Empty;
        }

        /// <summary>
        /// Writes the float coordinates through CfgConverter.ToString, with fieldmap index 0 for X
        /// and index 1 for Y.
        /// </summary>
        public override ConfigStoreDictionary ToStoreObject()
        {
            ConfigStoreDictionary dic = new ConfigStoreDictionary();

            dic.Add(fieldmap[0], new ConfigNode(CfgConverter.ToString(location.X)));
            dic.Add(fieldmap[1], new ConfigNode(CfgConverter.ToString(location.Y)));

            return dic;
        }

        public override bool ToConfigObject(ConfigStoreDictionary storeObject)
        {
            if (null == storeObject)
            {
                throw new ArgumentNullException("storeObject");
            }

            Int32 posX = 0;
            Int32 posY = 0;
            // Coordinates are read back as Int32 and widened to float, so only whole numbers are
            // kept. Because && short-circuits, Y is parsed only if X succeeded, and the location
            // changes only when both parses succeed.
            if (CfgConverter.TryTo(storeObject[fieldmap[0]].ValueNode, out posX) && CfgConverter.TryTo(storeObject[fieldmap[1]].ValueNode, out posY))
            {
                location.X = (float)posX;
                location.Y = (float)posY;
            }
            else
            {
                // Any parse failure resets the location to the origin (0, 0), yet the method still
                // returns true.
                location = Point.Empty;
            }

            return true;
        }
    } // End class
} // End namespace
