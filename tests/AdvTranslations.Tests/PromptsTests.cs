/*
 * Tests that PromptsData survives a round trip through an XML file, and tests three Translations
 * behaviours: finding a bare resource name beside the assembly, loading a file on first
 * ReadPrompt, and falling back to a default. Each test writes its file under a Guid-based name, so
 * tests never read another test's prompts.
 */
using System;
using System.IO;
using Xunit;

namespace Advance.AdvTranslations.Tests
{
    public class PromptsDataTests
    {
        [Fact]
        public void SerializeThenDeserializeKeepsPrompts()
        {
            string strFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            PromptsData pd = new PromptsData();
            // The value holds XML special characters and a non-ASCII letter, so the check covers
            // escaping and encoding as well as plain text.
            pd.Prompts.Add(new Prompt { Id = "a", Value = "x < y & zé" });
            pd.Prompts.Add(new Prompt { Id = "b", Value = "Bye" });
            pd.Serialize(strFile);

            PromptsData read = new PromptsData();
            read.Deserialize(strFile);
            Assert.Equal(new[] { "a", "b" }, read.Prompts.ConvertAll(p => p.Id));
            Assert.Equal(new[] { "x < y & zé", "Bye" }, read.Prompts.ConvertAll(p => p.Value));

            // The assertion below checks that deserializing a missing file leaves the two prompts
            // already loaded in place.
            read.Deserialize(strFile + ".missing");
            Assert.Equal(2, read.Prompts.Count);
        }
    }

    public class TranslationsTests
    {
        /// <summary>
        /// Returns the full path written; the prompt value embeds the name, so a test can tell that
        /// it read its own file.
        /// </summary>
        static string WritePrompts(string strDir, string strName)
        {
            string strFile = Path.Combine(strDir, strName + ".xml");
            PromptsData pd = new PromptsData();
            pd.Prompts.Add(new Prompt { Id = "hello", Value = "Hello " + strName });
            pd.Serialize(strFile);
            return strFile;
        }

        [Fact]
        public void AddResourceFindsBareNameBesideAssembly()
        {
            string strName = "reg" + Guid.NewGuid().ToString("N");
            WritePrompts(Path.GetDirectoryName(typeof(Translations).Assembly.Location), strName);

            // The prompts file sits beside the assembly, not in the temp folder, so a lookup
            // relative to the working directory would not find it.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Assert.True(Translations.AddResource(strName));
            Assert.True(Translations.ReadPrompt(strName, "hello", out string strPrompt));
            Assert.Equal("Hello " + strName, strPrompt);
            // The same name given with its .xml extension is accepted as well.
            Assert.True(Translations.AddResource(strName + ".xml"));
        }

        [Fact]
        public void ReadPromptLoadsFileOnFirstUse()
        {
            string strName = "look" + Guid.NewGuid().ToString("N");
            string strFile = WritePrompts(Path.GetTempPath(), strName);

            Assert.True(Translations.ReadPrompt(strFile, "hello", out string strPrompt));
            Assert.Equal("Hello " + strName, strPrompt);
            Assert.False(Translations.ReadPrompt(strFile, "absent", out strPrompt));
            // A path with no file behind it makes ReadPrompt return false.
            Assert.False(Translations.ReadPrompt(strFile + ".none.xml", "hello", out strPrompt));
        }

        [Fact]
        public void ReadPromptWithDefaultFallsBack()
        {
            string strName = "def" + Guid.NewGuid().ToString("N");
            string strFile = WritePrompts(Path.GetTempPath(), strName);

            Translations.ReadPrompt(strFile, "hello", "dflt", out string strPrompt);
            Assert.Equal("Hello " + strName, strPrompt);
            Translations.ReadPrompt(strFile, "absent", "dflt", out strPrompt);
            Assert.Equal("dflt", strPrompt);
        }
    }
}
