// Stand-in for the game's data server (TORVOROConst.serverPath; the real server is not rebuilt): an HTTP
// server on the loopback address. GET / answers that it is up; GET /<name> answers the file <name> of its
// folder as it is kept there (data files as the game stores them, AES-encrypted); POST /feedback keeps the
// message as a file feedback_<ticks>.html in that folder. Given a login and password, it answers only
// requests that carry them (HTTP basic).
//   dotnet run --project stubs/DataServer -- <port> <folder> [login password]
//   dotnet run --project stubs/DataServer -- put <folder> <plain file>   stores the file encrypted as the game
//   stores it (IV TORVOROConst.encryptVector, all zeros) under its name without the extension
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using AvoEx;

public class DataServer
{
    private readonly HttpListener listener = new HttpListener();
    private readonly string folder;
    private readonly string auth;

    public DataServer(int port, string folder, string login = null, string password = null)
    {
        this.folder = Path.GetFullPath(folder);
        Directory.CreateDirectory(this.folder);
        auth = login == null ? null : "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(login + ":" + password));
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(serve) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Close();
    }

    private void serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                answer(context.Request, context.Response);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Request failed: " + e.Message);
                context.Response.StatusCode = 500;
            }
            context.Response.Close();
        }
    }

    private void answer(HttpListenerRequest request, HttpListenerResponse response)
    {
        string name = Uri.UnescapeDataString(request.Url.AbsolutePath.TrimStart('/'));
        if (auth != null && request.Headers["Authorization"] != auth)
        {
            response.StatusCode = 401;
            return;
        }
        if (request.HttpMethod == "POST" && name == "feedback")
        {
            string file = Path.Combine(folder, "feedback_" + DateTime.UtcNow.Ticks + ".html");
            using (FileStream output = File.Create(file))
            {
                request.InputStream.CopyTo(output);
            }
            Console.WriteLine("Feedback kept: " + file);
            return;
        }
        string path = Path.Combine(folder, name);
        if (request.HttpMethod != "GET" || Path.GetFileName(name) != name || (name.Length > 0 && !File.Exists(path)))
        {
            response.StatusCode = 404;
            return;
        }
        byte[] body = name.Length == 0 ? Encoding.UTF8.GetBytes("data server up") : File.ReadAllBytes(path);
        response.ContentLength64 = body.Length;
        response.OutputStream.Write(body, 0, body.Length);
    }

    public static int Main(string[] args)
    {
        if (args.Length == 3 && args[0] == "put")
        {
            string target = Path.Combine(args[1], Path.GetFileNameWithoutExtension(args[2]));
            File.WriteAllBytes(target, AesEncryptor.EncryptIV(File.ReadAllBytes(args[2]), new byte[16]));
            Console.WriteLine("Stored " + target);
            return 0;
        }
        if (args.Length != 2 && args.Length != 4)
        {
            Console.Error.WriteLine("usage: DataServer <port> <folder> [login password] | put <folder> <plain file>");
            return 1;
        }
        DataServer server = new DataServer(int.Parse(args[0]), args[1], args.Length == 4 ? args[2] : null, args.Length == 4 ? args[3] : null);
        Console.WriteLine("Data server on http://127.0.0.1:" + args[0] + "/ serving " + server.folder + " (Ctrl+C stops it)");
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }
}
