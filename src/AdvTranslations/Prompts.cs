/*
 * Loads prompt strings from XML files into a static cache and looks them up by file name and id.
 * PromptsData reads and writes a list of Id/Value pairs with XmlSerializer and swallows any I/O or
 * format error, so a failed load leaves the list empty. AddResource finds the file, deserializes
 * it once and stores an id-to-value dictionary under the file name without ".xml". ReadPrompt
 * loads the file on its first miss and can fall back to a default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Advance.AdvTranslations
{
    public class Prompt
    {
        public Prompt()
        {
            Value = "";
            Id = "";
        }

        public string Id { get; set; }
        
        public string Value { get; set; }
    }

    public class PromptsData
    {
        public PromptsData()
        {
            Prompts = new List<Prompt>();
        }

        public List<Prompt> Prompts { get; set; }

        public void SetFrom(PromptsData pd)
        {
            // Takes over pd's list reference rather than copying its entries.
            Prompts = pd.Prompts;
        }

        public virtual void Serialize(string fileName)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(File.Create(fileName)))
                {
                    // GetType() makes a derived class serialize as its own runtime type.
                    XmlSerializer serializer = new XmlSerializer(GetType());
                    serializer.Serialize(sw, this);
                    sw.Flush();
                }
            }
            catch (Exception)
            {
            }
        }


        public virtual void Deserialize(string fileName)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(GetType());
                using (StreamReader sr = new StreamReader(fileName))
                {
                    // If reading or deserializing throws, SetFrom is skipped and Prompts keeps its
                    // previous contents.
                    SetFrom((PromptsData)serializer.Deserialize(sr));
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public static class Translations
    {
        static Dictionary<string, Dictionary<string, string>> m_PromptsDictionary = new Dictionary<string, Dictionary<string, string>>();

        public static bool AddResource(string strXml)
        {
            string strPath = "";

            // For example, "en" becomes "en.xml" and is tried relative to the current directory
            // first, then beside the executing assembly.
            if(!strXml.EndsWith(".xml"))
                strXml += ".xml";

            if (File.Exists(strXml))
                strPath = strXml;
            else
            {
                string strDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) ?? "";
                string strTmpPath = Path.Combine(strDir, strXml);
                if (File.Exists(strTmpPath))
                    strPath = strTmpPath;
                else
                {
                    strTmpPath = Path.Combine(strDir, strXml);
                    if (File.Exists(strTmpPath))
                        strPath = strTmpPath;
                }
            }

            // If no candidate exists, strPath stays "", so the key is "" and the failed load
            // caches an empty dictionary under it.
            string strKey = Path.GetFileName(strPath).Replace(".xml","");

            // A name already cached is never reloaded, so later changes to its file are not picked
            // up.
            if (!m_PromptsDictionary.ContainsKey(strKey))
            {
                PromptsData pd = new PromptsData();
                pd.Deserialize(strPath);
                Dictionary<string, string> dict = new Dictionary<string, string>();
                foreach(var prompt in pd.Prompts)
                {
                    // Dictionary.Add throws on a duplicate Id, and that exception leaves
                    // AddResource.
                    dict.Add(prompt.Id, prompt.Value);
                }

                m_PromptsDictionary.Add(strKey, dict);
            }

            // Returns true whether or not a file was found.
            return true;
        }

        public static bool ReadPrompt(string xmlName,string id, out string prompt)
        {
            prompt = "";
            Dictionary<string, string> dict;

            // Derives the key the same way AddResource does, so "en" and "dir/en.xml" both map to
            // "en".
            string strKey = Path.GetFileName(xmlName).Replace(".xml", "");

            if(m_PromptsDictionary.TryGetValue(strKey, out dict))
            {
                // On a miss TryGetValue sets prompt to null, overwriting the "" assigned above.
                if (dict.TryGetValue(id, out prompt))
                {
                    return true;
                }
            }
            else
            {
                // not loaded yet: load the file and look again
                AddResource(xmlName);

                if (m_PromptsDictionary.TryGetValue(strKey, out dict))
                {
                    if (dict.TryGetValue(id, out prompt))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public static void ReadPrompt(string xmlName, string id, string defaultPrompt, out string prompt)
        {
            // Replaces the null or empty miss result with the caller's default.
            if (!ReadPrompt(xmlName, id, out prompt))
                prompt = defaultPrompt;
        }

    }

}
