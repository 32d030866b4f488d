/*
 * Stores each settings type as indented JSON in a file named after the type, for example
 * ConfigInfo.json in the application's base directory. Get returns the caller's default only when
 * no file exists; otherwise the file's contents replace the default entirely.
 */
using Newtonsoft.Json;
using System;
using System.IO;

namespace Pdf2Images.Utils
{
    /// <summary>
    /// 配置存取：以类型名命名的Json文件，保存在程序目录
    /// </summary>
    public static class CFGLord
    {
        private static string GetPath<T>()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, typeof(T).Name + ".json");
        }

        /// <summary>
        /// 读取配置，未保存过则返回默认值
        /// </summary>
        public static T Get<T>(T defaultValue)
        {
            string path = GetPath<T>();
            if (!File.Exists(path))
            {
                return defaultValue;
            }
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        public static void Set<T>(T value)
        {
            File.WriteAllText(GetPath<T>(), JsonConvert.SerializeObject(value, Formatting.Indented));
        }
    }
}
