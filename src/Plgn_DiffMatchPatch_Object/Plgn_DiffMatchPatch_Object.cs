/*
 * Exposes named commands to an XHE plugin host. RunCommand maps each command name to a static
 * method of Plgn_DiffMatchPatch after turning the raw string arguments in args into typed values.
 * File-path arguments first become null if they hold one of four null spellings. They are then
 * resolved against the script folder through _Connector, using the FilePathAttribute read by
 * reflection from the matching parameter of the target method. Each call runs on the thread pool
 * via Task.Run, and a continuation converts its result back into the string returned to the host.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Plgn_DiffMatchPatch_Object
{
    using XHE.Plugin;
    using XHEPluginsCommon.ForTests;
    using XHEPluginsCommon.Attributes;
    using System.Collections.Specialized;
    using System.ComponentModel.Composition;
    using XHE.Plugin.Tools;
    using System.Reflection;

    /// <summary>
    /// The MEF Export registers this class under the PluginBase contract, next to the host's own
    /// Plugin attribute.
    /// </summary>
    [Plugin]
    [Export(typeof(XHE.Plugin.PluginBase))]
    public sealed class Plgn_DiffMatchPatch_Object : XHE.Plugin.PluginBase
    {
        /// <summary>
        /// Names advertised to the host; each must match a case label in RunCommand exactly, since
        /// a C# string switch compares ordinally and case-sensitively. InitTest is handled there
        /// without being listed here.
        /// </summary>
        public override ICollection<PluginCommandInfo> Commands { get; } = new PluginCommandInfo[]
        {
            new PluginCommandInfo("diff_no_clenup")
            { },

            new PluginCommandInfo("diff_clenup_semantic")
            { },

            new PluginCommandInfo("diff_clenup_efficiency")
            { },

            new PluginCommandInfo("match")
            { },

            new PluginCommandInfo("patch_make")
            { },

            new PluginCommandInfo("patch_aply")
            { },
        };

        /// <summary>
        /// Three resource files handed to the base constructor as test content; being static, the
        /// array is built once for the type, before any instance constructor uses it.
        /// </summary>
        private static readonly TestContentItem[] _testContentItems = new[]
        {
            TestContentItemFactory.CreateManualItem(Path.Combine("Resources", "first_input_test_file.txt")),
            TestContentItemFactory.CreateManualItem(Path.Combine("Resources", "second_input_test_file.txt")),
            TestContentItemFactory.CreateManualItem(Path.Combine("Resources", "thirt_input_test_file.txt"))
        };

        public Plgn_DiffMatchPatch_Object() : base(Properties.Resources.ResourceManager, _testContentItems) { }

        public override string GetFullName(string language) => "Plgn_DiffMatchPatch";

        public override int PluginContentFlags => 9;

        public override async Task<string> RunCommand(string command, NameValueCollection args)
        {
            // Both checks run before dispatch, so a null command throws instead of reaching the
            // default branch.
            if (command == null)
                throw new ArgumentNullException(nameof(command));
            if (args == null)
                throw new ArgumentNullException(nameof(args));

            switch (command)
            {
                case "InitTest":
                    // InitTest replies with an empty string once the awaited setup completes, not
                    // with a result value.
                    await InitTest();
                    return "";

                case "diff_no_clenup":
                    return await Task.Run(async () =>
                        {
                            // The raw "path" value becomes null when it equals "null", "null!",
                            // "NULL" or "None", and also when the key is absent, since the
                            // NameValueCollection indexer returns null then. The FilePathAttribute
                            // comes from the parameter named "path" on the method named like the
                            // command, so renaming either makes GetMethod return null or First
                            // throw when the command runs.
                            string __Parsed_path = StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                (args["path"] == "null" || args["path"] == "null!" || args["path"] == "NULL" || args["path"] == "None") ? null : args["path"],
                                _Connector,
                                typeof(Plgn_DiffMatchPatch).GetMethod("diff_no_clenup").GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>()));
                            // path2 goes through the same steps but is resolved inside the
                            // argument list after path, so the two lookups run one after the
                            // other.
                            return Plgn_DiffMatchPatch.diff_no_clenup(__Parsed_path, StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                (args["path2"] == "null" || args["path2"] == "null!" || args["path2"] == "NULL" || args["path2"] == "None") ? null : args["path2"],
                                _Connector,
                                typeof(Plgn_DiffMatchPatch).GetMethod("diff_no_clenup").GetParameters().First(x => x.Name.Equals("path2")).GetCustomAttribute<FilePathAttribute>())));
                        }).ContinueWith((Task<string> x) =>
                        {
                            // The continuation runs only after the work task has finished, so
                            // x.Result does not wait; if the called method threw, reading x.Result
                            // throws an AggregateException holding that error.
                            return StringObjectConverter.convert_to_string<string>(x.Result);
                        });

                case "diff_clenup_semantic":
                    return await Task.Run(async () =>
                        {
                            string __Parsed_path = StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                (args["path"] == "null" || args["path"] == "null!" || args["path"] == "NULL" || args["path"] == "None") ? null : args["path"],
                                _Connector,
                                typeof(Plgn_DiffMatchPatch).GetMethod("diff_clenup_semantic").GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>()));
                            return Plgn_DiffMatchPatch.diff_clenup_semantic(__Parsed_path, StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                (args["path2"] == "null" || args["path2"] == "null!" || args["path2"] == "NULL" || args["path2"] == "None") ? null : args["path2"],
                                _Connector,
                                typeof(Plgn_DiffMatchPatch).GetMethod("diff_clenup_semantic").GetParameters().First(x => x.Name.Equals("path2")).GetCustomAttribute<FilePathAttribute>())));
                        }).ContinueWith((Task<string> x) =>
                        {
                            return StringObjectConverter.convert_to_string<string>(x.Result);
                        });

                case "diff_clenup_efficiency":
                    return await Task.Run(async () =>
                        {
                            string __Parsed_path = StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                (args["path"] == "null" || args["path"] == "null!" || args["path"] == "NULL" || args["path"] == "None") ? null : args["path"],
                                _Connector,
                                typeof(Plgn_DiffMatchPatch).GetMethod("diff_clenup_efficiency").GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>()));
                            // Besides the two resolved paths, this command takes editCost from
                            // args, converted to short rather than int, with no null-spelling
                            // mapping.
                            return Plgn_DiffMatchPatch.diff_clenup_efficiency(__Parsed_path, StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                (args["path2"] == "null" || args["path2"] == "null!" || args["path2"] == "NULL" || args["path2"] == "None") ? null : args["path2"],
                                _Connector,
                                typeof(Plgn_DiffMatchPatch).GetMethod("diff_clenup_efficiency").GetParameters().First(x => x.Name.Equals("path2")).GetCustomAttribute<FilePathAttribute>())), StringObjectConverter.convert_from_string<short>(args["editCost"]));
                        }).ContinueWith((Task<string> x) =>
                        {
                            return StringObjectConverter.convert_to_string<string>(x.Result);
                        });

                case "match":
                    return await Task.Run(async () =>
                        {
                            string __Parsed_path = StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                (args["path"] == "null" || args["path"] == "null!" || args["path"] == "NULL" || args["path"] == "None") ? null : args["path"],
                                _Connector,
                                typeof(Plgn_DiffMatchPatch).GetMethod("match").GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>()));

                            // Only path is resolved through the script folder; pattern stays text,
                            // location and distance become int and threshold becomes float, all
                            // read straight from args.
                            return Plgn_DiffMatchPatch.match(__Parsed_path, StringObjectConverter.convert_from_string<string>(args["pattern"]), StringObjectConverter.convert_from_string<int>(args["location"]), StringObjectConverter.convert_from_string<int>(args["distance"]), StringObjectConverter.convert_from_string<float>(args["threshold"]));
                        }).ContinueWith((Task<int> x) =>
                        {
                            // match yields a number, so this continuation is typed Task<int> and
                            // converts the int back into the reply string.
                            return StringObjectConverter.convert_to_string<int>(x.Result);
                        });

                case "patch_make":
                    return await Task.Run(async () =>
                        {
                            string __Parsed_path = StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                (args["path"] == "null" || args["path"] == "null!" || args["path"] == "NULL" || args["path"] == "None") ? null : args["path"],
                                _Connector,
                                typeof(Plgn_DiffMatchPatch).GetMethod("patch_make").GetParameters().First(x => x.Name.Equals("path")).GetCustomAttribute<FilePathAttribute>()));
                            // patch_make receives the two resolved paths in the same order as the
                            // diff commands: path first, then path2.
                            return Plgn_DiffMatchPatch.patch_make(__Parsed_path, StringObjectConverter.convert_from_string<string>(
                                await FileTools.GetFullPathFromScriptFolder(
                                (args["path2"] == "null" || args["path2"] == "null!" || args["path2"] == "NULL" || args["path2"] == "None") ? null : args["path2"],
                                _Connector,
                                typeof(Plgn_DiffMatchPatch).GetMethod("patch_make").GetParameters().First(x => x.Name.Equals("path2")).GetCustomAttribute<FilePathAttribute>())));
                        }).ContinueWith((Task<string> x) =>
                        {
                            return StringObjectConverter.convert_to_string<string>(x.Result);
                        });

                case "patch_aply":
                    // Here path and patchesText are converted directly, with no null-spelling
                    // mapping and no script-folder resolution, so path reaches patch_aply exactly
                    // as the caller sent it.
                    return await Task.Run(async () => Plgn_DiffMatchPatch.patch_aply(StringObjectConverter.convert_from_string<string>(args["path"]), StringObjectConverter.convert_from_string<string>(args["patchesText"]))).ContinueWith((Task<string> x) =>
                        {
                            return StringObjectConverter.convert_to_string<string>(x.Result);
                        });

                default:
                    // Unknown names return this message instead of throwing, so a caller can only
                    // tell failure from a result by comparing the reply text.
                    return "command not found";
            }
        }
    }
}
