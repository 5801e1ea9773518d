using System;
using System.Threading.Tasks;

namespace MCnet {
    /// <summary>
    /// A way of reaching Media Center (MCnet.COM.MCCom reaches it through COM).
    /// </summary>
    public abstract class MC {
        public abstract bool ComEnabled { get; }

        /// <summary>
        /// True once a Connect or ConnectAsync has succeeded.
        /// </summary>
        public bool HasConnected { get; protected set; }

        protected abstract Version GetVersion();

        public abstract bool Connect();

        public abstract Task<bool> ConnectAsync();
    }
}
