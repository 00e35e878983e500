namespace GaldaLor.Ontapi.Filer.Perf {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Carries no members, so it serializes as an empty "counter" element.
    /// </summary>
    [XmlRoot("counter")]
    public class Counter : NaSerializable
 {
    }
}
