/*
 * Describes a section header cell through three string settings added to those inherited from
 * CellInfoDescription. Its Type is SectionHeaderCellInfo, matching its metadata registration. Each
 * setter stores the value and passes its property name to MarkDirty, even when the new value
 * equals the old one.
 */
using System;
using System.Runtime.CompilerServices;

namespace Infragistics.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class SectionHeaderCellInfoDescription : CellInfoDescription
    {
        private string _resolvedText;
        private string _resolvedSummaryText;
        private string _summaryDisplayMode;

        public override string Type
        {
            get { return "SectionHeaderCellInfo"; }
        }

        [ClientName("resolvedText")]
        public string ResolvedText
        {
            get
            {
                return _resolvedText;
            }
            set
            {
                _resolvedText = value;
                MarkDirty("ResolvedText");
            }
        }

        [ClientName("resolvedSummaryText")]
        public string ResolvedSummaryText
        {
            get
            {
                return _resolvedSummaryText;
            }
            set
            {
                _resolvedSummaryText = value;
                MarkDirty("ResolvedSummaryText");
            }
        }

        /// <summary>
        /// Held as a string; the metadata marks it as the exported GroupSummaryDisplayMode type,
        /// and its text is not checked here.
        /// </summary>
        [ClientName("summaryDisplayMode")]
        public string SummaryDisplayMode
        {
            get
            {
                return _summaryDisplayMode;
            }
            set
            {
                _summaryDisplayMode = value;
                MarkDirty("SummaryDisplayMode");
            }
        }
    }
}
