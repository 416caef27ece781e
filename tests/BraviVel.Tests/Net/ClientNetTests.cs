using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Serialization;
using System.Threading;
using BraviVel.Client.INet;
using BraviVel.Client.INet.V2;
using log4net.Appender;
using log4net.Core;
using Soft.Logging;
using Xunit;

// The version the library-update tests compare with: this test assembly's own file version.
[assembly: AssemblyFileVersion("1.10.0.0")]

namespace BraviVel.Tests.Net
{
    /// <summary>
    /// The web-service clients with no reachable server: the server list points at loopback ports where nothing listens,
    /// and the SOAP clients' Url and operation names are hidden strings (empty here), so every call fails and the
    /// client's own failure path runs. The files (server list, statistics) are the program's own, beside the assemblies.
    /// </summary>
    public class ClientNetTests : IDisposable
    {
        private static readonly string BaseDir = AppDomain.CurrentDomain.BaseDirectory;
        private static readonly string[] Local = { "http://127.0.0.1:9/Service/BraviVelUpdateService.asmx", "http://127.0.0.1:7/Service/BraviVelUpdateService.asmx" };

        public ClientNetTests()
        {
            var list = new BraviVel_Server();
            list.VerifyServerList.AddRange(Local);
            list.Save();
        }

        public void Dispose()
        {
            File.Delete(Path.Combine(BaseDir, "BraviVel_Server"));
            File.Delete(Path.Combine(BaseDir, "rjmhjx.dll"));
        }

