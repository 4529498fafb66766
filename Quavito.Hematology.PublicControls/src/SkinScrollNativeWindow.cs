/*
 * Subclasses NativeWindow with only an empty constructor, adding no behavior.
 */
using System.Windows.Forms;

namespace Quavito.Hematology.PublicControls
{
    public class SkinScrollNativeWindow : NativeWindow
    {
        public SkinScrollNativeWindow()
        {
        }
    }
}
