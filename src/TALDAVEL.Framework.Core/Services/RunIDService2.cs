/*
 * Singleton that verifies a license through AuthorizeHelper and, after a pass, exposes the
 * licensed area codes, area text, model text, a key cut from that text, and the expiry and
 * last-update times. The helper is created once, by InitLic or by the first Verify, and its
 * SetCipherTextTime event writes the given text into both local stores and echoes it to the
 * console. Verify checks the Windows-directory copy, updates the license's last-update time, then
 * requires both stores to match the helper's ciphertext before filling the properties. UpdateLic
 * repeats the authorize-and-update step at runtime; a second Verify overload fills the same
 * properties through SntlAuthorizeHelper.
 */
using System;
using System.IO;
using System.Configuration;
using System.Collections.Generic;
using System.Linq;
using Elrozo.Core.Authorize;
using System.Windows.Forms;

namespace TALDAVEL.Framework.Core.Services
{
    public class RunIDService2
    {
        /// <summary>
        /// Reading uses the resource file only; writing updates the resource file and the
        /// Windows-directory file together.
        /// </summary>
        public string Resource
        {
            get
            {
                return ReadResource();
            }
            set
            {
                WriteResource(value);
            }
        }

        /// <summary>
        /// Read from disk on every access; empty when the file is missing.
        /// </summary>
        public string WinInfo { get { return GetInfo(); } }

        public List<string> Codes { get; set; }

        public string Area { get; set; }

        public string Models { get; set; }

        /// <summary>
        /// Set by the main Verify only; see the model-text slicing there.
        /// </summary>
        private string _secrekey;
        public string Secretkey { get { return _secrekey; } }

        public DateTime? ExpirationTime { get; set; }

        public DateTime? LastUpdateTime { get; set; }

        /// <summary>
        /// Null until InitLic or the first Verify creates it; UpdateLic returns false while it is
        /// null.
        /// </summary>
        public AuthorizeHelper authorizeHelper { get; private set; }

        private RunIDService2()
        {
        }

        /// <summary>
        /// The private constructor leaves this as the only instance.
        /// </summary>
        public static RunIDService2 Instance { get; } = new RunIDService2();

        /// <summary>
        /// 初始化授权助手类
        /// </summary>
        /// <param name="authorizeType"></param>
        /// <param name="productid"></param>
        /// <param name="exeVersion"></param>
        /// <param name="authorizefileveesion"></param>
        /// <param name="pPath">授权文件路径</param>
        public void InitLic(AuthorizeType authorizeType, string productid, string exeVersion, string authorizefileveesion, string pPath)
        {
            // Replaces any existing helper; a later Verify reuses it and ignores its own type,
            // product and version arguments.
            this.authorizeHelper = new AuthorizeHelper(authorizeType, productid, exeVersion, authorizefileveesion, pPath);
            authorizeHelper.SetCipherTextTime += (text) => {
                try
                {
                    WriteResource(text);
                    System.Console.WriteLine(text);
                }
                catch (Exception e)
                {
                    throw e;
                }
            };
        }

