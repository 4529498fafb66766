using System;
using System.ComponentModel;

namespace Quavito.Hematology.HostClient
{
    /// <summary>
    /// 修改Next Sample应用程序接口
    /// </summary>
    public interface INextSampleApp
    {
        /// <summary>
        /// 最后的错误信息
        /// </summary>
        string LastErrorMsg { get; }

        /// <summary>
        /// 当前是否正在做某事
        /// </summary>
        bool IsWorking { get; }

        /// <summary>
        /// 视图模型
        /// </summary>
        IHostViewModel ViewModel { get; }

        /// <summary>
        /// 报告器
        /// </summary>
        IMsgReporter Reporter { get; }

        /// <summary>
        /// 准备改变Next Sample编号，可能改变的原因是由于前个编号的错误而询问操作后才改变的
        /// </summary>
        event EventHandler<SingleEventArgs<string>> PrepareChangeNextSampleNo;

        /// <summary>
        /// 改变Next Sample编号完成
        /// </summary>
        event EventHandler<CmdResultEventArgs> ChangeNextSampleNoFinished;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="syncInvoker"></param>
        void Init(ISynchronizeInvoke syncInvoker);

        /// <summary>
        /// 反初始化
        /// </summary>
        void Unint();

        /// <summary>
        /// 改变显示模式
        /// </summary>
        /// <param name="miniShow"></param>
        void ChangeShowModel(bool miniShow);

        /// <summary>
        /// 改变Next Sample编号
        /// </summary>
        /// <param name="sampleNo"></param>
        /// <returns>若前面一步成功，则返回true，若失败返回false</returns>
        bool ChangeNextSample(string sampleNo);

        /// <summary>
        /// 改变Next Sample样本，包括编号与分析模式
        /// </summary>
        /// <param name="sampleNo"></param>
        /// <param name="analyzeModel"></param>
        /// <returns>若前面一步成功，则返回true，若失败返回false</returns>
        bool ChangeNextSample(string sampleNo, string analyzeModel);
    }
}
