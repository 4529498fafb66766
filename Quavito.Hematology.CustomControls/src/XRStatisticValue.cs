/*
 * Holds the mean, CV and SD for the X values and for the R values, as six independent doubles that
 * start at 0. No property derives one from another, so after changing Sdx the caller must also set
 * Cvx if the two should agree.
 */
namespace Quavito.Hematology.CustomControls
{
    public class XRStatisticValue
    {
        double meanX;

        double cvx;

        double sdx;

        double meanR;

        double cvr;

        double sdr;

        public double MeanX
        {
            get { return this.meanX; }
            set { this.meanX = value; }
        }

        public double Cvx
        {
            get { return this.cvx; }
            set { this.cvx = value; }
        }

        public double Sdx
        {
            get { return this.sdx; }
            set { this.sdx = value; }
        }

        public double MeanR
        {
            get { return this.meanR; }
            set { this.meanR = value; }
        }

        public double Cvr
        {
            get { return this.cvr; }
            set { this.cvr = value; }
        }

        public double Sdr
        {
            get { return this.sdr; }
            set { this.sdr = value; }
        }
    }
}
