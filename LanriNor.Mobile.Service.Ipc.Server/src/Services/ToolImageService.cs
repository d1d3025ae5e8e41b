/*
 * Implements the tool image calls. The drawing-to-JPEG direction decodes the given bytes, renders
 * them into a bitmap of the requested size and encodes it at the requested quality on a worker
 * thread. The image-to-drawing direction always throws NotSupportedException.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using LanriNor.Mobile.Service.Ipc.Interfaces;

namespace LanriNor.Mobile.Service.Ipc.Server.Services
{
    internal class ToolImageService : IToolImageService
    {
        public Task<byte[]> ConvertImageToDrawingAsync(ConvertImageToDrawingReq request) =>
            throw new NotSupportedException("Converting an image to a drawing is not available");

        /// <summary>
        /// The image is scaled to fit Width x Height, keeping its aspect ratio, centred on white.
        /// </summary>
        public Task<byte[]> ConvertDrawingToJpgAsync(ConvertDrawingToJpgReq request) => Task.Run(() =>
        {
            using (var source = Image.FromStream(new MemoryStream(request.Image)))
            using (var target = new Bitmap(request.Width, request.Height))
            using (var graphics = Graphics.FromImage(target))
            using (var output = new MemoryStream())
            using (var quality = new EncoderParameters(1))
            {
                // The smaller ratio lets the whole image fit: a 400x200 source into 100x100 gives
                // min(0.25, 0.5) = 0.25, so it is drawn at 100x50.
                var scale = Math.Min((float)request.Width / source.Width, (float)request.Height / source.Height);
                var width = source.Width * scale;
                var height = source.Height * scale;
                graphics.Clear(Color.White);
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                // Half the leftover space on each axis centres the image: (100 - 50) / 2 = 25
                // white pixels above and below.
                graphics.DrawImage(source, (request.Width - width) / 2, (request.Height - height) / 2, width, height);
                quality.Param[0] = new EncoderParameter(Encoder.Quality, (long)request.Quality);
                // First throws if no JPEG encoder is installed; the quality goes to the encoder as
                // a long.
                target.Save(output, ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid), quality);
                return output.ToArray();
            }
        });
    }
}
