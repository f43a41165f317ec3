using System;
using System.Windows.Forms;

namespace LormeTix
{
    /// <summary>
    /// Subclassed only to reach AxHost's protected static picture converter.
    /// </summary>
    class ConvertImage : System.Windows.Forms.AxHost
    {
        // Define the GUID for the converter
        public ConvertImage()
            : base("59EE46BA-677D-4d20-BF10-8D8067CB8B32")
        {
        }
        /// <summary>
        /// Returns null if the converted object is not an IPictureDisp.
        /// </summary>
        public static stdole.IPictureDisp Convert(System.Drawing.Image Image)
        {
            // Gets the stdole.IPictureDisp object using the static GetIPictureDispFromPicture method
            return GetIPictureDispFromPicture(Image) as stdole.IPictureDisp;
        }
    }
}
