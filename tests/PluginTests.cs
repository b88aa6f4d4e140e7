/*
 * Runs the diff, match and patch plug-in the way the host runs it. Each test instance makes a
 * fresh temporary script folder holding two one-line files. It finds the plug-in and its workflow
 * steps through MEF in the test binaries' folder and hands the plug-in a connector on that folder.
 * Commands go through Run, which builds the argument collection from "key=value" strings. Steps
 * are bound with InArgument values and run through WorkflowInvoker, and their results are compared
 * with the command that does the same job. Dispose deletes the folder after each test.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using XHE.Plugin;
using XHEActivity.Plgn.DiffMatchPatchPlugin.DiffCategory;
using XHEActivity.Plgn.DiffMatchPatchPlugin.MatchCategory;
using XHEActivity.Plgn.DiffMatchPatchPlugin.PatchCategory;
using Xunit;

public class PluginTests : IDisposable
{
    /// <summary>
    /// A random name under the temp folder keeps each instance's files apart, and relative paths
    /// given to commands resolve against it.
    /// </summary>
    private readonly string _scriptFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    private readonly PluginBase _plugin;
    private readonly IEnumerable<Activity> _steps;

    public PluginTests()
    {
        Directory.CreateDirectory(_scriptFolder);
        // The two files differ only in "brown" against "red", and every diff, match and patch
        // expectation below rests on these exact texts.
        File.WriteAllText(FullPath("a.txt"), "The quick brown fox.\n");
        File.WriteAllText(FullPath("b.txt"), "The quick red fox.\n");
        // Joined as the host joins it: found through MEF, then handed a connector.
        var container = new CompositionContainer(new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory, "Plgn_*.dll"));
        // GetExportedValue throws unless exactly one PluginBase export is found in the matching
        // assemblies.
        _plugin = container.GetExportedValue<PluginBase>();
        // This must come before any command runs, because relative paths and InitTest take the
        // script folder from the connector.
        _plugin.SetConnector(new PluginConnector(_scriptFolder));
        _steps = container.GetExportedValues<Activity>();
    }

    /// <summary>
    /// The recursive delete also removes the Resources folder that InitTest fills.
    /// </summary>
    public void Dispose() => Directory.Delete(_scriptFolder, true);

    private string FullPath(string name) => Path.Combine(_scriptFolder, name);

    /// <summary>
    /// Single throws if no step, or more than one step, of type T was exported.
    /// </summary>
    private T Step<T>() => _steps.OfType<T>().Single();

    private Task<string> Run(string command, params string[] pairs)
    {
        var args = new NameValueCollection();
        // The key is the text before the first '=' and the value is all after it, so a patch text
        // holding '=' stays whole; "x" alone gives key "x" and value "x".
        foreach (string pair in pairs)
            args.Add(pair.Split('=')[0], pair.Substring(pair.IndexOf('=') + 1));
        return _plugin.RunCommand(command, args);
    }

    [Fact]
    public void Discovery_GivesNameCommandsAndSteps()
    {
        Assert.Equal("Plgn_DiffMatchPatch", _plugin.GetFullName("en"));
        Assert.Equal(new[] { "diff_no_clenup", "diff_clenup_semantic", "diff_clenup_efficiency", "match", "patch_make", "patch_aply" },
            _plugin.Commands.Select(c => c.Name));
        // The steps are sorted ordinally so the check does not hang on the order in which MEF
        // yields them.
        Assert.Equal(new[] { "DiffClenupEfficiency: Diff, Match and Patch methods from Google:diff_clenup_efficiency",
                "DiffClenupSemantic: Diff, Match and Patch methods from Google:diff_clenup_semantic",
                "DiffNoClenup: Diff, Match and Patch methods from Google:diff_no_clenup",
                "Match: Diff, Match and Patch methods from Google:match",
                "PatchAply: Diff, Match and Patch methods from Google:patch_aply",
                "PatchMake: Diff, Match and Patch methods from Google:PatchMake" },
            _steps.Select(s => s.GetType().Name + ": " + s.DisplayName).OrderBy(n => n, StringComparer.Ordinal));
    }

    [Fact]
    public async Task DiffNoClenup_GivesCharacterDiffHtml()
    {
        // Without cleanup the diff keeps the lone shared "r" of "brown" and "red", giving
        // single-character edits; the newline shows as &para;<br>.
        Assert.Equal("<span>The quick </span><del style=\"background:#ffe6e6;\">b</del><span>r</span><del style=\"background:#ffe6e6;\">own</del><ins style=\"background:#e6ffe6;\">ed</ins><span> fox.&para;<br></span>",
            await Run("diff_no_clenup", "path=a.txt", "path2=b.txt"));
    }

    [Fact]
    public async Task DiffClenupSemantic_GivesWordDiffHtml()
    {
        // Semantic cleanup folds those small edits into one whole-word change from brown to red.
        Assert.Equal("<span>The quick </span><del style=\"background:#ffe6e6;\">brown</del><ins style=\"background:#e6ffe6;\">red</ins><span> fox.&para;<br></span>",
            await Run("diff_clenup_semantic", "path=a.txt", "path2=b.txt"));
    }

    [Fact]
    public async Task DiffClenupEfficiency_UsesTheEditCost()
    {
        // With edit cost 0 the shared "r" survives as an equal span; with 4 it is folded, as
        // semantic cleanup does.
        Assert.Contains("<span>r</span>", await Run("diff_clenup_efficiency", "path=a.txt", "path2=b.txt", "editCost=0"));
        Assert.Equal("<span>The quick </span><del style=\"background:#ffe6e6;\">brown</del><ins style=\"background:#e6ffe6;\">red</ins><span> fox.&para;<br></span>",
            await Run("diff_clenup_efficiency", "path=a.txt", "path2=b.txt", "editCost=4"));
    }

    [Fact]
    public async Task Match_GivesIndexOrMinusOne()
    {
        // "fox" starts at index 16 of "The quick brown fox.\n", counting from 0; no match within
        // the threshold gives -1.
        Assert.Equal("16", await Run("match", "path=a.txt", "pattern=fox", "location=0", "distance=1000", "threshold=0.5"));
        Assert.Equal("-1", await Run("match", "path=a.txt", "pattern=zzzz", "location=0", "distance=1000", "threshold=0.1"));
    }

    [Fact]
    public async Task PatchMakeThenAply_TurnsAChangedCopyOfTheFirstIntoTheSecond()
    {
        string patch = await Run("patch_make", "path=a.txt", "path2=b.txt");
        // Position 7 is 1-based: "ick brown fox" spans 13 characters and becomes "ick red fox",
        // which is 11, with "ick " and " fox" as context.
        Assert.Equal("@@ -7,13 +7,11 @@\n ick \n-brown\n+red\n  fox\n", patch);
        string changed = FullPath("c.txt");
        // This copy ends in "!" where a.txt has ".", so the patch is placed by its context. The
        // rooted path is used as it is.
        File.WriteAllText(changed, "The quick brown fox!\n");
        Assert.Equal("The quick red fox!\n", await Run("patch_aply", "path=" + changed, "patchesText=" + patch));
    }

    [Fact]
    public async Task InitTest_LaysTheTestFilesInTheScriptFolder()
    {
        // The command returns an empty string and copies its files to the same relative paths
        // under the script folder.
        Assert.Equal("", await Run("InitTest"));
        foreach (string name in new[] { "first_input_test_file.txt", "second_input_test_file.txt", "thirt_input_test_file.txt" })
            Assert.True(File.Exists(Path.Combine(_scriptFolder, "Resources", name)), name);
    }

    [Fact]
    public async Task UnknownOrNullCommand_IsRefused()
    {
        // Names are matched case-sensitively, so a name that differs only in case is refused with
        // text, not an exception.
        Assert.Equal("command not found", await Run("Diff_No_Clenup"));
        await Assert.ThrowsAsync<ArgumentNullException>(() => _plugin.RunCommand(null, new NameValueCollection()));
        await Assert.ThrowsAsync<ArgumentNullException>(() => _plugin.RunCommand("match", null));
    }

    [Fact]
    public async Task NoneOrMissingPath_Throws()
    {
        // Command errors come out as an AggregateException that carries the cause as its inner
        // exception; the path "None" counts as no path.
        var none = await Assert.ThrowsAsync<AggregateException>(() => Run("diff_no_clenup", "path=None", "path2=b.txt"));
        Assert.IsType<ArgumentNullException>(none.InnerException);
        var missing = await Assert.ThrowsAsync<AggregateException>(() => Run("patch_make", "path=a.txt", "path2=nothing.txt"));
        Assert.IsType<FileNotFoundException>(missing.InnerException);
    }

    // Each workflow step gives what the plugin command of the same job gives.

    [Fact]
    public async Task DiffNoClenupStep()
    {
        DiffNoClenup step = Step<DiffNoClenup>();
        // Steps are bound with full paths built on the script folder.
        step.Path = new InArgument<string>(FullPath("a.txt"));
        step.Path2 = new InArgument<string>(FullPath("b.txt"));
        Assert.Equal(await Run("diff_no_clenup", "path=a.txt", "path2=b.txt"), WorkflowInvoker.Invoke(step));
    }

    [Fact]
    public async Task DiffClenupSemanticStep()
    {
        DiffClenupSemantic step = Step<DiffClenupSemantic>();
        step.Path = new InArgument<string>(FullPath("a.txt"));
        step.Path2 = new InArgument<string>(FullPath("b.txt"));
        Assert.Equal(await Run("diff_clenup_semantic", "path=a.txt", "path2=b.txt"), WorkflowInvoker.Invoke(step));
    }

    [Fact]
    public async Task DiffClenupEfficiencyStep_UnboundEditcostIsZero()
    {
        DiffClenupEfficiency step = Step<DiffClenupEfficiency>();
        step.Path = new InArgument<string>(FullPath("a.txt"));
        step.Path2 = new InArgument<string>(FullPath("b.txt"));
        // An unbound Editcost reads as default(short), which is 0, so it must match the command
        // run with editCost=0.
        Assert.Equal(await Run("diff_clenup_efficiency", "path=a.txt", "path2=b.txt", "editCost=0"), WorkflowInvoker.Invoke(step));
        step.Editcost = new InArgument<short>(4);
        Assert.Equal(await Run("diff_clenup_efficiency", "path=a.txt", "path2=b.txt", "editCost=4"), WorkflowInvoker.Invoke(step));
    }

    [Fact]
    public void MatchStep()
    {
        Match step = Step<Match>();
        step.Path = new InArgument<string>(FullPath("a.txt"));
        step.Pattern = new InArgument<string>("fox");
        step.Location = new InArgument<int>(0);
        step.Distance = new InArgument<int>(1000);
        step.Threshold = new InArgument<float>(0.5f);
        // The match step gives an int, where the command gives the same index as text.
        Assert.Equal(16, WorkflowInvoker.Invoke(step));
    }

    [Fact]
    public async Task PatchMakeAndPatchAplySteps()
    {
        PatchMake make = Step<PatchMake>();
        make.Path = new InArgument<string>(FullPath("a.txt"));
        make.Path2 = new InArgument<string>(FullPath("b.txt"));
        string patch = WorkflowInvoker.Invoke(make);
        Assert.Equal(await Run("patch_make", "path=a.txt", "path2=b.txt"), patch);
        PatchAply aply = Step<PatchAply>();
        // Applying the patch to a.txt itself yields b.txt's text exactly.
        aply.Path = new InArgument<string>(FullPath("a.txt"));
        aply.Patchestext = new InArgument<string>(patch);
        Assert.Equal("The quick red fox.\n", WorkflowInvoker.Invoke(aply));
    }
}
