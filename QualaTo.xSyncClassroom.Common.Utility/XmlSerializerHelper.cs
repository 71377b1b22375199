/*
 * Caches one XmlSerializer per type in a static dictionary, creating it on the first request for
 * that type and returning the same instance afterwards.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    public class XmlSerializerHelper
    {
        private static Dictionary<Type, XmlSerializer> XmlSerializerList = new Dictionary<Type, XmlSerializer>();

        public static XmlSerializer GetXmlSerializer<T>()
        {
            if (!XmlSerializerList.ContainsKey(typeof(T)))
            {
                XmlSerializerList[typeof(T)] = new XmlSerializer(typeof(T));
            }

            return XmlSerializerList[typeof(T)];
        }
    }
}
