/*
 * Keeps a per-sample debug log of LIS traffic on disk and reads it back. Begin opens an in-memory
 * record for an analyzer query, result or response, the two Append overloads add text or escaped
 * raw bytes to it, and End flushes it to a file named from the sample's creation time, item type
 * and sample ID. RecordReceivedResult appends received result messages to the same kind of file,
 * and Query returns a file's whole text. Initialize must run before End, Query or
 * RecordReceivedResult, because they build paths through the shared static day tracer. The
 * instance lock guards the open record, and a static lock serializes file writes across all
 * instances.
 */
namespace Quavito.Hematology.CommonTypes
{
	using Quavito.Hematology.Logger;
	using Quavito.Hematology.LisServicePlatform;
	using Quavito.Hematology.Utility;
	using Quavito.Hematology.XpertOperation;
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Text;

	public class LisLoggerAdapter : GenericLoggerImpl, ILisLogger, ILisDebug, IQueryLisDebug
	{
		/// <summary>
		/// Both flags default to false, so an instance built with the parameterless constructor
		/// ignores Append calls and RecordReceivedResult.
		/// </summary>
		private readonly LisLoggerOptions options =
			new LisLoggerOptions();

		public LisLoggerAdapter()
		{
		}

		public LisLoggerAdapter(LisLoggerOptions srcOptions)
		{
			if (srcOptions == null)
			{
				throw new ArgumentNullException("srcOptions");
			}

			options = srcOptions;
		}

		/// <summary>
		/// Static, so file appends from every adapter instance are serialized, not just those from
		/// one instance.
		/// </summary>
		private static object writeFileLock = new object();

		private static string LisLogDirName = "LisLog";

		/// <summary>
		/// Shared by all instances and set once by Initialize; End, Query and QueryLogFilePath use
		/// it without a null check.
		/// </summary>
		private static DateFileTracer lisTracer = null;

		/// <summary>
		/// Guards both Initialize and InitHistoryLisFileTracer, so each tracer is created at most
		/// once.
		/// </summary>
		private static object lisTracerLock = new object();

		public static void Initialize(string logDir, int expireTime)
		{
			lock (lisTracerLock)
			{
				// Later calls return here, so their directory and expiry arguments are ignored.
				if (lisTracer != null)
				{
					return;
				}

				var lisLogFolder = Path.Combine(logDir, LisLogDirName);

				// The 'as' cast leaves the field null if the registered tracer is not a
				// DateFileTracer.
				lisTracer = Tracers.Instance.AddFileTracer(
					LisLogDirName,
					lisLogFolder,
					TracerType.Day,
					expireTime) as DateFileTracer;
			}
		}

		private static string HistoryLisFileDirName = ServerAppEnvironment.HistoryLisFileDirName;

		private static DateFileTracer historyLisFileTracer = null;

		public static void InitHistoryLisFileTracer(string lisLogBaseDir, int expireTime)
		{
			lock (lisTracerLock)
			{
				if (historyLisFileTracer != null)
				{
					return;
				}
				var lisLogFolder = Path.Combine(lisLogBaseDir, HistoryLisFileDirName);

				historyLisFileTracer = Tracers.Instance.AddFileTracer(
					HistoryLisFileDirName,
					lisLogFolder,
					TracerType.Day,
					expireTime) as DateFileTracer;
			}
		}

		#region ILisLogger Members

		public void RecordInfo(string info)
		{
			RecordInfoImpl(info);
		}

		public void RecordWriteData(byte[] data, int offset, int length)
		{
			return;
		}

		public void RecordReadData(byte[] data, int offset, int length)
		{
			return;
		}

		public void RecordInfo(string format, params object[] args)
		{
			RecordInfoImpl(format, args);
		}

		public void RecordInfo(Exception exp)
		{
			RecordInfoImpl(exp);
		}

		public void RecordDailyInfo(string logKey, Exception exception)
		{
			RecordInfoImpl(exception);
		}

		#endregion

		private List<byte> recordList;

		#region ILisDebug Members

		/// <summary>
		/// Only the three analyzer message types open a record, and other data is ignored. This is
		/// not gated by Appendable, so End can still write the header and trailer alone.
		/// </summary>
		public void Begin(object data)
		{
			if (data is AnalyzerQuery
				|| data is AnalyzerResult
				|| data is AnalyzerResponse)
			{
				lock (this)
				{
					// A record that is still open is replaced. Its bytes are discarded, and only
					// the sample is traced.
					if (recordList != null)
					{
						var sampleInfo = GetSampleInfo(data);
						TraceLogger.RecordInfo(string.Format("LisLoggerAdapter.Begin: recordList not null, sample is {0}.", sampleInfo));
					}

					recordList = new List<byte>(
						Encoding.UTF8.GetBytes("Begin Record :" + Environment.NewLine));
				}
			}
		}

