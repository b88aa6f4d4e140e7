using System;

namespace Plgn_DiffMatchPatch_Object.Work
{
    /// <summary>
    /// One edit step: an operation together with the text it covers.
    /// </summary>
    public class Diff
    {
        public Operation operation;
        public string text;

        /**
        * Constructor.  Initializes the diff with the provided values.
        * @param operation One of INSERT, DELETE or EQUAL.
        * @param text The text being applied.
        */
        public Diff(Operation operation, string text)
        {
            // Construct a diff with the specified operation and text.
            this.operation = operation;
            this.text = text;
        }

        /**
        * Display a human-readable version of this Diff.
        * @return text version.
        */
        public override string ToString()
        {
            // Newlines are shown as ¶ so each Diff prints on one line. A null text throws here.
            string prettyText = this.text.Replace('\n', '¶');
            return "Diff(" + this.operation.ToString() + ",\"" + prettyText + "\")";
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            Diff compDiff = obj as Diff;
            if (compDiff == null)
            {
                return false;
            }
            // Two Diffs are equal when both the operation and the text match, consistent with
            // GetHashCode.
            return (compDiff.operation == this.operation && compDiff.text == this.text);
        }

        public bool Equals(Diff obj)
        {
            if (obj == null)
            {
                return false;
            }
            return (obj.operation == this.operation && obj.text == this.text);
        }

        public override int GetHashCode()
        {
            // Both fields feed the hash, so equal Diffs hash equal. A null text throws.
            return this.text.GetHashCode() ^ this.operation.GetHashCode();
        }
    }
}