        /// <summary>
        /// Runs a job in a program's app domain: ClientNet reads the program's version from the entry assembly, which a
        /// test host has not, so an empty program is started there first. Answers what the job put in "result".
        /// </summary>
        private static string InProgram(string job)
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "bvprogram-" + Guid.NewGuid().ToString("N"))).FullName;
            AssemblyBuilder program = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("Program"), AssemblyBuilderAccess.Save, dir);
            TypeBuilder type = program.DefineDynamicModule("Program", "Program.exe").DefineType("Program");
            MethodBuilder main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
            main.GetILGenerator().Emit(OpCodes.Ret);
            type.CreateType();
            program.SetEntryPoint(main);
            program.Save("Program.exe");

            AppDomain run = AppDomain.CreateDomain("program", null, new AppDomainSetup { ApplicationBase = BaseDir });
            try
            {
                run.ExecuteAssembly(Path.Combine(dir, "Program.exe"));
                run.DoCallBack((CrossAppDomainDelegate)Delegate.CreateDelegate(typeof(CrossAppDomainDelegate),
                    typeof(ClientNetTests).GetMethod(job, BindingFlags.NonPublic | BindingFlags.Static)));
                return (string)run.GetData("result");
            }
            finally
            {
                AppDomain.Unload(run);
                Directory.Delete(dir, true);
            }
        }

        private static void Result(string value)
        {
            AppDomain.CurrentDomain.SetData("result", value);
        }

        /// <summary>The log from the mark on.</summary>
        private static string LogAfter(string mark)
        {
            string logs = Path.Combine(Path.GetDirectoryName(typeof(SoftLogger).Assembly.Location), "logs");
            string all = string.Concat(Directory.GetFiles(logs, "*", SearchOption.AllDirectories).Select(f =>
            {
                using (var reader = new StreamReader(new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    return reader.ReadToEnd();
            }));
            int at = all.IndexOf(mark, StringComparison.Ordinal);
            return at < 0 ? "" : all.Substring(at);
        }

        private static string Mark()
        {
            string mark = "mark " + Guid.NewGuid();
            SoftLogger.Logger.Info(mark);
            return mark;
        }

        private static void AssertEveryEndpointTried(string log)
        {
            foreach (string url in ClientNet.MatchService.UpdateServices())
                Assert.Contains("服务器 " + url + " 调用失败", log);
        }

        [Fact]
        public void ServerListIsSavedEncryptedAndGivesTheEndpoints()
        {
            string saved = File.ReadAllText(Path.Combine(BaseDir, "BraviVel_Server"));
            Assert.DoesNotContain("127.0.0.1", saved);
            Assert.Contains(Encryption.Dese(Local[0]), saved);

            List<string> endpoints = ClientNet.MatchService.UpdateServices();
            Assert.Equal(Local, endpoints.Take(2));
            // a short list gets the program's other endpoints after its own
            Assert.True(endpoints.Count > 4);
            Assert.Equal(endpoints, BraviVelUpdateService.GetVeriyfyServerV2());
        }

        [Fact]
        public void FeedbackWithNoServerEndsInTheFailureHint()
        {
            string[] result = InProgram(nameof(SendFeedback)).Split('\n');
            Assert.StartsWith("用户反馈创建失败:请检查与服务器的链接是否故障", result[0]);
            AssertEveryEndpointTried(LogAfter(result[1]));
        }

        private static void SendFeedback()
        {
            string mark = Mark();
            string hint = ClientNet.FeedBack(new Feedback_Client { UserName = "li", UserAdvise = "no picture" },
                new List<string>(), new List<string>(), new List<FileInfo>());
            Result(hint.Split('\n')[0] + "\n" + mark);
        }

        [Fact]
        public void StartUpPingWithNoServerIsLoggedOnItsThread()
        {
            string log = InProgram(nameof(Ping));
            Assert.Contains("发送使用控件信息出错", log);
            AssertEveryEndpointTried(log);
        }

        private static void Ping()
        {
            // The ping runs on its own thread; an exception there would end the process. Its last entry is watched in
            // memory and the file read after it: under Mono the logger drops the entry it writes while a reader has the file.
            string mark = Mark();
            var written = new MemoryAppender();
            ((IAppenderAttachable)SoftLogger.Logger.Logger).AddAppender(written);
            ClientNet.SendUserControl();
            for (int i = 0; i < 100 && !written.GetEvents().Any(e => e.RenderedMessage.Contains("发送使用控件信息出错")); i++)
                Thread.Sleep(100);
            Result(LogAfter(mark));
        }

        [Fact]
        public void UpdateCheckWithNoServerFailsOnEachEndpoint()
        {
            // The full update (005 UpdateAgentOperator) asks one endpoint at a time and catches the error.
            foreach (string url in Local)
            {
                Assert.ThrowsAny<Exception>(() => ClientNet.MatchService.UpdateSoftWareRequest(url));
                Assert.ThrowsAny<Exception>(() => ClientNet.MatchService.UpdateSoftWareAutoRequest(url));
            }
            // no activity banner
            string mark = Mark();
            Assert.False(ClientNet.MatchService.ActivityCenterResponse().IsActivityStart);
            AssertEveryEndpointTried(LogAfter(mark));
        }

        [Fact]
        public void DecoderStatisticsAreKeptEncryptedAndReadBackAfterAFailedSend()
        {
            string mark = Mark();
            DecoderStatisticData data = DecoderStatisticData.Load();
            data.DecoderModuleStatistics["HikSDK"] = 3;
            data.Save();
            ClientNet.SendDecoderStatisExcute(false);

            Assert.DoesNotContain("HikSDK", File.ReadAllText(Path.Combine(BaseDir, "rjmhjx.dll")));
            Assert.Equal("3|" + DateTime.MinValue.Ticks, InProgram(nameof(ReadStatistics)));
            AssertEveryEndpointTried(LogAfter(mark));
        }

        private static void ReadStatistics()
        {
            DecoderStatisticData data = DecoderStatisticData.Load();
            Result(data.DecoderModuleStatistics["HikSDK"] + "|" + data.LastSendTime.Ticks);
        }

        /// <summary>
        /// The library update with the server's file list as UpdateFileRequest would give it. Its constructor makes the
        /// service client, whose default Url is a hidden string (and no URI under Mono), so it is left out here.
        /// </summary>
        private static UpdateLibService LibraryUpdate(params UpdateFileDetail[] serverFiles)
        {
            var service = (UpdateLibService)FormatterServices.GetUninitializedObject(typeof(UpdateLibService));
            var answer = new UserUpdataSoftwareResponseV2 { UpdateFileCollection = new UpdateFilesDetailCollection { SystemFileDetailList = serverFiles } };
            typeof(UpdateLibService).GetField("serviceLib", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(service, answer);
            return service;
        }

        [Fact]
        public void LibraryUpdateTakesVersion2Over1Point10()
        {
            // the name relative to the program folder, as the server lists it
            string self = typeof(ClientNetTests).Assembly.Location.Replace(BaseDir, "");
            long length = new FileInfo(typeof(ClientNetTests).Assembly.Location).Length;
            var newer = new UpdateFileDetail { FileName = self, Version = "2.0.0.0", Length = length };
            var same = new UpdateFileDetail { FileName = self, Version = "1.10.0.0", Length = length };
            var missing = new UpdateFileDetail { FileName = "NotHere.dll", Version = "1.0.0.0", Length = 5 };

            Assert.Equal(new[] { newer, missing }, LibraryUpdate(newer, missing).GetUpdateFileList());
            Assert.Empty(LibraryUpdate(same).GetUpdateFileList());
        }

        [Fact]
        public void DownloadedFilesCheckPicksTheFilesWhoseVersionDiffers()
        {
            string dir = Path.Combine(Path.GetTempPath(), "bvupdate-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                File.Copy(typeof(ClientNetTests).Assembly.Location, Path.Combine(dir, "Lib.dll"));
                string name = "Lib.dll"; // relative to the update folder, as the server lists it
                long length = new FileInfo(Path.Combine(dir, "Lib.dll")).Length;
                UpdateLibService service = LibraryUpdate();
                service.UpdateDir = dir;

                var have = new List<UpdateFileDetail>();
                Assert.True(service.CheckDownloadFiles(new List<UpdateFileDetail> { new UpdateFileDetail { FileName = name, Version = "1.10.0.0", Length = length } }, ref have));
                Assert.Empty(have);

                var other = new UpdateFileDetail { FileName = name, Version = "1.10.0.1", Length = length };
                var need = new List<UpdateFileDetail>();
                Assert.False(service.CheckDownloadFiles(new List<UpdateFileDetail> { other }, ref need));
                Assert.Equal(new[] { other }, need);
            }
            finally { Directory.Delete(dir, true); }
        }
    }
}
