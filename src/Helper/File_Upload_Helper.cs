using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;

namespace WcfService1.Helper
{
    public class File_Upload_Helper
    {
        /// <summary>
        /// Writes the whole stream to Create_img_path, replacing any file already there, then
        /// closes the input stream.
        /// </summary>
        public static void SaveImage(Stream stream, string Create_img_path)
        {
            byte[] buffer = null;

            // Buffers the full upload in memory first, so memory use grows with the image size.
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                buffer = ms.ToArray();
            }

            // FileMode.Create truncates an existing file; the finally block closes the writer and the
            // input stream even when the write fails.
            FileStream writer = new FileStream(Create_img_path, FileMode.Create);
            try
            {
                writer.Write(buffer, 0, buffer.Length);
            }
            finally
            {
                writer.Close();

                writer.Dispose();

                // Closing the caller's stream here means it cannot be read again after the call.
                stream.Close();
            }
        }
    }
}
