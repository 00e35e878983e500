namespace GaldaLor.Ontapi.Filer.Perf {
    using System.Xml.Serialization;
    
    /// <summary>
    /// Carries no members, so it serializes as an empty "instance" element.
    /// </summary>
    [XmlRoot("instance")]
    public class Instance : NaSerializable
 {
    }
}
