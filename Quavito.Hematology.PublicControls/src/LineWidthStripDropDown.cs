/*
 * LineWidthStripDropDown hosts a LineWidthPlate in a tool-strip drop-down and relays the plate's
 * LineWidthSelected event, hiding the drop-down first. Thick reads and writes the plate's value
 * directly.
 */
namespace Quavito.Hematology.PublicControls
{
    using System;
    using System.Windows.Forms;

    public class LineWidthStripDropDown : MRToolStripDropDown
    {
        private LineWidthPlate lineWidthPlate = new LineWidthPlate();

        public LineWidthStripDropDown()
            : base()
        {
            InitDropDown();

            // The plate comes from the field initializer, so it exists before this subscription
            // and lives as long as the drop-down.
            lineWidthPlate.LineWidthSelected += OnLineWidthPlateLineWidthSelected;
        }

        public event EventHandler<LineWidthSelectedEventArgs> LineWidthSelected;

        public LineWidthPlate LineWidthPlate
        {
            get { return lineWidthPlate; }
        }

        public float Thick
        {
            get { return lineWidthPlate.Thick; }
            set { lineWidthPlate.Thick = value; }
        }

        protected virtual void OnLineWidthSelected(LineWidthSelectedEventArgs args)
        {
            // The drop-down is hidden before subscribers run, and the plate, not this drop-down,
            // is passed as sender.
            Hide( );
            if (LineWidthSelected != null)
            {
                LineWidthSelected(lineWidthPlate, args);
            }
        }        

        private void InitDropDown()
        {
            ToolStripControlHost host = new ToolStripControlHost(lineWidthPlate);

            // Zero padding and zero margin leave no gap between the plate and the drop-down's
            // edge.
            host.Padding = host.Margin = Padding.Empty; //设置上下左右边距为0
            
            Items.Add(host);
        }

        private void OnLineWidthPlateLineWidthSelected(object sender, LineWidthSelectedEventArgs e)
        {
            OnLineWidthSelected(e);
        }
    }
}
