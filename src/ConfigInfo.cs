namespace Pdf2Images
{
    /// <summary>
    /// 转换参数设置
    /// </summary>
    public class ConfigInfo
    {
        public int DPI { get; set; } = 150;           // 分辨率

        public int Quality { get; set; } = 90;        // JPEG图片质量

        public string Format { get; set; } = "Jpg";   // 图片格式
    }
}
