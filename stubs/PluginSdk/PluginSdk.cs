// Stand-in for the host program's plugin SDK, which cannot be had here. It holds only the members
// that the plug-in's code uses, plus SetConnector, the one way the host hands a plugin its
// connector (which knows the script folder).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading.Tasks;
using XHEPluginsCommon.Attributes;
using XHEPluginsCommon.ForTests;

namespace XHE.Plugin
{
    public sealed class PluginAttribute : Attribute { }

    public class PluginCommandInfo
    {
        public PluginCommandInfo(string name) { Name = name; }
        public string Name { get; }
    }

    /// <summary>The host's side of a plugin: it knows the folder of the running script.</summary>
    public class PluginConnector
    {
        public PluginConnector(string scriptFolder) { ScriptFolder = scriptFolder; }
        public string ScriptFolder { get; }
    }

    public abstract class PluginBase
    {
        private readonly TestContentItem[] _testContentItems;

        protected PluginBase(ResourceManager resourceManager, TestContentItem[] testContentItems)
        {
            _testContentItems = testContentItems;
        }

        protected PluginConnector _Connector { get; private set; }

        public abstract ICollection<PluginCommandInfo> Commands { get; }
        public abstract int PluginContentFlags { get; }
        public abstract string GetFullName(string language);
        public abstract Task<string> RunCommand(string command, NameValueCollection args);

        public void SetConnector(PluginConnector connector) { _Connector = connector; }

        /// <summary>
        /// Copies each test content item, a path relative to the plug-in's folder, to the same
        /// relative path in the script folder.
        /// </summary>
        protected Task InitTest()
        {
            // CodeBase, not Location: a shadow-copied plug-in keeps its files in its original folder.
            string pluginFolder = Path.GetDirectoryName(new Uri(GetType().Assembly.CodeBase).LocalPath);
            foreach (TestContentItem item in _testContentItems)
            {
                string target = Path.Combine(_Connector.ScriptFolder, item.Path);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(Path.Combine(pluginFolder, item.Path), target, true);
            }
            return Task.CompletedTask;
        }
    }
}

namespace XHE.Plugin.Tools
{
    public static class FileTools
    {
        /// <summary>A null or rooted path comes back as it is; a relative one is joined to the script folder.</summary>
        public static Task<string> GetFullPathFromScriptFolder(string path, PluginConnector connector, FilePathAttribute attribute)
        {
            return Task.FromResult(path == null || Path.IsPathRooted(path) ? path : Path.Combine(connector.ScriptFolder, path));
        }
    }

    /// <summary>Converts command arguments between text and values, with the invariant culture.</summary>
    public static class StringObjectConverter
    {
        public static T convert_from_string<T>(string text)
        {
            return text == null ? default(T) : (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
        }

        public static string convert_to_string<T>(T value)
        {
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}

namespace XHEPluginsCommon.Attributes
{
    public sealed class WorkClassAttribute : Attribute { }

    public sealed class CodeGenerationAttribute : Attribute
    {
        public CodeGenerationAttribute(string category) { }
    }

    public sealed class FilePathAttribute : Attribute { }

    public sealed class LocalizedPluginDisplayNameAttribute : Attribute
    {
        public LocalizedPluginDisplayNameAttribute(string key, Type resourceType) { }
    }

    public sealed class LocalizedCategoryAttribute : Attribute
    {
        public LocalizedCategoryAttribute(string key, Type resourceType) { }
    }

    public sealed class LocalizedDisplayNameAttribute : Attribute
    {
        public LocalizedDisplayNameAttribute(string key, Type resourceType) { }
    }

    public sealed class LocalizedDescriptionAttribute : Attribute
    {
        public LocalizedDescriptionAttribute(string key, Type resourceType) { }
    }
}

namespace XHEPluginsCommon.ForTests
{
    public class TestContentItem
    {
        public TestContentItem(string path) { Path = path; }
        /// <summary>Relative to the plug-in's folder, and to the script folder it is copied to.</summary>
        public string Path { get; }
    }

    public static class TestContentItemFactory
    {
        public static TestContentItem CreateManualItem(string path) => new TestContentItem(path);
    }
}
