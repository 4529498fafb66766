/*
 * Looks up maximum display values for the WBC, RBC and PLT histograms by machine and animal, from
 * an XML configuration loaded once into a static DataSet.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace Quavito.Hematology.Repositories
{
    internal class PicManager
    {
        /// <summary>
        /// Loaded when the class is first used; it is null if loading failed, and then every lookup
        /// returns false.
        /// </summary>
        static DataSet MaxDisp = LoadMaxDisp();

        static DataSet LoadMaxDisp()
        {
            try
            {
                DataSet maxDisp = new DataSet();
                // Rows.Find below needs a primary key, which ReadSchema can only take from a
                // schema inside the file.
                maxDisp.ReadXml(Application.StartupPath + "\\Config\\MaxDispInfoForPic.xml", XmlReadMode.ReadSchema);
                return maxDisp;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return null;
            }
        }

        public static bool TryGetMaxDisp(string machine, string animalName,
            out int wbcDisp, out int rbcDisp, out int pltDisp)
        {
            wbcDisp = 0;
            rbcDisp = 0;
            pltDisp = 0;

            if (MaxDisp == null)
            {
                return false;
            }

            // One machine id is renamed to the table name used in the file.
            if (machine == "BC5000_VET")
            {
                machine = "BC-5000Vet";
            }

            if (MaxDisp == null || !MaxDisp.Tables.Contains(machine))
            {
                return false;
            }

            DataTable machineMaxDisp = MaxDisp.Tables[machine];
            // The animal name is matched against the table's primary key. If no row matches, the
            // first row of the machine's table supplies all three values.
            DataRow animalMaxDispRow = machineMaxDisp.Rows.Find(animalName);
            if (animalMaxDispRow != null)
            {
                wbcDisp = (int)animalMaxDispRow["WBCHistogramofMaxDisp"];
                rbcDisp = (int)animalMaxDispRow["RBCHistogramofMaxDisp"];
                pltDisp = (int)animalMaxDispRow["PLTHistogramofMaxDisp"];
            }
            else
            {
                wbcDisp = (int)machineMaxDisp.Rows[0]["WBCHistogramofMaxDisp"];
                rbcDisp = (int)machineMaxDisp.Rows[0]["RBCHistogramofMaxDisp"];
                pltDisp = (int)machineMaxDisp.Rows[0]["PLTHistogramofMaxDisp"];
            }

            return true;
        }
    }
}
