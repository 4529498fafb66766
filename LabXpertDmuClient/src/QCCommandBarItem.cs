/*
 * Mutable pair of a CommandMenuItem and a visibility flag, which start as null and false.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using Quavito.Hematology.LabXpertServices;
using Quavito.Hematology.PublicControls;

namespace LabXpertDmuClient
{
    public class QCCommandBarItem
    {
        private CommandMenuItem command = null;
        private bool visible = false;

        public CommandMenuItem Command
        {
            get
            {
                return command;
            }
            set
            {
                command = value;
            }
        }

        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                visible = value;
            }
        }

        /// <returns>The string representation of this object.</returns>
        public override string ToString()
        {
            // Reads command.Name directly, so calling this before Command is assigned throws
            // NullReferenceException.
            return String.Format(CultureInfo.CurrentCulture,
                "QCCommandBarItem(command.Name={0}, visible={1})",
                command.Name,
                visible);
        }
    }
}
