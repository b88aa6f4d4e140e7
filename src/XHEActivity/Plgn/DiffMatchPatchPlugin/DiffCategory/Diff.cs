/*
 * Three workflow activities hand two input strings to static methods of Plgn_DiffMatchPatch and
 * return the string each call produces as their result. Each class is exported through MEF under
 * the Activity contract, so a container importing Activity finds all three side by side. The
 * constructor sets the designer caption from resource strings. Execute reads the bound arguments
 * from the context at run time and forwards them in a fixed order. No state is kept between runs:
 * every value comes from the CodeActivityContext of the current execution.
 */
using System.Activities;
using System.ComponentModel.Composition;

using Plgn_DiffMatchPatch_Object;

using XHEPluginsCommon.Attributes;
using Plgn_DiffMatchPatch_Object.Properties;

namespace XHEActivity.Plgn.DiffMatchPatchPlugin.DiffCategory
{
    /// <summary>
    /// The attribute strings are resource keys paired with this class type. Keys such as
    /// ActivityDisplayName_DiffNoClenup also appear as Resources properties used in the
    /// constructor, so a rename must change both places.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(DiffNoClenup))]
    [LocalizedCategory("ActivityCategory_Diff", typeof(DiffNoClenup))]
    [LocalizedDisplayName("ActivityDisplayName_DiffNoClenup", typeof(DiffNoClenup))]
    [LocalizedDescription("ActivityDescription_DiffNoClenup", typeof(DiffNoClenup))]
    public sealed class DiffNoClenup : CodeActivity<string>
    {
        /// <summary>
        /// RequiredArgument makes workflow validation report an error when Path is left unbound, so
        /// a binding is present before Execute reads it.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(DiffNoClenup))]
        [LocalizedCategory("Main", typeof(DiffNoClenup))]
        [LocalizedDisplayName("Path", typeof(DiffNoClenup))]
        [LocalizedDescription("Description_Path", typeof(DiffNoClenup))]
        [RequiredArgument]
        public InArgument<string> Path { get; set; }

        /// <summary>
        /// Path2 is always passed second, so swapping the two bindings swaps the operands given to
        /// diff_no_clenup.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(DiffNoClenup))]
        [LocalizedCategory("Main", typeof(DiffNoClenup))]
        [LocalizedDisplayName("Path2", typeof(DiffNoClenup))]
        [LocalizedDescription("Description_Path2", typeof(DiffNoClenup))]
        [RequiredArgument]
        public InArgument<string> Path2 { get; set; }

        public DiffNoClenup()
        {
            // The caption joins the plugin name and the activity name with a colon, so a plugin
            // name P and an activity name D give "P:D". It is set once per instance and can be
            // changed in the designer afterwards.
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_DiffNoClenup;
        }

        protected override string Execute(CodeActivityContext context)
        {
            // Both arguments are read from this run's context, and the returned string becomes the
            // activity's Result. An exception thrown by the static call faults the activity
            // instead.
            return Plgn_DiffMatchPatch.diff_no_clenup(Path.Get(context), Path2.Get(context));
        }
    }

    /// <summary>
    /// This class has the same shape as DiffNoClenup, but it routes the two strings to
    /// diff_clenup_semantic.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(DiffClenupSemantic))]
    [LocalizedCategory("ActivityCategory_Diff", typeof(DiffClenupSemantic))]
    [LocalizedDisplayName("ActivityDisplayName_DiffClenupSemantic", typeof(DiffClenupSemantic))]
    [LocalizedDescription("ActivityDescription_DiffClenupSemantic", typeof(DiffClenupSemantic))]
    public sealed class DiffClenupSemantic : CodeActivity<string>
    {
        [LocalizedPluginDisplayName("plugin_display_name", typeof(DiffClenupSemantic))]
        [LocalizedCategory("Main", typeof(DiffClenupSemantic))]
        [LocalizedDisplayName("Path", typeof(DiffClenupSemantic))]
        [LocalizedDescription("Description_Path", typeof(DiffClenupSemantic))]
        [RequiredArgument]
        public InArgument<string> Path { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(DiffClenupSemantic))]
        [LocalizedCategory("Main", typeof(DiffClenupSemantic))]
        [LocalizedDisplayName("Path2", typeof(DiffClenupSemantic))]
        [LocalizedDescription("Description_Path2", typeof(DiffClenupSemantic))]
        [RequiredArgument]
        public InArgument<string> Path2 { get; set; }

        public DiffClenupSemantic()
        {
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_DiffClenupSemantic;
        }

        protected override string Execute(CodeActivityContext context)
        {
            // Path and Path2 reach diff_clenup_semantic in that order, and its string is the
            // activity's Result.
            return Plgn_DiffMatchPatch.diff_clenup_semantic(Path.Get(context), Path2.Get(context));
        }
    }

    /// <summary>
    /// Unlike the other two classes, this one takes a third input, Editcost, and forwards all three
    /// values to diff_clenup_efficiency.
    /// </summary>
    [Export(typeof(Activity))]
    [LocalizedPluginDisplayName("plugin_display_name", typeof(DiffClenupEfficiency))]
    [LocalizedCategory("ActivityCategory_Diff", typeof(DiffClenupEfficiency))]
    [LocalizedDisplayName("ActivityDisplayName_DiffClenupEfficiency", typeof(DiffClenupEfficiency))]
    [LocalizedDescription("ActivityDescription_DiffClenupEfficiency", typeof(DiffClenupEfficiency))]
    public sealed class DiffClenupEfficiency : CodeActivity<string>
    {
        [LocalizedPluginDisplayName("plugin_display_name", typeof(DiffClenupEfficiency))]
        [LocalizedCategory("Main", typeof(DiffClenupEfficiency))]
        [LocalizedDisplayName("Path", typeof(DiffClenupEfficiency))]
        [LocalizedDescription("Description_Path", typeof(DiffClenupEfficiency))]
        [RequiredArgument]
        public InArgument<string> Path { get; set; }

        [LocalizedPluginDisplayName("plugin_display_name", typeof(DiffClenupEfficiency))]
        [LocalizedCategory("Main", typeof(DiffClenupEfficiency))]
        [LocalizedDisplayName("Path2", typeof(DiffClenupEfficiency))]
        [LocalizedDescription("Description_Path2", typeof(DiffClenupEfficiency))]
        [RequiredArgument]
        public InArgument<string> Path2 { get; set; }

        /// <summary>
        /// Editcost has no RequiredArgument, so validation lets a workflow run without binding it.
        /// Because it is a short, any bound value must lie between -32768 and 32767.
        /// </summary>
        [LocalizedPluginDisplayName("plugin_display_name", typeof(DiffClenupEfficiency))]
        [LocalizedCategory("Main", typeof(DiffClenupEfficiency))]
        [LocalizedDisplayName("Editcost", typeof(DiffClenupEfficiency))]
        [LocalizedDescription("Description_Editcost", typeof(DiffClenupEfficiency))]
        public InArgument<short> Editcost { get; set; }

        public DiffClenupEfficiency()
        {
            this.DisplayName = Resources.plugin_display_name + ":" + Resources.ActivityDisplayName_DiffClenupEfficiency;
        }

        protected override string Execute(CodeActivityContext context)
        {
            // Editcost is read alongside the two strings and passed as the third parameter, after
            // Path and Path2.
            return Plgn_DiffMatchPatch.diff_clenup_efficiency(Path.Get(context), Path2.Get(context), Editcost.Get(context));
        }
    }
}
