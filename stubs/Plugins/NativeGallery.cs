// Stand-in for the NativeGallery plug-in (the phone's photo gallery), which is not available here:
// the image is written as a PNG into an album folder under Application.persistentDataPath/Gallery.
using System;
using System.IO;
using UnityEngine;

public static class NativeGallery
{
    public static void SaveImageToGallery(Texture2D image, string album, string filenameFormatted)
    {
        var folder = Path.Combine(Application.persistentDataPath, "Gallery", album);
        Directory.CreateDirectory(folder);
        var path = Path.Combine(folder, string.Format(filenameFormatted, DateTime.Now.ToString("yyyyMMdd_HHmmss_fff")));
        File.WriteAllBytes(path, image.EncodeToPNG());
    }
}
