// Stand-in for the case-clue server (not in the repo) that the main program reaches at http://<ImageUploadIP>:<ImageUploadPort>/
// (Config\Config.ini beside BraviVel.exe). Only the requests sent with plain paths are served:
//   GET  /api/User/LoginIcp?username=&password=&sign=   IcpService.LoginIcp: password is the MD5 of the password, sign the MD5
//        of username + that; the one user and password given at the start are let in, any other is refused (a plain sign-in,
//        it unlocks nothing in the program).
//   GET  /api/User/GetVersion                             IcpService.IsExistLoginMethod: this server's version, not an area server.
//   POST /upload/picture, /upload/video                   UpLoadViewLib.UploadRequest (the settings "file" and "video" name
//        these paths): the body is the file, the header FileName its name; it is stored in the folder and described in the reply.
// Usage: IcpServer.exe <port> <user> <password> <folder>; it listens on 127.0.0.1 until it is ended.
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

[assembly: AssemblyVersion("2.0.3")]

namespace IcpServer
{
    internal static class Program
    {
        private static string _user, _password, _folder;

        private static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.Error.WriteLine("IcpServer.exe <port> <user> <password> <folder>");
                return 2;
            }
            _user = args[1];
            _password = Md5(args[2]);
            _folder = Path.GetFullPath(args[3]);
            Directory.CreateDirectory(_folder);
            var listener = new HttpListener();
            string prefix = "http://127.0.0.1:" + int.Parse(args[0]) + "/";
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("listening on " + prefix);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                    context.Response.Abort();
                }
            }
        }

        private static void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            object reply;
            if (request.HttpMethod == "GET" && path == "/api/User/LoginIcp")
                reply = Login(request.QueryString["username"] ?? "", request.QueryString["password"] ?? "", request.QueryString["sign"] ?? "");
            else if (request.HttpMethod == "GET" && path == "/api/User/GetVersion")
                reply = new { Data = Assembly.GetExecutingAssembly().GetName().Version.ToString(3), IsSucceed = true, Message = "", Items = new { isArea = "false" } };
            else if (request.HttpMethod == "POST" && (path == "/upload/picture" || path == "/upload/video"))
                reply = Upload(request, path == "/upload/video");
            else
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }
            Console.WriteLine(request.HttpMethod + " " + path);
            byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private static object Login(string user, string password, string sign)
        {
            if (!string.Equals(sign, Md5(user + password), StringComparison.OrdinalIgnoreCase))
                return new { IsSucceed = false, Message = "签名错误", Items = new { } };
            if (user != _user || !string.Equals(password, _password, StringComparison.OrdinalIgnoreCase))
                return new { IsSucceed = false, Message = "用户名或密码错误", Items = new { } };
            return new { IsSucceed = true, Message = "登录成功", Items = new { UserId = user } };
        }

        private static object Upload(HttpListenerRequest request, bool video)
        {
            string name = Path.GetFileName(request.Headers["FileName"] ?? "");
            if (name.Length == 0)
                return new { IsSucceed = false, Message = "FileName missing", Items = new { } };
            string file = Path.Combine(_folder, name);
            using (var stored = File.Create(file))
                request.InputStream.CopyTo(stored);
            long size = new FileInfo(file).Length;
            string creator = request.QueryString["OperName"] ?? "";
            if (video)
                return new { IsSucceed = true, Message = "", Items = new { }, Data = new { VideoId = Guid.NewGuid().ToString("N"), FileName = name, FileSize = size, SavePath = file, Creator = creator } };
            string id = request.QueryString["indexcode"] ?? Guid.NewGuid().ToString();
            return new { IsSucceed = true, Message = "", Items = new { }, Data = new { PictureId = id, FileName = name, FileSize = size, SavePath = file, Creator = creator } };
        }

        private static string Md5(string text)
        {
            using (var md5 = MD5.Create())
            {
                var sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
