/*
 * Two workflow activities wrap Plgn_DiffMatchPatch.patch_make and patch_aply, and each returns the
 * string its call produces. Both classes are exported under the Activity contract through MEF and
 * set their caption from resources in the constructor. Each one reads two required string
 * arguments from the context when Execute runs. The two classes share no state.
 */
using System.Activities;
using System.ComponentModel.Composition;

using Plgn_DiffMatchPatch_Object;

using XHEPluginsCommon.Attributes;
using Plgn_DiffMatchPatch_Object.Properties;

namespace XHEActivity.Plgn.DiffMatchPatchPlugin.PatchCategory
{
    /// <summary>
    /// PatchMake sends Path and Path2 to patch_make in that order.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(PatchMake))]
    [LocalizedCategory("ActivityCategory_Patch", typeof(PatchMake))]
    [LocalizedDisplayName("ActivityDisplayName_PatchMake", typeof(PatchMake))]
    [LocalizedDescription("ActivityDescription_PatchMake", typeof(PatchMake))]
    public sealed class PatchMake : CodeActivity<string>
    {
        [LocalizedPluginDisplayName("plugin_display_name", typeof(PatchMake))]
        [LocalizedCategory("Main", typeof(PatchMake))]
        [LocalizedDisplayName("Path", typeof(PatchMake))]
        [LocalizedDescription("Description_Path", typeof(PatchMake))]
        [RequiredArgument]
        public InArgument<string> Path { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(PatchMake))]
        [LocalizedCategory("Main", typeof(PatchMake))]
        [LocalizedDisplayName("Path2", typeof(PatchMake))]
        [LocalizedDescription("Description_Path2", typeof(PatchMake))]
        [RequiredArgument]
        public InArgument<string> Path2 { get; set; }

        public PatchMake()
        {
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_PatchMake;
        }

        protected override string Execute(CodeActivityContext context)
        {
            // The string returned by patch_make becomes the activity's Result for this run.
            return Plgn_DiffMatchPatch.patch_make(Path.Get(context), Path2.Get(context));
        }
    }

    /// <summary>
    /// PatchAply takes Path plus a second string named Patchestext and hands both to patch_aply.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(PatchAply))]
    [LocalizedCategory("ActivityCategory_Patch", typeof(PatchAply))]
    [LocalizedDisplayName("ActivityDisplayName_PatchAply", typeof(PatchAply))]
    [LocalizedDescription("ActivityDescription_PatchAply", typeof(PatchAply))]
    public sealed class PatchAply : CodeActivity<string>
    {
        [LocalizedPluginDisplayName("plugin_display_name", typeof(PatchAply))]
        [LocalizedCategory("Main", typeof(PatchAply))]
        [LocalizedDisplayName("Path", typeof(PatchAply))]
        [LocalizedDescription("Description_Path", typeof(PatchAply))]
        [RequiredArgument]
        public InArgument<string> Path { get; set; }

        /// <summary>
        /// Patchestext is bound as a plain string and reaches patch_aply without any parsing or
        /// checks in this class.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(PatchAply))]
        [LocalizedCategory("Main", typeof(PatchAply))]
        [LocalizedDisplayName("Patchestext", typeof(PatchAply))]
        [LocalizedDescription("Description_Patchestext", typeof(PatchAply))]
        [RequiredArgument]
        public InArgument<string> Patchestext { get; set; }

        public PatchAply()
        {
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_PatchAply;
        }

        protected override string Execute(CodeActivityContext context)
        {
            // The string returned by patch_aply becomes Result, and any exception it raises faults
            // the activity.
            return Plgn_DiffMatchPatch.patch_aply(Path.Get(context), Patchestext.Get(context));
        }
    }
}
