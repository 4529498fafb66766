using System;
using System.IO;
using System.Threading;
using Quavito.Hematology.HostClient;
using Xunit;

namespace Quavito.Hematology.Tests
{
    /// <summary>HostClient's link to the analyzer, through the host stand-in (stubs/native).</summary>
    public class HostClientTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "hema-" + Guid.NewGuid().ToString("N"));

        public HostClientTests() { Directory.CreateDirectory(dir); }

        public void Dispose()
        {
            HostController.Instance.Dispose();
            HostNativeMethods.UninitializeDefaultTrace();
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>As the program does: the link's trace is named, the controller opens the link
        /// and waits for the host to connect and answer its information, then the editor's next
        /// sample (number and analyze mode) goes to the host.</summary>
        [Fact]
        public void HostController_HandsTheNextSampleToTheHostAndTakesItsAnswer()
        {
            string trace = Path.Combine(dir, "HostClient_Comm.log");
            Assert.True(HostNativeMethods.InitializeDefaultTrace(trace));
            HostController hc = HostController.Instance;
            var working = new ManualResetEventSlim();
            EventHandler<SingleEventArgs<HostWorkState>> onState = (s, e) => { if (e.ArgValue == HostWorkState.Working) working.Set(); };
            hc.WorkStateChanged += onState;
            try
            {
                Assert.True(hc.Init("127.0.0.1"));
                Assert.True(working.Wait(TimeSpan.FromSeconds(20)), "the host never became Working: " + hc.WorkState);
                Assert.Equal(NetStateType.Connect, hc.NetState);
                Assert.True(hc.BaseInfo.IsOk);

                HostNativeMethods.CmdNextSample cmd = HostNativeMethods.CmdNextSample.Empty;
                cmd.SampleId = "20261";
                cmd.AnalyzeModel = "RETIC";
                Assert.True(hc.ChangeNextSample(cmd));

                Assert.Equal(0, hc.LastErrorCode);
                Assert.Equal("20261", hc.NextSampleInfo.SampleNo);
                Assert.Equal("RETIC", hc.NextSampleInfo.AnalyzeModel);
                Assert.Contains("ClientChangeSample sampleId=20261 analyzeModel=RETIC", File.ReadAllText(trace));
            }
            finally
            {
                hc.WorkStateChanged -= onState;
            }
        }
    }
}
