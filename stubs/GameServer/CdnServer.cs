// Stand-in for the game's CDN: serves the files under cdn/ over HTTP on a loopback port.
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace GameServer
{
    public class CdnServer
    {
        readonly HttpListener mListener = new HttpListener();
        readonly string mRoot;

        public CdnServer(string root, int port)
        {
            mRoot = Path.GetFullPath(root);
            mListener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            mListener.Start();
            Task.Run(Loop);
        }

        async Task Loop()
        {
            while (mListener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = await mListener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                Serve(ctx);
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            string rel = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/');
            string path = Path.GetFullPath(Path.Combine(mRoot, rel));
            bool found = path.StartsWith(mRoot, StringComparison.Ordinal) && File.Exists(path);
            Console.WriteLine("[cdn] GET /" + rel + (found ? " 200" : " 404"));
            ctx.Response.StatusCode = found ? 200 : 404;
            if (found)
            {
                byte[] data = File.ReadAllBytes(path);
                ctx.Response.ContentLength64 = data.Length;
                ctx.Response.OutputStream.Write(data, 0, data.Length);
            }
            ctx.Response.Close();
        }
    }
}
