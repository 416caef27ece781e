using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using BraviVel.ViewModel;
using Newtonsoft.Json;
using Xunit;
using PictureReply = BraviVel.ViewModel.UploadPictureResult.UploadPictureResult;
using VideoReply = BraviVel.ViewModel.UploadVideoResult.UploadVideoResult;

namespace BraviVel.Tests.Player
{
    /// <summary>
    /// The case-clue login and upload against the stand-in server (stubs/IcpServer) started on this machine, the program's
    /// settings ImageUploadIP/ImageUploadPort pointing at it and its "file"/"video" settings naming its upload paths.
    /// </summary>
    public class CaseClueUploadTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "bvicp-" + Guid.NewGuid().ToString("N"));
        private readonly Process server;

        public CaseClueUploadTests()
        {
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IcpServer.exe");
            server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " officer s3cret \"" + Path.Combine(folder, "store") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            Assert.StartsWith("listening", server.StandardOutput.ReadLine());
            GlobalConfig.NomalConfig["ImageUploadIP", false] = "127.0.0.1";
            GlobalConfig.NomalConfig["ImageUploadPort", false] = port.ToString();
            GlobalConfig.NomalConfig["file", false] = "upload/picture";
            GlobalConfig.NomalConfig["video", false] = "upload/video";
            UploadConfig.LoadConfig();
        }

        public void Dispose()
        {
            if (!server.HasExited) server.Kill();
            server.Dispose();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        private static void Run(string program, string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, program + " " + arguments);
            }
        }

        [Fact]
        public void LogsInWithTheSignedPasswordAndAsksTheVersion()
        {
            var service = new IcpService();
            var refused = service.LoginIcp("officer", "guess");
            Assert.False(refused.IsSucceed);
            Assert.Equal("用户名或密码错误", refused.Message);
            var login = service.LoginIcp("officer", "s3cret");
            Assert.True(login.IsSucceed);
            Assert.Equal("officer", login.Items["UserId"].ToString());
            // 2.0.3 from a server that is not an area server: new enough.
            Assert.True(service.IsExistLoginMethod());
        }

        /// <summary>
        /// The request that UpLoadViewLib.UploadRequest sends once a user is logged in (the method also fills the WPF-typed
        /// row UpLoadCules, so Mono cannot compile it): the file as the body under a new name, to the path of the setting
        /// that the library read.
        /// </summary>
        private static string Upload(string file, bool video)
        {
            var lib = new UpLoadViewLib();
            string path = (string)typeof(UpLoadViewLib).GetField(video ? "_uploadVideoUrl" : "_uploadPicUrl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(lib);
            string url = "http://" + UploadConfig.UploadIp + ":" + UploadConfig.UploadPort + "/" + path
                + (video ? "?AddWaterMark=Y" : "?indexcode=" + Guid.NewGuid() + "&AddWaterMark=Y") + "&OperName=" + UploadConfig.UserId;
            var request = (HttpWebRequest)WebRequest.Create(new Uri(url));
            request.ContentType = "multipart/form-data; boundary=*****";
            request.Method = "POST";
            request.Headers.Add("PlatformId", UploadConfig.UploadPlatformId);
            request.Headers.Add("FileName", Guid.NewGuid() + Path.GetExtension(file));
            request.AllowWriteStreamBuffering = false;
            byte[] data = File.ReadAllBytes(file);
            request.ContentLength = data.Length;
            using (Stream stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);
            using (WebResponse response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }

        [Fact]
        public void UploadsAPictureAndAVideoThatTheServerHoldsAsSent()
        {
            string picture = Path.Combine(folder, "shot.jpg"), video = Path.Combine(folder, "clip.mp4");
            Run("ffmpeg", "-v error -f lavfi -i testsrc=size=320x240 -frames:v 1 \"" + picture + "\"");
            Run("ffmpeg", "-v error -f lavfi -i testsrc=size=160x120:rate=25:duration=2 -c:v mpeg4 \"" + video + "\"");
            // IcpLoginViewModel keeps the logged-in user's id for the uploads.
            UploadConfig.UserId = new IcpService().LoginIcp("officer", "s3cret").Items["UserId"].ToString();

            string reply = Upload(picture, false);
            // UploadRequest's success test, then CreateClueStruct's reading of the reply.
            Assert.Contains("\"IsSucceed\":true", reply);
            var stored = JsonConvert.DeserializeObject<PictureReply>(reply).Data;
            Assert.False(string.IsNullOrEmpty(stored.PictureId));
            Assert.Equal(new FileInfo(picture).Length, stored.FileSize);
            Assert.Equal(File.ReadAllBytes(picture), File.ReadAllBytes(stored.SavePath));

            reply = Upload(video, true);
            Assert.Contains("\"IsSucceed\":true", reply);
            // A video's reply is read through both models: its id from the video one, its stored path and size from the picture one.
            Assert.False(string.IsNullOrEmpty(JsonConvert.DeserializeObject<VideoReply>(reply).Data.VideoId));
            stored = JsonConvert.DeserializeObject<PictureReply>(reply).Data;
            Assert.Equal(File.ReadAllBytes(video), File.ReadAllBytes(stored.SavePath));
            Assert.Equal("officer", stored.Creator);
        }

        [Fact]
        public void AReplyWithTheShootingPlaceInDegreesIsRead()
        {
            // CreateClueStruct reads a picture's reply through the picture model, a video's through both.
            string reply = "{\"IsSucceed\":true,\"Data\":{\"ShootPlaceLongitude\":116.397,\"ShootPlaceLatitude\":39.908}}";
            Assert.Equal(116.397, JsonConvert.DeserializeObject<PictureReply>(reply).Data.ShootPlaceLongitude);
            Assert.Equal(39.908, JsonConvert.DeserializeObject<VideoReply>(reply).Data.ShootPlaceLatitude);
        }
    }
}
