/*
 * Wraps the diff_match_patch library for use on files: each public method builds its own
 * diff_match_patch instance, reads the files it needs in full, runs one library operation and
 * returns HTML, patch text, a match index or patched text. The three diff methods share DiffMain
 * to read both files and compute the raw diff, and differ only in which cleanup pass, if any, runs
 * before rendering. No state is kept between calls.
 */
using System.Collections.Generic;
using System.IO;
using DiffMatchPatch;

namespace Plgn_DiffMatchPatch_Object.Work
{
    public static class DiffMatchPatchWorker
    {
        //Compara todo el contenido de dos archivos de texto.
        //Devuelve una cadena html con el resultado.
        public static string DiffNoClenup(string path1, string path2)
        {
            diff_match_patch DMP = new diff_match_patch();
            List<DiffMatchPatch.Diff> diffs = DiffMain(path1, path2, DMP);

            return DMP.diff_prettyHtml(diffs);
        }

        public static string DiffClenupSemantic(string path1, string path2)
        {
            diff_match_patch DMP = new diff_match_patch();
            List<DiffMatchPatch.Diff> diffs = DiffMain(path1, path2, DMP);

            DMP.diff_cleanupSemantic(diffs);
            return DMP.diff_prettyHtml(diffs);
        }

        public static string DiffClenupEfficiency(string path1, string path2, short editCost = 4)
        {
            diff_match_patch DMP = new diff_match_patch();
            // The cost must be set on the instance before diff_cleanupEfficiency runs, because
            // that pass reads Diff_EditCost when deciding which short equalities to merge away.
            DMP.Diff_EditCost = editCost;
            List<DiffMatchPatch.Diff> diffs = DiffMain(path1, path2, DMP);

            DMP.diff_cleanupEfficiency(diffs);
            return DMP.diff_prettyHtml(diffs);
        }

        public static int Match(string path, string pattern, int location, int distance, float threshold)
        {
            diff_match_patch DMP = new diff_match_patch
            {
                Match_Distance = distance,
                Match_Threshold = threshold
            };
            // match_main returns the index of the best fuzzy match for pattern near location, or
            // -1 if none scores within Match_Threshold; Match_Distance controls how quickly
            // distance from location lowers a match's score.
            return DMP.match_main(File.ReadAllText(path), pattern, location);
        }

        public static string PatchMake(string path1, string path2)
        {
            diff_match_patch DMP = new diff_match_patch();
            List<Patch> patches = DMP.patch_make(File.ReadAllText(path1), File.ReadAllText(path2));
            return DMP.patch_toText(patches);
        }

        public static string PatchAply(string path, string patchesText)
        {
            diff_match_patch DMP = new diff_match_patch();
            List<Patch> patches = DMP.patch_fromText(patchesText);
            // patch_apply returns the patched text in element 0 and per-patch success flags in
            // element 1; only the text is returned, so patches that cannot be placed simply leave
            // that part unchanged.
            object[] results = DMP.patch_apply(patches, File.ReadAllText(path));
            return (string)results[0];
        }

        private static List<DiffMatchPatch.Diff> DiffMain(string path1, string path2, diff_match_patch dmp)
        {
            //Obtener el texto de los dos archivos
            string texto1 = File.ReadAllText(path1);
            string texto2 = File.ReadAllText(path2);
            //Compara los textos y devuelve la lista
            return dmp.diff_main(texto1, texto2);

        }
    }
}
