// Stand-in for UnityEngine.Networking: UnityWebRequest (GET over System.Net.Http.HttpClient, or a file:// read), its async operation, DownloadHandler and DownloadHandlerTexture / UnityWebRequestTexture; and the older UnityEngine.WWW on top of it.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] mData;

        public byte[] data { get { return mData; } }

        public string text { get { return mData != null ? System.Text.Encoding.UTF8.GetString(mData) : null; } }
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D mTexture;

        // The downloaded image as a texture (its size read from the bytes).
        public static Texture2D GetContent(UnityWebRequest www)
        {
            DownloadHandlerTexture h = www.downloadHandler as DownloadHandlerTexture;
            if (h == null || h.mData == null)
                return null;
            if (h.mTexture == null)
            {
                h.mTexture = new Texture2D(2, 2);
                h.mTexture.LoadImage(h.mData);
            }
            return h.mTexture;
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            UnityWebRequest www = UnityWebRequest.Get(uri);
            www.downloadHandler = new DownloadHandlerTexture();
            return www;
        }
    }

    // Done once the transfer has ended; the results are handed to the request on the main thread, when isDone is first seen true.
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        readonly UnityWebRequest mRequest;

        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { mRequest = request; }

        public override bool isDone
        {
            get
            {
                if (!base.isDone && mRequest.TransferEnded())
                    SetDone();
                return base.isDone;
            }
        }

        public override float progress { get { return mRequest.downloadProgress; } }
    }

    public class UnityWebRequest
    {
        static readonly HttpClient sClient = new HttpClient();

        readonly string mUrl;
        Task mTransfer;
        bool mEnded;                 // results handed over (main thread)

        // Written by the transfer task, read on the main thread.
        long mReceived;
        long mExpected = -1;
        volatile int mStatus;
        volatile string mFailure;   // a network-level failure (no answer)
        byte[] mBody;

        public DownloadHandler downloadHandler = new DownloadHandler();

        UnityWebRequest(string url) { mUrl = url; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation(this);
            // Unlike Unity, which throws InvalidOperationException when a request is sent a second
            // time, this stub returns a fresh operation that follows the one transfer already
            // running.
            if (mTransfer != null)
                return op;
            mTransfer = Task.Run(Transfer);
            return op;
        }

        async Task Transfer()
        {
            try
            {
                if (mUrl.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    string path = Uri.UnescapeDataString(mUrl.Substring("file://".Length));
                    mBody = File.ReadAllBytes(path);
                    mStatus = 200;
                    Interlocked.Exchange(ref mReceived, mBody.Length);
                    return;
                }
                using (HttpResponseMessage resp = await sClient.GetAsync(mUrl, HttpCompletionOption.ResponseHeadersRead))
                {
                    mStatus = (int)resp.StatusCode;
                    Interlocked.Exchange(ref mExpected, resp.Content.Headers.ContentLength ?? -1);
                    using (Stream s = await resp.Content.ReadAsStreamAsync())
                    using (MemoryStream ms = new MemoryStream())
                    {
                        byte[] buf = new byte[16384];
                        int n;
                        while ((n = await s.ReadAsync(buf, 0, buf.Length)) > 0)
                        {
                            ms.Write(buf, 0, n);
                            Interlocked.Add(ref mReceived, n);
                        }
                        mBody = ms.ToArray();
                    }
                }
            }
            catch (Exception e)
            {
                mFailure = e is FileNotFoundException || e is DirectoryNotFoundException ? "Cannot connect to destination host: " + e.Message : e.Message;
            }
        }

        // True once the transfer is over; on first sight its results become the request's (main thread).
        internal bool TransferEnded()
        {
            if (mEnded)
                return true;
            if (mTransfer == null || !mTransfer.IsCompleted)
                return false;
            mEnded = true;
            if (mFailure == null)
                downloadHandler.mData = mBody ?? new byte[0];
            return true;
        }

        public bool isDone { get { return TransferEnded(); } }

        public bool isNetworkError { get { return TransferEnded() && mFailure != null; } }

        public bool isHttpError { get { return TransferEnded() && mFailure == null && mStatus >= 400; } }

        // Null on success; the failure or "HTTP/1.1 <code>" otherwise.
        public string error
        {
            get
            {
                if (!TransferEnded())
                    return null;
                if (mFailure != null)
                    return mFailure;
                // Unity's HTTP error text also carries the reason phrase, as in "HTTP/1.1 404 Not
                // Found"; this stub gives only the status code after "HTTP/1.1 ".
                return mStatus >= 400 ? "HTTP/1.1 " + mStatus : null;
            }
        }

        public float downloadProgress
        {
            get
            {
                if (TransferEnded())
                    return 1f;
                long expected = Interlocked.Read(ref mExpected);
                if (mTransfer == null || expected <= 0)
                    return 0f;
                return Math.Min(1f, (float)Interlocked.Read(ref mReceived) / expected);
            }
        }
    }
}

namespace UnityEngine
{
    // The older download object: a GET that a coroutine yields until it has ended.
    public class WWW : CustomYieldInstruction
    {
        readonly Networking.UnityWebRequest mRequest;
        Texture2D mTexture;

        public WWW(string url)
        {
            mRequest = Networking.UnityWebRequest.Get(url);
            mRequest.SendWebRequest();
        }

        public override bool keepWaiting { get { return !mRequest.isDone; } }

        public string error { get { return mRequest.error; } }

        public byte[] bytes { get { return mRequest.isDone ? mRequest.downloadHandler.data : new byte[0]; } }

        public Texture2D texture
        {
            get
            {
                if (mTexture == null)
                {
                    mTexture = new Texture2D(2, 2);
                    mTexture.LoadImage(bytes);
                }
                return mTexture;
            }
        }
    }
}
