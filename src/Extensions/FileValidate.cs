using System;
using System.IO;
using System.Linq;
using System.Web;

namespace Vendor_Zenrino.Extensions
{
    /// <summary>
    /// Checks an uploaded image against the limits the upload forms state: at most 1 MB, jpg, jpeg or png.
    /// </summary>
    public static class FileValidate
    {
        public static int MaxLength = 1024 * 1024;
        public static string[] FileTypes = { ".jpg", ".jpeg", ".png" };

        public static bool IsLengthValid(HttpPostedFileBase file)
        {
            return file != null && file.ContentLength <= MaxLength;
        }

        public static bool IsFileTypeValid(HttpPostedFileBase file)
        {
            return file != null && FileTypes.Contains(Path.GetExtension(file.FileName + "").ToLowerInvariant());
        }
    }
}
