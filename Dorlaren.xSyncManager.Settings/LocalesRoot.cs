/*
 * Declares nested classes for XmlSerializer to map onto XML whose root element is named Locales.
 * Only the innermost class, MSG, holds data, and it keeps all four of its values in XML
 * attributes.
 */
using System;
using System.Xml.Serialization;

namespace Dorlaren.xSyncManager.Settings
{
    [Serializable()]
    [XmlRoot("Locales"), XmlInclude(typeof(LocalesRoot))]
    public class LocalesRoot
    {
        [Serializable()]
        [XmlRoot("Special"), XmlInclude(typeof(MSGs))]
        public class Special
        {
            [Serializable()]
            [XmlRoot("MSGs"), XmlInclude(typeof(MSG))]
            public class MSGs
            {
                [Serializable()]
                [XmlRoot("MSG"), XmlInclude(typeof(MSG))]
                public class MSG
                {
                    /// <summary>
                    /// XmlSerializer parses index, LID and ProductID as integers, so a non-numeric
                    /// attribute value makes deserialization fail.
                    /// </summary>
                    [XmlAttribute("index")]
                    public int index { get; set; }
                    [XmlAttribute("LID")]
                    public int LID { get; set; }
                    [XmlAttribute("LName")]
                    public string LName { get; set; }
                    [XmlAttribute("ProductID")]
                    public int ProductID { get; set; }

                    /// <summary>
                    /// XmlSerializer needs a public parameterless constructor to create MSG
                    /// instances while reading XML.
                    /// </summary>
                    public MSG()
                    {
                    }
                }
            }

        }
    }
}
