using System;
using System.Windows;

namespace Infragistics.Windows.DataPresenter
{
    #region CurrencyField Class

    /// <summary>
    /// The <see cref="CurrencyField"/> is a masked input field specifically used for numeric inputs 
	/// with currency sign and other options. The field supports all of the properties of the 
	/// <see cref="Editors.XamMaskedEditor"/>.
    /// </summary>
    /// <remarks>
    /// <para class="note"><b>Note:</b> The characters specified via the <see cref="MaskedTextField.PromptChar"/> property cannot be used as literal characters in the mask.</para>
    /// </remarks>
    public class CurrencyField : MaskedTextField
    {
        #region Base class overrides

        #region DefaultEditAsType

        /// <summary>
        /// Returns the default type that this field converts the value to prior to displaying it.
        /// </summary>
        protected override Type DefaultEditAsType
        {
            get { return typeof(decimal); }
        }

        #endregion //DefaultEditAsType

        #region  DefaultEditorType

        /// <summary>
        /// Gets the default editor type 
        /// </summary>
        protected override Type DefaultEditorType
        {
            get { return typeof(Editors.XamCurrencyEditor); }
        }

        #endregion //DefaultEditorType

        #region ExpandEnumerablesByDefault

        /// <summary>
        /// Gets a flag indicating if this field supports expansion of enumerable collections within the underlying record.
        /// </summary>
        protected override bool ExpandEnumerablesByDefault
        {
            get { return false; }
        }
        #endregion //ExpandEnumerablesByDefault

        #endregion //Base class overrides

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CurrencyField"/> class.
        /// </summary>
        public CurrencyField()
            : base()
        {
        }
        #endregion //Constructor
    }
	#endregion // CurrencyField Class
}
