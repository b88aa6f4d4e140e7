/*
 * One workflow activity forwards a string, a pattern and three numeric settings to
 * Plgn_DiffMatchPatch.match and returns the integer that call yields. The class is exported
 * through MEF under the Activity contract and takes its caption from resource strings in its
 * constructor. All five inputs are marked as required, and they are read from the context only
 * when Execute runs.
 */
using System.Activities;
using System.ComponentModel.Composition;

using Plgn_DiffMatchPatch_Object;

using XHEPluginsCommon.Attributes;
using Plgn_DiffMatchPatch_Object.Properties;

namespace XHEActivity.Plgn.DiffMatchPatchPlugin.MatchCategory
{
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(Match))]
    [LocalizedCategory("ActivityCategory_Match", typeof(Match))]
    [LocalizedDisplayName("ActivityDisplayName_Match", typeof(Match))]
    [LocalizedDescription("ActivityDescription_Match", typeof(Match))]
    public sealed class Match : CodeActivity<int>
    {
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Match))]
        [LocalizedCategory("Main", typeof(Match))]
        [LocalizedDisplayName("Path", typeof(Match))]
        [LocalizedDescription("Description_Path", typeof(Match))]
        [RequiredArgument]
        public InArgument<string> Path { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(Match))]
        [LocalizedCategory("Main", typeof(Match))]
        [LocalizedDisplayName("Pattern", typeof(Match))]
        [LocalizedDescription("Description_Pattern", typeof(Match))]
        [RequiredArgument]
        public InArgument<string> Pattern { get; set; }

        /// <summary>
        /// Location and Distance are ints and Threshold is a float. This class does no range check,
        /// so whatever values are bound reach match unchanged.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(Match))]
        [LocalizedCategory("Main", typeof(Match))]
        [LocalizedDisplayName("Location", typeof(Match))]
        [LocalizedDescription("Description_Location", typeof(Match))]
        [RequiredArgument]
        public InArgument<int> Location { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(Match))]
        [LocalizedCategory("Main", typeof(Match))]
        [LocalizedDisplayName("Distance", typeof(Match))]
        [LocalizedDescription("Description_Distance", typeof(Match))]
        [RequiredArgument]
        public InArgument<int> Distance { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(Match))]
        [LocalizedCategory("Main", typeof(Match))]
        [LocalizedDisplayName("Threshold", typeof(Match))]
        [LocalizedDescription("Description_Threshold", typeof(Match))]
        [RequiredArgument]
        public InArgument<float> Threshold { get; set; }

        public Match()
        {
            // The caption is the plugin name, a colon and the activity name, both taken from
            // Resources.
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_Match;
        }

        protected override int Execute(CodeActivityContext context)
        {
            // Arguments go to match in the order Path, Pattern, Location, Distance, Threshold, so
            // this call must stay aligned with match's parameter order. The int it returns becomes
            // the activity's Result, and an exception it throws faults the activity.
            return Plgn_DiffMatchPatch.match(Path.Get(context), Pattern.Get(context), Location.Get(context), Distance.Get(context), Threshold.Get(context));
        }
    }
}
