/*
 * Carries the outcome of converting JSON into a Description: Result holds the built object, which
 * is null when its type was not registered, and the warnings collect non-fatal problems. Warnings
 * returns a fresh array copy. AddWarnings appends a child result's warnings in order, so nested
 * conversions report upward.
 */
using System.Collections.Generic;
using System.Linq;

namespace Infragistics.Controls.Description
{
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class DescriptionResult
    {
        private List<string> _warnings = new List<string>();

        public DescriptionResult()
        {
        }

        public Description Result { get; internal set; }
        public string[] Warnings
        {
            get
            {
                return _warnings.ToArray();
            }
        }
        internal void AddWarning(string warning)
        {
            _warnings.Add(warning);
        }

        internal void AddWarnings(DescriptionResult other)
        {
            for (int i = 0; i < other._warnings.Count; i++)
            {
                _warnings.Add(other._warnings[i]);
            }
        }
    }
}
