/*
 * Shared static state and helpers for the mail preview UI: one exception logger and one resource
 * fetcher used across the namespace, a lazily built byte copy of the built-in "no preview" image,
 * and a check of the process bitness. ResourceMapper holds the language that ResourceFetcher
 * passes to every string lookup, and ResourceFetcher falls back to the requested key when no text
 * is found. BorderlessToolStripRenderer keeps system tool strip rendering but draws no outer
 * border.
 */
using System;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Logger;
using PelneFen;

namespace SelriVel.UI.MailPreview
{
    /// <summary>
    /// The class MessageClass holds common methods and properties
    /// </summary>
    internal static class MessageClass
    {
        internal static bool UseTag = true;
        internal static string CLASS_NAME = "MessageClass";
        internal static string CompanyName = "PrinoVex";
        internal static string AppName = "Mail Preview";

        internal static bool obj_isCopyDone = true;

        /// <summary>
        /// Creating this instance also sets the static ResourceFetcher.LocalManager, so the
        /// resource manager is ready once MessageClass is first touched.
        /// </summary>
        public static ResourceFetcher m_resourceFetcher = new ResourceFetcher();

        /// <summary>
        /// field used as a ExceptionLogger object
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger(string.Empty);

        private static byte[] NoPreviewAvailableArr = null;

        /// <summary>
        /// Resolves next to the running assembly, e.g. an assembly in C:\App gives
        /// C:\App\Images\NoPreviewAvailable.gif.
        /// </summary>
        internal static string str_Image_NoPreviewAvailableFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Images", "NoPreviewAvailable.gif");

        /// <summary>
        /// Converts the embedded resource once and caches it in NoPreviewAvailableArr; if
        /// conversion fails the cache stays null and the next read tries again.
        /// </summary>
        internal static byte[] NoPreviewAvailableBytes
        {
            get
            {
                if (NoPreviewAvailableArr == null)
                {
                    NoPreviewAvailableArr = imageToByteArray(Properties.Resources.no_preview_available, ImageFormat.Png);
                }
                return NoPreviewAvailableArr;
            }
        }

        /// <summary>
        /// To Convert the Image to Byte Array
        /// </summary>
        /// <param name="imageIn">Source Image to be Converted</param>
        /// <returns>the Byte Array of Converted Image</returns>
        /// <remarks>this Routine will Detect the Image format and convert accordingly</remarks>
        private static byte[] imageToByteArray(System.Drawing.Image imageIn, ImageFormat DefaultFormat)
        {
            byte[] arrByteImage = null;
            try
            {
                if (imageIn != null)
                {
                    MemoryStream objMemoryStream = new MemoryStream();
                    // PNG keeps its own raw format; the other branches map each known raw format
                    // to the matching encoder so the bytes stay in the source format.
                    if (imageIn.RawFormat.Equals(ImageFormat.Png))
                    {
                        imageIn.Save(objMemoryStream, imageIn.RawFormat);
                    }
                    else if (imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
                    {
                        imageIn.Save(objMemoryStream, System.Drawing.Imaging.ImageFormat.Bmp);
                    }
                    else if (imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Emf))
                    {
                        imageIn.Save(objMemoryStream, System.Drawing.Imaging.ImageFormat.Emf);
                    }
                    else if (imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Exif))
                    {
                        imageIn.Save(objMemoryStream, System.Drawing.Imaging.ImageFormat.Exif);
                    }
                    else if (imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Gif))
                    {
                        imageIn.Save(objMemoryStream, System.Drawing.Imaging.ImageFormat.Gif);
                    }
                    else if (imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Icon))
                    {
                        imageIn.Save(objMemoryStream, System.Drawing.Imaging.ImageFormat.Icon);
                    }
                    else if (imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
                    {
                        imageIn.Save(objMemoryStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                    }
                    else if (imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
                    {
                        imageIn.Save(objMemoryStream, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    else if (imageIn.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Tiff))
                    {
                        imageIn.Save(objMemoryStream, System.Drawing.Imaging.ImageFormat.Tiff);
                    }
                    else
                    {
                        //WMF and All unknown format will be saved in this Format
                        imageIn.Save(objMemoryStream, DefaultFormat);
                    }
                    // ToArray copies only the written bytes, not the stream's whole buffer.
                    arrByteImage = objMemoryStream.ToArray();
                }
                else
                {
                    arrByteImage = null;

                }
            }
            catch (Exception objException)
            {
                // Errors are logged and swallowed, so callers get null both for a null image and
                // for a failed save and must check for it.
                m_objLogFile.LogError(CLASS_NAME, "imageToByteArray", objException);
                arrByteImage = null;
            }
            return arrByteImage;
        }

        /// <summary>
        /// Function TO Check wether the process runs as 64 bit or 32 Bit
        /// </summary>
        /// <returns>Return Boolean </returns>
        internal static bool is64BitBuild()
        {
            bool ln_retFlag = false;
            try
            {
                // IntPtr is 4 bytes in a 32-bit process and 8 bytes in a 64-bit one, so any size
                // other than 4 counts as 64-bit.
                if (System.IntPtr.Size == 4) ln_retFlag = false;
                else ln_retFlag = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "is64BitMachine", ex);
            }
            return ln_retFlag;
        }
    }
    /// <summary>
    /// Class to hold the language selected for resource lookup
    /// </summary>
    internal class ResourceMapper
    {
        /// <summary>
        /// Static, so one language setting applies to every ResourceFetcher; it starts as en-US
        /// until set.
        /// </summary>
        private static string str_SelectedLanguage = "en-US";

