namespace GaldaLor.Ontapi.Filer.Perf {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Validate;
    
    /// <summary>
    /// Lists the instance names of a performance object in one call.
    /// </summary>
    [XmlRoot("perf-object-instance-list-info")]
    public class PerfObjectInstanceListInfo : NaApi<PerfObjectInstanceListInfoResult>
 {
        
        private string ObjectnameField;
        
        [Required()]
        [XmlElement("objectname")]
        public string Objectname
 {
            get {
                return this.ObjectnameField;
            }
            set {
                this.ObjectnameField = value;
            }
        }
    }
}
