using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.IO;
using System.Xml.Linq;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class CredentialBrokerPropertiesConstruct
    {
        #region Properties

        [DataMember] public string CredentialBrokerHost { get; set; } = string.Empty;
        [DataMember] public int CredentialBrokerPort { get; set; } = 9712;

        #endregion

        #region Methods

        /// <summary>
        /// Reads the broker's host and port from the given settings file in Folder, when it is there;
        /// without one the broker is the given local address on the default port.
        /// </summary>
        public void Load(string Folder, string Filename, string LocalIPAddress)
        {
            CredentialBrokerHost = LocalIPAddress;

            string thePath = Path.Combine(Folder, Filename);
            if (!File.Exists(thePath))
                return;

            XElement theRoot = XElement.Load(thePath);
            CredentialBrokerHost = (string)theRoot.Element("CredentialBrokerHost") ?? CredentialBrokerHost;
            CredentialBrokerPort = (int?)theRoot.Element("CredentialBrokerPort") ?? CredentialBrokerPort;
        }

        #endregion
    }
}
