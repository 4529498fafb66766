/*
 * Shows a sample's RBC-VHF and RBC-SCT scattergrams and opens enlarged views of them on click.
 * UpdateGraph stores the test and sample models and rebuilds each plot's image from the byte
 * arrays in the test's graphics dictionary. It then uses z-order to choose whether the two-plot
 * table or the empty "sample graph" panel is visible. OnGraphicClick reads the stored models, so a
 * click always uses whatever the last UpdateGraph call supplied. Left clicks on the SCT plot and
 * the zoom button open a 2D zoom, while a left click on the VHF plot opens the 3D form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.Utility;
using Quavito.Hematology.CustomControls;
using ItemType = Quavito.Hematology.CommonTypes.ItemType;

namespace LabXpertDmuClient
{
    public partial class GraphicCtrlRbc : Quavito.Hematology.PublicControls.MRUserControl
    {
        /// <summary>
        /// Kept from the last UpdateGraph call; the click handler reads its view model for the
        /// sample identifier and item type.
        /// </summary>
        private ISampleViewModel sampleModel;
        /// <summary>
        /// 测试数据
        /// </summary>
        private TestModel testModel;

        public GraphicCtrlRbc()
        {
            InitializeComponent();
            // Both plots share one handler, which tells them apart by comparing the sender with
            // scatterRbcSct.
            scatterRbcVhf.MouseClick += new MouseEventHandler(OnGraphicClick);
            scatterRbcSct.MouseClick += new MouseEventHandler(OnGraphicClick);
        }

        public override void LoadCtrlsText()
        {
            base.LoadCtrlsText();
            // Replaces the designer's placeholder title with the localized one each time texts are
            // reloaded.
            this.tcEmpty.Title = ResManager.GetStrOrId("IDS_SAMPLE_GRAPH");
        }

        /// <summary>
        /// 更新界面图形数据
        /// </summary>
        /// <param name="testModel"></param>
        /// <param name="sampleModel"></param>
        public void UpdateGraph(TestModel testModel, ISampleViewModel sampleModel)
        {
            this.testModel = testModel;
            this.sampleModel = sampleModel;

            // A null test model leaves both values null, which falls through to the empty panel
            // below.
            Dictionary<GraphDataType, byte[]> dic = testModel == null ? null : testModel.AllGraphics;
            GraphDataType[] validTypes = testModel == null ? null : testModel.GraphDataTypes ;

            if (validTypes != null && dic != null)
            {
                if (validTypes.Contains(GraphDataType.RbcVhf) || validTypes.Contains(GraphDataType.RbcSct))
                {
                    // This block is reached when one RBC type is listed and one RBC image is
                    // present, not necessarily the same type; e.g. types {RbcVhf} with only RbcSct
                    // bytes hides both plots yet still shows the table.
                    if (dic.ContainsKey(GraphDataType.RbcVhf) || dic.ContainsKey(GraphDataType.RbcSct))
                    {
                        //RBC-VHF
                        if (validTypes.Contains(GraphDataType.RbcVhf) && dic.ContainsKey(GraphDataType.RbcVhf))
                        {
                            // 根据按字节传输的图形数据重建图片
                            // GDI+ reads the stream for as long as the image lives, so the stream is left open.
                            Image image = Image.FromStream(new MemoryStream(dic[GraphDataType.RbcVhf]));

                            scatterRbcVhf.Visible = true;
                            scatterRbcVhf.Render(image);
                            // The click handler casts this Tag to pick the 3D data set; the SCT
                            // branch sets no Tag because SCT clicks never read it.
                            scatterRbcVhf.Tag = DataName.RbcVhf;
                        }
                        else
                        {
                            scatterRbcVhf.Visible = false;
                            // Clears the hidden plot so a previous sample's image does not
                            // reappear later.
                            scatterRbcVhf.Initialize();
                        }

                        //RBC-SCT
                        if (validTypes.Contains(GraphDataType.RbcSct) && dic.ContainsKey(GraphDataType.RbcSct))
                        {
                            // 根据按字节传输的图形数据重建图片
                            // GDI+ reads the stream for as long as the image lives, so the stream is left open.
                            Image image = Image.FromStream(new MemoryStream(dic[GraphDataType.RbcSct]));

                            scatterRbcSct.Visible = true;
                            scatterRbcSct.Render(image);
                        }
                        else
                        {
                            scatterRbcSct.Visible = false;
                            scatterRbcSct.Initialize();
                        }
                        // The table and the empty panel both fill the control, so whichever is
                        // brought to front is the one visible.
                        this.tableLayout.BringToFront();
                        return;
                    }
                }
            }
            // Reached when there is no test model, no type list, no graphics, or no RBC entry in
            // either.
            scatterRbcVhf.Initialize();
            scatterRbcSct.Initialize();
            this.tcEmpty.BringToFront();

        }

        /// <summary>
        /// 图形点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnGraphicClick(object sender, MouseEventArgs e)
        {
            if (MouseButtons.Left != e.Button)
                return;

            ScatterGraphCtrl2D scatChartCtrl = sender as ScatterGraphCtrl2D;
            if (null == scatChartCtrl)
                return;

            //直接弹图
            if (scatChartCtrl.Equals(scatterRbcSct))
            {
                UIHelper.Show2DZoomScattergram(scatterRbcSct);
                return;
            }

            // Blood is the fallback when the sample info is unavailable.
            ItemType type = ItemType.Blood;
            if (this.sampleModel != null && this.sampleModel.ViewModel != null && this.sampleModel.ViewModel.SampleInfo != null)
                type = this.sampleModel.ViewModel.SampleInfo.ItemType;

            // Only the RBC-VHF plot gets this far, and its Tag is set in UpdateGraph only after an
            // image was rendered into it. Before any update there is no sample model, and without
            // one nothing opens.
            if (this.sampleModel == null || this.sampleModel.ViewModel == null)
                return;
            UIHelper.Show3DForm((DataName)(sender as ScatterGraphCtrl2D).Tag, this.sampleModel.ViewModel.Identifier, testModel, type, this);
        }

        private void OnBtn2DZommClick(object sender, EventArgs e)
        {
            // The button sits on the VHF panel and zooms the VHF plot in 2D, while clicking the
            // VHF plot itself opens the 3D form instead.
            UIHelper.Show2DZoomScattergram(this.scatterRbcVhf);
        }
    }
}
