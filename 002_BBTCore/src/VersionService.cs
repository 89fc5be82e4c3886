/*
 * Reads the latest version number, as plain integer text, from a WebRequest supplied by the
 * caller, with a 10-second timeout. A failure to connect or to parse leaves LatestVersionCode at
 * 0. The response and the reader are closed in every case.
 */
using System;
using System.IO;
using System.Net;

using BBTCore;

namespace BBTCore
{
    public class VersionService
    {        
        public virtual VersionCode GetLatestVersion(WebRequest request)
        {
            request.Timeout = 10000;

            VersionCode versionCode = new VersionCode();
            // 通信防護ツール用にデフォルトで設定しておく必要がある
            versionCode.LatestVersionCode = 0;

            WebResponse response = null;
            StreamReader reader = null;
            
            // Only the three exception types below are absorbed. Any other exception propagates
            // after the finally block has closed the streams.
            try
            {
                response = request.GetResponse();
                reader = new StreamReader(response.GetResponseStream());

                if (reader != null)
                {
                    // Convert.ToInt32 accepts surrounding whitespace, such as a trailing newline.
                    // Empty or non-numeric text throws FormatException and values beyond Int32
                    // throw OverflowException, and both leave 0.
                    versionCode.LatestVersionCode = Convert.ToInt32(reader.ReadToEnd());                   
                }
            }
            catch (FormatException)
            {
                // 文字列-int変換失敗時。
            }
            catch (OverflowException)
            {
                // 文字列-int変換失敗時。
            }           
            catch (System.Net.WebException )
            {
                // リクエスト失敗時。
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return versionCode;
        }
    }
}
