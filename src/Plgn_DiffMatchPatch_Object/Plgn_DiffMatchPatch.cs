/*
 * Exposes the diff, match and patch operations as public static methods, each forwarding its
 * arguments unchanged to DiffMatchPatchWorker and returning its result. The attributes group the
 * methods under Diff, Match and Patch labels and tag the parameters that take file paths.
 */
using System;
using Plgn_DiffMatchPatch_Object.Work;
using XHEPluginsCommon.Attributes;

namespace Plgn_DiffMatchPatch_Object
{
    [WorkClass]
    public sealed class Plgn_DiffMatchPatch
    {
        [CodeGeneration("Diff")]
        public static String diff_no_clenup([FilePath] String path, [FilePath] String path2)
        {
            return DiffMatchPatchWorker.DiffNoClenup(path, path2);
        }

        [CodeGeneration("Diff")]
        public static string diff_clenup_semantic([FilePath] String path, [FilePath] String path2)
        {
            return DiffMatchPatchWorker.DiffClenupSemantic(path, path2);
        }

        /// <summary>
        /// editCost defaults to 4 both here and in the worker, so omitting it gives the same cost
        /// at either level.
        /// </summary>
        [CodeGeneration("Diff")]
        public static string diff_clenup_efficiency([FilePath] String path, [FilePath] String path2, short editCost = 4)
        {
            return DiffMatchPatchWorker.DiffClenupEfficiency(path, path2, editCost);
        }

        [CodeGeneration("Match")]
        public static int match([FilePath] String path, String pattern, int location, int distance, float threshold)
        {
            return DiffMatchPatchWorker.Match(path, pattern, location, distance, threshold);
        }

        [CodeGeneration("Patch")]
        public static string patch_make([FilePath] String path, [FilePath] String path2)
        {
            return DiffMatchPatchWorker.PatchMake(path, path2);
        }

        /// <summary>
        /// Only path names a file here, so only it is tagged as a file path; patchesText is the
        /// patch content itself, such as the string patch_make returns.
        /// </summary>
        [CodeGeneration("Patch")]
        public static string patch_aply(String path, String patchesText)
        {
            return DiffMatchPatchWorker.PatchAply(path, patchesText);
        }
    }
}
