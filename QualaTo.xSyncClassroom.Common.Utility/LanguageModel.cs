/*
 * XML-serializable string table made of named sets of key/value items, plus a file version and a
 * display name. After deserialization the lookup dictionary is empty; InitializeDictionary must be
 * called before GetString returns anything.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    [Serializable]
    public class LanguageModel
    {
        [XmlElement]
        public string FileVersion { get; set; }

        [XmlElement]
        public string LanguageName { get; set; }

        /// <summary>
        /// Not written to XML; Language fills it with the source file name after loading.
        /// </summary>
        [XmlIgnore]
        public string TempFileName { get; set; }

        [XmlElement(typeof(LanguageModelSet))]
        public List<LanguageModelSet> Resources { get; set; }

        /// <summary>
        /// Private, so XmlSerializer neither writes nor reads it.
        /// </summary>
        private Dictionary<string, string> dic = new Dictionary<string, string>();

        public LanguageModel()
        {
            Resources = new List<LanguageModelSet>();
        }

        public override string ToString()
        {
            return LanguageName;
        }

        public void InitializeDictionary()
        {
            dic.Clear();
            foreach (LanguageModelSet resSet in Resources)
            {
                foreach (LanguageModelItem resource in resSet.Resource)
                {
                    // Keys are flattened across all sets, so a key repeated in a later set or item
                    // overwrites the earlier value; a null key throws.
                    dic[resource.Key] = resource.Value;
                }
            }
        }

        public string GetString(string key)
        {
            // Returns null both for an unknown key and before InitializeDictionary has run; a null
            // key throws.
            if (!dic.ContainsKey(key))
            {
                return null;
            }

            return dic[key];
        }
    }

    [Serializable]
    public class LanguageModelSet
    {
        [XmlAttribute("Name")]
        public string Name { get; set; }

        [XmlElement(typeof(LanguageModelItem))]
        public List<LanguageModelItem> Resource { get; set; }

        public LanguageModelSet()
        {
            Resource = new List<LanguageModelItem>();
        }

        public LanguageModelSet(string name)
            : this()
        {
            Name = name;
        }
    }

    [Serializable]
    public class LanguageModelItem
    {
        [XmlAttribute("Key")]
        public string Key { get; set; }

        [XmlAttribute("Value")]
        public string Value { get; set; }

        public LanguageModelItem()
        {
        }

        public LanguageModelItem(string key, string value)
            : this()
        {
            Key = key;
            Value = value;
        }
    }
}
