/*
 * Encodes a string as a 256 by 256 QR code with the ZXing library and shows it on a UITexture. The
 * writer's Width and Height match the Texture2D size, which SetPixels32 needs because it expects
 * one Color32 per pixel. Each SetUrl call makes a new texture.
 */
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using UnityEngine;

public class UIBarCodeImage : MonoBehaviour
{
    public UITexture barCode;
    
    public void SetUrl(string url)
    {
        Texture2D tempTexture = new Texture2D(256, 256);
        tempTexture.SetPixels32(TransStringToImg(url));
        tempTexture.Apply();
        barCode.mainTexture = tempTexture;
    }
    
    Color32[] TransStringToImg(string textEncoding)
    {
        BarcodeWriter brcodeWriter = new BarcodeWriter();
        brcodeWriter.Format = BarcodeFormat.QR_CODE;
        QrCodeEncodingOptions encodeOption = new QrCodeEncodingOptions
        {
            Height = 256, 
            Width = 256, 
            CharacterSet = "UTF-8",
            Margin = 3
        };
        brcodeWriter.Options = encodeOption;
        return brcodeWriter.Write(textEncoding);
    }
}
