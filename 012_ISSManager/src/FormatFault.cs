using System.Runtime.Serialization;

namespace ISSManager
{
    /// <summary>
    /// Class that handles Fault Format.
    /// </summary>
    [DataContractAttribute()]
    public class FormatFault
    {
        /// <summary>
        /// This is serialized under the property name AdditionalDetails. Null is allowed and is
        /// sent as a nil element.
        /// </summary>
        string additionalDetails;
        /// <summary>
        ///  Additional Details of the custom fault.
        /// </summary>
        [DataMemberAttribute()]
        public string AdditionalDetails
        {
            get
            {
                return this.additionalDetails;
            }
            set
            {
                this.additionalDetails = value;
            }
        }
    }
}
