namespace GaldaLor.Ontapi.Filer.Perf {
    using System.Xml.Serialization;
    
    /// <summary>
    /// Takes no parameters and lists every performance object.
    /// </summary>
    [XmlRoot("perf-object-list-info")]
    public class PerfObjectListInfo : NaApi<PerfObjectListInfoResult>
 {
    }
}
