/*
 * Keeps an on-disk cache of a sample test's graphs, rendered as PNG bytes and grouped into one
 * folder per day under "<cachePath>\Graph". CacheSampleGraphics and TryGetCacheTestGraphics build
 * the file path from the date and test identifier, render the graphs with GetGraphics and write
 * them with SaveCacheGraphic as one MD5-prefixed binary file. On read, TryGetCacheTestGraphics
 * parses that file and rebuilds it when the hash no longer matches. CleanSampleGraphicCache keeps
 * only the newest seven date folders. All instances share the static name map graphMap and the
 * per-thread rendering controls, which are guarded by syncRoot; a constructor must run before any
 * save or load, because it fills graphMap.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Quavito.Hematology.CommonTypes;
using Quavito.Hematology.CoreDomains;
using Quavito.Hematology.CustomControls;
using Quavito.Hematology.Logger;
using Quavito.Hematology.Utility;

// ReSharper disable SuggestVarOrType_SimpleTypes
namespace Quavito.Hematology.Repositories
{
  /// <summary>
  /// 样本图形缓存文件接口
  /// </summary>
  internal class SampleGraphicCache : DisposableObjectBase
  {
    /// <summary>
    /// Number of date folders CleanSampleGraphicCache keeps. It is compared against the folder
    /// count and also used as the first index to delete in the newest-first list.
    /// </summary>
    private static int CacheDirCount = 7; // 保存的7天
    /// <summary>
    /// Root folder for all date folders, set once by the constructor to "&lt;cachePath&gt;\Graph".
    /// </summary>
    private string CacheGraphDir = string.Empty; // 缓存文件目录

    /// <summary>
    /// Ctor
    /// </summary>
    /// <param name="cachePath">缓存文件路径,CacheRuleItem.Path</param>
    internal SampleGraphicCache(string cachePath)
    {
      // A null or empty path is rejected before any folder is created, so every path built later
      // rests on a real root.
      if (string.IsNullOrEmpty(cachePath))
        throw new ArgumentNullException("cachePath");
      CacheGraphDir = Path.Combine(cachePath, "Graph");
      if (!Directory.Exists(CacheGraphDir))
        FileSystemOperator.CreateDir(CacheGraphDir, true);
      // Fills the shared static graphMap on first construction only. Both the writer and the
      // reader look names up in it, so entries must be written and read with the same names.
      InitGraphDataTypeMap(); // 初始化映射的graph类型
    }

    /// <summary>
    /// 缓存样本图形
    /// </summary>
    /// <param name="date">checkin time</param>
    /// <param name="test">样本测试信息</param>
    internal void CacheSampleGraphics(DateTime date,ITest test)
    {
      var sw = new Stopwatch();
      sw.Start();
      try
      {
        // A null test is logged and ignored rather than thrown, and the timing log in the finally
        // block still runs.
        if (null == test)
        {
          GenericLogger<TraceLogger>.RecordInfo("SampleGraphicCache.CacheSampleGraphics  : test is null.");
          return;
        }
        string filePath = this.GetCacheFullPath(date, test.Identifier);
        // Writes only when no file exists yet. An existing file, even a stale or corrupt one, is
        // left untouched here; TryGetCacheTestGraphics is the path that checks and rebuilds it.
        if (!File.Exists(filePath))
        {
          // 缓存file不存在的时候才执行  log中没缓存过，则缓存
          if (null == test.GraphData || !test.GraphData.HasData)
          {
            GenericLogger<TraceLogger>.RecordInfo("SampleGraphicCache.CacheSampleGraphics  : Has No GraphData test.Identifier = {0}", test.Identifier);
            return;
          }
          string directory = this.GetCacheDirectory(date);
          if (!Directory.Exists(directory))
            FileSystemOperator.CreateDir(directory, true);
          // Rendering returns null on a handled failure, and SaveCacheGraphic then writes nothing.
          var graphics = GetGraphics((AnalyseInfo)test.AnalyseInfo, test.GraphData);
          SaveCacheGraphic(filePath, graphics);
        }
      }
      catch (Exception ex)
      {
        GenericLogger<ExceptionLogger>.RecordInfo(ex);
        // Non-critical exceptions are only logged so that caching never stops the caller;
        // exceptions that ExceptionHelper classes as critical are rethrown.
        if (ExceptionHelper.IsCritialException(ex)) throw;
      }
      finally
      {
        sw.Stop();
        // Logs the elapsed time only when a save took longer than 100 ms.
        GenericLogger<TraceLogger>.RecordInfoIf(sw.ElapsedMilliseconds > 100, "SampleGraphicCache.CacheSampleGraphics  : Save timespan is {0}", sw.ElapsedMilliseconds);
      }
    }

    /// <summary>
    /// 取样本图形
    /// </summary>
    /// <param name="date">checkin time</param>
    /// <param name="test">样本测试信息</param>
    internal Dictionary<GraphDataType, byte[]> TryGetCacheTestGraphics(DateTime date, ITest test)
    {
      // A null test yields null before timing starts, so nothing is logged for it.
      if (null == test)
        return null;
      var sw = new Stopwatch();
      sw.Start();
      try
      {
        var isConsistent = true;
        string filePath = this.GetCacheFullPath(date, test.Identifier);
        // An existing file is parsed and checked. Otherwise the graphs are rendered, written and
        // returned in one step.
        if (File.Exists(filePath)) // 如果在log中已经存过图片，那么先取出来
        {
          var graphics = new Dictionary<GraphDataType, byte[]>();
          using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite))
          {
            // File layout: a 16-byte MD5 hash, then an Int32 entry count, then for each entry an
            // Int32 name length, the name bytes, an Int32 data length and the data. The hash
            // covers every byte after itself.
            byte[] headerMd5 = new byte[16];
            fileStream.Read(headerMd5, 0, 16); // 读取MD5
            var graphContent = new List<byte>(); // 图形内容
            var graphCount = new byte[4]; // 图形数量
            // The count is read and added to the bytes being hashed, but the loop below stops at
            // end of stream rather than after that many entries.
            fileStream.Read(graphCount, 0, 4);
            graphContent.AddRange(graphCount);
            BitConverter.ToInt32(graphCount, 0);
            var i = 0;
            // Each byte the loop reads is also appended to graphContent, so that the hash can be
            // recomputed over exactly what was read.
            while (0 < fileStream.Read(graphCount, 0, 4))
            {
              graphContent.AddRange(graphCount);
              var graphTypeLen = BitConverter.ToInt32(graphCount, 0);
              var graphTypeContent = new byte[graphTypeLen];
              fileStream.Read(graphTypeContent, 0, graphTypeLen);
              graphContent.AddRange(graphTypeContent);
              // Names are decoded with Encoding.Default, the same encoding SaveCacheGraphic uses,
              // and matched back to a GraphDataType through the values in graphMap.
              var gtype = Encoding.Default.GetString(graphTypeContent, 0, graphTypeLen);
              var graphType = graphMap.FirstOrDefault(p => p.Value.Equals(gtype));
              // An unknown name stops parsing. The recomputed hash then covers only part of the
              // content, so it will normally not match and the file gets rebuilt.
              if (string.IsNullOrEmpty(graphType.Value))
                break;
              fileStream.Read(graphCount, 0, 4);
              graphContent.AddRange(graphCount);
              var graphLen = BitConverter.ToInt32(graphCount, 0);
              var graphContentbuf = new byte[graphLen];
              fileStream.Read(graphContentbuf, 0, graphLen);
              graphContent.AddRange(graphContentbuf);
              graphics.Add(graphType.Key, graphContentbuf);
              i++;
            }
            using (var md5 = MD5.Create())
            {
              var md5_two = md5.ComputeHash(graphContent.ToArray()); // 重新计算MD5
              // Example: a file holding one "Plt" entry of 100 bytes has 4+4+3+4+100 = 115 content
              // bytes after the 16-byte hash. The hash of those 115 bytes must equal the header.
              isConsistent = headerMd5.SequenceEqual(md5_two); // 比较MD5值
            }
          }
          // On a mismatch the file is deleted and regenerated from the test's own data, and the
          // fresh graphs replace any partly parsed ones. If rendering fails, null is returned and
          // no file is written.
          if (!isConsistent)
          {
            FileSystemOperator.DeleteFile(filePath); // 删除文件
            graphics = GetGraphics((AnalyseInfo)test.AnalyseInfo, test.GraphData);
            SaveCacheGraphic(filePath, graphics); // 不一致则删除文件重新写入
          }
          return graphics;
        }
        else // log中没缓存过，则缓存
        {
          // The date folder is created on demand. Unlike CacheSampleGraphics, this path does not
          // check GraphData first; GetGraphics returns null when there is no data, and null is
          // then returned.
          string directory = this.GetCacheDirectory(date);
          if (!Directory.Exists(directory))
            FileSystemOperator.CreateDir(directory, true);
          var graphics = GetGraphics((AnalyseInfo)test.AnalyseInfo, test.GraphData);
          SaveCacheGraphic(filePath, graphics);
          return graphics;
        }
      }
      catch (Exception ex)
      {
        GenericLogger<ExceptionLogger>.RecordInfo(ex);
        if (ExceptionHelper.IsCritialException(ex)) throw;
        // Any non-critical failure, including a parse error, is reported to the caller as null.
        return null;
      }
      finally
      {
        sw.Stop();
        GenericLogger<TraceLogger>.RecordInfoIf(sw.ElapsedMilliseconds > 20, "SampleGraphicCache.TryGetCacheTestGraphics  : Save timespan is {0}", sw.ElapsedMilliseconds);
      }
    }

    /// <summary>
    /// 清理历史图形缓存文件
    /// </summary>
    /// <returns></returns>
    internal void CleanSampleGraphicCache()
    {
      var isSucess = false;
      var sw = new Stopwatch();
      sw.Start();
      try
      {
        var dirs = Directory.GetDirectories(CacheGraphDir, "*", SearchOption.TopDirectoryOnly);
        // The early exit counts all subfolders, including non-date ones. With seven or fewer,
        // nothing is removed at all.
        if (null == dirs || dirs.Length <= CacheDirCount)
        {
          isSucess = true;
          return; // 如果当前的文件数小于7天，表示目录下的文件全部没有过期
        }
        // Matches a full path ending in a backslash and a "dddd-dd-dd" name, the form that
        // GetCacheDirectory produces.
        const string pattern = @"\\\d{4}-\d{2}-\d{2}$";

        // 当前路径不是日期命名的直接删除
        var regex = new Regex(pattern);
        var dateDirs = new List<string>();
        foreach (var item in dirs)
        {
          if (regex.IsMatch(item))
          {
            dateDirs.Add(item);
          }
          else
          {
            // Any subfolder whose name does not fit the date pattern is deleted with its contents.
            FileSystemOperator.DeleteDir(item, true);
          }
        }
        
        // 日期格式的排序大于7的文件夹
        if (dateDirs.Count > CacheDirCount)
        {
          // Zero-padded year-month-day names sort by text in date order, so descending order puts
          // the newest first. With ten date folders, indices 7 to 9, the three oldest, are
          // deleted.
          var orderItems = dateDirs.OrderByDescending(p => p).ToList();
          // 删除超过当前缓存7天的数据
          for (int i = CacheDirCount; i < dateDirs.Count; i++)
          {
            FileSystemOperator.DeleteDir(orderItems[i], true);
          }
        }
        isSucess = true;
      }
      catch (Exception ex)
      {
        GenericLogger<ExceptionLogger>.RecordInfo(ex);
        if (ExceptionHelper.IsCritialException(ex)) throw;
      }
      finally
      {
        sw.Stop();
        // Logs when cleanup failed or took longer than 20 ms.
        GenericLogger<TraceLogger>.RecordInfoIf(!isSucess || sw.ElapsedMilliseconds > 20, "SampleGraphicCache.CleanSampleGraphicCache: fail, isSucess is {0}, timespan is {1}.", isSucess, sw.ElapsedMilliseconds);
      }
    }

    /// <summary>
    /// 取出散点图数据附加参数
    /// </summary>
    /// <param name="scatter"></param>
    /// <returns></returns>
    private static ScatterExtraData GetScatterExtraData(Scattergram scatter)
    {
      // Turns a scattergram's grid into point lists and bundles them with its scale factor and
      // bounds for the scatter control.
      if (null == scatter) return null;
      var regions = new List<List<Point>>();
      if (null != scatter.Grid)
      {
        for (var i = 0; i < scatter.Grid.Count; i++)
        {
          // Grid rows that are null or have an odd length are skipped, because their values are
          // read as x,y pairs.
          if (null == scatter.Grid[i] || scatter.Grid[i].Length % 2 != 0) continue;
          var region = new List<Point>();
          regions.Add(region);

          for (var iIndex = 0; iIndex < scatter.Grid[i].Length; iIndex += 2)
          {
            // Example: the row [10,20,30,40] becomes the points (10,20) and (30,40).
            region.Add(new Point(scatter.Grid[i][iIndex], scatter.Grid[i][iIndex + 1]));
          }
        }
      }
      // Only the scale factor is converted; bounds and regions are passed on as they are.
      return new ScatterExtraData(ToMultipleFactor(scatter.Multiple), scatter.Left, scatter.Right, scatter.Top, scatter.Bottom, regions);
    }

    /// <summary>
    /// 转换成MultipleFactor
    /// </summary>
    /// <param name="multiple"></param>
    /// <returns></returns>
    private static MultipleFactor ToMultipleFactor(MultipleType multiple)
    {
      // Maps MultipleType to MultipleFactor one to one for None, Three and Eight.
      switch (multiple)
      {
        case MultipleType.None:
          return MultipleFactor.None;
        case MultipleType.Three:
          return MultipleFactor.Three;
        case MultipleType.Eight:
          return MultipleFactor.Eight;
        // Any other value falls back to None rather than throwing.
        default:
          return MultipleFactor.None;
      }
    }

    /// <summary>
    /// 获取所有散点图数据类型
    /// </summary>
    /// <returns></returns>
    private static Dictionary<DataName, GraphDataType> GetAllScatterType()
    {
      // The nine scatter graph kinds that get rendered. The DataName key is what the scatter
      // control is given, and the GraphDataType value is the key in the result.
      var graphTypes = new Dictionary<DataName, GraphDataType>
        {
          { DataName.Baso, GraphDataType.Baso },
          { DataName.Diff, GraphDataType.Diff },
          { DataName.Nrbc, GraphDataType.Nrbc },
          { DataName.PltO, GraphDataType.PltO },
          { DataName.Ret, GraphDataType.Ret },
          { DataName.RbcSct, GraphDataType.RbcSct },
          { DataName.RbcVhf, GraphDataType.RbcVhf },
          { DataName.RetExt, GraphDataType.RetExt },
          { DataName.Wnb, GraphDataType.Wnb }
        };
      return graphTypes;
    }

    /// <summary>
    /// 获取ParaSeqVer
    /// </summary>
    /// <param name="info">分析仪器信息</param>
    /// <returns>参数序列类型</returns>
    private static ParaSeqVer GetsParaSeqVer(AnalyseInfo info)
    {
      // A direct cast of the numeric version on the analysis info; its value is not checked.
      return (ParaSeqVer)info.ParaVersion;
    }

    /// <summary>
    /// 获取样本图图形
    /// </summary>
    /// <remarks>包括直方图和散点图</remarks>
    /// <param name="gData">样本图数据</param>
    /// <returns>key:Graph类型,value:byte图形数据流bmp格式 </returns>
    private static Dictionary<GraphDataType, byte[]> GetGraphics(AnalyseInfo ai, GraphData gData)
    {
      // With no graph data nothing is rendered and the result is null.
      if (null == gData || !gData.HasData)
        return null;
      var sw = new Stopwatch();
      sw.Start();
      try
      {
        var graphics = new Dictionary<GraphDataType, byte[]>();
        var histoTypes = new List<GraphDataType>() { GraphDataType.Plt, GraphDataType.Rbc, GraphDataType.Wbc };
        // The control is shared by every call on this thread, so its size is set again on each
        // call.
        HistogramGraphCtrl2D ctrl = GetHistoGramCtrl();
        ctrl.Size = new Size(150, 105);
        foreach (var item in histoTypes)
        {
          // 保存直方图
          var histogram = gData.GetHistogram(item);
          if (null == histogram)
            continue;
          var imgData = histogram.GetData();
          if (null == imgData)
            continue;
          // BMP histograms already hold an image, decoded from their first HistLen bytes. Others
          // are raw data drawn by the control.
          if (histogram.IsBmp)
          {
            using (Image img = Image.FromStream(new MemoryStream(imgData, 0, histogram.HistLen)))
            {
              graphics[item] = ConvertImageToByte(img);
            }
          }
          else
          {
            var histoData = new HistogramData(histogram.Total, histogram.HistLen, histogram.UnitaryHeight,
              histogram.Left, histogram.Right, imgData, histogram.MaxXCoord);
            // Picks the histogram kind from the loop item. Only Plt, Rbc and Wbc reach this line.
            HistType type = (GraphDataType.Rbc == item) ? HistType.Rbc : ((GraphDataType.Plt == item) ? HistType.Plt : HistType.Wbc);
            using (Image image = ctrl.GetImage(type, histoData))
            {
              graphics[item] = ConvertImageToByte(image);
            }
          }
        }

        // 保存散点图
        var dataNameToGraphDataTypes = GetAllScatterType();
        var scatterCtrl = GetScatterCtrl();
        scatterCtrl.Size = new Size(150, 150);
        var hiddenFlags = gData.ScatterHiddenFlags;
        hiddenFlags = null == hiddenFlags ? new byte[] { } : hiddenFlags;
        // Null hidden flags count as none. The indices that CollectionAdditory.ToMaskIndice
        // returns from the flags are cast to CellType and passed to every scatter render.
        var cellTypes = CollectionAdditory.ToMaskIndice(hiddenFlags).Select(i => (CellType)i).ToArray();
        byte[] src = null;
        Dictionary<CustomControls.DimensionType, int> dimentsion = null;
        CoordinateInfo coordinateInfo = null;
        var paraSeqVer = GetsParaSeqVer(ai);

        foreach (var kvp in dataNameToGraphDataTypes)
        {
          Scattergram scattergram = null; ;
          // RetExt is drawn from the Ret scattergram and RbcVhf from the RbcSct one, each passed
          // to the control with its own DataName key and stored under its own type.
          if (kvp.Value == GraphDataType.RetExt)
          {
            scattergram = gData.GetScattergram(GraphDataType.Ret);
          }
          else if (kvp.Value == GraphDataType.RbcVhf)
          {
            scattergram = gData.GetScattergram(GraphDataType.RbcSct);
          }
          else
          {
            scattergram = gData.GetScattergram(kvp.Value);
          }

          if (null == scattergram)
            continue;
          // BMP scattergrams are decoded from their buffer rather than drawn.
          if (scattergram.IsBmp)
          {
            using (Image img = Image.FromStream(new MemoryStream(scattergram.GetBufData(), 0, scattergram.DataBuf.Length)))
            {
              graphics[kvp.Value] = ConvertImageToByte(img);
            }
          }
          else
          {
            var dimensions = scattergram.Dimensions;
            dimentsion = dimensions.ToDictionary(d => (CustomControls.DimensionType)d.Type, d => d.Value);
            coordinateInfo = new CoordinateInfo(dimentsion);
            src = scattergram.GetBufData();
            // Drawing uses this scattergram's dimensions, its buffer, the shared cell types and
            // parameter version, its grid data, and a style chosen by instrument type.
            using (Image image = scatterCtrl.GetImage(kvp.Key, coordinateInfo, src, cellTypes, paraSeqVer, GetScatterExtraData(scattergram), scattergram.InstrumentType == InstrumentType.BC5000_VET ? GraphStyle.BC5000Vet_Style : GraphStyle.CommonStyle))
            {
              graphics[kvp.Value] = ConvertImageToByte(image);
            }
          }
        }
        // Graph types that had no data are simply missing from the result, so it can be empty.
        return graphics;
      }
      catch (Exception ex)
      {
        GenericLogger<ExceptionLogger>.RecordInfo(ex);
        if (ExceptionHelper.IsCritialException(ex)) throw;
        // A non-critical failure discards everything rendered so far and returns null.
        return null;
      }
      finally
      {
        sw.Stop();
        GenericLogger<TraceLogger>.RecordInfoIf(sw.ElapsedMilliseconds > 100, "SampleGraphicCache.GetGraphics  : GetGraphics timespan is {0}", sw.ElapsedMilliseconds);
      }
    }

    /// <summary>
    /// 将Image转为byte[]数组
    /// </summary>
    /// <param name="image"></param>
    /// <returns></returns>
    private static byte[] ConvertImageToByte(Image image)
    {
      if (null == image)
        return null;
      byte[] buffer = null;
      using (var ms = new MemoryStream())
      {
        // Every cached image is stored as PNG, whatever its source format.
        image.Save(ms, ImageFormat.Png); // 仅做为缓存临时数据加载到内存使用，不再存磁盘文件用于显示，可选用带压缩算法的PNG的图片格式
        buffer = ms.ToArray();
      }
      return buffer;
    }

    /// <summary>
    /// 保存样本图形缓存数据文件,建议使用自定义数据格式
    /// </summary>
    /// <param name="cachePath">文件路径</param>
    /// <param name="images">图形文件数据</param>
    private static void SaveCacheGraphic(string cachePath, Dictionary<GraphDataType, byte[]> images)
    {
      // Nothing is written for a missing path or an empty or null set, so no file ever holds zero
      // entries.
      if (string.IsNullOrEmpty(cachePath) || null == images || images.Count <= 0) return;
      var sw = new Stopwatch();
      sw.Start();
      try
      {
        using (var ms = new MemoryStream())
        {
          var length = images.Count;
          // BitConverter writes in the machine's byte order, and the reader decodes with the same
          // converter.
          ms.Write(BitConverter.GetBytes(length), 0, sizeof(int));

          foreach (var kvp in images)
          {
            string imgName = string.Empty;
            // A type that is not in graphMap leaves the name empty, and such an entry stops
            // parsing when read back.
            graphMap.TryGetValue(kvp.Key, out imgName);
            var imgNameBytes = Encoding.Default.GetBytes(imgName);
            ms.Write(BitConverter.GetBytes(imgNameBytes.Length), 0, sizeof(int));
            ms.Write(imgNameBytes, 0, imgNameBytes.Length);
            var len = kvp.Value.Length;
            ms.Write(BitConverter.GetBytes(len), 0, sizeof(int));
            ms.Write(kvp.Value, 0, len);
          }

          //计算内容md5
          using (var md5 = MD5.Create())
          {
            // The hash is taken over the full content and placed in front of it, matching the
            // 16-byte header that TryGetCacheTestGraphics reads.
            var contentBytes = ms.ToArray();
            var md5Bytes = md5.ComputeHash(contentBytes);
            var completeBytes = new byte[md5Bytes.Length + contentBytes.Length];
            md5Bytes.CopyTo(completeBytes, 0);
            contentBytes.CopyTo(completeBytes, md5Bytes.Length);
           
            File.WriteAllBytes(cachePath, completeBytes);
            // After writing, the file's access rights are set through FileSystemOperator.
            FileSystemOperator.SetFileEveryoneFullCtrl(cachePath);
          }
        }
      }
      catch (Exception ex)
      {
        GenericLogger<ExceptionLogger>.RecordInfo(ex);
        if (ExceptionHelper.IsCritialException(ex)) throw;
      }
      finally
      {
        sw.Stop();
        GenericLogger<TraceLogger>.RecordInfoIf(sw.ElapsedMilliseconds > 100, "SampleGraphicCache.SaveCacheGraphic  : Save timespan is {0}", sw.ElapsedMilliseconds);
      }
    }

    /// <summary>
    /// 初始化Graph类型到文件名的映射
    /// </summary>
    private void InitGraphDataTypeMap()
    {
      // graphMap is static, so later instances skip refilling it.
      if (graphMap.Count > 0)
        return;
      graphMap.Add(GraphDataType.Baso, "Baso");
      graphMap.Add(GraphDataType.Diff, "Diff");
      graphMap.Add(GraphDataType.Nrbc, "Nrbc");
      graphMap.Add(GraphDataType.Plt, "Plt");
      graphMap.Add(GraphDataType.PltO, "PltO");
      graphMap.Add(GraphDataType.Rbc, "Rbc");
      graphMap.Add(GraphDataType.RbcSct, "RbcSct");
      graphMap.Add(GraphDataType.RbcVhf, "RbcVhf");
      graphMap.Add(GraphDataType.Ret, "Ret");
      graphMap.Add(GraphDataType.RetExt, "RetExt");
      graphMap.Add(GraphDataType.Wbc, "Wbc");
      graphMap.Add(GraphDataType.Wnb, "Wnb");
    }

    /// <summary>
    /// 获取缓存文件的详细路径
    /// </summary>
    /// <param name="date">检测日期</param>
    /// <param name="testId">测试ID</param>
    /// <returns>缓存文件的详细路径</returns>
    private string GetCacheFullPath(DateTime date, string testId)
    {
      // Zero-padded invariant formatting gives a stable folder name such as "dddd-03-05" for month
      // 3, day 5, which the cleanup pattern matches. The test identifier is used directly as the
      // file name.
      var dateStr = string.Format(CultureInfo.InvariantCulture, "{0:D4}-{1:D2}-{2:D2}", date.Year, date.Month, date.Day);
      return Path.Combine(CacheGraphDir, dateStr, testId);
    }

    /// <summary>
    /// 获取样本图形缓存文件存储的路径
    /// </summary>
    /// <param name="date">检测日期</param>
    /// <returns>缓存文件存储的路径</returns>
    private string GetCacheDirectory(DateTime date)
    {
      // Must produce the same folder name as GetCacheFullPath, so that the folder created here
      // holds the file written there.
      var dateStr = string.Format(CultureInfo.InvariantCulture, "{0:D4}-{1:D2}-{2:D2}", date.Year, date.Month, date.Day);
      return Path.Combine(CacheGraphDir, dateStr);
    }

    /// <summary>
    /// 一个线程创建出来一个
    /// </summary>
    /// <returns></returns>
    private static HistogramGraphCtrl2D GetHistoGramCtrl()
    {
      // Controls are keyed by managed thread id, so each thread renders with its own control
      // instances.
      var threadId = Thread.CurrentThread.ManagedThreadId;
      lock (syncRoot)
      {
        // The lock covers only the map lookup and insert. A control returned here is then used
        // outside the lock.
        if (!histoCtrlMap.ContainsKey(threadId))
        {
          histoCtrlMap.Add(threadId, new HistogramGraphCtrl2D());
        }
        return histoCtrlMap[threadId];
      }
    }

    /// <summary>
    /// 一个线程创建出来一个
    /// </summary>
    /// <returns></returns>
    private static ScatterGraphCtrl2D GetScatterCtrl()
    {
      var threadId = Thread.CurrentThread.ManagedThreadId;
      lock (syncRoot)
      {
        if (!scatterCtrlMap.ContainsKey(threadId))
        {
          scatterCtrlMap.Add(threadId, new ScatterGraphCtrl2D());
        }
        return scatterCtrlMap[threadId];
      }
    }

    #region private field
    /// <summary>
    /// Two-way naming between graph types and stored names, shared by all instances.
    /// </summary>
    private static Dictionary<GraphDataType, string> graphMap = new Dictionary<GraphDataType, string>();
    /// <summary>
    /// Per-thread controls are kept until Dispose and reused by later calls on the same thread.
    /// </summary>
    private static Dictionary<int, HistogramGraphCtrl2D> histoCtrlMap = new Dictionary<int, HistogramGraphCtrl2D>();
    private static Dictionary<int, ScatterGraphCtrl2D> scatterCtrlMap = new Dictionary<int, ScatterGraphCtrl2D>();
    /// <summary>
    /// Guards both control maps during lookup, creation and disposal.
    /// </summary>
    private static object syncRoot = new object();
    #endregion

    /// <summary>
    /// The maps are static, so disposing any instance disposes and clears every thread's controls.
    /// Later renders create new controls.
    /// </summary>
    protected override void Dispose(bool isDisposing)
    {
      base.Dispose(isDisposing);
      // Holds syncRoot so that no control is added while the maps are being emptied.
      lock (syncRoot)
      {
        foreach (var histoCtrlKey in histoCtrlMap.Keys)
        {
          histoCtrlMap[histoCtrlKey].Dispose();
        }
        histoCtrlMap.Clear();

        foreach (var scatterKey in scatterCtrlMap.Keys)
        {
          scatterCtrlMap[scatterKey].Dispose();
        }
        scatterCtrlMap.Clear();
      }
    }
  }
}
