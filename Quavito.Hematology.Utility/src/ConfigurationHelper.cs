/*
 * Reads application configuration sections through ConfigurationManager and returns null when the
 * section name is null or empty, when the section is not of the requested class type, or when
 * loading throws a ConfigurationErrorsException, which is logged first. GetText then reads one
 * entry from a dictionary-shaped section and falls back to the default when the section or key is
 * missing.
 */
using System;
using System.Collections;
using System.Configuration;
using Quavito.Hematology.Logger;

namespace Quavito.Hematology.Utility
{
	public class ConfigurationHelper
	{
		/// <summary>
		/// 私有构造函数，防止生成此类的实例。
		/// </summary>
		private ConfigurationHelper()
		{
		}

		/// <summary>
		/// 获取指定配置节点内的文本。
		/// </summary>
		/// <param name="configSection"></param>
		/// <param name="attributeName"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public static string GetText(IDictionary configSection, string attributeName, string defaultValue)
		{
			if (configSection == null)
			{
				return defaultValue;
			}

			if (configSection.Contains(attributeName))
			{
				// Formatting with "{0}" turns any stored value into a string, so a key that is
				// present but holds null yields an empty string rather than the default.
				return string.Format("{0}", configSection[attributeName]);
			}

			return defaultValue;
		}

		/// <summary>
		/// 获取指定的配置节点，作为字典（key-value）。
		/// </summary>
		/// <param name="sectionName">指定的配置节点。</param>
		/// <returns></returns>
		public static IDictionary GetSectionDictionary(string sectionName)
		{
			return GetSection<IDictionary>(sectionName);
		}

		/// <summary>
		/// 获取指定的配置节点的值。
		/// </summary>
		/// <typeparam name="TConfigValue">配置节点值的类型。</typeparam>
		/// <param name="sectionName">指定的配置节点。</param>
		/// <returns></returns>
		public static TConfigValue GetSection<TConfigValue>(string sectionName)
			where TConfigValue : class
		{
			if (string.IsNullOrEmpty(sectionName))
			{
				return null;
			}

			try
			{
				return ConfigurationManager.GetSection(sectionName) as TConfigValue;
            }
            catch (ConfigurationErrorsException ex)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(ex);
                return null;
            }
		}
	}
}