		/// <summary>
		/// Appends the specified buffer.
		/// </summary>
		/// <param name="buffer">The buffer.</param>
		/// <param name="offset">The offset.</param>
		/// <param name="size">The size.</param>
		public void Append(byte[] buffer, int offset, int size)
		{
			if (!options.Appendable)
			{
				return;
			}

			var encodeBuffer = new List<byte>();

			// A range that runs past the buffer end is dropped silently rather than truncated. For
			// example, a length of 10, an offset of 8 and a size of 3 writes nothing.
			if ((buffer.Length - offset) < size)
			{
				return;
			}

			for (int i = offset; i < offset + size; i++)
			{
				var charValue = buffer[i];
				// Control bytes and DEL become hex tags, and bytes from 0x80 up are copied as they
				// are. For example, 0x41 stays 'A', and 0x02 becomes "<0x02>".
				if (charValue < 0x20 || charValue == 0x7F)
				{
					encodeBuffer.AddRange(Encoding.UTF8.GetBytes(
						String.Format("<0x{0}>", charValue.ToString("X2"))));

					// A carriage return also starts a new line in the log, so 0x0D 0x0A becomes
					// "<0x0D>", a newline, then "<0x0A>".
					if (charValue == 0x0d)
					{
						encodeBuffer.AddRange(Encoding.UTF8.GetBytes(Environment.NewLine));
					}
				}
				else
				{
					encodeBuffer.Add(charValue);
				}
			}

			if (encodeBuffer.Count > 0)
			{
				lock (this)
				{
					// Bytes arriving before Begin or after End are discarded and only traced.
					if (recordList == null)
					{
						TraceLogger.RecordInfo("LisLoggerAdapter.Append: buffer, failed.");
						return;
					}

					recordList.AddRange(encodeBuffer);
				}
			}
		}

		public void Append(string msg)
		{
			if (!options.Appendable)
			{
				return;
			}

			lock (this)
			{
				// A null message or a missing record only produces a trace line with the message.
				if (recordList != null && msg != null)
				{
					recordList.AddRange(Encoding.UTF8.GetBytes(msg + Environment.NewLine));
				}
				else
				{
					TraceLogger.RecordInfo(string.Format("LisLoggerAdapter.Append: failed, msg is {0}.", msg));
				}
			}
		}

		public void End(object data)
		{
			bool logResult = true;
			List<byte> list = new List<byte>();

			try
			{
				// The record is copied and closed under the instance lock, so the slow file write
				// below happens outside it.
				lock (this)
				{
					if (recordList != null)
					{
						list.AddRange(recordList);
						list.AddRange(
							Encoding.UTF8.GetBytes(
							"End Record ." + Environment.NewLine + Environment.NewLine + Environment.NewLine));
						recordList.Clear();
						recordList = null;
					}
				}

				// With no open record the list stays empty, nothing is written, and logResult
				// stays true, so no failure is traced.
				if (list.Count > 0)
				{
					var sampleInfo = GetSampleInfo(data);
					// Data of any other type gives an empty SampleInfo from GetSampleInfo, which
					// ends up here as a traced failure.
					if (!string.IsNullOrEmpty(sampleInfo.SampleID))
					{
						string fileName = CreateLisLogFileName(
							sampleInfo.SampleID,
							sampleInfo.ItemType,
							sampleInfo.CreateTime);

						// The date folder comes from the sample's creation time, not from the
						// current time.
						string fullFilePath = lisTracer.GetFilePath(
							sampleInfo.CreateTime,
							fileName);
						lock (writeFileLock)
						{
							using (var fs = new FileStream(
								fullFilePath,
								FileMode.Append,
								FileAccess.Write,
								FileShare.Read))
							{
								fs.Write(list.ToArray(), 0, list.Count);
							}
						}

						logResult = true;
						return;
					}

					else
					{
						logResult = false;
					}
				}
			}
			catch (Exception exp)
			{
				ExceptionLogger.RecordInfo(exp);
				// Non-critical exceptions are logged and swallowed. Critical ones, as decided by
				// ExceptionHelper, are rethrown after logging.
				if (ExceptionHelper.IsCritialException(exp))
				{
					throw;
				}
			}
			finally
			{
				TraceLogger.RecordInfoIf(!logResult, "LisLoggerAdapter.End: failed.");
			}
		}

