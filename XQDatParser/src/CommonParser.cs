/*
 * Reads and writes the packed JSON statistics format. ParseStatistic picks a packer from the
 * version number in the first four bytes, unpacks and verifies the payload, decodes it as UTF-8
 * JSON and converts the resulting dictionary into SampleStatisticsInfo. EncodeStatistic takes the
 * reverse path, always packing with version 1, and writes the bytes to a file. Exceptions are
 * logged and turned into false unless ExceptionHelper.IsCritialException marks them to be
 * rethrown.
 */
using System;
using System.IO;
using System.Text;

namespace XQDatParser
{
    internal class CommonParser
    {
        /// <summary>
        /// A single stateless instance; the working members are static.
        /// </summary>
        private static CommonParser instance = new CommonParser();
        internal static CommonParser Instance { get { return instance; } }

        private CommonParser() { }

        internal static bool ParseStatistic(byte[] data, out SampleStatisticsInfo statInfo)
        {
            statInfo = null;
            bool ret = false;
            if (null == data)
            {
                return ret;
            }
            try
            {
                //解包
                CommonPackerBase packer = CommonPackerBase.GetCommonParsePacker(data);
                // Only version 1 maps to a packer, so any other leading number ends here.
                if (null == packer)
                {
                    return false;//错误的包版本
                }
                byte[] jsonDataRawBytes = packer.UnPackBytes(data);
                if (null == jsonDataRawBytes)
                {
                    // Null covers both a checksum mismatch and a failed decryption.
                    return false;//解包或者验证失败
                }
                string jsonDataRawStr = Encoding.UTF8.GetString(jsonDataRawBytes);
                object jsonObj = SerializerHelper.JsonDeserialize(jsonDataRawStr);
                var objDic = SerializerHelper.ToDictionary(jsonObj);
                // ret is passed by reference into the converter below, which can still turn it
                // false.
                ret = null != objDic;
                if (ret)
                {
                    statInfo = BriefStatObjectConvertor.ConvertDicToStatistic(objDic, ref ret);
                }
                return ret;
            }
            catch (Exception ex)
            {
                Logging.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
        }

        internal static bool EncodeStatistic(SampleStatisticsInfo statInfo, string fileName)
        {
            bool ret = false;
            // A null or Invalid report is rejected before anything is serialized or written.
            if (null == statInfo || statInfo.StatReportType == StatReportType.Invalid)
            {
                return ret;
            }
            try
            {
                //按照通用版，需要将 StatisticsInfo 转换为两个字典格式（仿照普通版数据的两个数据结构）,然后序列化

                #region 转换统计信息为字典对象
                var statInfoDic = BriefStatObjectConvertor.ConvertStatisticToDic(statInfo);
                #endregion

                #region 序列化字典对象为字符串
                string jsonData = SerializerHelper.JsonSerialize(statInfoDic);
                byte[] jsonDataBytes = System.Text.Encoding.UTF8.GetBytes(jsonData);
                ret = null!=jsonDataBytes;
                #endregion

                #region 将序列化之后的数据进行加密与打包
                byte[] writeBytes = null;
                if (ret)
                {
                    // Writing always uses version 1, whatever version the source data had.
                    CommonPackerBase packer = CommonPackerBase.CreateLatestCommonParsePacker;
                    writeBytes = packer.PackBytes(jsonDataBytes);
                    ret = null != writeBytes;
                }
                #endregion

                #region 写.Dat文件到磁盘
                // The file is touched only when packing produced bytes.
                if (writeBytes != null)
                {
                    ret = WriteFile(writeBytes, fileName);
                }
                #endregion
                return ret;
            }
            catch (Exception ex)
            {
                Logging.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns false for empty bytes or an empty path. An existing file is deleted before the
        /// new one is written, so a write that throws after the delete leaves no file at that path.
        /// </summary>
        private static bool WriteFile(byte[] jsonData, string filePath)
        {
            if (jsonData == null || jsonData.Length == 0 || string.IsNullOrEmpty(filePath))
            {
                return false;
            }
            try
            {
                //文件存在则删除后创建
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
                FileInfo file = new FileInfo(filePath);
                if (!file.Directory.Exists)
                {
                    // Creates any missing parent folders so that FileMode.Create does not fail on
                    // a new path.
                    Directory.CreateDirectory(file.Directory.FullName);
                }
                using (BinaryWriter bw = new BinaryWriter(new FileStream(filePath, FileMode.Create)))
                {
                    bw.Write(jsonData);
                }
                return true;
            }
            catch (Exception ex)
            {
                Logging.RecordInfo(ex);
                if (ExceptionHelper.IsCritialException(ex))
                {
                    throw;
                }
                return false;
            }
        }
    }
}
