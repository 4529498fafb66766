/*
 * A ProgressBar subclass with no behavior of its own; the attribute only suppresses an analyzer
 * rule.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    [SuppressMessage("Microsoft.Reliability", "CA2212:ProvideDeserializationMethodsForOptionalFields", Justification = "control")]
    public class MRProgressBar : ProgressBar 
    {
        public MRProgressBar()
        {
        }
    }
}
