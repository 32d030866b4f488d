namespace Pdf2Images
{
    /// <summary>
    /// 更新服务器返回的版本信息
    /// </summary>
    public class UpdateInfo
    {
        public string Message { get; set; }       // 提示内容

        public string Caption { get; set; }       // 提示标题

        public string Url { get; set; }           // 下载页面地址

        public bool Enforced { get; set; }        // 是否强制更新
    }
}
