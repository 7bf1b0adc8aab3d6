/*
 * Binds one property of a cell's editor or display element to data. The Property name and Target
 * are checked together whenever either is set, and changes raise notifications. When an element is
 * prepared, GetDp finds the DependencyProperty for the name by searching the element's runtime
 * type, then caches it. ApplyBinding and ClearBinding both rely on that result. Setup problems
 * found during that search go to the debugger, at most once per instance.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.ComponentModel;

namespace Infragistics.Windows.DataPresenter
{
    /// <summary>
    /// Helper class for specifying how a bindable property on a cell editor or display element should be bound.
    /// </summary>
    public class CellBinding : PropertyChangeNotifier
    {
        #region Private Members

        private BindingBase _binding;
        private string _property;
        /// <summary>
        /// Cached result of GetDp; once set, later calls return it without searching, whichever
        /// element they receive, until Property changes.
        /// </summary>
        private DependencyProperty _propertyDp;
        /// <summary>
        /// Set by LogError on the first message, so each instance reports at most one setup error.
        /// </summary>
        private bool _wasErrorLogged;
        /// <summary>
        /// Checked together with _property by ValidateProperty whenever either one is set.
        /// </summary>
        private CellBindingTarget _target;

        #endregion //Private Members

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="CellBinding"/>
        /// </summary>
        public CellBinding()
        {

        }

        #endregion //Constructor

        #region Properties

        #region Public Properties

        #region Binding


        /// <summary>
        /// Returns or sets the binding to apply.
        /// </summary>
        [DefaultValue(null)]
        [Bindable(false)]
        public BindingBase Binding
        {
            get { return _binding; }
            set
            {
                // Reference comparison; assigning the same binding instance raises no
                // notification.
                if (value != _binding)
                {
                    _binding = value;
                    this.OnPropertyChanged("Binding");
                }
            }
        }

        #endregion //Binding

        #region Property

        /// <summary>
        /// Returns or sets the name of the bindable property on the celleditor that should
        /// be bound to a data source.
        /// </summary>
        [DefaultValue(null)]
        [Bindable(false)]
        public string Property
        {
            get { return _property; }
            set
            {
                if (value != _property)
                {
                    // Validation runs before assignment, so an unsupported name throws
                    // NotSupportedException and leaves the previous value in place.
                    ValidateProperty(_target, value);
                    _property = value;
                    _propertyDp = null;

                    this.OnPropertyChanged("Property");
                }
            }
        }

        #endregion //Property

        #region Target

        /// <summary>
        /// Returns or sets the element that is to be the target of the specified Binding.
        /// </summary>
        [Bindable(false)]
        [DefaultValue(CellBindingTarget.Editor)]
        public CellBindingTarget Target
        {
            get { return _target; }
            set
            {
                if (value != _target)
                {
                    CoreUtilities.ValidateEnum(typeof(CellBindingTarget), value);
                    // Checks the new target against the current name; for example, switching to
                    // Editor while Property is "Text" throws, and the old target is kept.
                    ValidateProperty(value, _property);
                    _target = value;
                    this.OnPropertyChanged("Target");
                }
            }
        }

        #endregion //Target

        #endregion //Public Properties



        #endregion //Properties

        #region Methods

        #region Internal Methods

        #region ApplyBinding

        internal void ApplyBinding(FrameworkElement element)
        {
            // GetDp also logs a missing Binding, so a misconfiguration is reported even when
            // nothing can be applied.
            DependencyProperty dp = this.GetDp(element);

            // A binding is set only when both the dependency property and the Binding exist;
            // otherwise the element is left untouched.
            if (dp != null && _binding != null)
                element.SetBinding(dp, _binding);
        }

        #endregion //ApplyBinding

        #region ClearBinding

        internal void ClearBinding(FrameworkElement element)
        {
            DependencyProperty dp = this.GetDp(element);

            // Clearing needs only the resolved property, not a Binding.
            if (null != dp)
                BindingOperations.ClearBinding(element, dp);
        } 

        #endregion //ClearBinding

        #region Clone

        internal CellBinding Clone()
        {
            // Assigns fields directly, bypassing the setters, so there is no validation or
            // notification. _wasErrorLogged is not copied, so a clone can log its own first error.
            return new CellBinding()
            {
                _binding = _binding,
                _property = _property,
                _propertyDp = _propertyDp,
                _target = _target
            };
        }

        #endregion //Clone

        #region GetDp

        internal DependencyProperty GetDp(FrameworkElement element)
        {
            // A failed search leaves the cache null, so every later call searches again until a
            // dependency property is found.
            if (null == _propertyDp)
            {
                if (!string.IsNullOrEmpty(_property))
                {
                    // Names are matched exactly and case-sensitively against the properties
                    // TypeDescriptor reports for the element's runtime type.
                    foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(element.GetType()))
                    {
                        if (pd.Name == _property)
                        {
                            // FromProperty gives null for a plain CLR property; the error is
                            // logged and the loop continues with the remaining properties.
                            DependencyPropertyDescriptor pdDp = DependencyPropertyDescriptor.FromProperty(pd);

                            if (null != pdDp)
                            {
                                _propertyDp = pdDp.DependencyProperty;
                                return _propertyDp;
                            }
                            else
                            {
                                this.LogError(
                                    string.Format("Property '{0}' specified on CellBinding is not a DependencyProperty on target '{1}'", _property, _target));
                            }
                        }
                    }

                    // Reached whenever no match produced a dependency property. If a "not a
                    // DependencyProperty" message was logged first, this one is suppressed.
                    this.LogError(string.Format("Property '{0}' specified on CellBinding was not found on target '{1}'", _property, _target));                    
                }
                else
                {
                    this.LogError("Property not specified on CellBinding");
                }
                                   
            }

            // Checked on every call, even when the dependency property is already cached.
            if (_binding == null)
            {
                this.LogError(string.Format("No Binding was specified on CellBinding for property '{0}' on target '{1}'", _property, _target));
            }

            return _propertyDp;
        } 

        #endregion //GetDp

        #endregion //Internal Methods

        #region Private Methods

        #region LogError

        private void LogError(string message)
        {
            // Only the first message is ever sent; later ones are silently dropped.
            if (!_wasErrorLogged)
            {
                _wasErrorLogged = true;
                GridUtilities.LogDebuggerError(message);
            }
        } 

        #endregion //LogError

        #region ValidateProperty

        private static void ValidateProperty(CellBindingTarget target, string property)
        {
            bool isValid = true;

            // "Value" is rejected for every target, and "Text" only for Editor. Any other name,
            // including null, passes.
            switch (property)
            {
                case "Value":
                    isValid = false;
                    break;
                case "Text":
                    isValid = target != CellBindingTarget.Editor;
                    break;
            }

            if (!isValid)
                throw new NotSupportedException(DataPresenterBase.GetString("LE_NotSupportedException_15", property, target));
        } 

        #endregion //ValidateProperty

        #endregion //Private Methods        

        #endregion //Methods
    }
}
