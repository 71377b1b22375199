/*
 * Checks how XmlSerializer maps the attributes of an MSG element onto the nested MSG settings
 * class; each test reads its XML from a string.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Dorlaren.xSyncManager.Settings;
using Xunit;

namespace Tests
{
    public class ManagerSettingsTests
    {
        private static LocalesRoot.Special.MSGs.MSG Read(string xml)
        {
            var serializer = new XmlSerializer(typeof(LocalesRoot.Special.MSGs.MSG));
            return (LocalesRoot.Special.MSGs.MSG)serializer.Deserialize(new StringReader(xml));
        }

        [Fact]
        public void Msg_IsReadFromAttributes()
        {
            var msg = Read("<MSG index=\"3\" LID=\"1041\" LName=\"Japanese\" ProductID=\"7\" />");

            Assert.Equal(3, msg.index);
            Assert.Equal(1041, msg.LID);
            Assert.Equal("Japanese", msg.LName);
            Assert.Equal(7, msg.ProductID);
        }

        [Fact]
        public void Msg_RefusesANonNumericIndex()
        {
            // "x" cannot be converted to the numeric type of index, and XmlSerializer wraps that
            // conversion error in an InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => Read("<MSG index=\"x\" />"));
        }
    }
}
