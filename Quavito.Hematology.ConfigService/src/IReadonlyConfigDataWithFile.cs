
namespace Quavito.Hematology.ConfigService
{
	/// <summary>
	/// 有文件支持的、只读的配置器的接口
	/// </summary>
	public interface IReadonlyConfigDataWithFile: IConfigDataWithFile
	{
		#region 属性
		/// <summary>
		/// 获取该配置器是否只读的
		/// </summary>
		bool ReadOnly { get; }
		#endregion
	}
}
