/*
 * Holds the outcome of a server certificate check: the certificate and its chain, which only the
 * two setter methods can assign, next to three flags and a reason code that any caller can set;
 * nothing here computes them.
 */
using System.Security.Cryptography.X509Certificates;

namespace Lorvolin.Bus.AdminConsole.AcProtocol
{
    /// <summary>
    /// サーバー証明書検証結果
    /// </summary>
    public class CertValidationData
    {
        /// <summary>サーバー証明書</summary>
        public X509Certificate ServerCertificate { get; private set; }

        /// <summary>証明書チェーン</summary>
        public X509Chain RootChain { get; private set; }

        /// <summary>信頼された証明機関</summary>
        public bool bTrustedChain { get; set; }

        /// <summary>証明書が破棄されていない</summary>
        public bool bNotRevoded { get; set; }

        /// <summary>有効期限内</summary>
        public bool bValidTime { get; set; }

        /// <summary>理由コード (0：正常)</summary>
        public int Result { get; set; }

        /// <summary>
        /// Keeps the reference as given, without checking for null.
        /// </summary>
        public void SetServerData(X509Certificate certificate)
        {
            ServerCertificate = certificate;
        }

        public void SetRootData(X509Chain chain)
        {
            RootChain = chain;
        }
    }
}
