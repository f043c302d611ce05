// Stand-in for the public JPGEncoder script: the encoding is handed on to StbImageWriteSharp.
using System.IO;
using StbImageWriteSharp;
using UnityEngine;

public class JPGEncoder
{
    readonly byte[] bytes;

    public JPGEncoder(Texture2D texture, float quality)
    {
        using (var stream = new MemoryStream())
        {
            new ImageWriter().WriteJpg(texture.GetRawTextureData(), texture.width, texture.height, ColorComponents.RedGreenBlue, stream, (int)quality);
            bytes = stream.ToArray();
        }
    }

    public byte[] GetBytes() => bytes;
}
