namespace GaldaLor.Ontapi.Filer.Perf {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Validate;
    
    /// <summary>
    /// Carries no members; only success or failure is reported.
    /// </summary>
    [XmlRoot("results")]
    public class PerfObjectGetInstancesIterEndResult : ApiResult
 {
    }
}
