/*
 * Renders every page of one PDF with Docnet and saves each page as an image in a folder next to
 * the PDF. Pages are rendered with annotations and have transparency removed. Each page's BGRA
 * bytes are copied into a 32-bit GDI+ bitmap and saved with the requested format. JPEG goes
 * through the JPEG encoder with a quality parameter that is built once per document. Reader and
 * bitmap handles are disposed per page.
 */
using Docnet.Core;
using Docnet.Core.Converters;
using Docnet.Core.Models;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Pdf2Images.Utils
{
    public static class PdfConvert
    {
        /// <summary>
        /// 把PDF每一页转成图片，保存到PDF所在目录下与文档同名的文件夹，文件名为页码
        /// </summary>
        public static void Convert(string pdfPath, int dpi, int quality, ImageFormat format, string extension)
        {
            // PageDimensions takes a scale relative to 72 points per inch: dpi 144 gives 2.0, so a
            // 200x100-point page renders as 400x200 pixels.
            using (var docReader = DocLib.Instance.GetDocReader(pdfPath, new PageDimensions(dpi / 72.0)))
            {
                string folder = Path.Combine(Path.GetDirectoryName(pdfPath), Path.GetFileNameWithoutExtension(pdfPath));
                // CreateDirectory does nothing if the folder exists, so converting again
                // overwrites same-named page files.
                Directory.CreateDirectory(folder);

                // JPEG按质量参数保存
                ImageCodecInfo jpegCodec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
                // Only the JPEG branch uses these parameters; other formats ignore the quality.
                EncoderParameters jpegParams = new EncoderParameters(1);
                jpegParams.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);

                int pageCount = docReader.GetPageCount();
                for (int i = 0; i < pageCount; i++)
                {
                    using (var pageReader = docReader.GetPageReader(i))
                    {
                        int width = pageReader.GetPageWidth();
                        int height = pageReader.GetPageHeight();
                        // 透明区域涂白，否则JPEG中为黑色
                        byte[] bgra = pageReader.GetImage(new NaiveTransparencyRemover(), RenderFlags.RenderAnnotations);

                        using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
                        {
                            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, bitmap.PixelFormat);
                            // GetImage returns width*height*4 bytes with no row padding, and a
                            // 32bpp bitmap's stride is also width*4, so one flat copy fills every
                            // row. BGRA byte order matches Format32bppArgb in memory.
                            Marshal.Copy(bgra, 0, data.Scan0, bgra.Length);
                            bitmap.UnlockBits(data);

                            // File names are 1-based page numbers plus the caller's extension, for
                            // example "2.Png" for the second page.
                            string fileName = Path.Combine(folder, (i + 1) + extension);
                            // The formats are compared by Guid, so any ImageFormat instance that
                            // stands for JPEG takes the quality path.
                            if (format.Guid == ImageFormat.Jpeg.Guid)
                            {
                                bitmap.Save(fileName, jpegCodec, jpegParams);
                            }
                            else
                            {
                                bitmap.Save(fileName, format);
                            }
                        }
                    }
                }
            }
        }
    }
}
