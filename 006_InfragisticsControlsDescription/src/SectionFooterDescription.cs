/*
 * Describes a section footer; it adds nothing to DefinitionBaseDescription except a Type of
 * SectionFooter.
 */
using System;
using System.Runtime.CompilerServices;

namespace Infragistics.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class SectionFooterDescription : DefinitionBaseDescription
    {
        public override string Type
        {
            get { return "SectionFooter"; }
        }
    }
}
