/*
 * Sends HTTP requests to a JSON service and to devices reached through cgi-bin URLs, and turns the
 * replies into device state and local database rows. BasicAuthPost posts a RequestData as JSON
 * with hyphenated keys and returns a ResponseData, masking identifiers in what it logs.
 * AccessMachine makes one device request, and the name, info and update methods chain its calls
 * (start, login, info, logout), checking for status 200 at each step. For HTTPS, a certificate
 * callback is installed process-wide before a call; it records per-host expiry dates and error
 * codes in SingletonHelper dictionaries that AccessMachine and the update methods read back
 * afterwards. The update methods report progress through a delegate taken from a positional object
 * array and stop between steps once a cancellation token source is signalled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using MobileNotification.Model;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcProtocol;
using Lorvolin.Bus.AdminConsole.dbAccess;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System.Text;
using DevicePhase = Lorvolin.Bus.AdminConsole.AcCommon.SystemAdmin.eProgressDeviceStates;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// Static helpers with no instance state; everything shared lives in SingletonHelper.Instance
    /// and ServicePointManager, so concurrent callers on worker threads see each other's callback
    /// and dictionary changes.
    /// </summary>
    public class HttpHelper
    {
        /// <summary>
        /// Stage-specific status values passed as the first argument of DeviceCtrl.MakeDllRetCode,
        /// so the caller can tell which step of an update failed; the second argument carries the
        /// HTTP or error-message code.
        /// </summary>
        private const int STATUS_CANCELED = 18001;
        private const int STATUS_ULOGIN_FAILED = 6001;
        private const int STATUS_GET_SETTING_FAILED = 7018;
        private const int STATUS_NOTICE_ON_FAILED = 7005;
        private const int STATUS_NOTICE_ADDR_FAILED = 7006;
        /// <summary>
        /// Value written to the machine_type column of t_machines for recorder rows built in
        /// UpdateRecorderInfo.
        /// </summary>
        private const int MACHINE_TYPE_RECORDER = 1;

        /// <summary>
        /// PSSに向けてHTTP請求送信
        /// </summary>
        /// <param name="url"></param>
        /// <param name="data"></param>
        /// <param name="user"></param>
        /// <param name="pass"></param>
        /// <returns></returns>
        public static ResponseData BasicAuthPost(string url, RequestData data, string user, string pass)
        {
            // Every failure path ends in a returned ResponseData rather than an exception: HTTP
            // errors with a body return the parsed body, and all other failures return a synthetic
            // response with status "error" and the exception message.
            try
            {
                // Ignoring nulls keeps unset optional properties out of both the sent JSON and the
                // logged copy.
                JsonSerializerSettings jsonSetting = new JsonSerializerSettings();
                jsonSetting.NullValueHandling = NullValueHandling.Ignore;
                
                // The callback is stored on ServicePointManager, which is process-wide, so it
                // stays in force for later HTTPS requests made through that stack until another
                // method here replaces it with OnRemoteCertificateValidationCallback.
                if (url.ToLower().StartsWith("https"))
                {
                    ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(OnRemoteCertificateValidationCallbackForServer);
                }

                Uri requestUri = new Uri(url);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUri);
                request.Method = "Post";
                request.ContentType = "application/json;";

                // Credentials are sent two ways: an explicit Basic header on this request, and a
                // CredentialCache entry for the scheme+host+port with PreAuthenticate set. If
                // either user or pass is empty, no authentication is attached at all.
                if (!string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(pass))
                {
                    string AuthInfo = user + ":" + pass;
                    // The header bytes use Encoding.Default while the body below uses UTF-8, so
                    // non-ASCII user names are encoded by the platform's default code page here.
                    string userInfo = Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(AuthInfo));
                    request.Headers.Add("Authorization", "Basic " + userInfo);
                    CredentialCache credentialCache = new CredentialCache();
                    NetworkCredential credentials = new NetworkCredential(user,pass);
                    credentialCache.Add(new Uri(requestUri.GetLeftPart(UriPartial.Authority)), "Basic",credentials);
                    request.Credentials = credentialCache;
                    request.PreAuthenticate = true;
                }

                // Only a label is logged at this point; the credentials themselves are not
                // written.
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name,"Basic認証データ", "", "", "");
                
                // Serialized first with the C# underscore names, then ReplaceUnderline renames
                // selected keys to the hyphenated form the service expects, for example "tool_id"
                // becomes "tool-id".
                var jsonRequest = JsonConvert.SerializeObject(data, jsonSetting);
                jsonRequest = ReplaceUnderline(jsonRequest);

                RequestData logRequestData = new RequestData(false);
                // The constructed instance is discarded; DeepClone supplies an independent copy so
                // the masking below changes only the log copy, while data and jsonRequest keep the
                // real values.
                logRequestData = RequestData.DeepClone(data);
                // Masks identifiers and the password with "*****" only when present, so an empty
                // field stays empty in the log and still shows that it was not sent.
                if (!string.IsNullOrEmpty(logRequestData.tool_id))
                {
                    logRequestData.tool_id = "*****";
                }
                if (!string.IsNullOrEmpty(logRequestData.tool_pass))
                {
                    logRequestData.tool_pass = "*****";
                }
                if (logRequestData.terminals != null)
                {
                    foreach (DeviceModel device in logRequestData.terminals)
                    {
                        if (!string.IsNullOrEmpty(device.device))
                        {
                            device.device = "*****";
                        }
                        if (!string.IsNullOrEmpty(device.id))
                        {
                            device.id = "*****";
                        }
                    }
                }

                // The log JSON goes through the same key renaming so the logged text matches the
                // shape of what was actually sent.
                var jsonLogRequest = JsonConvert.SerializeObject(logRequestData, jsonSetting);
                jsonLogRequest = ReplaceUnderline(jsonLogRequest);
                
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "Request請求送信データ：",jsonLogRequest,"","");

                // ContentLength must be set from the UTF-8 byte count, not the string length,
                // before the request stream is opened; multibyte characters make the two differ.
                byte[] reqContent = System.Text.Encoding.UTF8.GetBytes(jsonRequest);
                request.ContentLength = reqContent.Length;

                using (Stream reqStream = request.GetRequestStream())
                {
                    reqStream.Write(reqContent, 0, reqContent.Length );
                }
                
                using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)request.GetResponse())
                {
                    // The reply is read as UTF-8 and its hyphenated keys are turned back into
                    // underscore names so they bind to ResponseData members such as tool_id.
                    string content = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8).ReadToEnd();
                    content = ReplaceHyphen(content);
                    
                    // This deserialized instance is masked and used only for logging.
                    ResponseData responseDataHyphen = JsonConvert.DeserializeObject<ResponseData>(content);
                    if (!string.IsNullOrEmpty(responseDataHyphen.tool_id))
                    {
                        responseDataHyphen.tool_id = "*****";
                    }
                    // 機器情報
                    if (responseDataHyphen.terminals != null)
                    {
                        foreach (DeviceModel device in responseDataHyphen.terminals)
                        {
                            if (!string.IsNullOrEmpty(device.device))
                            {
                                device.device = "*****";
                            }
                            if (!string.IsNullOrEmpty(device.id))
                            {
                                device.id = "*****";
                            }
                        }
                    }

                    var jsonLogResponse = JsonConvert.SerializeObject(responseDataHyphen, jsonSetting);
                    
                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "Response返信データ：",jsonLogResponse,"","");
                    
                    // Deserializes the unmasked content a second time so the caller receives the
                    // real tool_id and terminal identifiers rather than the masked log copy.
                    return JsonConvert.DeserializeObject<ResponseData>(content);
                }
            }
            catch (WebException ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "HTTP請求送信の時異常発生", ex.Message, ex.StackTrace, "");
                
                // A WebException carries a Response when the server answered with an error status;
                // its body may itself be a ResponseData in the service's format, so it is parsed
                // before falling back.
                if (ex.Response != null)
                {
                    string requestError = "";
                    using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)ex.Response)
                    {
                        requestError = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8).ReadToEnd();
                    }
                    requestError = ReplaceHyphen(requestError);
                    ResponseData requstErrorData = null;
                    try
                    {
                        // A body that is not JSON (for example an HTML error page) throws
                        // JsonException and leaves requstErrorData null, which selects the
                        // synthetic fallback.
                        requstErrorData = JsonConvert.DeserializeObject<ResponseData>(requestError);
                    }
                    catch (JsonException)
                    {
                    }
                    if (requstErrorData == null)
                    {
                        // The fallback echoes version, tool_id and operation from the request and
                        // uses the exception message with status "error", so callers can handle it
                        // like a service reply.
                        requstErrorData = new ResponseData(data.version, data.tool_id, data.operation, ex.Message, "error");
                    }
                    return requstErrorData;
                }

                // Reached for failures without an HTTP response, such as name resolution, timeouts
                // or a certificate rejected by the callback.
                return new ResponseData(data.version, data.tool_id, data.operation, ex.Message, "error");
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "HTTP請求送信の時異常発生", ex.Message, ex.StackTrace, "");

                return new ResponseData(data.version, data.tool_id, data.operation, ex.Message, "error");
            }
        }


        /// <summary>
        /// サーバー証明書認証チェック（システム管理のデフォルト設定をよし）
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="certificate">サーバー証明書</param>
        /// <param name="chain">チェーン情報</param>
        /// <param name="sslPolicyErrors">エラー情報</param>
        /// <returns>検証結果</returns>
        private static bool OnRemoteCertificateValidationCallbackForServer(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // A zero is_check_cert turns validation off: every certificate is accepted and no
            // expiry or error entries are recorded.
            if (SingletonHelper.Instance.is_check_cert == 0)
            {
                return true;
            }

            // Authority is the host alone for the scheme's default port and host:port otherwise,
            // and it is the key for both SingletonHelper dictionaries written below.
            string targerHost = (sender as HttpWebRequest).Address.Authority;
            
            // 認証エラー
            if (SingletonHelper.Instance.DictNetErrorWordId == null)
            {
                SingletonHelper.Instance.DictNetErrorWordId = new Dictionary<string, string>();
            }
            // Stale results for this host are cleared on every handshake so that a host whose
            // certificate now passes no longer reports an old error code.
            if (SingletonHelper.Instance.DictNetErrorWordId.ContainsKey(targerHost))
            {
                SingletonHelper.Instance.DictNetErrorWordId.Remove((targerHost));
            }

            // 証明書の期効期限
            if (SingletonHelper.Instance.ExpireDate == null)
            {
                SingletonHelper.Instance.ExpireDate = new Dictionary<string, DateTime>();
            }
            if (SingletonHelper.Instance.ExpireDate.ContainsKey(targerHost))
            {
                SingletonHelper.Instance.ExpireDate.Remove(targerHost);
            }
            
            DateTime expireDate = System.DateTime.Now;
            
            // The expiry date is recorded only when a certificate was presented; otherwise
            // expireDate keeps the current time, which the expiry branch below never reaches
            // because the not-available branch comes first.
            if( (sslPolicyErrors & SslPolicyErrors.RemoteCertificateNotAvailable) != SslPolicyErrors.RemoteCertificateNotAvailable )
            {
                // GetExpirationDateString returns local time in the current culture's format, so
                // Convert.ToDateTime parses it under the same culture.
                expireDate = Convert.ToDateTime(certificate.GetExpirationDateString());
                SingletonHelper.Instance.ExpireDate.Add(targerHost,expireDate);
            }
            
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.TRACE, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "証明書チェック", targerHost, "", "");
            
            // No policy errors means the handshake proceeds and no error code is stored for the
            // host.
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "証明書チェック", "", "サーバー証明書の検証に成功しました", "");
                return true;
            }

            // ChainStatusが、空でない配列を返した場合
            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateChainErrors) == SslPolicyErrors.RemoteCertificateChainErrors)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "証明書チェック", "",  "ChainStatusが、空でない配列を返しました。", "");
            }
            
            // このサービス ポイントで証明書名を使用できない。
            else if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNameMismatch) == SslPolicyErrors.RemoteCertificateNameMismatch)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "証明書チェック", "",  "証明書名が不一致です。", "");
                // The stored string is an error word id that AccessMachine later parses to an int
                // and returns as its response code.
                SingletonHelper.Instance.DictNetErrorWordId.Add(targerHost,"139000026");
            }

            // 証明書が利用できない
            else if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNotAvailable) == SslPolicyErrors.RemoteCertificateNotAvailable)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "証明書チェック", "", "証明書が利用できません。", "");
            }

            // 証明書の有効期限切れ
            else if (DateTime.Now.CompareTo(expireDate) > 0)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "証明書チェック", "",  "証明書の有効期限外です。", "");
                SingletonHelper.Instance.DictNetErrorWordId.Add(targerHost,"139000027");
            }

            // 他のエラー
            else
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "証明書チェック", "", "証明書の検証結果が不正です。", "");
                SingletonHelper.Instance.DictNetErrorWordId.Add(targerHost,"139000028");
            }

            // Any path that reached an error branch rejects the certificate, so the HTTP call
            // fails and the caller sees the failure as an exception.
            return false;
        }



        /// <summary>
        /// サーバー証明書認証チェック（システム管理の「証明書チェック」）
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="certificate">サーバー証明書</param>
        /// <param name="chain">チェーン情報</param>
        /// <param name="sslPolicyErrors">エラー情報</param>
        /// <returns>検証結果</returns>
        private static bool OnRemoteCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            bool inConnectCertCheck = false;
            bool VerCheckDate = false;
            // The two option flags are read from the current secure settings on every handshake,
            // so a change in those settings applies to the next connection without reinstalling
            // the callback.
            foreach (ViewItemData itemData in SingletonHelper.Instance.MainWindow.MainController.MainModel.GetItemData_OputinSecureData())
            {
                switch (itemData.ItemID)
                {
                    case (int)ItemIdNo.con_cert_chk:
                        inConnectCertCheck = (bool)itemData.Value;
                        break;
                    case (int)ItemIdNo.cert_chk_date:
                        VerCheckDate = (bool)itemData.Value;
                        break;
                }
            }
            // With connection certificate checking off, every certificate is accepted and the
            // per-host dictionaries are left as they were.
            if (!inConnectCertCheck)
            {
                return true;
            }
            
            string targerHost = (sender as HttpWebRequest).Address.Authority;
            
            // 認証エラー
            if (SingletonHelper.Instance.DictNetErrorWordId == null)
            {
                SingletonHelper.Instance.DictNetErrorWordId = new Dictionary<string, string>();
            }
            if (SingletonHelper.Instance.DictNetErrorWordId.ContainsKey(targerHost))
            {
                SingletonHelper.Instance.DictNetErrorWordId.Remove((targerHost));
            }
            
            // 証明書の期効期限
            if (SingletonHelper.Instance.ExpireDate == null)
            {
                SingletonHelper.Instance.ExpireDate = new Dictionary<string, DateTime>();
            }
            if (SingletonHelper.Instance.ExpireDate.ContainsKey(targerHost))
            {
                SingletonHelper.Instance.ExpireDate.Remove(targerHost);
            }

            // caResult starts true and each failed check clears it; the boolean flags on
            // caCertResult keep which checks failed so the reporting block below can pick one
            // error code.
            bool caResult = true;
            var caCertResult = new CertValidationData();
            caCertResult.SetServerData(certificate);
            caCertResult.SetRootData(chain);
            
            #region 証明書チェック

            // ChainStatusが、空でない配列を返した場合
            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateChainErrors) == SslPolicyErrors.RemoteCertificateChainErrors)
            {
                bool chkDate = false;
                foreach (X509ChainStatus status in chain.ChainStatus)
                {
                    // ルート証明書の有効期限外
                    if ((status.Status & X509ChainStatusFlags.NotTimeValid) == X509ChainStatusFlags.NotTimeValid)
                    {
                        chkDate = true;
                    }
                    if ((status.Status & ~X509ChainStatusFlags.NotTimeValid) != X509ChainStatusFlags.NoError)
                    {
                        chkDate = false;
                        break;
                    }
                }

                //チェーンの証明書検証を行った結果が空でない配列を返されまして、有効期限のみがエラーではない場合
                if (!chkDate)
                {
                    caCertResult.bTrustedChain = false;
                    caResult = false;
                }
                else
                {
                    caCertResult.bTrustedChain = true;
                }
            }
            else
            {
                caCertResult.bTrustedChain = true;
            }

            // 証明書名の不一致
            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNameMismatch) == SslPolicyErrors.RemoteCertificateNameMismatch)
            {
                caCertResult.bTrustedChain = false;
                caResult = false;
            }

            // 証明書が利用できない
            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNotAvailable) == SslPolicyErrors.RemoteCertificateNotAvailable)
            {
                caCertResult.bNotRevoded = false;
                caResult = false;
            }
            else
            {
                caCertResult.bNotRevoded = true;
            }

            // 証明書の有効期限チェックするのチェックボックスが有効場合
            if (VerCheckDate)
            {
                if (!ValidationServerCertificate(certificate,chain))
                {
                    caCertResult.bValidTime = false;
                    caResult = false;
                }
                else
                {
                    caCertResult.bValidTime = true;
                }
            }
            else
            {
                caCertResult.bValidTime = true;
            }

            // The expiry date is recorded whether or not validation passed, so UpdateRecorderInfo
            // and UpdateCameraInfo can show it even for a rejected certificate.
            var dateTime = Convert.ToDateTime(certificate.GetExpirationDateString());
            SingletonHelper.Instance.ExpireDate.Add(targerHost,dateTime);
            
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.TRACE, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, "",System.Reflection.MethodBase.GetCurrentMethod().Name, "証明書チェック", targerHost, "", "");

            //証明書の検証:失敗
            if (!caCertResult.bNotRevoded)
            {
                caCertResult.Result = (int)ErrorMessage.CAMERA_SERVER_CRTIFICATE;
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "証明書チェック", "",  "証明書の検証結果が不正です。", "");
                SingletonHelper.Instance.DictNetErrorWordId.Add(targerHost,((int)ErrorMessage.CAMERA_SERVER_CRTIFICATE).ToString());
            }
            //SSL/TLSサーバー証明書チェーンを有効な信頼された機関に解決できない場合
            else if (!caCertResult.bTrustedChain)
            {
                caCertResult.Result = (int)(ErrorMessage.CAMERA_SERVER_CRTIFICATE);
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "証明書チェック", "","ChainStatusが、空でない配列を返しました。", "");
                SingletonHelper.Instance.DictNetErrorWordId.Add(targerHost,((int)ErrorMessage.CAMERA_SERVER_CRTIFICATE).ToString());
            }
            //有効期間外
            else if (!caCertResult.bValidTime)
            {
                caCertResult.Result = (int)ErrorMessage.CAMERA_SERVER_CRTIFICATE_VALIDITY_PERIOD_EXPIRED;
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "証明書チェック", "", "証明書の有効期限外です。", "");
                SingletonHelper.Instance.DictNetErrorWordId.Add(targerHost,((int)ErrorMessage.CAMERA_SERVER_CRTIFICATE_VALIDITY_PERIOD_EXPIRED).ToString());
            }
            //  正常
            else
            {
                caCertResult.Result = 0;
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "証明書チェック", "",  "サーバー証明書の検証に成功しました", "");
            }
            #endregion 証明書チェック
            
            // The returned value decides the handshake; the error codes stored above are what
            // AccessMachine uses to explain a failure to its caller.
            return caResult;
        }

        /// <summary>
        /// Checks the chain policy's verification time against the certificate's own validity
        /// window, both inclusive. A start or end string that fails to parse leaves that bound at
        /// DateTime.MinValue and also sets res false, so an unparsable date always fails the check.
        /// </summary>
        private static bool ValidationServerCertificate(X509Certificate certificate, X509Chain chain)
        {
            bool res = true;
            DateTime start;
            DateTime end;
            DateTime check;
            
            // VerificationTime is the moment the chain is evaluated against, which is the current
            // local time unless the policy was given another.
            check = chain.ChainPolicy.VerificationTime;

            if (!DateTime.TryParse(certificate.GetEffectiveDateString(), out start))
            {
                res = false;
            }

            if (!DateTime.TryParse(certificate.GetExpirationDateString(), out end))
            {
                res = false;
            }

            // Example: effective 01:00 and expiry 23:00 on the same day with a check time of 23:30
            // fails because check > end; a check time of exactly 23:00 passes.
            if (check < start || check > end)
            {
                res = false;
            }
            return res;
        }




        /// <summary>
        /// 機器検証
        /// </summary>
        /// <param name="http"></param>
        /// <param name="host"></param>
        /// <param name="port"></param>
        /// <param name="user"></param>
        /// <param name="pass"></param>
        /// <returns></returns>
        public static bool CheckMachineState(string http, string host, string port, string user, string pass)
        {
            // Returns true only when the device answers the base URL with a success status; every
            // exception and non-success code is logged and becomes false.
            HttpClient httpClient = null;
            try
            {
                string url = $"{http}://{host}:{port}";
                if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
                {
                    // Switches the process-wide certificate callback to the settings-driven
                    // validator and forces TLS 1.2 for all later connections in the process, not
                    // just this one.
                    ServicePointManager.ServerCertificateValidationCallback = OnRemoteCertificateValidationCallback;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                }
                // The returned proxy object is not stored, so this line does not change which
                // proxy the HttpClient below uses.
                WebRequest.GetSystemWebProxy();

                // The credentials object lets the handler answer authentication challenges from
                // the device; no Authorization header is sent up front.
                httpClient =  new HttpClient(new HttpClientHandler()
                {
                    Credentials = new NetworkCredential(user,pass)
                });

                var req = new HttpRequestMessage(HttpMethod.Get, url);
                // .Result blocks the calling thread until the response arrives; failures inside
                // SendAsync, including a certificate rejected by the callback, are rethrown
                // wrapped in AggregateException.
                var res = httpClient.SendAsync(req).Result;
                if (!res.IsSuccessStatusCode)
                {
                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器検証", "失敗", ((int)res.StatusCode).ToString(), "");
                    return false;
                }
                // The body is read only to log it at TRACE level; it does not affect the result.
                var contentbyte = res.Content.ReadAsByteArrayAsync().Result;
                var contents = Encoding.UTF8.GetString(contentbyte);
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.TRACE, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器検証", "成功", contents, "");
            }
            catch (AggregateException ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器検証異常発生-証明書エラー", ex.Message, ex.StackTrace, "");
                return false;
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                {
                    string retStr = "";
                    using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)ex.Response)
                    {
                        retStr = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8).ReadToEnd();
                    }
                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器検証異常発生-通信エラー", ex.Message, ex.StackTrace, retStr);
                }
                else
                {
                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器検証異常発生-通信エラー", ex.Message, ex.StackTrace, "");
                }
                return false;
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器検証異常発生", ex.Message, ex.StackTrace, "");
                return false;
            }
            finally
            {
                // The HttpClient is created per call and disposed in finally, so no connection
                // handler is reused across checks.
                if (httpClient != null)
                {
                    httpClient.Dispose();
                }
            }

            return true;
        }

        /// <summary>
        /// 機器アクセスチェック
        /// </summary>
        /// <param name="url"></param>
        /// <param name="user"></param>
        /// <param name="pass"></param>
        /// <returns></returns>
        public static CameraResponseData AccessMachine(string url, string user, string pass, HttpMethod httpMethod = null)
        {
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器アクセス", "開始", "", "");
            // The default code is the certificate error, so any path that does not set a code,
            // such as a WebException, another exception, or an AggregateException with no error
            // dictionary yet, returns that value.
            CameraResponseData cameraResponse = new CameraResponseData((int)ErrorMessage.CAMERA_SERVER_CRTIFICATE);
            HttpClient httpClient = null;
            try
            {
                // The callback and TLS 1.2 are set only for https URLs, but because
                // ServicePointManager is process-wide they remain in force after this call
                // returns.
                if (url.ToLower().StartsWith("https"))
                {
                    ServicePointManager.ServerCertificateValidationCallback = OnRemoteCertificateValidationCallback;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                }
                WebRequest.GetSystemWebProxy();

                httpClient =  new HttpClient(new HttpClientHandler()
                {
                    Credentials = new NetworkCredential(user,pass)
                });

                // HttpMethod values are not compile-time constants, so the parameter defaults to
                // null and is replaced with GET here.
                if (httpMethod == null)
                {
                    httpMethod = HttpMethod.Get;
                }
                var req = new HttpRequestMessage(httpMethod, url);
                var res = httpClient.SendAsync(req).Result;
                var code = res.StatusCode;
                // Any HTTP status is stored as the code, including 401 or 404; callers decide
                // success by comparing with 200. contents holds the body decoded as UTF-8.
                cameraResponse.code = (int)code;
                var contentbyte = res.Content.ReadAsByteArrayAsync().Result;
                var contents = Encoding.UTF8.GetString(contentbyte);
                cameraResponse.contents = contents;
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器アクセス", "成功", "", "");
            }
            catch (AggregateException ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器アクセス異常発生-証明書エラー", ex.Message, ex.StackTrace, "");

                // Uses the error id the certificate callback stored for this host. A numeric entry
                // becomes the code, a non-numeric entry falls back to the certificate error, and a
                // host with no entry (the handshake never failed validation, as with a refused
                // connection) gets CAMERA_NOT_RESPONSE_OTHER.
                if (SingletonHelper.Instance.DictNetErrorWordId != null)
                {
                    Uri targetUrl = new Uri(url);
                    // The lookup uses Host without the port, while the callback keys by Authority,
                    // which is the same string only for the scheme's default port.
                    if (SingletonHelper.Instance.DictNetErrorWordId.ContainsKey(targetUrl.Host))
                    {
                        string errCode = SingletonHelper.Instance.DictNetErrorWordId[targetUrl.Host];
                        int errCodeInt = 0;
                        if (int.TryParse(errCode, out errCodeInt))
                        {
                            cameraResponse.code = errCodeInt;
                        }
                        else
                        {
                            cameraResponse.code = (int)ErrorMessage.CAMERA_SERVER_CRTIFICATE;
                        }
                    }
                    else
                    {
                        cameraResponse.code = (int)ErrorMessage.CAMERA_NOT_RESPONSE_OTHER;
                    }
                }
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                {
                    string retStr = "";
                    using (System.Net.HttpWebResponse response = (System.Net.HttpWebResponse)ex.Response)
                    {
                        retStr = new StreamReader(response.GetResponseStream(), System.Text.Encoding.UTF8).ReadToEnd();
                    }
                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器アクセス異常発生-通信エラー", ex.Message, ex.StackTrace, retStr);
                }
                else
                {
                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器アクセス異常発生-通信エラー", ex.Message, ex.StackTrace, "");
                }
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器アクセス異常発生", ex.Message, ex.StackTrace, "");
            }
            finally
            {
                if (httpClient != null)
                {
                    httpClient.Dispose();
                }
                
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器アクセス","完了","","");
            }

            // The result is never null; it always carries a code, and contents is set only when a
            // response body was read.
            return cameraResponse;
        }

        /// <summary>
        /// カメラ・エンコーダ設定取得
        /// </summary>
        /// <param name="http"></param>
        /// <param name="host"></param>
        /// <param name="port"></param>
        /// <param name="user"></param>
        /// <param name="pass"></param>
        /// <returns></returns>
        public static CameraResponseData GetEncorderName(string http, string host, string port, string user, string pass)
        {
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器名称取得", "開始", "", "");
            
            // Starts from 200 so the method has a value to return, but it is replaced by
            // AccessMachine's result inside the try.
            CameraResponseData cameraResponse = new CameraResponseData((int)HttpStatusCode.OK);
            string url = $"{http}://{host}:{port}";
            try
            {
                // TEMP is the current Unix time in whole seconds, so each request URL differs from
                // one second to the next. Convert.ToInt64 rounds, so TotalSeconds 1700000000.6
                // gives "1700000001".
                TimeSpan timeStamp = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                string time = Convert.ToInt64(timeStamp.TotalSeconds).ToString();
                url += $"/cgi-bin/getinfo?FILE=1&TEMP={time}";

                cameraResponse = AccessMachine(url, user, pass);
                // On 200 the MAC and product name are taken from the body when it is not empty; an
                // empty body returns 200 with addr and name unset.
                if ((int)HttpStatusCode.OK == cameraResponse.code)
                {
                    if (!string.IsNullOrEmpty(cameraResponse.contents))
                    {
                        IDictionary<string, string> nameDict = Utility.GetMachineName(cameraResponse.contents, "MAC", "PRODUCT_NAME");
                        cameraResponse.addr = nameDict["MAC"];
                        cameraResponse.name = nameDict["PRODUCT_NAME"];
                    }
                    return cameraResponse;
                }
                else
                {
                    // Any non-200 code, including the certificate codes from AccessMachine, is
                    // flattened to 404, so callers of this method cannot tell the reasons apart.
                    cameraResponse.code = (int)HttpStatusCode.NotFound;
                }
            }
            catch ( Exception ex )
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器名称取得異常発生", ex.Message, ex.StackTrace, "");
            }
            finally
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器名称取得","完了","","");
            }

            return cameraResponse;
        }

        /// <summary>
        /// レコーダー設定取得
        /// </summary>
        /// <param name="http"></param>
        /// <param name="host"></param>
        /// <param name="port"></param>
        /// <param name="user"></param>
        /// <param name="pass"></param>
        /// <returns></returns>
        public static CameraResponseData GetRecorderName(string http, string host, string port, string user, string pass)
        {
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "機器名称取得", "開始", "", "");
            
            CameraResponseData cameraResponse = new CameraResponseData((int)HttpStatusCode.OK);
            string url = $"{http}://{host}:{port}";
            try
            {
                TimeSpan timeStamp = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                string time = Convert.ToInt64(timeStamp.TotalSeconds).ToString();
                // Tries the getinfo URL first with PRODUCT_NAME as the name key and, only when
                // that does not return 200, tries getinfo.cgi with NAME as the key.
                cameraResponse = AccessMachine(url + $"/cgi-bin/getinfo?FILE=1&TEMP={time}", user, pass);
                if ((int)HttpStatusCode.OK == cameraResponse.code)
                {
                    IDictionary<string, string> nameDict = Utility.GetMachineName(cameraResponse.contents, "MAC", "PRODUCT_NAME");
                    cameraResponse.addr = nameDict["MAC"];
                    cameraResponse.name = nameDict["PRODUCT_NAME"];
                    // A product name containing "WJ" is reported as 501 even though the request
                    // succeeded, with addr and name still filled in for the caller.
                    if (cameraResponse.name.Contains("WJ"))
                    {
                        cameraResponse.code = (int)HttpStatusCode.NotImplemented;
                        return cameraResponse;
                    }
                }
                else
                {
                    string url2 = url + $"/cgi-bin/getinfo.cgi?TEMP={time}";
                    cameraResponse = AccessMachine(url2, user, pass);
                    if ((int)HttpStatusCode.OK == cameraResponse.code)
                    {
                        IDictionary<string, string> nameDict = Utility.GetMachineName(cameraResponse.contents, "MAC", "NAME");
                        cameraResponse.addr = nameDict["MAC"];
                        cameraResponse.name = nameDict["NAME"];
                        return cameraResponse;
                    }
                }
            }
            catch ( Exception ex )
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器名称取得異常発生", ex.Message, ex.StackTrace, "");
            }
            finally
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器名称取得","完了","","");
            }

            // Reached on the first URL's success without the "WJ" marker (code 200 with name set),
            // on a failed second attempt, or after a logged exception with the last response
            // assigned.
            return cameraResponse;
        }

        /// <summary>
        /// 機器情報取得
        /// </summary>
        /// <param name="http"></param>
        /// <param name="host"></param>
        /// <param name="port"></param>
        /// <param name="user"></param>
        /// <param name="pass"></param>
        /// <returns></returns>
        public static CameraResponseData GetMachineInfo(string http, string host, string port, string user, string pass)
        {
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器情報取得", "開始", "", "");

            CameraResponseData cameraResponse = new CameraResponseData((int)HttpStatusCode.OK);
            string url = $"{http}://{host}:{port}";
            try
            {
                TimeSpan timeStamp = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                var time = Convert.ToInt64(timeStamp.TotalSeconds);
                string timeStr = time.ToString();
                // The steps run strictly in order: start.cgi, optional ulogin.cgi, hdrinfo.cgi,
                // req_secactivate.cgi, logout.cgi, and each later step needs the UID from an
                // earlier one. Any non-200 step returns at once, so logout is sent only when every
                // earlier step succeeded.
                cameraResponse = AccessMachine(url + $"/cgi-bin/start.cgi?TEMP={timeStr}",
                    user, pass);
                if ((int)HttpStatusCode.OK != cameraResponse.code)
                {
                    return cameraResponse;
                }

                // An empty AS60_ERR value or the values "99" and "100" let the sequence continue;
                // any other value, for example "5", ends it with 406.
                string errNo = Utility.GetErrorNo(cameraResponse.contents, "AS60_ERR");
                if (!string.IsNullOrEmpty(errNo))
                {
                    if (string.Compare(errNo, "99") != 0 && string.Compare(errNo, "100") != 0)
                    {
                        cameraResponse.code = (int)HttpStatusCode.NotAcceptable;
                        return cameraResponse;
                    }
                }

                // A UID already present in the start.cgi reply is reused; login is attempted only
                // when none is found.
                string uid = Utility.GetUID(cameraResponse.contents, "UID=");
                if (string.IsNullOrEmpty(uid))
                {
                    // NextLoginKey returns 0 to 999998; the number is passed through
                    // Utility.StringLPAD with width 6 and fill '7', and the result keys the
                    // encryption of the trimmed user name and password.
                    int intKey = NextLoginKey(999999);
                    string strKey = Utility.StringLPAD(intKey.ToString(), 6, '7');
                    string enUser = Utility.Encryption(user.Trim(), strKey).ToLower();
                    string enPass = Utility.Encryption(pass.Trim(), strKey).ToLower();
                    // The encrypted values are sent both in the query string and as the HTTP
                    // credentials for this one request; later steps go back to the plain user and
                    // pass.
                    cameraResponse = AccessMachine(url + $"/cgi-bin/ulogin.cgi?USER={enUser}&PASS={enPass}&KEY={strKey}&TEMP={timeStr}", enUser, enPass);
                    if ((int)HttpStatusCode.OK != cameraResponse.code)
                    {
                        return cameraResponse;
                    }

                    uid = Utility.GetUID(cameraResponse.contents, "UID=");
                    // A 200 reply to the login that still contains no UID is reported as 404.
                    if (string.IsNullOrEmpty(uid))
                    {
                        cameraResponse.code = (int)HttpStatusCode.NotFound;
                        return cameraResponse;
                    }
                }

                cameraResponse = AccessMachine(url + $"/cgi-bin/hdrinfo.cgi?UID={uid}&TEMP={timeStr}", user, pass);
                if ((int)HttpStatusCode.OK != cameraResponse.code)
                {
                    return cameraResponse;
                }
                // Kept in a second variable so that, on success, its body can be appended to the
                // hdrinfo body instead of replacing it.
                CameraResponseData cameraResponse2 = AccessMachine(url + $"/cgi-bin/req_secactivate.cgi?UID={uid}&TEMP={timeStr}", user, pass);
                if ((int)HttpStatusCode.OK != cameraResponse2.code)
                {
                    return cameraResponse2;
                }

                // The two bodies are joined with no separator, so the last line of the first body
                // runs into the first line of the second unless the first ends with a line break.
                cameraResponse.contents += cameraResponse2.contents;
                // Logout's result is ignored; the returned data is the combined info already
                // gathered.
                AccessMachine(url + $"/cgi-bin/logout.cgi?UID={uid}&TEMP={timeStr}", user, pass);
            }
            catch ( Exception ex )
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器情報取得異常発生", ex.Message, ex.StackTrace, "");
            }
            finally
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "機器情報取得","完了","","");
            }

            return cameraResponse;
        }

        /// <summary>
        /// 機器情報更新
        /// </summary>
        /// <param name="threadParm"></param>
        public static CameraResponseData UpdateMachineInfo(object[] threadParm)
        {
            // threadParm is positional: slot 0 holds the TargetDeviceInfo, slot 2 the
            // DevSettingData, slot 4 the progress callback and slot 5 a CancellationTokenSource,
            // as read by the two update methods.
            TargetDeviceInfo devInfo = (TargetDeviceInfo)threadParm[0];
            DevSettingData devSet = (DevSettingData)threadParm[2];

            CameraResponseData cameraResponse = new CameraResponseData((int)HttpStatusCode.OK);

            // Recorders go through the recorder update; every other device type takes the camera
            // path.
            if (devInfo.DevType == (int)AcCommon.DevType.Recorder)
            {
                cameraResponse = UpdateRecorderInfo(threadParm);
            }
            else
            {
                cameraResponse = UpdateCameraInfo(threadParm);
            }

            return cameraResponse;
        }

        /// <summary>
        /// Updates one recorder: when thumbnails are enabled it logs in, reads the recorder's
        /// camera list and stores the recorder and its cameras in one database transaction.
        /// Progress and the final result go through devInfo and the callback; each exit sets
        /// PHASE_UPDATED and calls the callback once, after the one PHASE_UPDATING call at the
        /// start.
        /// </summary>
        public static CameraResponseData UpdateRecorderInfo(object[] threadParm)
        {
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "レコーダの設定変更", "開始", "", "");

            TargetDeviceInfo devInfo = (TargetDeviceInfo)threadParm[0];
            DevSettingData devSet = (DevSettingData)threadParm[2];
            DeviceCtrl.DelegateCallbackChangedExecuteState callback =
                (DeviceCtrl.DelegateCallbackChangedExecuteState)threadParm[4];
            CancellationTokenSource CancelTokenSrc = (CancellationTokenSource)threadParm[5];
            CameraResponseData cameraResponse = new CameraResponseData((int)HttpStatusCode.OK);

            // The UPDATING notification goes out before any check, so even an unsupported model
            // shows two transitions.
            devInfo.DeviceState = DevicePhase.PHASE_UPDATING;
            // 通知
            callback(devInfo);

            // These two model numbers are refused with a system-error result before any network
            // access or database write.
            if (devInfo.ModelNo == (int)ModelNumber.U400 || devInfo.ModelNo == (int)ModelNumber.U500)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "レコーダの設定変更", "非対応品番", "", "");
                devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                devInfo.Result = DeviceCtrl.MakeDllRetCode((int)Status.SYSTEM_ERROR, (int)ErrorCodeController.TYPE_NONE_SUPPORT);
                callback(devInfo);
                return cameraResponse;
            }
            
            // Without the thumbnail option, only MachineModel.UpdateDB with mode 1 runs and the
            // device is never contacted; the returned response stays the initial 200.
            if (!devInfo.CheckBoxThumbnail)
            {
                MachineModel.UpdateDB(devInfo, 1);
                // 完了
                devInfo.Result =
                    DeviceCtrl.MakeDllRetCode((int) Status.NORMALLY, (int) ErrorCodeUpdate.COMPLETE);
                devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                callback(devInfo);
            }
            else
            {
                // DB保存処理
                string sqlStr = "REPLACE INTO t_machines ( [machine_name] , [machine_model], [machine_mac], [machine_serial], [machine_version], \r\n" +
                                                           "[machine_host], [machine_port], [machine_user], [machine_password], [machine_ssl],[machine_type],[created], [modified])\r\n" +
                                                  "VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}','{12}');";

                // The order follows the column list: ModelName fills both machine_name and
                // machine_model, the IP address is inserted without escaping, the https flag is
                // stored as 1 or 0, and created and modified share the current local time.
                object[] valArray = new object[] { SqlEscape(devInfo.ModelName),
                                                    SqlEscape(devInfo.ModelName),
                                                    ConvertMAC.ToString(devInfo.MacAddr),
                                                    SqlEscape(devInfo.SerialNo),
                                                    SqlEscape(devInfo.Version), 
                                                    devInfo.IpAddress.ToString (),
                                                    SqlEscape(devInfo.HttpPort),
                                                    SqlEscape(devInfo.UserName),
                                                    SqlEscape(devInfo.Password),
                                                    devInfo.Https ? 1 : 0,
                                                    MACHINE_TYPE_RECORDER,
                                                    DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"),
                                                    DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")
                };
                string strMt = string.Format(sqlStr, valArray);

                string strCam = "";
                string strCamDel = "";
                string whereCam = "";
                try
                {
                    // The scheme comes from devInfo.Https, so the certificate callback is
                    // installed only for HTTPS recorders.
                    string url = $"{(devInfo.Https ? "https" : "http")}://{devInfo.IpAddress.ToString()}:{devInfo.HttpPort}";
                    TimeSpan timeStamp = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    var time = Convert.ToInt64(timeStamp.TotalSeconds);
                    string timeStr = time.ToString();
                    
                    // Checked before each network step; on cancellation the result is set to the
                    // canceled code and the method returns without writing to the database.
                    if (IsCanceled(CancelTokenSrc, devInfo))
                    {
                        devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                        devInfo.Result = DeviceCtrl.MakeDllRetCode(STATUS_CANCELED, (int)ErrorCodeUpdate.CANCELED);
                        callback(devInfo);
                        
                        return cameraResponse;
                    }

                    cameraResponse = AccessMachine(url + $"/cgi-bin/start.cgi?TEMP={timeStr}",
                        devInfo.UserName,
                        devInfo.Password);
                    
                    // The expiry recorded by the certificate callback is copied onto the device
                    // for display, looked up by the IP string without port, which matches the
                    // callback's Authority key only on the default HTTPS port.
                    if (SingletonHelper.Instance.ExpireDate != null)
                    {
                        if (SingletonHelper.Instance.ExpireDate.ContainsKey(devInfo.IpAddress.ToString()))
                        {
                            devInfo.CertExpiratDate = SingletonHelper.Instance.ExpireDate[devInfo.IpAddress.ToString()];
                        }
                    }
                    
                    // A failed start.cgi keeps the HTTP or certificate code as the detail of a
                    // FAILED result.
                    if ((int)HttpStatusCode.OK != cameraResponse.code)
                    {
                        SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "レコーダの設定変更", "ログイン失敗", cameraResponse.code.ToString(), "");
                        devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                        devInfo.Result = DeviceCtrl.MakeDllRetCode((int)Status.FAILED, cameraResponse.code);
                        callback(devInfo);
                        return cameraResponse; //FAILD
                    }

                    // Same rule as GetMachineInfo: an empty value, "99" or "100" continues;
                    // anything else ends with 406 and a configuration-failure result.
                    string errNo = Utility.GetErrorNo(cameraResponse.contents, "AS60_ERR");
                    if (!string.IsNullOrEmpty(errNo))
                    {
                        if (string.Compare(errNo, "99") != 0 && string.Compare(errNo, "100") != 0)
                        {
                            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "レコーダの設定変更", "ログイン失敗", "", "");
                            devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                            devInfo.Result = DeviceCtrl.MakeDllRetCode((int)Status.SYSTEM_ERROR, (int)ErrorMessage.CAMERA_FAILDE_CONFIGURATION);
                            callback(devInfo);
                            cameraResponse.code = (int)HttpStatusCode.NotAcceptable;
                            return cameraResponse; //FAILD
                        }
                    }

                    string uid = Utility.GetUID(cameraResponse.contents, "UID=");
                    if (string.IsNullOrEmpty(uid))
                    {
                        // Same login-key derivation as GetMachineInfo: a random number from 0 to
                        // 999998 given to StringLPAD with width 6 and fill '7'.
                        int intKey = NextLoginKey(999999);
                        string strKey = Utility.StringLPAD(intKey.ToString(), 6, '7');
                        string enUser = Utility.Encryption(devInfo.UserName.Trim(), strKey).ToLower();
                        string enPass = Utility.Encryption(devInfo.Password.Trim(), strKey).ToLower();
                        
                        if (IsCanceled(CancelTokenSrc, devInfo))
                        {
                            devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                            devInfo.Result = DeviceCtrl.MakeDllRetCode(STATUS_CANCELED, (int)ErrorCodeUpdate.CANCELED);
                            callback(devInfo);
                            
                            return cameraResponse;
                        }
                        cameraResponse = AccessMachine(url + $"/cgi-bin/ulogin.cgi?USER={enUser}&PASS={enPass}&KEY={strKey}&TEMP={timeStr}", enUser, enPass);
                        if ((int)HttpStatusCode.OK != cameraResponse.code)
                        {
                            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "レコーダの設定変更", "ulogin失敗", cameraResponse.code.ToString(), "");
                            devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                            // A failed login is reported with STATUS_ULOGIN_FAILED so it can be
                            // told apart from the start failure above.
                            devInfo.Result = DeviceCtrl.MakeDllRetCode(STATUS_ULOGIN_FAILED, cameraResponse.code);
                            callback(devInfo);
                            return cameraResponse;
                        }

                        uid = Utility.GetUID(cameraResponse.contents, "UID=");
                        if (string.IsNullOrEmpty(uid))
                        {
                            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "レコーダの設定変更", "ulogin失敗", "", "");
                            devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                            devInfo.Result = DeviceCtrl.MakeDllRetCode((int)Status.FAILD, (int)ErrorMessage.CAMERA_CANT_GET_AUTHENTICATION);
                            callback(devInfo);
                            cameraResponse.code = (int)HttpStatusCode.NotFound;
                            return cameraResponse; //FAILD
                        }
                    }
                    if (IsCanceled(CancelTokenSrc, devInfo))
                    {
                        devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                        devInfo.Result = DeviceCtrl.MakeDllRetCode(STATUS_CANCELED, (int)ErrorCodeUpdate.CANCELED);
                        callback(devInfo);
                        
                        return cameraResponse;
                    }
                    // The hdrinfo body is the source of the camera list parsed below.
                    cameraResponse = AccessMachine(url + $"/cgi-bin/hdrinfo.cgi?UID={uid}&TEMP={timeStr}", devInfo.UserName, devInfo.Password);
                    if ((int)HttpStatusCode.OK != cameraResponse.code)
                    {
                        SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "レコーダの設定変更", "登録機器情報取得失敗", cameraResponse.code.ToString(), "");
                        devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                        devInfo.Result = DeviceCtrl.MakeDllRetCode((int)Status.SYSTEM_ERROR, cameraResponse.code);
                        callback(devInfo);
                        return cameraResponse;
                    }
                    
                    if (IsCanceled(CancelTokenSrc, devInfo))
                    {
                        devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                        devInfo.Result = DeviceCtrl.MakeDllRetCode(STATUS_CANCELED, (int)ErrorCodeUpdate.CANCELED);
                        callback(devInfo);
                        
                        return cameraResponse;
                    }
                    // Logout runs before parsing because only the already-read body is needed; its
                    // result is ignored, and cancellation after hdrinfo returns without logging
                    // out.
                    AccessMachine(url + $"/cgi-bin/logout.cgi?UID={uid}&TEMP={timeStr}", devInfo.UserName, devInfo.Password);

                    try
                    {
                        // The body is split into key/value pairs on "=", giving keys such as
                        // CAM_MODEL_01CH and CAM_ADD_01CH.
                        Dictionary<string, string> dictRet = Utility.ParseToDictionary(cameraResponse.contents, "=");
                        if (dictRet != null)
                        {
                            // Channels 1 to 128 are scanned. PadLeft(2) yields "01CH" to "99CH"
                            // and then "100CH" to "128CH", and the scan stops at the first channel
                            // whose CAM_MODEL key is missing.
                            for (int i = 1; i <= 128; i++)
                            {
                                string strCh = i.ToString().PadLeft(2, '0') + "CH";
                                string sslFlag = "0";

                                string camModel = "";
                                if (dictRet.ContainsKey("CAM_MODEL_" + strCh))
                                {
                                    camModel = dictRet["CAM_MODEL_" + strCh];
                                    // A channel with an empty model, a missing address, port, user
                                    // or password key, or an empty host contributes no row but
                                    // does not stop the scan.
                                    if (!string.IsNullOrEmpty(camModel))
                                    {
                                        if (dictRet.ContainsKey("CAM_ADD_" + strCh) &&
                                            dictRet.ContainsKey("CAM_HPORT_" + strCh) &&
                                            dictRet.ContainsKey("CAM_USER_" + strCh) &&
                                            dictRet.ContainsKey("CAM_PWD_" + strCh))
                                        {
                                            string camera_host = dictRet["CAM_ADD_" + strCh];
                                            string camera_port = dictRet["CAM_HPORT_" + strCh];
                                            string camera_user = dictRet["CAM_USER_" + strCh];
                                            string camera_password = dictRet["CAM_PWD_" + strCh];

                                            if (!string.IsNullOrEmpty(camera_host))
                                            {
                                                //DB保存処理
                                                string sqlStr2 = "REPLACE INTO t_recorders ( [recorder_mac] , [camera_ch], [camera_host], [camera_port], [camera_user], [camera_password], [camera_ssl], [created], [modified])\r\n" +
                                                                "VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}');";
                                                // sslFlag stays "0", so camera_ssl is written as "0"
                                                // for every channel row.
                                                object[] valArray2 = new object[] {ConvertMAC.ToString(devInfo.MacAddr),
                                                                                   i,
                                                                                   SqlEscape(camera_host),
                                                                                   SqlEscape(camera_port),
                                                                                   SqlEscape(camera_user),
                                                                                   SqlEscape(camera_password),
                                                                                   sslFlag,
                                                                                  DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"),
                                                                                  DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")
                                                };
                                                strCam += string.Format(sqlStr2, valArray2);
                                                // Collects each quoted, escaped host followed by a
                                                // comma, e.g. "'hostA','hostB',", for the NOT IN
                                                // list below.
                                                whereCam += $"'{SqlEscape(camera_host)}'" + ",";
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "レコード情報処理の時異常発生", ex.Message, ex.StackTrace, "");
                    }

                    // The delete removes this recorder's rows whose host is no longer reported;
                    // Substring drops the trailing comma. When no host was found, no delete is
                    // issued, so existing rows for the recorder are kept.
                    if (!string.IsNullOrEmpty(whereCam))
                    {
                        strCamDel = string.Format("DELETE FROM t_recorders WHERE recorder_mac = '{0}' and camera_host NOT IN ({1});",
                                                        ConvertMAC.ToString(devInfo.MacAddr),
                                                        whereCam.Substring(0, (whereCam.Length - 1))
                                                        );
                    }

                    // Opens the local database file MNT.db under the application data path with
                    // the configured password.
                    var dBAccess = new DBAccess(Path.Combine(SharedInstance.AppDataPath,"MNT.db"),SingletonHelper.Instance.SqliteDBPassWord);
                    dBAccess.innerDBOpen();
                    dBAccess.innerBeginTransaction();
                    // The machine row, the delete and the camera rows go out as one batch inside
                    // one transaction, so they are all committed or all rolled back together.
                    string sqlMb = strMt + strCamDel + strCam;
                    // Exec returning 0 is taken as success; only then is the batch committed and
                    // the same SQL passed to Utility.WriteDbRestore.
                    if (dBAccess.Exec(sqlMb) == 0)
                    {
                        dBAccess.innerCommit();
                        
                        Utility.WriteDbRestore(sqlMb);
                    }
                    else
                    {
                        SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "レコーダの設定変更", "DB更新失敗", "", "");
                        // On a failed batch the transaction is rolled back and the connection
                        // closed before reporting a database-operation error.
                        dBAccess.innerRollback();
                        dBAccess.innerDBClose();
                        devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                        devInfo.Result = DeviceCtrl.MakeDllRetCode((int)Status.SYSTEM_ERROR, (int)ErrorCodeUpdate.ERR_DB_OPERATION);
                        callback(devInfo);
                        return cameraResponse;
                    }
                    
                    dBAccess.innerDBClose();

                    devInfo.Result =
                        DeviceCtrl.MakeDllRetCode((int) Status.NORMALLY, (int) ErrorCodeUpdate.COMPLETE);
                    devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                    callback(devInfo);
                }
                catch (Exception ex)
                {
                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "レコーダの設定変更異常発生", ex.Message, ex.StackTrace, "");
                    devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                    devInfo.Result = DeviceCtrl.MakeDllRetCode((int)Status.SYSTEM_ERROR, (int)ErrorCodeUpdate.ERR_DB_OPERATION);
                    callback(devInfo);
                }
            }
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "レコーダの設定変更", "完了", "", "");
            return cameraResponse;
        }

        /// <summary>
        /// カメラ情報更新
        /// </summary>
        /// <param name="threadParm"></param>
        public static CameraResponseData UpdateCameraInfo(object[] threadParm)
        {
            // Updates one camera or encoder: reads its settings, optionally turns on alarm
            // notification to this tool's port, registers this machine's address in a notice slot,
            // and then stores the device with MachineModel.UpdateDB mode 0. Each exit sets
            // PHASE_UPDATED and calls the callback once, after one PHASE_UPDATING call.
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "カメラ/エンコーダの設定変更", "開始", "", "");

            TargetDeviceInfo devInfo = (TargetDeviceInfo) threadParm[0];
            DevSettingData devSet = (DevSettingData) threadParm[2];
            DeviceCtrl.DelegateCallbackChangedExecuteState callback =
                (DeviceCtrl.DelegateCallbackChangedExecuteState) threadParm[4];
            CancellationTokenSource CancelTokenSrc = (CancellationTokenSource)threadParm[5];
            devInfo.DeviceState = DevicePhase.PHASE_UPDATING;
            // 通知
            callback(devInfo);
            CameraResponseData cameraResponse = new CameraResponseData((int)HttpStatusCode.OK);
            //通知フラグ
            int notify = (devInfo.CheckBoxNotify) ? 1 : 0;

            string url = $"{(devInfo.Https ?"https":"http")}://{devInfo.IpAddress.ToString()}:{devInfo.HttpPort}";
            // GetNicIPSubString may return an address with a suffix after "/"; when the split
            // gives exactly two parts only the part before the slash is kept, so "x/24" becomes
            // "x".
            string iptos = SingletonHelper.Instance.MainWindow.MainController.MainModel.GetNicIPSubString();
            if (!string.IsNullOrEmpty(iptos))
            {
                string[] IpAry = iptos.Split(new[] { '/' });
                if (IpAry.Length == 2)
                {
                    iptos = IpAry[0];
                }
            }

            try
            {
                TimeSpan timeStamp = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                var time = Convert.ToInt64(timeStamp.TotalSeconds);
                string timeStr = time.ToString();
                
                if (IsCanceled(CancelTokenSrc, devInfo))
                {
                    devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                    devInfo.Result = DeviceCtrl.MakeDllRetCode(STATUS_CANCELED, (int)ErrorCodeUpdate.CANCELED);
                    callback(devInfo);
                    
                    return cameraResponse;
                }
                // 正常
                cameraResponse = AccessMachine(url + $"/cgi-bin/setdata?TEMP={timeStr}", devInfo.UserName, devInfo.Password);
                if (SingletonHelper.Instance.ExpireDate != null)
                {
                    if (SingletonHelper.Instance.ExpireDate.ContainsKey(devInfo.IpAddress.ToString()))
                    {
                        devInfo.CertExpiratDate = SingletonHelper.Instance.ExpireDate[devInfo.IpAddress.ToString()];
                    }
                }
                // 失敗場合
                if ((int)HttpStatusCode.OK != cameraResponse.code)
                {
                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "カメラ/エンコーダの設定変更", "設定値取得失敗", cameraResponse.code.ToString(), "");
                    devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                    devInfo.Result = DeviceCtrl.MakeDllRetCode(STATUS_GET_SETTING_FAILED, cameraResponse.code);
                    callback(devInfo);
                    return cameraResponse; //FAILD
                }

                string Id = "";
                try
                {
                    // The settings body is split on ",", giving keys ORGADD1 to ORGADD8 for the
                    // notice address slots.
                    Dictionary<string, string> dictRet = Utility.ParseToDictionary(cameraResponse.contents, ",");
                    if (dictRet != null)
                    {
                        // Picks the first slot, scanning 1 to 8, whose key exists and whose value
                        // is either empty or already this machine's address; slots holding another
                        // address and slots with no key are skipped. Example: ORGADD1=other,
                        // ORGADD2 empty, ORGADD3=ours selects slot 2.
                        for (int i = 1; i <= 8; i++)
                        {
                            string strId = i.ToString();
                            if (dictRet.ContainsKey("ORGADD" + strId) )
                            {
                                if (!string.IsNullOrEmpty(dictRet["ORGADD" + strId]))
                                {
                                    // 最初に検索したIP設定が利用可能の場合、使用
                                    string checkIp = dictRet["ORGADD" + strId];
                                    if (string.IsNullOrEmpty(checkIp) || !iptos.Equals(checkIp))
                                    {
                                        continue;
                                    }

                                    // The query sets the slot's address plus both on/off flags
                                    // from notify, so with notify 0 the slot is still written,
                                    // with its flags off.
                                    Id = $"notice{strId}_addr={iptos}&notice{strId}_onoff={notify}&notice{strId}_self_onoff={notify}";
                                    break;
                                }
                                else
                                {
                                    Id = $"notice{strId}_addr={iptos}&notice{strId}_onoff={notify}&notice{strId}_self_onoff={notify}";
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "レコード情報処理の時異常発生", ex.Message, ex.StackTrace, "");
                    devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                    devInfo.Result = DeviceCtrl.MakeDllRetCode((int)Status.SYSTEM_ERROR, (int)ErrorCodeUpdate.ERR_DB_OPERATION);
                    callback(devInfo);
                    return cameraResponse;
                }
                
                if (IsCanceled(CancelTokenSrc, devInfo))
                {
                    devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                    devInfo.Result = DeviceCtrl.MakeDllRetCode(STATUS_CANCELED, (int)ErrorCodeUpdate.CANCELED);
                    callback(devInfo);
                    
                    return cameraResponse;
                }
                // Notice_Alarm
                if (notify == 1)
                {
                    // Port used when the basic settings have no tool_port; it is sent as pana_port
                    // so the device sends alarms to that port.
                    string toolPort = "1818";
                    if (SingletonHelper.Instance.CurrentBasicSetting != null &&
                        !string.IsNullOrEmpty(SingletonHelper.Instance.CurrentBasicSetting.tool_port))
                    {
                        toolPort = SingletonHelper.Instance.CurrentBasicSetting.tool_port;
                    }

                    cameraResponse = AccessMachine(url + "/cgi-bin/pana_alm?" +
                                                   $"pana_alm={notify}&pana_almext={notify}&pana_port={toolPort}", devInfo.UserName, devInfo.Password);
                }
                else
                {
                    // With notification off no alarm call is made, and a synthetic 200 lets the
                    // status check below pass.
                    cameraResponse = new CameraResponseData((int)HttpStatusCode.OK);
                }

                // A failed alarm call is reported with STATUS_NOTICE_ON_FAILED.
                if ((int)HttpStatusCode.OK != cameraResponse.code)
                {
                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "カメラ/エンコーダの設定変更", "通知ON失敗", cameraResponse.code.ToString(), "");
                    devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                    devInfo.Result = DeviceCtrl.MakeDllRetCode(STATUS_NOTICE_ON_FAILED, cameraResponse.code);
                    callback(devInfo);
                    return cameraResponse; //FAILD
                }

                // A chosen slot is written through reg_addr, and a non-200 reply there is reported
                // with STATUS_NOTICE_ADDR_FAILED.
                if (!string.IsNullOrEmpty(Id))
                {
                    if (IsCanceled(CancelTokenSrc, devInfo))
                    {
                        devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                        devInfo.Result = DeviceCtrl.MakeDllRetCode(STATUS_CANCELED, (int)ErrorCodeUpdate.CANCELED);
                        callback(devInfo);
                        
                        return cameraResponse;
                    }

                    cameraResponse = AccessMachine(url + $"/cgi-bin/reg_addr?{Id}", devInfo.UserName, devInfo.Password);
                    if ((int)HttpStatusCode.OK != cameraResponse.code)
                    {
                        SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "カメラ/エンコーダの設定変更", "通知先設定失敗", cameraResponse.code.ToString(), "");
                        devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                        devInfo.Result = DeviceCtrl.MakeDllRetCode(STATUS_NOTICE_ADDR_FAILED, cameraResponse.code);
                        callback(devInfo);
                        return cameraResponse; 
                    }
                }
                else
                {
                    // No free or matching slot is an error only when notification is on; with it
                    // off the update continues to the database write. The detail code passed here
                    // is that of the last response, normally the 200 from the alarm call.
                    if (notify == 1)
                    {
                        SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "カメラ/エンコーダの設定変更", "通知先設定失敗", "通知ON＆未発見", "");
                        
                        devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                        devInfo.Result = DeviceCtrl.MakeDllRetCode(STATUS_NOTICE_ADDR_FAILED, cameraResponse.code);
                        callback(devInfo);
                        return cameraResponse; 
                    }
                }

                // The device is stored only after every device-side step succeeded.
                MachineModel.UpdateDB(devInfo, 0);
                
                devInfo.Result = DeviceCtrl.MakeDllRetCode((int)Status.NORMALLY, (int)ErrorCodeUpdate.COMPLETE);
                devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                callback(devInfo);
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "カメラ/エンコーダの設定変更異常発生", ex.Message, ex.StackTrace, "");
                devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                devInfo.Result = DeviceCtrl.MakeDllRetCode((int)Status.SYSTEM_ERROR, (int)ErrorCodeUpdate.ERR_DB_OPERATION);
                callback(devInfo);
            }
            finally
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "カメラ/エンコーダの設定変更", "完了", "", "");
            }
            // The returned response is the last device reply, or the synthetic 200 when the alarm
            // call was skipped and no slot was written.
            return cameraResponse;
        }


        /// <summary>
        /// Returns true only when the device's settings show alarm notification enabled for this
        /// tool's port and some notice slot holds this machine's address with its alarm flag on;
        /// every failure, including a non-200 reply, yields false.
        /// </summary>
        public static bool GetNoticeAlarmOnOff(bool https,string host, string port, string user, string pass)
        {
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "通知設定ON/OFF取得", "開始", "", "");
            bool ret = false;
            string url = $"{(https ? "https" : "http")}://{host}:{port}";
            string iptos = SingletonHelper.Instance.MainWindow.MainController.MainModel.GetNicIPSubString();
            if (!string.IsNullOrEmpty(iptos))
            {
                string[] IpAry = iptos.Split(new[] { '/' });
                if (IpAry.Length == 2)
                {
                    iptos = IpAry[0];
                }
            }
            try
            {
                TimeSpan timeStamp = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                var time = Convert.ToInt64(timeStamp.TotalSeconds);
                var timeStr = time.ToString();
                // Same settings request as UpdateCameraInfo; a non-200 code returns false without
                // logging the code.
                CameraResponseData cameraResponse = AccessMachine(url + $"/cgi-bin/setdata?TEMP={timeStr}", user, pass);
                if ((int)HttpStatusCode.OK != cameraResponse.code)
                {
                    return ret; 
                }

                bool orgFlag = false;
                bool orgAlmFlag = false;

                try
                {
                    Dictionary<string, string> dictRet = Utility.ParseToDictionary(cameraResponse.contents, ",");
                    if (dictRet != null)
                    {
                        string toolPort = "1818";
                        if (SingletonHelper.Instance.CurrentBasicSetting != null &&
                            !string.IsNullOrEmpty(SingletonHelper.Instance.CurrentBasicSetting.tool_port))
                        {
                            toolPort = SingletonHelper.Instance.CurrentBasicSetting.tool_port;
                        }

                        // orgFlag needs ORGUSE equal to "1" and ORGPORT equal to the configured
                        // tool port, or the default when none is configured.
                        if (dictRet.ContainsKey("ORGUSE") &&
                            dictRet.ContainsKey("ORGPORT") &&
                            !string.IsNullOrEmpty(dictRet["ORGUSE"]) &&
                            !string.IsNullOrEmpty(dictRet["ORGPORT"]) &&
                            dictRet["ORGUSE"].Equals("1") &&
                            dictRet["ORGPORT"].Equals(toolPort))
                        {
                            orgFlag = true;
                        }

                        // Slots 1 to 8 are scanned in order and the first slot holding this
                        // machine's address with ORGALM "1" sets orgAlmFlag. A slot with the
                        // address and ORGALM "0" does not end the scan, so a later slot can still
                        // match.
                        for (int i = 1; i <= 8; i++)
                        {
                            string strId = i.ToString();
                            if (dictRet.ContainsKey("ORGADD" + strId))
                            {
                                if (!string.IsNullOrEmpty(dictRet["ORGADD" + strId]))
                                {
                                    // 最初に検索したIP設定が利用可能の場合、使用
                                    string checkIp = dictRet["ORGADD" + strId];
                                    // The indexer throws KeyNotFoundException when ORGALMn is
                                    // missing for a non-empty ORGADDn, and the inner catch turns
                                    // that into false.
                                    string checkTf = dictRet["ORGALM" + strId];
                                    if (!string.IsNullOrEmpty(checkIp) && !string.IsNullOrEmpty(checkTf) &&
                                        iptos.Equals(checkIp) && checkTf.Equals("1"))
                                    {
                                        orgAlmFlag = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    return ret; 
                }

                // Both conditions must hold; a matching slot with the wrong port, or the right
                // port with no matching slot, gives false.
                if (orgAlmFlag && orgFlag)
                {
                    ret = true;
                }
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "通知設定ON/OFF取得", ex.Message, ex.StackTrace, "");
            }
            finally
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "",MethodBase.GetCurrentMethod().Name, "通知設定ON/OFF取得","完了","","");
            }
            return ret; 
        }
        

        /// <summary>
        /// キャンセルされてるかどうかをチェック
        /// </summary>
        /// <param name="cancelTokenSrc">キャンセルトークンソース</param>
        /// <param name="devInfo">端末情報</param>
        /// <returns>true:キャンセルされている false:キャンセルされていない</returns>
        public static bool IsCanceled(CancellationTokenSource cancelTokenSrc, TargetDeviceInfo devInfo)
        {
            bool cancelFlg = false;
            if (cancelTokenSrc != null)
            {
                if (cancelTokenSrc.Token.IsCancellationRequested)
                {
                    cancelFlg = true;
                }
            }

            if (devInfo.CancelTokenSrc != null)
            {
                if (devInfo.CancelTokenSrc.Token.IsCancellationRequested)
                {
                    cancelFlg = true;
                }
            }

            if (cancelFlg)
            {
                devInfo.DeviceState = DevicePhase.PHASE_UPDATED;
                devInfo.Result = DeviceCtrl.MakeDllRetCode(STATUS_CANCELED, (int)ErrorCodeUpdate.CANCELED);
            }

            return cancelFlg;
        }

        /// <summary>
        /// アンダーラインからハイフンに変換
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ReplaceUnderline(string str)
        {
            str = str.Replace("\"tool_id\"","\"tool-id\"");
            str = str.Replace("\"tool_pass_new\"","\"tool-pass-new\"");
            str = str.Replace("\"tool_pass_reset\"","\"tool-pass-reset\"");
            str = str.Replace("\"tool_pass\"","\"tool-pass\"");
            str = str.Replace("\"tool_name\"","\"tool-name\"");
            
            str = str.Replace("\"error_code\"","\"error-code\"");
            
            str = str.Replace("\"thumbnail_host\"","\"thumbnail-host\"");
            str = str.Replace("\"thumbnail_port\"","\"thumbnail-port\"");
            return str;
        }

        /// <summary>
        /// ハイフンからアンダーラインに戻す
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ReplaceHyphen(string str)
        {
            str = str.Replace("\"tool-id\"","\"tool_id\"");
            str = str.Replace("\"tool-pass\"","\"tool_pass\"");
            str = str.Replace("\"tool-name\"","\"tool_name\"");
            
            str = str.Replace("\"error-code\"","\"error_code\"");
            
            str = str.Replace("\"thumbnail-host\"","\"thumbnail_host\"");
            str = str.Replace("\"thumbnail-port\"","\"thumbnail_port\"");
            
            str = str.Replace("\"link-jp\"", "\"link_jp\"");
            str = str.Replace("\"link-en\"", "\"link_en\"");
            str = str.Replace("\"changing-server\"", "\"changing_server\"");
            return str;
        }

        /// <summary>
        /// SQL文字列リテラル用のエスケープ
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlEscape(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// ログインキー用の乱数取得
        /// </summary>
        /// <param name="maxValue">上限（含まない）</param>
        /// <returns></returns>
        private static int NextLoginKey(int maxValue)
        {
            byte[] buffer = new byte[4];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(buffer);
            }
            return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)maxValue);
        }
    }
}