		/// <summary>
		/// Records the received result.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="result">The result.</param>
		public void RecordReceivedResult(List<byte[]> message, object result)
		{
			if (!options.RecordResult)
			{
				return;
			}

			DateTime now = DateTimeHelper.Now;
			SampleInfo si = null;
			AnalyseInfo ai = null;
			WorkDay workday = null;
			string filePath = string.Empty;
			bool logResultOk = false;

			try
			{
				// localMessage is the same reference as message, so the third null check repeats
				// the first.
				var aResult = result as AnalyzerResult;
				var localMessage = message;

				if (message == null || aResult == null || localMessage == null)
				{
					return;
				}

				var recordListTemp = new List<byte>();
				// The bytes are escaped in the same way as in Append, and any message chunks are
				// simply concatenated.
				localMessage.ForEach(s => FillRecordList(recordListTemp, s, 0, s.Length));

				si = aResult.SampleInfo;
				if (null == si)
				{
					return;
				}

				string sid = si.SampleID;
				var itemType = si.ItemType;
				// An unset item type is filed as Blood, so the path matches the one Query builds
				// for Blood.
				itemType = (itemType == ItemType.None) ? ItemType.Blood : itemType;

				filePath = QueryLogFilePath(sid, itemType, si.CreateTime);

				var utf8 = Encoding.UTF8;
				if (!string.IsNullOrEmpty(filePath))
				{
					lock (writeFileLock)
					{
						using (FileStream fs =
							new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.Read))
						{
							// The header timestamp uses the current culture, so its text form
							// depends on the machine's settings.
							var record = string.Format(
								CultureInfo.CurrentCulture,
								"{0}:received message.{1}",
								now,
								Environment.NewLine);

							var buffer = utf8.GetBytes(record);
							fs.Write(buffer, 0, buffer.Length);
							fs.Write(recordListTemp.ToArray(), 0, recordListTemp.Count);
						}
					}
				}

				logResultOk = true;
			}
			catch (Exception exp)
			{
				this.RecordInfo(exp);
				if (ExceptionHelper.IsCritialException(exp))
				{
					throw;
				}
			}
			finally
			{
				// Any early return, including a null message, a non-result object or a missing
				// SampleInfo, also reaches this failure log with every value captured so far.
				if (!logResultOk)
				{
					this.RecordInfo("LisLoggerAdapter.RecordReceivedResult:fail, message is {0}, result is {1}, now is {2}, si is {3}, ai is {4}, workday is {5}, filePath is {6}.",
						message, result, now, si, ai, workday, filePath);
				}
			}
		}

		#endregion

		#region IQueryLisDebug Members