        public static string SelectedLanguage
        {
            get { return str_SelectedLanguage; }
            set { str_SelectedLanguage = value; }
        }
    }

    /// <summary>
    /// Class to fetch resources from Resource Dictionaries
    /// </summary>
    internal class ResourceFetcher
    {
        private string CLASS_NAME = "ResourceFetcher";
        /// <summary>
        /// Static but assigned in the instance constructor, so each new ResourceFetcher replaces
        /// the manager that all instances share.
        /// </summary>
        public static ClassResourceManager LocalManager = null;

        public ResourceFetcher()
        {
            // The base name repeats the namespace, giving
            // "SelriVel.UI.MailPreview.SelriVel.UI.MailPreview" for this class.
            LocalManager = new ClassResourceManager(GetType().Namespace + "." + GetType().Namespace, GetType().Assembly);
        }

        public string GetString(string p_name)
        {
            string retString = LocalManager.GetString(p_name, ResourceMapper.SelectedLanguage);
            // A missing or empty entry returns the key itself, so the UI shows the key name rather
            // than blank text.
            return string.IsNullOrEmpty(retString) ? p_name : retString;
        }

        public string GetStringValue(string p_name)
        {
            // The name is first mapped to the value of a ResourceMapper field of that name, and
            // that value is the resource key; when no field matches, the key is an empty string
            // and the method falls back to p_name.
            string retString = LocalManager.GetString(tryGetFieldValue(p_name), ResourceMapper.SelectedLanguage);
            return string.IsNullOrEmpty(retString) ? p_name : retString;
        }

        /// <summary>
        /// Uses reflection on a fresh ResourceMapper instance; GetField with no binding flags finds
        /// only public fields, and the result is the field's value as text or an empty string when
        /// absent or on error.
        /// </summary>
        protected virtual string tryGetFieldValue(string p_fieldName)
        {
            ResourceMapper p_resoureMapper = null;
            string retFieldValue = string.Empty;
            try
            {
                p_resoureMapper = new ResourceMapper();
                FieldInfo oFieldInfo = p_resoureMapper.GetType().GetField(p_fieldName);
                if (null != oFieldInfo && String.Equals(p_fieldName, oFieldInfo.Name, StringComparison.OrdinalIgnoreCase))
                {
                    retFieldValue = Convert.ToString(oFieldInfo.GetValue(p_resoureMapper));
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "tryGetFieldValue", ex);
            }
            finally
            {
                p_resoureMapper = null;
            }
            return retFieldValue;
        }
    }

    /// <summary>
    /// Tool strip renderer that paints no border
    /// </summary>
    public class BorderlessToolStripRenderer : ToolStripSystemRenderer
    {
        public BorderlessToolStripRenderer()
        {
        }

        /// <summary>
        /// Leaving this override empty skips the base border drawing while the other system
        /// rendering stays unchanged.
        /// </summary>
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            //do not paint border
        }
    }
}
