/*
 * Describes a section header as a set of independent settings added to DefinitionBaseDescription:
 * two brush strings, four integer paddings, a collapse flag and a summary display mode. Its Type,
 * SectionHeader, is the key SectionHeaderDescriptionMetadata registers under. Each setter stores
 * the value and reports the property's name to MarkDirty. No setter derives or changes any other
 * property.
 */
using System;
using System.Runtime.CompilerServices;

namespace Infragistics.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class SectionHeaderDescription : DefinitionBaseDescription
    {
        private string _selectedBackground;
        /// <summary>
        /// Stored on its own: setting SelectedBackground does not update it, and nothing here fills
        /// it in.
        /// </summary>
        private string _actualSelectedBackground;
        /// <summary>
        /// The paddings start at 0 and accept any int, including negatives; no setter clamps or
        /// checks them.
        /// </summary>
        private int _paddingLeft;
        private int _paddingTop;
        private int _paddingRight;
        private int _paddingBottom;
        /// <summary>
        /// Starts false. The spelling IsCollapsable is shared by the property, its MarkDirty string
        /// and the metadata key, so a rename must change all three together.
        /// </summary>
        private bool _isCollapsable;
        private string _summaryDisplayMode;

        public override string Type
        {
            get { return "SectionHeader"; }
        }

        [ClientName("selectedBackground")]
        public string SelectedBackground
        {
            get
            {
                return _selectedBackground;
            }
            set
            {
                _selectedBackground = value;
                MarkDirty("SelectedBackground");
            }
        }

        [ClientName("actualSelectedBackground")]
        public string ActualSelectedBackground
        {
            get
            {
                return _actualSelectedBackground;
            }
            set
            {
                _actualSelectedBackground = value;
                MarkDirty("ActualSelectedBackground");
            }
        }

        [ClientName("paddingLeft")]
        public int PaddingLeft
        {
            get
            {
                return _paddingLeft;
            }
            set
            {
                _paddingLeft = value;
                MarkDirty("PaddingLeft");
            }
        }

        [ClientName("paddingTop")]
        public int PaddingTop
        {
            get
            {
                return _paddingTop;
            }
            set
            {
                _paddingTop = value;
                MarkDirty("PaddingTop");
            }
        }

        [ClientName("paddingRight")]
        public int PaddingRight
        {
            get
            {
                return _paddingRight;
            }
            set
            {
                _paddingRight = value;
                MarkDirty("PaddingRight");
            }
        }

        [ClientName("paddingBottom")]
        public int PaddingBottom
        {
            get
            {
                return _paddingBottom;
            }
            set
            {
                _paddingBottom = value;
                MarkDirty("PaddingBottom");
            }
        }

        [ClientName("isCollapsable")]
        public bool IsCollapsable
        {
            get
            {
                return _isCollapsable;
            }
            set
            {
                _isCollapsable = value;
                MarkDirty("IsCollapsable");
            }
        }

        /// <summary>
        /// Uses the same descriptor as SectionHeaderCellInfoDescription.SummaryDisplayMode, but the
        /// two are separate fields and are not kept in step.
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
