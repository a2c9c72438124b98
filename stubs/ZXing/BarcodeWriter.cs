// Stand-in for ZXing's Unity build: BarcodeWriter whose Write(string) gives Color32 pixels (black on white) for a Texture2D.
// The encoding itself is done by the ZXing.Net package (BarcodeWriter<T>, BarcodeFormat, QrCodeEncodingOptions come from there).
using UnityEngine;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing
{
    public class BarcodeWriter : BarcodeWriter<Color32[]>
    {
        public BarcodeWriter()
        {
            Renderer = new Color32Renderer();
        }
    }

    // One pixel per matrix cell; matrix row 0 is the top of the image, which is the last row of a Unity texture (rows go bottom-up).
    internal class Color32Renderer : IBarcodeRenderer<Color32[]>
    {
        private static readonly Color32 Dark = new Color32(0, 0, 0, 255);
        private static readonly Color32 Light = new Color32(255, 255, 255, 255);

        public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content)
        {
            return Render(matrix, format, content, null);
        }

        public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            int width = matrix.Width;
            int height = matrix.Height;
            var pixels = new Color32[width * height];
            for (int y = 0; y < height; ++y)
            {
                int row = (height - 1 - y) * width;
                for (int x = 0; x < width; ++x)
                {
                    pixels[row + x] = matrix[x, y] ? Dark : Light;
                }
            }
            return pixels;
        }
    }
}
