using System;
using System.Collections.Generic;

namespace Quavito.Hematology.CommonTypes
{
	/// <summary>
	/// 仪器扫描细胞种类结果
	/// </summary>
	public class AnalyzerThirdPartyScanningCellCategory
	{
        /// <summary>
        /// 细胞类型.
        /// </summary>
        private string type = string.Empty;

        /// <summary>
        /// 细胞类型.. Get or set
        /// </summary>
        public string Type
        {
            // Starts empty. Nothing here checks the type against a fixed set of values.
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>
        /// 测量值.
        /// </summary>
        private ThirdPartyScanningCellCategoryMeasurement measuremenet = new ThirdPartyScanningCellCategoryMeasurement();

        /// <summary>
        /// 测量值... Get or set.
        /// </summary>
        public ThirdPartyScanningCellCategoryMeasurement Measurement
        {
            // Measurement and the image list start as new objects, so reading them on a fresh
            // category never gives null.
            get { return this.measuremenet; }
            set { this.measuremenet = value; }
        }

        /// <summary>
        /// 扫描图像.
        /// </summary>
        private List<ThirdPartyScanningFrameImage> images = new List<ThirdPartyScanningFrameImage>();

        /// <summary>
        /// 扫描图像... Get or set.
        /// </summary>
        public List<ThirdPartyScanningFrameImage> Images
        {
            get { return this.images; }
            set { this.images = value; }
        }
	}
}
