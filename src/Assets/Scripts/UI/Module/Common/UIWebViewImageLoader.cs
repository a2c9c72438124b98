/*
 * Shows an image row that loads its texture asynchronously, then scales the row to the panel width
 * while keeping the image's aspect ratio. mLoaded and mUrl let OnEnable retry with a direct web
 * download when an earlier load has not finished.
 */
using System.Collections;
using UnityEngine;

public class UIWebViewImageLoader : UIWebViewWidget
{
    private string mUrl;
    private string mBaseUrl = "";

    private bool mLoaded;
    /// <summary>
    /// 加载图像
    /// </summary>
    /// <param name="url">加载路径</param>
    public async void LoadImage(string url)
    {
        mUrl = url;
        mLoaded = false;
        var conParam = SingletonObject<Config>.Get().local_param.FindParam("PostURL");
        if (conParam != null)
        {
            mBaseUrl = conParam.value.strValue;
        }
        // For example, the url "a/b/pic.png" gives name "pic.png", fileName "pic" and realUrl
        // "Post/a/b/".
        var fileName = System.IO.Path.GetFileNameWithoutExtension(url);
        var name = System.IO.Path.GetFileName(url);
        var realUrl = "Post/" + url.Replace(name, "");
        var texture = await ResLoader.LoadTextureAsync(realUrl, fileName);

        // A null texture leaves mLoaded false with mUrl set, which is the state OnEnable checks.
        if (texture != null)
        {
            SetImage(texture);
        }
    }

    public void LoadImage(Texture image)
    {
        mUrl = "";
        mLoaded = true;
        SetImage(image);
    }

    private void OnEnable()
    {
        // When the row is created through AddComponent, this runs before LoadImage sets mUrl, so
        // it only starts a download when the object is enabled again later.
        if (!mLoaded && mWidget != null && !string.IsNullOrEmpty(mUrl))
        {
            StartCoroutine(CoLoadImage());
        }
    }

    /// <summary>
    /// Coroutine
    /// </summary>
    /// <returns>The image.</returns>
    private IEnumerator CoLoadImage()
    {
        // Absolute http URLs are used as they are, and other URLs get the PostURL base in front.
        var url = mUrl.StartsWith("http") ? mUrl : mBaseUrl + mUrl;
        var www = new WWW(url);
        yield return www;
        if (www.error == null)
            SetImage(www.texture);
    }

    private void SetImage(Texture image)
    {
        var imageObj = new GameObject("Image") {transform = {parent = transform}};
        imageObj.transform.Reset();

        // For example, an 800x400 image gives a ratio of 2, so a 600-wide row becomes 300 tall.
        var imageRatio = (float)image.width / image.height;

        var texture = imageObj.AddComponent<UITexture>();
        texture.width = mWidget.width;
        texture.height = (int)(mWidget.width / imageRatio);
        texture.mainTexture = image;

        UpdateSize(texture.height);
        
        mWebView.Reset();
        mLoaded = true;
    }
}
