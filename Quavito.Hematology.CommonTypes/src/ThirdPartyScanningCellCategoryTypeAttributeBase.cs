/*
 * Field-only attribute that records a cell category's group, platform ID and MicroParam value. The
 * values are set once by the internal constructor and are read-only afterwards.
 */
using System;

namespace Quavito.Hematology.CommonTypes
{
	/// <summary>
	/// 涂片机细胞种类类型描述的属性.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	class ThirdPartyScanningCellCategoryTypeAttributeBase : Attribute
	{
		internal ThirdPartyScanningCellCategoryTypeAttributeBase(ThirdPartyScanningCellCategoryGroup srcGroup, string srcIds, string srcMicroParam)
		{
			this.group = srcGroup;
			this.ids = srcIds;
			this.microParam = srcMicroParam;
		}

		public ThirdPartyScanningCellCategoryGroup Group
		{
			get { return this.group; }
		}

		public string Ids
		{
			get { return this.ids; }
		}

		public string MicroParam
		{
			get { return this.microParam; }
		}

		private ThirdPartyScanningCellCategoryGroup group;		// 参数类型分组

		/// <summary>
		/// Defaults to empty, but the constructor overwrites it with whatever is passed, null
		/// included.
		/// </summary>
		private string ids = string.Empty;						// 和平台对应的细胞分类ID

		private string microParam = string.Empty;				// 关联的复检参数
	}
}
