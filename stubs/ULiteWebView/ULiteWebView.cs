// Stand-in for Jing.ULiteWebView: the native web view overlay, as a device keeping whether it is shown, its margins and the URL loaded.
namespace Jing.ULiteWebView
{
    public class ULiteWebView
    {
        private static ULiteWebView sIns;

        public static ULiteWebView Ins
        {
            get
            {
                if (sIns == null)
                {
                    sIns = new ULiteWebView();
                }
                return sIns;
            }
        }

        private bool mShowing;
        private int mTop, mBottom, mLeft, mRight;
        private string mUrl;

        /// <summary>
        /// Nothing is drawn here; the real plugin shows a native web view.
        /// </summary>
        public void Show(int top, int bottom, int left, int right)
        {
            mTop = top;
            mBottom = bottom;
            mLeft = left;
            mRight = right;
            mShowing = true;
        }

        public void LoadUrl(string url)
        {
            mUrl = url;
        }

        public void Close()
        {
            mShowing = false;
            mUrl = null;
        }
    }
}
