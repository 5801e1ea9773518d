/*
 * Supplies the COM-backed variant: it reports COM as enabled, builds a Version from the
 * connector's automation instance, and connects through MCComConnector, recording success in
 * HasConnected.
 */
using System;
using System.Threading.Tasks;

namespace MCnet.COM {
    public class MCCom : MC {
        public override bool ComEnabled {
            get { return true; }
        }

        protected override Version GetVersion() {
            int major = MCComConnector.Instance.GetVersion().Major;
            int minor = MCComConnector.Instance.GetVersion().Minor;
            int build = MCComConnector.Instance.GetVersion().Build;
            return new Version(major, minor, build);
        }

        public override bool Connect() {
            if (MCComConnector.Connect()) {
                HasConnected = true;
            }

            return HasConnected;
        }

        /// <summary>
        /// Runs the blocking connect on a pool thread, so the caller isn't held while an attach or
        /// launch waits, for up to ConnectionTimeout.
        /// </summary>
        public override async Task<bool> ConnectAsync() {
            if (await Task.Run(() => MCComConnector.Connect())) {
                HasConnected = true;
            }

            return HasConnected;
        }
    }
}
