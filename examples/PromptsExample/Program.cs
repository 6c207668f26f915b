/*
 * Writes two prompts to an XML file in the temp folder, then reads them back through Translations.
 * It shows both ReadPrompt forms: one that reports success through its return value, and one that
 * takes a default text.
 */
using System;
using System.IO;

namespace Advance.AdvTranslations.Example
{
    public static class Program
    {
        public static void Main()
        {
            string strFile = Path.Combine(Path.GetTempPath(), "ExamplePrompts.xml");
            PromptsData pd = new PromptsData();
            pd.Prompts.Add(new Prompt { Id = "Welcome", Value = "Welcome!" });
            pd.Prompts.Add(new Prompt { Id = "Goodbye", Value = "Goodbye." });
            pd.Serialize(strFile);

            string strPrompt;
            if (Translations.ReadPrompt(strFile, "Welcome", out strPrompt))
                Console.WriteLine(strPrompt);
            Translations.ReadPrompt(strFile, "Goodbye", "(no goodbye)", out strPrompt);
            Console.WriteLine(strPrompt);
            // "Help" is not in the file, so the default text is what gets printed.
            Translations.ReadPrompt(strFile, "Help", "(no help prompt)", out strPrompt);
            Console.WriteLine(strPrompt);
        }
    }
}
