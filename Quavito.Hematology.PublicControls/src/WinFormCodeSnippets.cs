/*
 * Wraps common modal WinForms dialogs so that callers get a single result back. ShowDialog<TForm>
 * builds, shows and disposes a form in one call. The Retrieve methods open a folder, open-file or
 * save-file dialog, apply customizations from an options object, and return the chosen path or an
 * empty string. The options classes keep in a dictionary only the values a caller assigned, so an
 * option that was never set leaves the dialog's own default.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics.Contracts;
using Quavito.Hematology.Utility;

namespace Quavito.Hematology.PublicControls
{
    public class WinFormCodeSnippets
    {
        /// <summary>
        /// The form is created with its parameterless constructor and disposed as soon as the modal
        /// dialog closes, so only the DialogResult survives the call.
        /// </summary>
        public static DialogResult ShowDialog<TForm>(IWin32Window owner)
			where TForm : Form, new()
		{
			using (var frm = new TForm())
			{
				return frm.ShowDialog(owner);
			}
		}

		public static string RetrieveFolderPath(IWin32Window owner, FolderBrowserDialogOptions options)
		{
			using (var dlg = new FolderBrowserDialog())
			{
				CustomizeFolderDialog(dlg, options);
				var dlgRes = dlg.ShowDialog(owner);
				// Cancel, or any result other than OK, yields string.Empty, so callers test for an
				// empty path rather than null.
				if (dlgRes != DialogResult.OK)
				{
					return string.Empty;
				}

				return dlg.SelectedPath;
			}
		}

		/// <summary>
		/// select a file to open.
		/// </summary>
		public static string RetrieveOpenFile(IWin32Window owner, OpenFileDialogOptions options)
		{
			using (var dlg = new OpenFileDialog())
			{
				CustomizeFileDialog(dlg, options);
				var dlgRes = dlg.ShowDialog(owner);
				if (dlgRes != DialogResult.OK)
				{
					return string.Empty;
				}

				return dlg.FileName;
			}
		}

		/// <summary>
		/// Specify a file for save.
		/// </summary>
		public static string RetrieveSaveFile(IWin32Window owner, SaveFileDialogOptions options)
		{
			using (var dlg = new SaveFileDialog())
			{
                CustomizeFileDialog(dlg, options);
                var dlgRes = dlg.ShowDialog(owner);
				if (dlgRes != DialogResult.OK)
				{
					return string.Empty;
				}

				return dlg.FileName;

			}
		}

        private static void CustomizeFileDialog(FileDialog dlg, FileDialogOptionsBase options)
        {
            // A null options object leaves every dialog property at its default.
            if (options == null)
            {
                return;
            }

            // title
            CodeSnippets.ExecuteIf(options.IsTitleCustomized,
                () => dlg.Title = options.Title);
        }

        private static void CustomizeFolderDialog(FolderBrowserDialog dlg, FolderBrowserDialogOptions options)
        {
            if (options == null)
            {
                return;
            }

            // Description goes to CodeSnippets.ExecuteIf together with IsDescriptionCustomized,
            // the same pattern used for the file dialog title.
            CodeSnippets.ExecuteIf(options.IsDescriptionCustomized,
                () => dlg.Description = options.Description );
        }
	}

    /// <summary>
    /// Options are kept in a dictionary keyed by name. A key's presence, not its value, marks an
    /// option as customized, so assigning null to Title still makes IsTitleCustomized true.
    /// </summary>
    public class FileDialogOptionsBase
    {
        protected Dictionary<string, object> properties = new Dictionary<string, object>();

        #region Title

        internal string PropertyTitle = "title";

        public bool IsTitleCustomized
        {
            get
            {
                return properties.ContainsKey(PropertyTitle);
            }
        }

        public string Title
        {
            get
            {
                // A title that was never set reads as null.
                return GetProperty<string>(PropertyTitle, null);
            }
            set
            {
                properties[PropertyTitle] = value;
            }
        }
        #endregion

        protected T GetProperty<T>(string key, T defaultValue)
        {
            if (!properties.ContainsKey(key))
            {
                return defaultValue;
            }

            // The stored object is cast to T, so a key holding another type throws
            // InvalidCastException.
            return (T)properties[key];
        }
    }

    /// <summary>
    /// Adds nothing to the base; the separate type gives RetrieveOpenFile and RetrieveSaveFile each
    /// their own options type.
    /// </summary>
    public class OpenFileDialogOptions : FileDialogOptionsBase
    {
    }

    public class SaveFileDialogOptions : FileDialogOptionsBase
    {
    }

    /// <summary>
    /// Uses the same key-presence pattern as FileDialogOptionsBase without deriving from it. An
    /// unset Description reads as an empty string rather than null.
    /// </summary>
    public class FolderBrowserDialogOptions
    {
        private Dictionary<string, object> properties = new Dictionary<string, object>();

        #region Description

        private const string PropertyDescription = "description";

        public bool IsDescriptionCustomized
        {
            get
            {
                return properties.ContainsKey(PropertyDescription);
            }
        }

        public string Description
        {
            get
            {
                return GetProperty<string>(PropertyDescription, string.Empty);
            }
            set
            {
                properties[PropertyDescription] = value;
            }
        }
        #endregion

        private T GetProperty<T>(string key, T defaultValue)
        {
            if (!properties.ContainsKey(key))
            {
                return defaultValue;
            }

            return (T)properties[key];
        }
    }
}