		public string Query(string sampleId, ItemType type, DateTime createTime)
		{
			try
			{
				string filePath = QueryLogFilePath(sampleId, type, createTime);
				// A missing log gives null, while a read failure gives an empty string. Callers
				// can tell the two cases apart this way.
				if (!File.Exists(filePath))
				{
					return null;
				}

				using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					using (var reader = new StreamReader(fs, Encoding.UTF8))
					{
						return reader.ReadToEnd();
					}
				}
			}
			catch (Exception exp)
			{
				ExceptionLogger.RecordInfo(exp);
				if (ExceptionHelper.IsCritialException(exp))
				{
					throw;
				}

				return string.Empty;
			}
		}

		#endregion

		private string CreateLisLogFileName(
			string sampleId,
			ItemType type,
			DateTime createTime)
		{
			// The name has the form timestamp_ItemType_sampleId.txt. For example, sample "A/1" of
			// type Blood becomes "<yyyyMMddHHmmss>_Blood_A_1.txt".
			var timeString = createTime.ToString("yyyyMMddHHmmss");
			return string.Format("{0}_{1}_{2}.txt", timeString, type.ToString(), ToFileNamePart(sampleId));
		}

		private static string ToFileNamePart(string value)
		{
			// A null or empty ID is returned unchanged, so the name ends in "_.txt".
			if (string.IsNullOrEmpty(value))
			{
				return value;
			}

			var invalidChars = Path.GetInvalidFileNameChars();
			var builder = new StringBuilder(value.Length);
			foreach (var c in value)
			{
				builder.Append(Array.IndexOf(invalidChars, c) >= 0 ? '_' : c);
			}

			return builder.ToString();
		}

		private string QueryLogFilePath(string sampleId, ItemType type, DateTime createTime)
		{
			var filename = CreateLisLogFileName(sampleId, type, createTime);
			return lisTracer.GetFilePath(createTime, filename);
		}

		/// <summary>
		/// Unrecognized data yields a SampleInfo with default values. For a result or a response, a
		/// null SampleInfo throws here.
		/// </summary>
		private static SampleInfo GetSampleInfo(object data)
		{
			var sampleInfo = new SampleInfo();

			if (data is AnalyzerQuery)
			{
				var aData = (AnalyzerQuery)data;
				sampleInfo = new SampleInfo
				{
					SampleID = aData.SampleID,
					ItemType = aData.ProjectType,
					CreateTime = aData.CreateTime,
				};
			}
			else if (data is AnalyzerResult)
			{
				var aData = (AnalyzerResult)data;
				sampleInfo = new SampleInfo
				{
					SampleID = aData.SampleInfo.SampleID,
					ItemType = aData.SampleInfo.ItemType,
					CreateTime = aData.SampleInfo.CreateTime,
				};
			}
			else if (data is AnalyzerResponse)
			{
				var aData = (AnalyzerResponse)data;
				sampleInfo = new SampleInfo
				{
					SampleID = aData.SampleInfo.SampleID,
					ItemType = aData.SampleInfo.ItemType,
					CreateTime = aData.SampleInfo.CreateTime,
				};
			}

			return sampleInfo;
		}

		/// <summary>
		/// Fills the record list.
		/// </summary>
		/// <param name="recordList">The record list.</param>
		/// <param name="buffer">The buffer.</param>
		/// <param name="offset">The offset.</param>
		/// <param name="size">The size.</param>
		private static void FillRecordList(List<byte> recordList, byte[] buffer, int offset, int size)
		{
			if (recordList == null)
			{
				return;
			}

			if ((buffer.Length - offset) < size)
			{
				return;
			}

			for (int i = offset; i < offset + size; i++)
			{
				var charValue = buffer[i];
				if (charValue < 0x20 || charValue == 0x7F)
				{
					recordList.AddRange(Encoding.UTF8.GetBytes(
						String.Format("<0x{0}>", charValue.ToString("X2"))));

					if (charValue == 0x0d)
					{
						recordList.AddRange(Encoding.UTF8.GetBytes(Environment.NewLine));
					}
				}
				else
				{
					recordList.Add(charValue);
				}
			}
		}

		/// <summary>
		/// Records the zip info.
		/// </summary>
		/// <param name="fullFilePath">The full file path.</param>
		/// <param name="mstream">The mstream.</param>
		/// <exception cref="System.ArgumentException">Throw if fullFilePath is null.</exception>
		/// <exception cref="System.ArgumentNullException">mstream</exception>
		public void RecordZipInfo(string fullFilePath, System.IO.MemoryStream mstream)
		{
			try
			{
				if (string.IsNullOrEmpty(fullFilePath))
				{
					throw new ArgumentException("fullFilePath is invalid");
				}
				if (mstream == null)
				{
					throw new ArgumentNullException("mstream");
				}

				// The stream is rewound so that its whole content is copied, whatever its current
				// position.
				mstream.Seek(0, SeekOrigin.Begin);

				String strDirectoryPath = Path.GetDirectoryName(fullFilePath);
				String strFileName = Path.GetFileName(fullFilePath);
				// The archive sits beside the target path and is named after the current local
				// date, so entries added on the same day go into one zip. The target file itself
				// is not written.
				String strZipFileName = Path.Combine(strDirectoryPath, string.Format("{0:yyyyMMdd}.zip", DateTime.Now));

			   // Update mode opens an existing archive or creates a new one.
			   using (System.IO.Compression.ZipArchive archive = System.IO.Compression.ZipFile.Open(strZipFileName, System.IO.Compression.ZipArchiveMode.Update))
				{
					using (Stream entryStream = archive.CreateEntry(strFileName).Open())
					{ 
						mstream.CopyTo(entryStream);
					}
				}
			}
			catch (Exception exp)
			{
				ExceptionLogger.RecordInfo(exp);
				if (ExceptionHelper.IsCritialException(exp))
				{
					throw;
				}
			}
		}
	}
}
