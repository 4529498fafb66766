/*
 * Configuration object tied to a save file. The constructor requires a non-empty file name,
 * switches ConfigFileType to UserSetWithFileConfig and can mark the object read-only.
 */
namespace Quavito.Hematology.ConfigService
{
    using System;

    public class BaseConfigDataWithFile : BaseConfigData,IConfigDataWithFile,IReadonlyConfigDataWithFile
	{
		#region Constructor

		public BaseConfigDataWithFile(string configName, string saveFileName)
			: base(configName)
		{
			if (string.IsNullOrEmpty(saveFileName))
			{
				throw new ArgumentNullException("saveFileName");
			}

			// This overrides the base default of UserSetConfig, so UpdateConfig passes the
			// file-backed type.
			this.ConfigFileType = ConfigType.UserSetWithFileConfig;
			this.FileName = saveFileName;
		}

		public BaseConfigDataWithFile(string configName, string saveFileName, bool readOnly)
			: this(configName, saveFileName)
		{
			this.ReadOnly = readOnly;
		}

		#endregion Constructor

		#region Properties

		public string FileName
		{
			get
			{
				return this.fileName;
			}

			protected set
			{
				this.fileName = value;
			}
		}

		/// <summary>
		/// Stays false unless the three-argument constructor sets it.
		/// </summary>
		public bool ReadOnly { get; private set; }

		#endregion Properties

		#region Fields

		private string fileName;

		#endregion Fields
    }
}
