using RestSharp;
using System;

namespace Activation
{
    /// <summary>
    /// アクティベーション接続設定クラス
    /// </summary>
    public sealed class ActivationClient : IDisposable
    {
        /// <summary>
        /// The debugger never lists this field, so the target address stays out of watch windows;
        /// the same holds for the two keys below.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string postUrl;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string activationKey;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string secretKey;
        /// <summary>
        /// Starts false and is set only by Dispose(bool); once true, further Dispose calls change
        /// nothing.
        /// </summary>
        private bool disposed;

        /// <summary>
        ///  新しく初期化された ActivationClient クラスのインスタンス。
        /// </summary>
        public ActivationClient() => disposed = false;

        /// <summary>
        ///  送信先 URL 値。
        /// </summary>
        public string PostURL
        {
            get => postUrl;
            set => postUrl = value;
        }

        /// <summary>
        ///  アクティベーション キー 値。
        /// </summary>
        public string ActivationKey
        {
            // Stored as given with no check; null or empty values are accepted here.
            get => activationKey;
            set => activationKey = value;
        }

        /// <summary>
        ///  シークレット キー 値。
        /// </summary>
        public string SecretKey
        {
            get => secretKey;
            set => secretKey = value;
        }

        /// <summary>
        ///  このオブジェクトによって使用されているリソースを解放します。
        /// </summary>
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }

        /// <summary>
        /// このオブジェクトによって使用されているアンマネージ リソースを解放し、オプションでマネージ リソースも解放します。
        /// </summary>
        protected void Dispose(bool disposing) { if (disposed) return; disposed = true; }
    }
}
