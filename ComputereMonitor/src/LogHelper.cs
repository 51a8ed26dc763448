/*
 * Writes timestamped Error, Info and Debug lines to one file per day in a "log" folder under the
 * application base directory. The level is read once, when the class is first used, from the
 * loglevel entry of app.config; it falls back to "error" if that lookup yields nothing. Error
 * lines are always written, Info lines only at level info or debug, and Debug lines only at level
 * debug. Each write makes sure the folder and the day's file exist, then appends. Exceptions are
 * caught and dropped, so logging never throws to the caller.
 */
using System;
using System.IO;
using System.Xml;

namespace ComputereMonitor
{
    public static class LogHelper
    {
        //配置文件地址
        private static string _configFile = AppDomain.CurrentDomain.BaseDirectory + "LogHelper.config";
        //日志文件夹
        private static string _logDir = AppDomain.CurrentDomain.BaseDirectory + @"log";
        //日志级别
        private static string _loglevel = GetValue("loglevel", "error");

        /// <summary>
        /// An empty locate gives a line such as "[timestamp]Error :msg".
        /// </summary>
        public static void Error(string msg)
        {
            Error(msg, "");
        }
        public static void Error(string msg, string locate)
        {
            try
            {
                // The file name is "LogService" plus the current day in yyyy-MM-dd, joined to the
                // folder with a backslash, so a new file starts each calendar day.
                string logFile = _logDir + @"\LogService" + (DateTime.Now.ToString("yyyy-MM-dd")) + ".log";
                CreateLogDir();
                CreateLogFile(logFile);
                // The timestamp has millisecond precision.
                string log = string.Format("[{0}]Error {1}:{2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), locate, msg);
                File.AppendAllLines(logFile, new[] { log });
            }catch(Exception ex)
            {
                
            }
        }
        public static void Info(string msg)
        {
            Info(msg, "");
        }
        public static void Info(string msg, string locate)
        {
            try
            {
                string logFile = _logDir + @"\LogService" + (DateTime.Now.ToString("yyyy-MM-dd")) + ".log";
                // The level match ignores case, so "INFO" also enables Info; the default "error"
                // suppresses it.
                if (_loglevel.Equals("info", StringComparison.OrdinalIgnoreCase) || _loglevel.Equals("debug", StringComparison.OrdinalIgnoreCase))
                {
                    CreateLogDir();
                    CreateLogFile(logFile);
                    string log = string.Format("[{0}]Info {1}:{2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), locate, msg);
                    File.AppendAllLines(logFile, new[] { log });
                }
            }
            catch (Exception ex)
            {

            }
        }
        public static void Debug(string msg)
        {
            Debug(msg, "");
        }
        public static void Debug(string msg, string locate)
        {
            try
            {
                string logFile = _logDir + @"\LogService" + (DateTime.Now.ToString("yyyy-MM-dd")) + ".log";
                // Only the exact level "debug", in any case, lets Debug lines through.
                if (_loglevel.Equals("debug", StringComparison.OrdinalIgnoreCase))
                {
                    CreateLogDir();
                    CreateLogFile(logFile);
                    string log = string.Format("[{0}]Debug {1}:{2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), locate, msg);
                    File.AppendAllLines(logFile, new[] { log });
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// 创建日志文件夹
        /// </summary>
        private static void CreateLogDir()
        {
            try
            {
                if (!Directory.Exists(_logDir))
                {
                    Directory.CreateDirectory(_logDir);
                }
            }
            catch(Exception ex)
            {

            }
        }
        /// <summary>
        /// 创建日志文件
        /// </summary>
        /// <param name="a_strlogFile"></param>
        private static void CreateLogFile(string a_strlogFile)
        {
            try
            {
                // FileMode.Create would truncate an existing file, so this check keeps the day's
                // earlier lines.
                if (!File.Exists(a_strlogFile))//判断文件是否存在
                {
                    using (FileStream fs = new FileStream(a_strlogFile, FileMode.Create))
                    {
                    }
                }
            }
            catch(Exception ex)
            {

            }
        }
        /// <summary>
        /// 获取配置项
        /// </summary>
        /// <param name="key"></param>
        private static string GetValue(string key)
        {
            string val;
            try
            {
                string configFile = AppDomain.CurrentDomain.BaseDirectory + "app.config";
                // If app.config is missing, a default with loglevel "error" is written first, so
                // the load below finds the key.
                if (!File.Exists(configFile))
                {
                    string context = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<configuration>\r\n<appSettings> \r\n<add key=\"loglevel\" value=\"error\" />\r\n</appSettings>\r\n</configuration>";
                    File.WriteAllText(configFile, context);
                }
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load(configFile);
                // The XPath selects the value attribute of the first add element anywhere in the
                // document whose key matches. The key is inserted between double quotes.
                string xPath = "//add [@key=\"" + key + "\"]/@value";
                XmlNode xNode = xDoc.SelectSingleNode(xPath);
                // If no element matches, xNode is null and the resulting exception sets val to "".
                val = xNode.Value;
            }
            catch (Exception ex)
            {
                val = "";
            }
            return val;
        }
        /// <summary>
        /// 获取配置项
        /// </summary>
        /// <param name="key"></param>
        /// <param name="valueDefault">如果配置项不存在返回的默认值</param>
        private static string GetValue(string key, string valueDefault)
        {
            string val = "";
            try
            {
                val = GetValue(key);
            }
            catch (Exception ex)
            {
                return valueDefault;
            }
            // An empty result, whether from a missing key, a failed read or a configured empty
            // value, returns valueDefault.
            if (val == "")
                return valueDefault;
            return val;
        }
    }
}
