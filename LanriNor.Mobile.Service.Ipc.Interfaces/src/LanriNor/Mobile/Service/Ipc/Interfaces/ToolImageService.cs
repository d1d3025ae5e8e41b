/*
 * Defines an asynchronous IPC contract for turning tool images into drawings and drawings into JPG
 * bytes. A JPG request defaults to 400 by 300 pixels at quality 100.
 */
using System.Threading.Tasks;

namespace LanriNor.Mobile.Service.Ipc.Interfaces
{
    public class ConvertImageToDrawingReq
    {
        public byte[] Image { get; set; }
        public bool IsDxf { get; set; }
    }

    public class ConvertDrawingToJpgReq
    {
        public byte[] Image { get; set; }
        public int Width { get; set; } = 400;
        public int Height { get; set; } = 300;
        public int Quality { get; set; } = 100;
    }

    public interface IToolImageService
    {
        Task<byte[]> ConvertImageToDrawingAsync(ConvertImageToDrawingReq request);
        Task<byte[]> ConvertDrawingToJpgAsync(ConvertDrawingToJpgReq request);
    }
}