        public bool Verify(AuthorizeType authorizeType, string productid, string exeVersion, string authorizefileveesion, string pPath = "", string asccode = "")
        {
            try
            {
                // Without a path, jkrj.lic in the current directory is used; a missing file shows
                // a message box and returns false.
                if (string.IsNullOrWhiteSpace(pPath))
                {
                    pPath = Path.Combine(Environment.CurrentDirectory, "jkrj.lic");
                }
                if (!File.Exists(pPath))
                {
                    MessageBox.Show("未找到有效的授权文件！");
                    return false;
                }
                // An existing helper is kept, so the type, product and version arguments only take
                // effect when the helper is first created.
                if (authorizeHelper == null)
                {
                    this.authorizeHelper = new AuthorizeHelper(authorizeType, productid, exeVersion, authorizefileveesion, pPath);
                    authorizeHelper.SetCipherTextTime += (text) => {
                        try
                        {
                            WriteResource(text);
                            System.Console.WriteLine(text);
                        }
                        catch (Exception e)
                        {
                            throw e;
                        }
                    };
                }
                // A default code is searched for in the model text when the caller gives none.
                if(string.IsNullOrWhiteSpace(asccode))
                {
                    asccode = "a61";
                }

                var pass = authorizeHelper.Authorize();
                if (pass)
                {
                    // When the Windows-directory file holds anything but the Guid.Empty text, its
                    // content is parsed as a time, and a time later than now fails with a message.
                    if(WinInfo != Guid.Empty.ToString())
                    {
                        DateTime? expirationTime = authorizeHelper.CipherTextParsing(WinInfo);
                        if (expirationTime.Value > DateTime.Now)
                        {
                            MessageBox.Show("授权文件验证失败！失败原因：fileC：" + expirationTime.ToString());
                            return false;
                        }
                    }
                    

                    // The last-update time must be written successfully before the three-way check
                    // runs.
                    bool updated = authorizeHelper.UpdateLastUpDateTime();
                    if (!updated)
                    {
                        MessageBox.Show("授权文件验证失败！失败原因：fileC：LastUpDateTime_Error");
                        return false;
                    }

                    //验证合法性
                    if (pass && this.CheckTripartite(authorizeHelper.GetLastUpdateTimeCiphertext()))
                    {
                        // Reached only when the ciphertext matches both local stores; all licensed
                        // data is then refreshed from the helper.
                        this.Codes = authorizeHelper.GetAreaCodeList();
                        this.Area = authorizeHelper.GetAreaInfo();
                        this.Models = authorizeHelper.GetAuthorizeModelInfo();
                        // A key is taken only when the code sits past index 29 and the text is
                        // longer than 36 characters: 36 characters starting 29 before the code,
                        // hyphens removed; a code at index 40 gives characters 11 to 46. Otherwise
                        // Secretkey keeps its earlier value.
                        var modinx = this.Models.IndexOf(asccode);
                        if (modinx > -1)
                        {
                            if (modinx > 29 && this.Models.Length > 36)
                            {
                                this._secrekey = this.Models.Substring(this.Models.IndexOf(asccode) - 29, 36).Replace("-", "");
                            }
                        }
                        this.ExpirationTime = authorizeHelper.GetExpirationTime();
                        this.LastUpdateTime = authorizeHelper.GetLastUpdateTime();
                        return true;
                    }
                    else
                    {
                        // A failed three-way check clears the licensed data; a failed Authorize
                        // further down returns false without clearing anything.
                        this.Codes = new List<string>();
                        this.Area = string.Empty;
                        this.Models = string.Empty;
                        this._secrekey = string.Empty;
                        return false;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 运行时更新Lic指纹信息
        /// </summary>
        /// <returns></returns>
        public bool UpdateLic()
        {
            try
            {
                // Any exception turns into false; a failed re-authorize returns before the
                // last-update time is touched.
                if (authorizeHelper != null)
                {
                    var isvalid=authorizeHelper.Authorize();

                    if (!isvalid)
                    {
                        return isvalid;
                    }

                    // LastUpdateTime is refreshed from the helper even when the update itself
                    // reports false.
                    var result = authorizeHelper.UpdateLastUpDateTime();
                    this.LastUpdateTime = authorizeHelper.GetLastUpdateTime();
                    return result;
                }
                else {
                    return false;
                }

            }
            catch (Exception)
            {
                return false;
            }
            
          
        }

        /// <summary>
        /// 三方验证
        /// </summary>
        /// <param name="time">文件中的密文</param>
        /// <returns></returns>
        private bool CheckTripartite(string time)
        {
            // Passes when both stores hold the Guid.Empty text, or when both start with the given
            // ciphertext; otherwise the three values are written to licerror.log in the working
            // directory and it fails. Read errors propagate.
            try
            {
                string reskey = ReadResource();
                string filekey = GetInfo();

                if (reskey == Guid.Empty.ToString() && filekey == Guid.Empty.ToString())
                {
                    return true;
                }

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

        /// <summary>
        /// 写入是授权信息
        /// </summary>
        /// <param name="nowtime"></param>
        private void WriteResource(string nowtime)
        {
            // Replaces TALDAVEL.resources in the working directory with the single UserInfo entry.
            System.Resources.ResourceWriter res = new System.Resources.ResourceWriter("TALDAVEL.resources");
            res.AddResource("UserInfo", nowtime);
            res.Generate();
            res.Close();

            //写入系统文件
            string windir = System.Configuration.ConfigurationManager.AppSettings.Get("APPID");
            StreamWriter objWriter = new StreamWriter(new FileStream(Path.Combine(Environment.GetEnvironmentVariable("windir"), windir + string.Format(".{0}", windir.Substring(0, 2))), FileMode.Create, FileAccess.ReadWrite));
            objWriter.Write(nowtime);
            objWriter.Close();
        }

        /// <summary>
        /// 读取时间字符串
        /// </summary>
        /// <returns></returns>
        private string ReadResource()
        {
            // A missing resource file makes the reader constructor throw; string data is
            // length-prefixed, which ReadString decodes.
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


        private string GetInfo()
        {
            //读取时间字符串
            string windir = System.Configuration.ConfigurationManager.AppSettings.Get("APPID");

            string infoName = System.Environment.GetEnvironmentVariable("windir");
            infoName = Path.Combine(infoName, windir + string.Format(".{0}", windir.Substring(0, 2)));
            // An absent file gives empty text rather than an exception.
            if (!File.Exists(infoName)) { return ""; }
            StreamReader objreader = new StreamReader(new FileStream(infoName, FileMode.Open, FileAccess.Read));
            string userinfo = objreader.ReadToEnd();
            objreader.Close();
            return userinfo;
        }


        /// <summary>
        /// 旧版的sentinel加密，全局使用，弃用
        /// </summary>
        /// <param name="productid"></param>
        /// <param name="exeVersion"></param>
        /// <param name="authorizefileveesion"></param>
        /// <returns></returns>
        public bool Verify(string productid, string exeVersion, string authorizefileveesion)
        {
            // Fills Codes, Area, Models and ExpirationTime from SntlAuthorizeHelper using the
            // token from its Authorize; Secretkey and LastUpdateTime are left as they are.
            string prod = productid;
            string version = authorizefileveesion;
            string exe = exeVersion;
            var sntl = new Elrozo.Core.SntlAuthorize.SntlAuthorizeHelper(prod, version, exe);
            var info = sntl.Authorize();
            if (info.IsItValid)
            {
                string code = sntl.GetCode(prod, version, exe, info.Token);
                if (!string.IsNullOrWhiteSpace(code))
                {
                    // Codes are split on semicolons with empty parts dropped, so a;;b; gives two
                    // codes; a blank code leaves Codes unchanged.
                    this.Codes = code.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                }
                this.Area = sntl.GetCoordinate(prod, version, exe, info.Token);
                this.Models = sntl.GetModelInfo(prod, version, exe, info.Token);
                this.ExpirationTime = sntl.GetExpirationDate(prod, version, exe, info.Token);
            }
            else
            {
                this.Codes = new List<string>();
                this.Area = string.Empty;
                this.Models = string.Empty;
            }
            return info.IsItValid;
        }
    }
}
