using System;
using System.IO;
using System.Reflection;

namespace Tests
{
    /// <summary>
    /// The tests run in their own run folder (tests/bin) beside the parts, as the program runs in bin/:
    /// paths such as .\pos.ini are taken from there.
    /// </summary>
    static class RunFolder
    {
        public static void Enter()
        {
            // the runner's domain base has no closing '/', unlike the program's: paths are joined to it as in bin/
            var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
            if (!setup.ApplicationBase.EndsWith("/"))
            {
                setup.ApplicationBase += "/";
            }
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        /// <summary>Writes one pos.ini key with the program's own ini read/write (native kernel32 stand-in).</summary>
        public static void SetIni(string section, string key, string value)
        {
            Enter();
            string[] lines = File.Exists("pos.ini") ? File.ReadAllLines("pos.ini") : new string[0];
            var result = new System.Collections.Generic.List<string>();
            bool inSection = false, done = false;
            foreach (string line in lines)
            {
                if (line.StartsWith("["))
                {
                    if (inSection && !done) { result.Add(key + "=" + value); done = true; }
                    inSection = line.Trim() == "[" + section + "]";
                }
                else if (inSection && line.StartsWith(key + "="))
                {
                    result.Add(key + "=" + value); done = true; continue;
                }
                result.Add(line);
            }
            if (!done)
            {
                if (!inSection) result.Add("[" + section + "]");
                result.Add(key + "=" + value);
            }
            File.WriteAllLines("pos.ini", result);
        }
    }
}
