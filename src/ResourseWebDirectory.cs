/*
 * Serves embedded resources as web responses. WebDirectory defines the contract: Contains decides
 * whether a directory takes a request, and Read fills a WebResponce with bytes and a content type,
 * returning false when it cannot. ResourseWebDirectory claims only requests whose path equals its
 * SubDirectory and then chooses by extension: image extensions load an object from the
 * ResourceManager and encode it, htm-prefixed extensions load a string as UTF-8, and any other
 * extension is refused.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using System.Text;

namespace Scot
{
  public class WebResponce
  {
    public HttpStatus ResponceStatus = HttpStatus.UnSet;
    public byte[] Data = null;
    public string ContentType = null;
  }
  public abstract class WebDirectory
  {
    public abstract bool Read(HttpRequest request, WebResponce responce);

    private string fSubDirectory = "";
    public string SubDirectory
    {
      get { return fSubDirectory; }
      set { fSubDirectory = value; }
    }
    private string fContentType = "text/html";
    public string ContentType
    {
      get { return fContentType; }
      set { fContentType = value; }
    }

    /// <summary>
    /// The base default accepts every request.
    /// </summary>
    public virtual bool Contains(HttpRequest request)
    {
      return true;
    }
  }
  public class ResourseWebDirectory : WebDirectory
  {
    private ResourceManager ResourceManager;
    public static string ImageExtensions = ".png;.bmp;.jpg;.jpe;.jpeg;.tiff;.tif;.ico;";

    public ResourseWebDirectory(ResourceManager resourceManager)
    {
      ResourceManager = resourceManager;
      // Resource names taken from requests then match regardless of case.
      ResourceManager.IgnoreCase = true;
    }
    public override bool Contains(HttpRequest request)
    {
      return string.Compare(request.Path, SubDirectory, StringComparison.InvariantCultureIgnoreCase) == 0;
    }

    public override bool Read(HttpRequest request, WebResponce responce)
    {
      // The extension is wrapped as .ext; so that it matches one whole list entry: png finds .png;
      // but pn does not.
      if (ImageExtensions.IndexOf('.' + request.Extension + ';', StringComparison.InvariantCultureIgnoreCase) >= 0)
      {
        object obj = ResourceManager.GetObject(request.Name);
        if (obj == null)
          return false;
        MemoryStream strm = new MemoryStream();
        // An Icon is saved in icon format whatever the extension, so a png request that resolves
        // to an Icon resource still returns image/x-icon.
        if (obj is System.Drawing.Icon)
        {
          ((System.Drawing.Icon)obj).Save(strm);
          responce.Data = strm.ToArray();
          responce.ContentType = "image/x-icon";
          return true;
        }
        else
        {
          if (!(obj is System.Drawing.Bitmap))
            return false;
          ImageFormat fmt;
          // A Bitmap is encoded by extension: bmp and png get their own formats, any extension
          // starting with tif gets TIFF, and every other listed extension, such as jpg or jpe,
          // gets JPEG.
          if (string.Compare(request.Extension, "bmp", StringComparison.InvariantCultureIgnoreCase) == 0)
          {
            responce.ContentType = "image/bmp";
            fmt = ImageFormat.Bmp;
          }
          else if (string.Compare(request.Extension, "png", StringComparison.InvariantCultureIgnoreCase) == 0)
          {
            responce.ContentType = "image/png";
            fmt = ImageFormat.Png;
          }
          else if (request.Extension.StartsWith("tif", StringComparison.InvariantCultureIgnoreCase))
          {
            responce.ContentType = "image/tiff";
            fmt = ImageFormat.Tiff;
          }
          else
          {
            responce.ContentType = "image/jpeg";
            fmt = ImageFormat.Jpeg;
          }
          ((System.Drawing.Bitmap)obj).Save(strm, fmt);
          responce.Data = strm.ToArray();
        }
      }
      else if (request.Extension.StartsWith("htm", StringComparison.InvariantCultureIgnoreCase))
      {
        string str = ResourceManager.GetString(request.Name);
        if (str == null)
          return false;
        else
        {
          responce.Data = Encoding.UTF8.GetBytes(str);
          responce.ContentType = "text/html";

        }
      }
      else
        return false;
      return true;
    }
  }
}
