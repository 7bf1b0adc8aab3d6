using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// A 'decorative' class used to create the <see cref="System.Windows.Data.Binding"/> object returned by the accessors 
	/// of various <see cref="DependencyProperty">DependencyProperties</see> throughout DataPresenter according to values 
	/// set on this object. This object can be set as the values of these properties in XAML.</summary>
	/// <remarks>
	/// <para class="body">These <see cref="Field.GetValue"/> properties provide access to various utility sets or GroupBy options like 
	/// <see cref="Field.CellValuePresenterStyle"/> or <see cref="Field.CellValuePresenterStyle"/> which can sometimes leave a 
	/// reference hanging onto the utility provider for the life of the creating context ( aka xaml/code ). When this is unacceptable 
	/// this decorative object can be provided instead. It operates like the default Binding class except that it can be attached to the
	/// context it is assigned to in such a way that it automatically releases the reference to the utility provider when its context
	/// is no longer in use or being referenced by a data object.
	/// </para>
	/// <para class="body">
	/// <b>Note:</b> This marker will not work in a resource dictionary because that will produce the same results as assigning the 
	/// binding directly to the property.
	/// </para>
	/// </remarks>
	[MarkupExtensionReturnType(typeof(Object))]
	[Localizability(LocalizationCategory.None, Modifiability = Modifiability.Unmodifiable, Readability = Readability.Unreadable)]
	public class FieldBinding : MarkupExtension
	{
		#region Private Members

		Binding _binding;
		System.Windows.Data.IValueConverter _converter;
		System.Globalization.CultureInfo _converterCulture;
		object _converterParameter;
		BindingMode _bindingMode = BindingMode.Default;
		bool _notifyOnSourceUpdated;
		bool _notifyOnTargetUpdated;
		bool _notifyOnValidationError;
		string _path;
		string _stringFormat;
		object _targetNullValue;
		UpdateSourceTrigger _updateSourceTrigger;
		bool _isSealed;

		#endregion //Private Members	
	
		#region Constructor

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public FieldBinding()
		{
		} 

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		/// <param name="path">The path to the data element to bind to.</param>
		public FieldBinding( string path )
		{
			_path = path;
		} 

		#endregion //Constructor	

		#region Base class overrides

		/// <summary>
		/// Returns an object that should be set on the targetProperty and targetObject properties of the MarkupExtension's markup provider object.
		/// </summary>
		/// <param name="serviceProvider">A service provider helper that can provide services for the markup extension.</param>
		/// <returns>
		/// The object value to set on the property where the extension is applied.
		/// </returns>
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			if ( null != serviceProvider )
			{
				IProvideValueTarget pvt = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;

				if (pvt != null)
				{
					object targetObject = pvt.TargetObject;
					object targetProperty = pvt.TargetProperty;
					string propertyName = null;
					Type   propertyType = null;
					bool isDataContextBinding = false;

					// Added support for the DefaultValue to be set on the type converter in the xaml
					object dpDefaultValue = null;

					if (null != targetProperty)
					{
						DependencyProperty dp = targetProperty as DependencyProperty;
						if (null != dp)
						{
							propertyName = dp.Name;
							propertyType = dp.PropertyType;
							PropertyMetadata metadata = targetObject != null ? dp.GetMetadata(targetObject.GetType()) : null;

							dpDefaultValue = metadata != null ? metadata.DefaultValue : null;

							if (dpDefaultValue == Field.DefaultValueMarker.Instance)
								dpDefaultValue = null;

							isDataContextBinding = dp == Field.DataContextProperty;
						}
						else
						{
							PropertyInfo pi = targetProperty as PropertyInfo;
							if (null != pi)
							{
								propertyName = pi.Name;
								propertyType = pi.PropertyType;
							}
							else
							{
								propertyName = targetProperty.GetType().Name;
							}
						}
					}
						if (propertyType != null && typeof(BindingBase).IsAssignableFrom(propertyType))
						{
							// you are using a FieldBinding in a binding property. Can not use field bindings in that
							// manner because then thee will not be participant in the field of reference counted bindings.
							//
							throw new XamlParseException(DataPresenterBase.GetString("LE_FieldBinding_InvalidUse_ToBinding", propertyName));
						}

						if (targetObject is Field ||
							targetObject is FieldLayout ||
							targetObject is FieldLayoutSettings ||
							targetObject is FieldSettings)
						{
							// Added FieldSetting and FieldLayoutSettings to the list of valid options.
							FieldSettings
								fs = targetObject as FieldSettings;

							if (fs != null)
							{
								fs.HasFieldBinding = true;
							}
							else
							{
								FieldLayoutSettings fls = targetObject as FieldLayoutSettings;

								if (fls != null)
									fls.HasFieldBinding = true;
							}

							if (this._binding == null)
							{
								this._binding = new Binding();
								this._binding.RelativeSource = RelativeSource.Self;

								System.Text.StringBuilder sb = new System.Text.StringBuilder();

								if (isDataContextBinding)
								{
									if (targetObject is Field)
										sb.Append( "Owner.DataPresenter.(0)");
									else
									if (targetObject is FieldLayout)
										sb.Append( "DataPresenter.(0)");
									else
										// this will only happen if they attach the FieldBinding to a ForeginPropery even though they are
										// using the DataContext dp...
										throw new XamlParseException(DataPresenterBase.GetString("LE_FieldBinding_InvalidUse_ToBinding", propertyName));
								}
								else
									sb.Append( "(0)");

								if ( false == String.IsNullOrEmpty( this._path ) )
								{
									sb.Append( "." );
									sb.Append( this._path );
								}

								this._binding.Path = new PropertyPath( sb.ToString(), FrameworkElement.DataContextProperty );

								// set the other binding properties
								//
								this._binding.Mode = this._bindingMode;
								this._binding.Converter = this._converter;
								this._binding.ConverterCulture = this._converterCulture;
								this._binding.ConverterParameter = this._converterParameter;
								this._binding.NotifyOnSourceUpdated = this._notifyOnSourceUpdated;
								this._binding.NotifyOnTargetUpdated = this._notifyOnTargetUpdated;
								this._binding.NotifyOnValidationError = this._notifyOnValidationError;
								this._binding.StringFormat = this._stringFormat;

								// Added support for the DefaultValue to be set on the type converter in the xaml
								if ( this._targetNullValue != null)
									this._binding.TargetNullValue = this._targetNullValue;
								else if (dpDefaultValue != null)
									this._binding.TargetNullValue = dpDefaultValue;

								this._binding.UpdateSourceTrigger = this._updateSourceTrigger;

								this._isSealed = true;
							}

							return this._binding.ProvideValue(serviceProvider);
						}
						else
							throw new XamlParseException(DataPresenterBase.GetString("LE_FieldBinding_InvalidUse", propertyName));
				}
			}

			return this;
		} 

		#endregion //Base class overrides	
	
		#region Properties

		#region Converter

		/// <summary>
		/// Returns/sets an object that can optionally be used to convert
		/// the targets value before assigning it to the source or
		/// from the source back to the target.
		/// </summary>
		[DefaultValue(null)]
		public IValueConverter Converter
		{
			get { return this._converter; }
			set 
			{ 
				this.CheckIsSealed();

				this._converter = value; 
			}
		}
		#endregion //Converter

		#region ConverterCulture

		/// <summary>
		/// Returns/sets the culture that will be passed to the <see cref="Converter"/>.
		/// </summary>
		[TypeConverter(typeof(System.Windows.CultureInfoIetfLanguageTagConverter))]
		[DefaultValue(null)]
		public System.Globalization.CultureInfo ConverterCulture
		{
			get { return this._converterCulture; }
			set 
			{
				this.CheckIsSealed();

				this._converterCulture = value; 
			}
		}	
		#endregion //ConverterCulture
	
		#region ConverterParameter

		/// <summary>
		/// An optional object that can passed to the <see cref="Converter"/>.
		/// </summary>
		[DefaultValue(null)]
		public object ConverterParameter
		{
			get { return this._converterParameter; }
			set 
			{ 
				this.CheckIsSealed();

				this._converterParameter = value; 
			}
		}	
		#endregion //ConverterParameter

		#region Mode

		/// <summary>
		/// Returns/sets the direction of the data flow between the source class and the target class.
		/// </summary>
		[DefaultValue(BindingMode.OneWay)]
		public BindingMode Mode
		{
			get { return this._bindingMode; }
			set 
			{ 
				this.CheckIsSealed();

				this._bindingMode = value; 
			}
		}	
		#endregion //Mode

		#region NotifyOnSourceUpdated

		/// <summary>
		/// Returns/sets a value that indicates whether to raise the <see cref="System.Windows.Data.Binding.SourceUpdated"/> event when a value is transferred from the binding target to the binding source.
		/// </summary>
		[DefaultValue(false)]
		public bool NotifyOnSourceUpdated
		{
			get { return this._notifyOnSourceUpdated; }
			set 
			{ 
				this.CheckIsSealed();

				this._notifyOnSourceUpdated = value; 
			}
		}	
		#endregion //NotifyOnSourceUpdated

		#region NotifyOnTargetUpdated

		/// <summary>
		/// Returns/sets a value that indicates whether to raise the System.Windows.Data.Binding.TargetUpdated event when a value is transferred from the binding source to the binding target.
		/// </summary>
		[DefaultValue(false)]
		public bool NotifyOnTargetUpdated
		{
			get { return this._notifyOnTargetUpdated; }
			set 
			{ 
				this.CheckIsSealed();

				this._notifyOnTargetUpdated = value; 
			}
		}	
		#endregion //NotifyOnTargetUpdated

		#region NotifyOnValidationError

		/// <summary>
		/// Returns/sets a value that indicates whether the System.Windows.Data.Binding.ValidationError event should be raised on the bound element when there are validation errors during source updates.
		/// </summary>
		[DefaultValue(false)]
		public bool NotifyOnValidationError
		{
			get { return this._notifyOnValidationError; }
			set 
			{ 
				this.CheckIsSealed();

				this._notifyOnValidationError = value; 
			}
		} 
		#endregion //NotifyOnValidationError

		#region Path

		/// <summary>
		/// Returns/sets the data path to use for the binding.
		/// </summary>
		public string Path
		{
			get { return this._path; }
			set 
			{ 
				this.CheckIsSealed();

				this._path = value; 
			}
		} 
		#endregion //Path

		#region StringFormat

		/// <summary>
		/// Gets or sets the composite string format used by the binding to produce the display text.
		/// </summary>
		[DefaultValue(null)]
		public string StringFormat
		{
			get
			{
				return this._stringFormat;
			}
			set
			{
				CheckIsSealed();

				_stringFormat = value;
			}
		} 
		#endregion //StringFormat

		#region TargetNullValue

		/// <summary>
		/// Gets or sets the value to use when the binding target is set to a null reference.
		/// </summary>
		public object TargetNullValue
		{
			get
			{
				return this._targetNullValue;
			}
			set
			{
				CheckIsSealed();

				_targetNullValue = value;
			}
		} 
		#endregion //TargetNullValue

		#region UpdateSourceTrigger

		/// <summary>
		/// Gets or sets a value that determines the timing of binding source updates.
		/// </summary>
		[DefaultValue(UpdateSourceTrigger.Default)]
		public UpdateSourceTrigger UpdateSourceTrigger
		{
			get { return this._updateSourceTrigger; }
			set 
			{ 
				this.CheckIsSealed();

				this._updateSourceTrigger = value; 
			}
		} 
		#endregion //UpdateSourceTrigger

		#endregion //Properties

		#region Private Methods

		private void CheckIsSealed()
		{
			if (_isSealed)
			{
				throw new InvalidOperationException("LE_FieldBinding_IsSealed");
			}
		} 
		#endregion //Private Methods
	}
}
