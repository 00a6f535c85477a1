/*
 * Extends the base server properties with SSL certificate lookup settings, an API switch,
 * completion-state and version settings, and two lists of constants.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;

namespace BelveNex.Constructs.v11
{
    [DataContract]
    public class ServerPropertiesConstruct : ServerPropertiesBaseConstruct
    {
        #region Properties

        [DataMember] public bool UseSSL { get; set; }
        /// <summary>
        /// The defaults look in the local machine's personal (My) store by subject name; these
        /// three values and CertSearchValue have the types that X509Store and
        /// X509Certificate2Collection.Find take.
        /// </summary>
        [DataMember] public StoreLocation CertStoreLocation { get; set; } = StoreLocation.LocalMachine;
        [DataMember] public StoreName CertStoreName { get; set; } = StoreName.My;
        [DataMember] public X509FindType CertSearchType { get; set; } = X509FindType.FindBySubjectName;
        [DataMember] public string CertSearchValue { get; set; } = string.Empty;
        [DataMember] public bool EnableAPI { get; set; }
        [DataMember] public bool UseLowestCompletionState { get; set; }
        [DataMember] public int LowestCompletionState { get; set; }
        [DataMember] public int VersionBehavior { get; set; }
        [DataMember] public int VersionTrimValue { get; set; }
        /// <summary>
        /// Both lists start empty rather than null when the object is built through its
        /// constructor.
        /// </summary>
        [DataMember] public List<ConstantConstruct> Constants { get; set; } = new();
        [DataMember] public List<ConstantConstruct> SqlConnectionConstants { get; set; } = new();

        #endregion
    }
}
