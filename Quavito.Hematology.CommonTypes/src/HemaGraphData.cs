/*
 * Pairs a frame image sent by the instrument with a text tag for the cell-set type or the graph
 * layout of the report.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
    public class HemaGraphData
    {
        public HemaGraphData()
        {
        }

        /// <summary>
        /// Either argument may be null here, since it is stored without checks.
        /// </summary>
        public HemaGraphData(ThirdPartyScanningFrameImage frameImage, string graphCellType)
        {
            this.frameImage = frameImage;
            this.graphCellType = graphCellType;
        }

        /// <summary>
        /// Defaults to a new empty frame image so FrameImage is not null after the parameterless
        /// constructor.
        /// </summary>
        private ThirdPartyScanningFrameImage frameImage = new ThirdPartyScanningFrameImage();

        /// <summary>
        /// 仪器送出的结果界面
        /// </summary>
        public ThirdPartyScanningFrameImage FrameImage
        {
            get { return this.frameImage; }
            set { this.frameImage = value; }
        }

        private string graphCellType = String.Empty;

        /// <summary>
        /// 细胞集合类型/当TestType为CBC时,GraphCellType可以代表原始报告的图形界面类型
        /// </summary>
        public string GraphCellType
        {
            get { return this.graphCellType; }
            set { this.graphCellType = value; }
        }
    }
}
