/*
 * Checks a license file through native calls into ImagingEngine.dll and keeps the loaded license
 * content in static state for later queries. Verify must run first: it loads the file, compares
 * the license token with two locally stored copies, and on success writes a fresh time token back
 * to both. VerifyModel, GetCode and GetCoordinate then read the cached native content as JSON, and
 * throw if it was never filled. The two stores are TALDAVEL.resources in the working directory and
 * a file in the Windows directory named from the APPID setting.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace TALDAVEL.Framework.Core.Services
{
    public class RunIDService
    {
        #region  授权平台

        /// <summary>
        /// Returned by value from the native load, so the fields must keep this order and
        /// sequential layout to match the native side.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct ContentV4
        {
            public int Count;                    // Content buffer length
            public IntPtr Content;               // Content buffer
            public IntPtr ModelID;               // Unique ID for each service pack
            public IntPtr Token;                 // Whole Timer-Token bufffer
            public int TokenLength;              // Whole Timer-Token buffer length
        }

        /// <summary>
        /// Returned by value from KeyToken and Token; State zero marks success in the callers here.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct TokenV4
        {
            public int State;                    // State
            public IntPtr KeyToken;              // Unlock-Token bufffer
            public int KeyTokenLength;           // Unlock-Token buffer length
        }

        /// <summary>
        /// Result of the last load; its Content buffer stays native until Dispose frees it, and
        /// every query method reads it.
        /// </summary>
        private static ContentV4 V4;
        /// <summary>
        /// Content byte count filled in by the native load through ref; each query copies exactly
        /// this many bytes.
        /// </summary>
        private static int length;
        /// <summary>
        /// Unmanaged ANSI copy of the license path, kept so VerifyModel can hand it to SetInfo
        /// after Verify has returned.
        /// </summary>
        private static IntPtr pathPtr;

        #region 外部方法

        /// <summary>
        /// Bound under the managed name ImageInit3 while calling the native entry point ImageInit2.
        /// </summary>
        [DllImport("ImagingEngine.dll", EntryPoint = "ImageInit2", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern ContentV4 ImageInit3(IntPtr licurl, StringBuilder licversion, StringBuilder productid, ref int length, ref int molength);
        /// <summary>
        /// Releases buffers handed out by the native calls; callers copy the bytes into managed
        /// arrays first.
        /// </summary>
        [DllImport("ImagingEngine.dll", EntryPoint = "FreeBuffer", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern void FreeBuffer(IntPtr myBuffer);
        [DllImport("ImagingEngine.dll", EntryPoint = "KeyToken", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern TokenV4 KeyToken(IntPtr licurl, StringBuilder newtime);
        [DllImport("ImagingEngine.dll", EntryPoint = "Token", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern TokenV4 Token(IntPtr licurl, StringBuilder newtime);
        #endregion

        /// <summary>
        /// Returns false when the file is missing, when the load reports a nonzero Count, or when
        /// CheckTime rejects the token; only a full pass refreshes both local stores.
        /// </summary>
        public static bool Verify(string prodID, string licVersion, string licName)
        {
            StringBuilder version = new StringBuilder();//授权文件版本
            StringBuilder prodid = new StringBuilder();//产品id
            version.Append(licVersion);
            prodid.Append(prodID);

            string licPath = AppDomain.CurrentDomain.BaseDirectory + licName;
            if (!File.Exists(licPath))
            {
                return false;
            }
            // The license file is looked up under the application base directory by plain string
            // concatenation with licName.
            pathPtr = Marshal.StringToHGlobalAnsi(licPath);
            
            int molength = 0;

            V4 = ImageInit3(pathPtr, version, prodid, ref length, ref molength);

            // A Count of zero is taken as success; the query methods put Count into their error
            // text.
            if (((int)V4.Count == 0))
            {
                
                //获取授权加密完整信息
                byte[] emptyToken = new byte[V4.TokenLength];
                // The token is copied into managed memory before FreeBuffer releases it, so these
                // steps must stay in this order.
                Marshal.Copy(V4.Token, emptyToken, 0, V4.TokenLength);
                string emptyinfo = Encoding.Default.GetString(emptyToken);
                FreeBuffer(V4.Token);

                if (CheckTime(emptyinfo))
                {
                    SetInfo(pathPtr);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Frees only the content buffer, which VerifyModel, GetCode and GetCoordinate read, so
        /// call it after the last query.
        /// </summary>
        public static void Dispose()
        {
            if (V4.Content != IntPtr.Zero) { FreeBuffer(V4.Content); }
        }

        public static bool VerifyModel(string proID, string ModelID)
        {
            // Needs a prior Verify that filled the content buffer; otherwise it throws with the
            // load's Count.
            if (V4.Content != IntPtr.Zero)
            {
                //获取授权加密信息
                byte[] content = new byte[length];
                Marshal.Copy(V4.Content, content, 0, length);

                var obj = JsonConvert.DeserializeObject(Encoding.Default.GetString(content));
                var proinfo = obj as JObject;

                // ModelInfo is turned back into text and parsed again, yielding the array of
                // product entries.
                var prodetect = JsonConvert.DeserializeObject(proinfo["ModelInfo"].ToString());
                JToken pro = null;
                var model = prodetect as JArray;
                // The loop does not stop at a match, so pro reflects the last entry whose trimmed
                // ID equals proID; two matching entries where only the first holds ModelID give
                // null.
                foreach (var item in model)
                {
                    if (item["ID"].ToString().Trim() == proID)
                    {
                        pro = Verify(item, ModelID);
                    }
                }
                // A found model also refreshes both local stores through SetInfo.
                if (pro != null)
                {
                    SetInfo(pathPtr);
                    return true;
                }
            }
            else
            {
                throw new Exception("读取授权信息失败:" + V4.Count);
            }
            return false;
        }

        /// <summary>
        /// Depth-first search over the Models tree: each child's trimmed ID is checked, then that
        /// child's own Models are searched before the next sibling; the first hit is returned, null
        /// if none.
        /// </summary>
        private static JToken Verify(JToken token, string modelID)
        {
            JToken model = null;
            foreach (var item in token["Models"])
            {
                if (item["ID"].ToString().Trim() == modelID)
                {
                    model = item;
                    return model;
                }
                model = Verify(item, modelID);
                if (model != null) { break; }
            }
            return model;
        }

        /// <summary>
        /// Copies and parses the whole content again on every call and returns its Code field as
        /// text.
        /// </summary>
        public static string GetCode()
        {
            if (V4.Content != IntPtr.Zero)
            {
                //获取授权加密信息     
                byte[] content = new byte[length];
                Marshal.Copy(V4.Content, content, 0, length);

                var obj = JsonConvert.DeserializeObject(Encoding.Default.GetString(content));
                var proinfo = obj as JObject;
                return proinfo["Code"].ToString();
            }
            else
            {
                throw new Exception("读取授权信息失败:" + V4.Count);
            }

        }

        /// <summary>
        /// Same copy-and-parse pattern as GetCode, returning the Coordinate field.
        /// </summary>
        public static string GetCoordinate()
        {
            if (V4.Content != IntPtr.Zero)
            {
                //获取授权加密信息          
                byte[] content = new byte[length];
                Marshal.Copy(V4.Content, content, 0, length);

                var obj = JsonConvert.DeserializeObject(Encoding.Default.GetString(content));
                var proinfo = obj as JObject;
                return proinfo["Coordinate"].ToString();
            }
            else
            {
                throw new Exception("读取授权信息失败:" + V4.Count);
            }
        }

        private static void SetInfo(IntPtr pathPtr)
        {

            try
            {
                //设置授权时间
                StringBuilder outfilepath = new StringBuilder();

                // The current local time as a 14-digit yyyyMMddHHmmss string is passed to the
                // native KeyToken call.
                outfilepath.Append(DateTime.Now.ToString("yyyyMMddHHmmss"));
                TokenV4 token = KeyToken(pathPtr, outfilepath);


                //获取授权加密完整信息
                byte[] ppp = new byte[token.KeyTokenLength];
                // Bytes are copied before FreeBuffer runs further down; the token text is echoed
                // to the console only when State is zero, but it is stored either way.
                Marshal.Copy(token.KeyToken, ppp, 0, token.KeyTokenLength);
                string info = Encoding.Default.GetString(ppp);
                if (token.State == 0)
                {
                    System.Console.WriteLine(info);
                }

                //写入资源文件
                WriteResource(info);
                //写入系统文件
                string windir = System.Configuration.ConfigurationManager.AppSettings.Get("APPID");
                // The file name is APPID, a dot, then APPID's first two characters, e.g. APPID
                // ABCD gives ABCD.AB in the Windows directory; FileMode.Create overwrites it, and
                // an APPID shorter than two characters makes Substring throw.
                StreamWriter objWriter = new StreamWriter(new FileStream(Path.Combine(Environment.GetEnvironmentVariable("windir"), windir + string.Format(".{0}", windir.Substring(0, 2))), FileMode.Create, FileAccess.ReadWrite));
                objWriter.Write(info);
                objWriter.Close();
                FreeBuffer(token.KeyToken);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 写入是授权信息
        /// </summary>
        /// <param name="nowtime"></param>
        public static void WriteResource(string nowtime)
        {
            // Recreates TALDAVEL.resources in the current working directory with the single
            // UserInfo entry, replacing earlier content.
            System.Resources.ResourceWriter res = new System.Resources.ResourceWriter("TALDAVEL.resources");
            res.AddResource("UserInfo", nowtime);
            res.Generate();
            res.Close();
        }

        /// <summary>
        /// 读取时间字符串
        /// </summary>
        /// <returns></returns>
        public static string ReadResource()
        {
            // A missing resource file makes the reader constructor throw; the exception reaches
            // CheckTime's caller.
            System.Resources.ResourceReader res = new System.Resources.ResourceReader("TALDAVEL.resources");
            string _resType = null;
            byte[] _buffer = null;//定义二进制buffer
            res.GetResourceData("UserInfo", out _resType, out _buffer);
            // 将二进制转换为字符串
            BinaryReader binaryReader = new BinaryReader(new MemoryStream(_buffer));
            string userinfo = binaryReader.ReadString();
            res.Close();
            return userinfo;
        }

        public static string GetInfo()
        {
            //读取时间字符串
            string windir = System.Configuration.ConfigurationManager.AppSettings.Get("APPID");

            string infoName = System.Environment.GetEnvironmentVariable("windir");
            // Same name rule as in SetInfo, so reads and writes meet at one file.
            infoName = Path.Combine(infoName, windir + string.Format(".{0}", windir.Substring(0, 2)));
            // An absent file gives empty text instead of an exception.
            if (!File.Exists(infoName)) { return ""; }
            StreamReader objreader = new StreamReader(new FileStream(infoName, FileMode.Open, FileAccess.Read));
            string userinfo = objreader.ReadToEnd();
            objreader.Close();
            return userinfo;
        }

        /// <summary>
        /// 判断文件是否被改变
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="line"></param>
        /// <returns></returns>
        public static bool Setline(IntPtr filePath, string line)
        {

            try
            {
                // Hands line to the native Token call in a 1024-character buffer; returns true
                // only when State is zero.
                StringBuilder outfilepath = new StringBuilder(1024);
                outfilepath.Append(line);
                TokenV4 token = Token(filePath, outfilepath);
                if (token.State != 0) { return false; }

                FreeBuffer(token.KeyToken);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 三方验证
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private static bool CheckTime(string time)
        {
            try
            {
                // Both stores are read fresh on every check; either read may throw.
                string reskey = ReadResource();
                string filekey = GetInfo();

                // When both stores hold the Guid.Empty text, the check passes without looking at
                // the token.
                if (reskey == Guid.Empty.ToString()  && filekey == Guid.Empty.ToString())
                {
                    return true;
                }

                // Otherwise each store must begin with the license token; one mismatch fails and
                // the three values are written to licerror.log in the working directory, replacing
                // its content.
                if (reskey.StartsWith(time) && filekey.StartsWith(time))
                {
                    return true;
                }
                File.WriteAllText("licerror.log", "三方验证未通过：Check1reskey:" + reskey + "；Check1filekey: " + filekey + "；Check1lickey: " + time);
                return false;
            }
            catch
                (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
