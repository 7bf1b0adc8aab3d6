/*
 * Defines a grid column that resolves its settings from its own FieldSettings before falling back
 * to the layout or presenter, and that binds once to a single owning FieldLayout. The column
 * copies explicitly set editor properties, styles and behaviour flags from another column and
 * applies them to cell and filter-cell editors. When a FieldSettings property changes, one static
 * dispatcher turns it into cache resets, size recalculation, filter or layout version bumps, style
 * invalidation and "Resolved" change notifications. Presenter-wide and layout-wide work runs only
 * on the first pass, so a setting shared by many columns triggers it once. The column also pools
 * cell presenters, runs header-click sorting through the presenter's history, and decides cell
 * merging by caching the value of the last record pair it tested.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Internal;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Internal;
using Infragistics.Windows.Licensing;
using Infragistics.Windows.Selection;


namespace Infragistics.Windows.DataPresenter
{
    /// <summary>
    /// This class defines data display information for a particular <see cref="FieldLayout"/>.
    /// </summary>
    /// <seealso cref="FieldLayout.Fields"/>
    /// <seealso cref="FieldSettings"/>
	public partial class Field : FieldItem, ISelectableItem
	{
		#region Private Members

		internal override T GetResolvedValue<T>(DependencyProperty property, T defaultValue, T defaultResolvedValue)
		{
			// if we have our own FieldSettings object then use its value when
			// it differs from the default
			if (null != this._settings)
			{
				// A value that differs from the default counts as set on this column and takes
				// priority. For example, if defaultValue is null and the column's settings hold a
				// style, that style is returned without consulting the layout or presenter.
				T value = (T)this._settings.GetValue(property);
				// object.Equals is used because T may be a boxed value type or null, and == on an
				// unconstrained T would not compile as a value comparison.
				if (!object.Equals(defaultValue, value))
					return value;
			}

			// let the base method come up with the value
			return base.GetResolvedValue<T>(property, defaultValue, defaultResolvedValue);
		}

		/// <summary>
		/// This method initializes the context for this object.
		/// </summary>
		/// <param name="owner">The field layout that owns this this field.</param>
		internal override void Initialize( FieldLayout owner )
		{
			// Make sure this field is not shared with another layout.
			if ( null != this._owner && this._owner != owner )
				throw new InvalidOperationException( Infragistics.Windows.DataPresenter.DataPresenterBase.GetString("LE_InvalidOperationException_9") );

			// The base initialization runs on every call, even a repeat with the same owner; only
			// the field-specific setup below is skipped on a repeat.
			base.Initialize(owner);

			// only initialize once
			if (owner == this._owner)
				return;

			// The owner must be recorded before the caches are cleared, because later resolution
			// and the DataContext and label steps read it.
			this._owner = owner;

			// Clear the resolved property values so they will be recached.
			_cachedCellContentAlignmentResolved = null;

			// Every cached value below is rebuilt lazily. Clearing them here makes values resolved
			// against a missing or previous owner get resolved again under the new one.
			this._cachedCellTextConverterInfo = null;

			// reset these cached values since the corresponding property values might need to be checked again
			this._cachedDataValueChangedHistoryLimitResolved = null;
			this._cachedDataValueChangedNotificationsActiveResolved = null;
			this._cachedDataValueChangedScopeResolved = null;
			this._cachedEditAsTypeResolved = null;
			this._cachedEditAsTypeResolvedUnderlying = null;

			// -1 is the "not yet resolved" state for this cache; the SupportDataErrorInfo case of
			// the settings dispatcher resets it the same way.
			this._cachedSupportDataErrorInfoResolved = -1;

			// A tree-view placeholder only copies the mapped field's name. It skips the
			// DataContext, primary, scroll-tip, label and filter-cache setup below.
			if ( this.IsPlaceholderForTreeView )
			{
				// the placeholder's name is the same as the mapped tree field's name
				this.Name = this.MappedTreeField.Name;

				return;
			}

			// Uses SetCurrentValueIfSourceDefault, so a DataContext set explicitly on the field is
			// kept and only the default value takes the layout's.
			GridUtilities.SetCurrentValueIfSourceDefault(this, Field.DataContextProperty, this._owner != null ? this._owner.DataContext : null);

			if ( null != this._owner )
			{
				// when the layout initializes we want to ensure the cell binding collection
				// isn't marked as having changes
				this._cellBindings?.ClearAddedAndRemovedLists( );

				if (null != this._settings && this._settings.HasFieldBinding)
				{
					// Settings that hold field bindings need the same DataContext as the field so
					// those bindings can resolve.
					this._settings.SetCurrentValue(Field.DataContextProperty, this.DataContext);
				}

				// The primary and scroll-tip flags may be set before the field has an owner. They
				// are pushed to the layout here, once the owner is known.
				if (this._isPrimary)
					this._owner.PrimaryField = this;

				if (this._isScrollTip)
					this._owner.ScrollTipField = this;

				// if we are already initialized then see if we can bind the default label
				if (this._owner.IsInitialized)
				{
					// A label is generated only when none has been supplied, whether it is null or
					// still carries the DefaultValueMarker sentinel. A label set explicitly is
					// never overwritten.
					if (null == this.DefaultLabel || Field.DefaultValueMarker.Instance == this.DefaultLabel)
					{
						string fieldName = this.Name;
						if (null != fieldName && fieldName.Length > 0)
							this.InitializeDefaultLabel( fieldName );
					}
				}

				// The filter-related caches depend on the owner's settings, so they are marked
				// dirty after the owner changes.
				this.DirtyRecordFilterRelatedCache( true );

				//raise the propery changed event
				this.OnPropertyChanged("Owner");
			}
		}

		/// <summary>
		/// Applies to the editor every editor property flagged in _editorPropsSetBits, with one bit
		/// per property position. The filter cell receives them only when its operand UI uses the
		/// field's editor.
		/// </summary>
		internal protected virtual void InitializeEditorProperties(ValueEditor editor, bool isInFilterCell)
		{
			// a field that was ever a tree field clears these editor properties
			// when they were not explicitly set
			if (this._wasEverTreeField && (this._editorPropsSetBits & (1L << (int)EditorPropId.HorizontalContentAlignment)) == 0)
			{
				// The HorizontalContentAlignment bit is tested against the explicitly set bits. Only
				// when it is not set does a field that was ever a tree field clear that editor state.
				this.ClearEditorProperty(editor, (int)EditorPropId.HorizontalContentAlignment);
			}

			// With no bits set there is nothing to copy, and the loop below would not run anyway.
			if (this._editorPropsSetBits == 0)
				return;

			// The loop works on a local copy, so clearing bits as they are handled never changes
			// the field's own flags.
			long propsSet = this._editorPropsSetBits;

			if (isInFilterCell)
			{
				// Only the UseFieldEditor operand UI reuses the field editor's settings; every
				// other operand UI leaves the filter editor as it is.
				if (this.FilterOperandUITypeResolved != FilterOperandUIType.UseFieldEditor)
					return;

				// If the field's IsReadOnly property has been explicitly set, it should not be cloned on the editor
				// because it may differ from the field's value.
				long readOnlyFlag = 1L << (int)EditorPropId.IsReadOnly;

				if (this.GetIsEditorPropSet(readOnlyFlag))
					propsSet &= ~readOnlyFlag;
			}

            // The loop walks bit positions from 0 upward. Each reported bit is removed from
            // propsSet, and the loop ends once propsSet is empty. For example, with bits 0 and 2
            // set it visits positions 0, 1 and 2 and then stops.
            for (int bitPos = 0; propsSet != 0; bitPos++)
            {
				long bit = 1L << bitPos;

                if ((propsSet & bit) != 0)
                {
					propsSet &= ~bit;
                    // SetEditorProperty takes the bit position, not the mask, which is why bitPos
                    // is passed rather than bit.
                    this.SetEditorProperty(editor, bitPos);
                }
            }
        }

		internal void InitializeFilterCellEditor(Infragistics.Windows.Editors.ValueEditor editor)
		{
			// The style is applied before IsEditable and IsEnabled are set, so these explicit
			// values are not shaped by a style applied after them.
			this.SetFilterCellEditorStyle(editor);

			switch (this.FilterOperandUITypeResolved)
			{
				// A combo operand UI needs free-text entry as well as picking from the list, but
				// this only takes effect when the editor really is a XamComboEditor.
				case FilterOperandUIType.Combo:
					if ( editor is XamComboEditor )
						((XamComboEditor)editor).IsEditable = true;
					break;
				// A disabled operand UI still shows the editor but blocks input by turning
				// IsEnabled off.
				case FilterOperandUIType.Disabled:
					((FrameworkElement)editor).IsEnabled = false;
					break;
			}
		}

		/// <summary>
		/// Initializes the field from the source instance
		/// </summary>
		/// <param name="source">The <see cref="FieldItem"/> that is the source of the initialization</param>
		protected internal override void InitializeFrom(FieldItem source)
		{
			// The base copy runs first for every FieldItem. Everything after the type check copies
			// only Field-specific state.
			base.InitializeFrom(source);

			Field sourceField = source as Field;

			// if its not a field then return
			if (null == sourceField)
				return;

			// DataContext is copied only when the source had it from a non-default source, such as
			// a local value or a binding. An inherited default is not copied.
			if (DependencyPropertyHelper.GetValueSource(source, Field.DataContextProperty).BaseValueSource != BaseValueSource.Default)
				this.DataContext = sourceField.DataContext;

			// The source's explicit editor-property bits are walked with the same clear-as-you-go
			// pattern as InitializeEditorProperties.
			long editorPropsSet = sourceField._editorPropsSetBits;

            // initialize the properties that we have explicit editor prop values for
            for (int bitPos = 0; editorPropsSet != 0; bitPos++)
            {
                long bit = 1L << bitPos;

                if (sourceField.GetIsEditorPropSet(bit))
                {
					editorPropsSet &= ~bit;

					EditorPropertyInfo info = _EditorPropInfos[bitPos];

					// Each bit position indexes _EditorPropInfos. The value is read from the
					// field-level property when one exists and from the editor property otherwise,
					// then set locally on this field.
					DependencyProperty propertyValueSource = info._fieldProperty != null ? info._fieldProperty : info._editorProperty;

					if (propertyValueSource != null)
						base.SetValue(propertyValueSource, sourceField.GetValue(propertyValueSource));
                }
            }

            this.AllowEdit = sourceField.AllowEdit;
            this.AllowGroupBy              = sourceField.AllowGroupBy;
            this.AllowRecordFiltering       = sourceField.AllowRecordFiltering;
            this.AlternateBinding          = sourceField.AlternateBinding;
            this.AlternateBindingRetentionMode = sourceField.AlternateBindingRetentionMode;
            this.BindingType               = sourceField.BindingType;

			// Cell bindings are copied only when the source has some, so reading CellBindings here
			// does not create an empty collection on the source.
			if (sourceField.HasCellBindings)
				this.CellBindings.InitializeFrom(sourceField.CellBindings);

            this.CellValuePresenterStyle   = sourceField.CellValuePresenterStyle;
            this.Converter                 = sourceField.Converter;
            this.ConverterCulture          = sourceField.ConverterCulture;
			this.ConverterParameter        = sourceField.ConverterParameter;
            this.DataType                  = sourceField.DataType;
            this.EditAsType                = sourceField.EditAsType;
            this.EditorStyle               = sourceField.EditorStyle;
            this.EditorType                = sourceField.EditorType;
            this.GroupByMode               = sourceField.GroupByMode;
            this.IsEnabled                 = sourceField.IsEnabled;
            this.IsEnabledInAddRecord      = sourceField.IsEnabledInAddRecord;
            this.IsExpandable              = sourceField.IsExpandable;
            this.IsPrimary                 = sourceField.IsPrimary;
            this.IsScrollTipField          = sourceField.IsScrollTipField;
            this.IsTabStop                 = sourceField.IsTabStop;
            this.IsTabStopInAddRecord      = sourceField.IsTabStopInAddRecord;
			this.SummaryStringFormats      = sourceField.SummaryStringFormats;

			// This flag is copied after the DataType assignment above, so it ends up matching the
			// source.
			this._dataTypeExplicitySet = sourceField._dataTypeExplicitySet;

			// EditAsType was just reassigned, so its resolved caches are cleared and will be
			// resolved from the new value.
			this._cachedEditAsTypeResolved = null;
			this._cachedEditAsTypeResolvedUnderlying = null;

			// Resetting to Default forces the non-specific notification behaviour to be resolved
			// again on next use.
			this._cachedNonSpecificNotificationBehavior = NonSpecificNotificationBehavior.Default;

			// The overall position is copied through the backing field, so no property-change
			// handling runs for it.
			this._cellOverallPosition = sourceField._cellOverallPosition;
		}

		// IsBoundToRootProperty improves the performance when evaluating
		// whether an UnboundField needs to split its value.
		internal void InitializeIsBoundToRootProperty()
		{
			// Both values are reset first, so every field that is not an UnboundField, or any path
			// that fails a check below, ends with false and no held alternate-binding value.
			this._isBoundToRootProperty = false;

			this._altBindingValueHolder = null;

			UnboundField unboundField = this as UnboundField;

			if (null != unboundField)
			{
				// first see if the binding path is specified on the UnboundField
				PropertyPath bindingPath = unboundField.BindingPath;

				// if not then see if it is specified in the binding
				if (null == bindingPath)
				{
					// The cast yields null for binding types other than Binding, such as
					// MultiBinding, so those count as not bound to a root property.
					Binding binding = unboundField.Binding as Binding;

					if (null != binding)
					{
						bindingPath = binding.Path;
					}
				}

				if (bindingPath != null)
				{
					string path = bindingPath.Path;

					if (null != path && path.Length > 0)
					{
						// Look for a '.', '[', '\0' or '/'
						string[] pathItems = path.Split(new char[] { '.', '[', '\0', '/' });

						// A path with no separator gives a single item and counts as a root
						// property. For example, "Name" splits into 1 item and gives true, while
						// "Address.City" splits into 2 items and gives false.
						this._isBoundToRootProperty = pathItems.Length == 1;
					}
				}
			}
		}

		internal void InitializePropertyDescriptor(PropertyDescriptor propertyDescriptor, bool reinitialize)
		{
			// Only the first initialization hides non-browsable properties. A reinitialization
			// leaves Visibility as it currently is.
			if (!reinitialize && null != propertyDescriptor && !propertyDescriptor.IsBrowsable)
				this.Visibility = Visibility.Collapsed;

			// Initializing from a property descriptor marks the data type as not explicitly set.
			this._dataTypeExplicitySet = false;

			this._isPropertyDescriptorInitialized = true;
		}

		internal void InternalSelect(bool value)
		{
			// The _selected guard means IsSelected is written only on a real change, which avoids
			// redundant change handling.
			if (this._selected != value)
			{
				this._selected = value;
				this.IsSelected = value;
			}
		}

		internal void OnCellBindingsChanged()
		{
			// The finally block clears the pending added and removed lists even on the early
			// return, so changes made before a presenter exists are not reported later as still
			// pending.
			try
			{
				// handle situation where we're being initialized and weren't associated w/ a dp yet...
				if (null == this._owner || null == this._owner.DataPresenter)
					return;

				this.OnPropertyChanged("CellBindings");
			}
			finally
			{
				// since we've now applied the changes, clear the added and removed lists
				this._cellBindings?.ClearAddedAndRemovedLists( );
			}
		}

		internal override void OnCurrentViewChanged(bool formatSettingsChanged)
		{
			// Pooled cell presenters were built for the previous view, so the pool is emptied
			// before the base reacts to the view change.
			if (this._cachedCellValuePresenters != null)
				this._cachedCellValuePresenters.Clear();

			base.OnCurrentViewChanged(formatSettingsChanged);
		}

		/// <summary>
		/// Invokes the LabelClickAction on the column. 
		/// </summary>
		/// <param name="isInGroupByArea">True if action related to the click on HeaderPresenter inside a group-by row.</param>
		/// <returns>
		/// True if action was successfully performed, false otherwise. 
		/// </returns>
		internal bool PerformLabelClickAction(bool isInGroupByArea)
		{
			// Only the four sort actions do anything here; every other label click action returns
			// false.
			LabelClickAction action = this.LabelClickActionResolved;

			if (action == LabelClickAction.SortByOneFieldOnly || action == LabelClickAction.SortByMultipleFields
				|| action == LabelClickAction.SortByOneFieldOnlyTriState || action == LabelClickAction.SortByMultipleFieldsTriState)
			{
				DataPresenterBase dp = this.DataPresenter;

				if (dp == null)
					return false;

				// create the SortingAction, and attempt to execute it through the History
				SortingAction sortingAction = new SortingAction(this, isInGroupByArea, Keyboard.Modifiers);
				// The sort runs through the presenter's History rather than directly.
				// Keyboard.Modifiers is captured at click time so the action can see the modifier
				// keys held during the click.
				return dp.History.PerformAction(sortingAction, null);
			}

			return false;
		}

		/// <summary>
		/// Delegates to the owning layout's delayed invalidation; without an owner it does nothing.
		/// </summary>
		private void PostDelayedInvalidation()
		{
			if (null != this._owner)
				this._owner.PostDelayedInvalidation(true);
		}

		/// <summary>
		/// Changing expandability alters the rows that can be shown, so scroll counts are marked
		/// for recalculation and the layout is invalidated before IsExpandableResolved is
		/// announced.
		/// </summary>
		private void ProcessIsExpandableChanged()
		{
			DataPresenterBase dp = this.DataPresenter;

			if ( null != dp )
				dp.BumpScrollCountRecalcVersion();

			this.PostDelayedInvalidation();

			base.RaisePropertyChangedEvent("IsExpandableResolved");
		}

		/// <summary>
		/// Dispatches one FieldSettings change. Each case sets three outcomes: ensureStyles for
		/// style re-fetching, raisePropertyChangedEvent to announce "&lt;name&gt;Resolved" on the
		/// field item, and extraPropertyNames for further notifications. The first-pass flags keep
		/// presenter-wide and layout-wide work to a single run when many objects report the same
		/// change.
		/// </summary>
		internal static void ProcessFieldSettingsPropertyChanged(
			PropertyChangedEventArgs e, FieldSettings settings, object settingsOwner, 
			bool firstPassForPresenterFlag, bool firstPassForFieldLayoutFlag,
			FieldItem fieldItem, FieldLayout fieldLayout, DataPresenterBase presenter)
		{
			bool isPresenterInitialized = null != presenter && presenter.IsInitialized;

			bool raisePropertyChangedEvent = false;
			List<string> extraPropertyNames = new List<string>();
			Field field = fieldItem as Field;
			// Style regeneration defaults to on only for settings owned by the presenter or a
			// layout. Many cases switch it off because their change does not affect generated
			// styles.
			bool ensureStyles = settingsOwner is DataPresenterBase || settingsOwner is FieldLayout;

			switch (e.PropertyName)
			{
				case "AllowGroupBy":
					// The group-by area is updated directly here, so the shared style refresh at
					// the end is turned off.
					if (presenter != null && firstPassForPresenterFlag)
						presenter.BumpGroupByAreaStyleVersion();

					raisePropertyChangedEvent = true;

					ensureStyles = false;
					break;

				case "CellValuePresenterStyleSelector":
					if (field != null)
					{
						// The flag records whether any style selector resolves for this column. A
						// notification is raised only when the column itself owns the changed
						// settings.
						field._hasCellValuePresenterStyleSelector = null != fieldItem.GetResolvedValue<System.Windows.Controls.StyleSelector>(FieldSettings.CellValuePresenterStyleSelectorProperty, null, null);

						if (fieldItem == settingsOwner)
							fieldItem.RaisePropertyChangedEventHelper("CellValuePresenterStyleResolved");
					}

					break;

				case "EditorStyleSelector":
					if (field != null)
					{
						field._hasEditorStyleSelector = null != fieldItem.GetResolvedValue<System.Windows.Controls.StyleSelector>(FieldSettings.EditorStyleSelectorProperty, null, null);

						if (fieldItem == settingsOwner)
							fieldItem.RaisePropertyChangedEventHelper("EditorStyleResolved");
					}

					break;

				case "LabelPresenterStyleSelector":

					if (field != null && fieldItem == settingsOwner)
						fieldItem.RaisePropertyChangedEventHelper("LabelPresenterStyleResolved");

					break;

				case "CellValuePresenterStyle":
				case "ExpandedCellStyle":
				case "GroupByRecordPresenterStyle":
				case "LabelPresenterStyle":
				case "MergedCellPresenterStyle":
					raisePropertyChangedEvent = true;
					break;

				case "LayoutDisplayMode":
				case "IsExpandable":
				case "CellContentAlignment":
					if (null != presenter && firstPassForPresenterFlag)
					{
						ensureStyles = true;
					}

					// Only Field instances carry the alignment cache and a layout item version
					// here. For CellContentAlignment the cache is cleared, so the next read
					// resolves it again.
					if (field != null)
					{
						if (e.PropertyName == "CellContentAlignment")
							field._cachedCellContentAlignmentResolved = null;

						fieldItem.BumpLayoutItemVersion();
					}


					raisePropertyChangedEvent = true;

					break;

				case "CellMaxWidth":
					if (fieldItem != null)
					{
						// The resolved max width is read after the change and passed both to the
						// size recalculation and to Restrict. NaN goes in the min slot, so only
						// the max side is constrained.
						double previousMaxSize = fieldItem.CellMaxWidthResolved_Internal;

						fieldItem.ProcessSizeChange(true, true, SizeChangeType.Max, previousMaxSize);

						// when the max changes we should refit it to the specified max...
						if (null != fieldItem.ExplicitResizeInfoMember)
							fieldItem.ExplicitResizeInfoMember.Restrict(false, true, double.NaN, previousMaxSize);
					}

					raisePropertyChangedEvent = true;
					break;

				case "CellMinWidth":
					if (field != null)
					{
						// The min case mirrors the max case, with the new min passed in the min
						// slot and NaN in the max slot.
						double newMinSize = field.CellMinWidthResolved;

						fieldItem.ProcessSizeChange(true, true, SizeChangeType.Min, newMinSize);

						// when the min changes we should refit it to the specified min...
						if (null != fieldItem.ExplicitResizeInfoMember)
							fieldItem.ExplicitResizeInfoMember.Restrict(false, true, newMinSize, double.NaN);
					}

					raisePropertyChangedEvent = true;
					break;

				case "CellWidth":
					if (field != null)
					{
						// always clear the explicit field width when we get a notification
						// that the width itself changed. If the user then resizes they'll
						// cause the explicit flag to be set again
						if (null != fieldItem.ExplicitResizeInfoMember)
							fieldItem.ExplicitResizeInfoMember.ClearExplicit(false, true);

						// Clearing the explicit resize first means the resolved cell width drives
						// the size change rather than any width set earlier by dragging.
						fieldItem.ProcessSizeChange(true, true, SizeChangeType.Size, field.CellWidthResolvedInternal);
					}

					raisePropertyChangedEvent = true;
					break;

				case "LabelMaxWidth":
					if (fieldItem != null)
					{
						double previousMaxSize = fieldItem.LabelMaxWidthResolved;

						fieldItem.ProcessSizeChange(false, true, SizeChangeType.Max, previousMaxSize);

						// when the max changes we should refit it to the specified max...
						if (null != fieldItem.ExplicitResizeInfoMember)
							fieldItem.ExplicitResizeInfoMember.Restrict(true, true, double.NaN, previousMaxSize);
					}

					raisePropertyChangedEvent = true;
					break;

				case "LabelMinWidth":
					if (fieldItem != null)
					{
						double newMinSize = fieldItem.LabelMinWidthResolved;

						fieldItem.ProcessSizeChange(false, true, SizeChangeType.Min, newMinSize);

						// when the min changes we should refit it to the specified min...
						if (null != fieldItem.ExplicitResizeInfoMember)
							fieldItem.ExplicitResizeInfoMember.Restrict(true, true, newMinSize, double.NaN);
					}

					raisePropertyChangedEvent = true;
					break;

				case "LabelWidth":
					if (fieldItem != null)
					{
						// always clear the explicit field width when we get a notification
						// that the width itself changed. If the user then resizes they'll
						// cause the explicit flag to be set again
						if (null != fieldItem.ExplicitResizeInfoMember)
							fieldItem.ExplicitResizeInfoMember.ClearExplicit(true, true);

						fieldItem.ProcessSizeChange(false, true, SizeChangeType.Size, fieldItem.LabelWidthResolvedInternal);
					}

					raisePropertyChangedEvent = true;
					break;

				case "CellHeight":
					if (field != null)
					{
						// always clear the explicit field height when we get a notification
						// that the height itself changed. If the user then resizes they'll
						// cause the explicit flag to be set again
						if (null != fieldItem.ExplicitResizeInfoMember)
							fieldItem.ExplicitResizeInfoMember.ClearExplicit(false, false);

						// In ProcessSizeChange the first flag selects cell (true) or label (false)
						// and the second selects width (true) or height (false). Here that means
						// cell height.
						fieldItem.ProcessSizeChange(true, false, SizeChangeType.Size, field.CellHeightResolvedInternal);
					}

					raisePropertyChangedEvent = true;
					break;

				case "CellMaxHeight":
					if (field != null)
					{
						double previousMaxSize = field.CellMaxHeightResolved;

						fieldItem.ProcessSizeChange(true, false, SizeChangeType.Max, field.CellMaxHeightResolved);

						// when the max changes we should refit it to the specified max...
						if (null != fieldItem.ExplicitResizeInfoMember)
							fieldItem.ExplicitResizeInfoMember.Restrict(false, false, double.NaN, previousMaxSize);
					}

					raisePropertyChangedEvent = true;
					break;

				case "CellMinHeight":
					if (field != null)
					{
						double newMinSize = field.CellMinHeightResolved;

						fieldItem.ProcessSizeChange(true, false, SizeChangeType.Min, newMinSize);

						// when the min changes we should refit it to the specified min...
						if (null != fieldItem.ExplicitResizeInfoMember)
							fieldItem.ExplicitResizeInfoMember.Restrict(false, false, newMinSize, double.NaN);
					}

					raisePropertyChangedEvent = true;
					break;

				case "LabelHeight":
					if (fieldItem != null)
					{
						// always clear the explicit field height when we get a notification
						// that the height itself changed. If the user then resizes they'll
						// cause the explicit flag to be set again
						if (null != fieldItem.ExplicitResizeInfoMember)
							fieldItem.ExplicitResizeInfoMember.ClearExplicit(true, false);

						fieldItem.ProcessSizeChange(false, false, SizeChangeType.Size, fieldItem.LabelHeightResolvedInternal);
					}

					raisePropertyChangedEvent = true;
					break;

				case "LabelMaxHeight":
					if (fieldItem != null)
					{
						double previousMaxSize = fieldItem.LabelMaxHeightResolved;

						fieldItem.ProcessSizeChange(false, false, SizeChangeType.Max, previousMaxSize);

						// when the max changes we should refit it to the specified max...
						if (null != fieldItem.ExplicitResizeInfoMember)
							fieldItem.ExplicitResizeInfoMember.Restrict(true, false, double.NaN, previousMaxSize);
					}

					raisePropertyChangedEvent = true;
					break;

				case "LabelMinHeight":
					if (fieldItem != null)
					{
						double newMinSize = fieldItem.LabelMinHeightResolved;

						fieldItem.ProcessSizeChange(false, false, SizeChangeType.Min, newMinSize);

						// when the min changes we should refit it to the specified min...
						if (null != fieldItem.ExplicitResizeInfoMember)
							fieldItem.ExplicitResizeInfoMember.Restrict(true, false, newMinSize, double.NaN);
					}

					raisePropertyChangedEvent = true;
					break;

				case "InvalidValueBehavior":
				case "LabelClickAction":
					// Update any elements based on the new settings
					raisePropertyChangedEvent = true;
					break;

				case "AllowSummaries":
				case "AllowHiding":
					raisePropertyChangedEvent = true;
					ensureStyles = false;

					if (firstPassForPresenterFlag && presenter != null)
						presenter.DirtyFieldChooserFields();
					break;

				case "MergedCellEvaluationCriteria":
				case "MergedCellEvaluator":
				case "MergedCellMode":
					ensureStyles = false;

					// Changing any merge setting dirties the layout's cache of merged-cell fields.
					// The field version is bumped only when the field is already attached to a
					// presenter.
					if (fieldLayout != null)
						fieldLayout.Fields.DirtyMergedCellFieldCache();

					if (field != null && field.Owner != null && field.Owner.DataPresenter != null)
						field.BumpVersion();
					break;

				case "MergedCellPresenterStyleSelector":
					if (field != null && fieldItem == settingsOwner)
						fieldItem.RaisePropertyChangedEventHelper("MergedCellPresenterStyleResolved");

					break;
				case "SummaryUIType":
					raisePropertyChangedEvent = true;
					ensureStyles = false;
					// The summary UI type also changes AllowSummariesResolved, so that name is
					// raised in addition to SummaryUIType.
					extraPropertyNames.Add("AllowSummariesResolved");
					break;

				case "SummaryDisplayArea":
					if (null != fieldLayout && firstPassForFieldLayoutFlag && null != fieldLayout.SummaryDefinitionsIfAllocated)
						fieldLayout.SummaryDefinitionsIfAllocated.BumpSummariesVersion();
					ensureStyles = false;
					break;

				case "AllowFixing":
					ensureStyles = false;

					if (fieldLayout != null && fieldItem != null | firstPassForFieldLayoutFlag)
					{
						// A fixing change can move the field between fixed and unfixed lists, so
						// the layout's fixed state is marked dirty before the field verifies its
						// own.
						fieldLayout.DirtyFixedState();

						if (firstPassForFieldLayoutFlag || settingsOwner is Field)
							// We need to bump the version of the layout instead of the presenter since the logical
							// structure of each layout may differ due to this setting
							fieldLayout.InternalVersion++;
					}

					// We need to verify the fixed state to make sure the field is
					// properly placed in the appropriate list.
					//
					if (fieldItem != null)
					{
						fieldItem.VerifyFixedState();
						raisePropertyChangedEvent = true;
					}
					break;

				case "AutoSizeOptions":
				case "AutoSizeScope":
					ensureStyles = false;

					if (firstPassForFieldLayoutFlag)
						fieldLayout.AutoSizeInfo.OnAutoSizeSettingsChanged();
					break;

				case "Width":
				case "Height":
					ensureStyles = false;

					if (fieldItem != null)
					{
						// Width and Height share a case. The flag picks which cached size to drop
						// and which dimension's explicit resize to clear, for both label (true)
						// and cell (false).
						bool isWidthPropChange = e.PropertyName == "Width";

						if (isWidthPropChange)
							fieldItem.ClearCachedWidth();
						else
							fieldItem.ClearCachedHeight();

						// if the field has had its width or height set then clear any
						// resizing performed by a user since width/height are mutually
						// exclusive with resized width/height
						if (null != fieldItem.ExplicitResizeInfoMember)
						{
							fieldItem.ExplicitResizeInfoMember.ClearExplicit(true, isWidthPropChange);
							fieldItem.ExplicitResizeInfoMember.ClearExplicit(false, isWidthPropChange);
						}
					}

					if (firstPassForFieldLayoutFlag)
						fieldLayout.OnFieldWidthHeightChanged();
					break;
					
				case "ExpandGroupByRecordsByDefault":
					if (field != null)
						field._cachedExpandGroupByRecordsByDefault = null;
					ensureStyles = false;
					break;

				case "FilterOperatorDefaultValue":
				case "FilterOperatorDropDownItems":
				case "EditAsType":
					// Of these three, only EditAsType can change editors and so needs styles
					// regenerated; the two filter-operator settings only raise notifications.
					ensureStyles = e.PropertyName == "EditAsType";
					raisePropertyChangedEvent = true;

					if (field != null)
					{
						// clear the cached EditAsTypeResolved value
						field._cachedEditAsTypeResolved = null;
						field._cachedEditAsTypeResolvedUnderlying = null;

						// The edit type and the default filter operators feed the filter UI, so
						// the field's filter caches are marked dirty along with the EditAsType
						// caches.
						field.DirtyRecordFilterRelatedCache(true);
					}

					// These changes will likely result in changes in filters, so bump the layout version.
					if ( fieldLayout != null && firstPassForFieldLayoutFlag )
						fieldLayout.InternalVersion++;
					break;

				case "AllowCrossFieldRecordFiltering":
					ensureStyles = false;
					raisePropertyChangedEvent = true;
					break;

				case "AllowRecordFiltering":
				case "FilterClearButtonVisibility":
				case "FilterEvaluationTrigger":
				case "FilterOperandUIType":
				case "FilterStringComparisonType":
					{
						ensureStyles = false;
						raisePropertyChangedEvent = true;

						if (fieldLayout != null && firstPassForFieldLayoutFlag)
						{
							// bump the version so the special records are regenerated, if necessary
							fieldLayout.BumpSpecialRecordsVersion();

							// We need to bump the version of the layout instead of the presenter since the logical
							// structure of each layout may differ due to this setting
							fieldLayout.InternalVersion++;
						}

						// The filter ui is dependent on this property
						if ("AllowRecordFiltering" == e.PropertyName)
							extraPropertyNames.Add("FilterOperandUITypeResolved");
						else if (fieldLayout != null && e.PropertyName == "FilterStringComparisonType")
						{
							// A different string comparison changes which records pass the
							// existing filters, so the filter version is bumped to re-evaluate
							// them.
							fieldLayout.BumpRecordFilterVersion();
						}

						// No reason to clear the cache if the FilterOperandUIType is not
						// the one that changed
						if (field != null && "FilterOperandUIType" == e.PropertyName)
							field.DirtyRecordFilterRelatedCache(true);
					}

					break;

				case "FilterComparer":
				case "FilterEvaluator":
					{
						raisePropertyChangedEvent = true;

						ensureStyles = false;

						if (fieldLayout != null && firstPassForFieldLayoutFlag)
						{
							fieldLayout.BumpRecordFilterVersion();
						}
					}
					break;

				case "FilterCellValuePresenterStyle":
				case "FilterCellEditorStyle":
					{
						raisePropertyChangedEvent = true;
					}

					break;

				case "EditorType":
				case "EditorStyle":
					// On the layout's first pass, editor changes regenerate styles and exit
					// without a notification. Otherwise a notification is raised only for the
					// field that owns the settings.
					if ( firstPassForFieldLayoutFlag && null != fieldLayout )
					{
						ensureStyles = true;
						break;
					}

					if (null == fieldItem || fieldItem != settingsOwner)
						break;

					raisePropertyChangedEvent = true;
					break;

				case "SupportDataErrorInfo":
					raisePropertyChangedEvent = true;

					if ( firstPassForPresenterFlag && null != presenter )
					{
						ensureStyles = true;
					}

					if (field != null)
						field._cachedSupportDataErrorInfoResolved = -1;

					break;

				case "GroupByEvaluator":
				case "SortComparisonType":
				case "GroupByMode":
					
					if ( null != field )
						field._cachedGroupByEvaluator = null;

					raisePropertyChangedEvent = true;
					
					// The group by evaluator must be recached after this change.
					if ( "GroupByEvaluator" != e.PropertyName )
						extraPropertyNames.Add( "GroupByEvaluatorResolved" );

					break;

				case "DataValueChangedScope":
				case "DataValueChangedNotificationsActive":
				case "DataValueChangedHistoryLimit":
					ensureStyles = false;

					if (fieldLayout != null)
						fieldLayout.Fields.RefreshDataValueChangedCounts();

					if ( null != field )
					{
						field._cachedDataValueChangedHistoryLimitResolved   = null;
						field._cachedDataValueChangedNotificationsActiveResolved  = null;
						field._cachedDataValueChangedScopeResolved          = null;
					}

					break;

				case "ExpandableFieldRecordExpansionMode":
				case "ExpandableFieldRecordHeaderDisplayMode":
					if ( null != presenter )
					{
						// Expansion and header display modes change how many rows an expandable
						// field produces, so scroll counts are recalculated.
						presenter.BumpScrollCountRecalcVersion();

						raisePropertyChangedEvent = true;
					}
					break;

				case "AllowCollapseEmptyCells":
					
					// Force recalc of LRS
					ensureStyles = false;

					raisePropertyChangedEvent = true;

					if (firstPassForFieldLayoutFlag)
						fieldLayout.BumpLayoutManagerVersion();
					break;

				case "NonSpecificNotificationBehavior":
					ensureStyles = false;

					raisePropertyChangedEvent = true;
					
					if (field != null)
						field._cachedNonSpecificNotificationBehavior = NonSpecificNotificationBehavior.Default;
					break;

				case "FilterLabelIconDropDownType":
				case "FilterConditionOptimizationThreshold":
				case "ExcelStyleFilterSearchOperator":
					raisePropertyChangedEvent = true;
					ensureStyles = false;
					break;
			}

			// ensure the styles are refetched if any setting changed - except if a field
			// changed its own settings
			//
			if ( ensureStyles && null != presenter && firstPassForPresenterFlag )
			{
				// Runs only once per presenter-level pass. A presenter-level change invalidates
				// generated styles for the presenter, while a layout-level change posts a delayed
				// invalidation on that layout only.
				presenter.BumpGroupByAreaStyleVersion();

				// we should only invalidate the styles for this pane control if the FieldLayout didn't change
				if ( null == fieldLayout )
					presenter.InvalidateGeneratedStylesAsync(true);
				else
					fieldLayout.PostDelayedInvalidation(true);
			}

			// For example, a change to "LabelClickAction" raises "LabelClickActionResolved" on the
			// field item. Nothing is raised when no field item was passed in.
			if (raisePropertyChangedEvent && null != fieldItem)
				fieldItem.RaisePropertyChangedEventHelper(e.PropertyName + "Resolved");

			if (null != fieldItem)
			{
				// Sometimes we need to raise additional PropertyChanged events.
				for (int i = 0, count = extraPropertyNames.Count; i < count; i++)
				{
					fieldItem.RaisePropertyChangedEventHelper(extraPropertyNames[i]);
				}
			}
		}

		internal void ReleaseCellValuePresenter(CellValuePresenter presenter)
		{
			// The pool is created even when presenter is null, but a null presenter is never
			// pushed. Pooled presenters remain until the view changes.
			if (this._cachedCellValuePresenters == null)
				this._cachedCellValuePresenters = new Stack<Infragistics.Windows.DataPresenter.CellValuePresenter>();

			if (null != presenter)
				this._cachedCellValuePresenters.Push(presenter);
		}

		internal void SetFilterCellEditorStyle(Infragistics.Windows.Editors.ValueEditor editor)
		{
			if (null == editor)
				return;

			// A resolved filter style is applied directly. Otherwise a locally set style is
			// cleared, so an earlier filter style does not linger on a reused editor.
			Style style = this.FilterCellEditorStyleResolved;

			if (style != null)
			{
				editor.SetValue(FrameworkElement.StyleProperty, style);
				return;
			}

			object local = editor.ReadLocalValue(FrameworkElement.StyleProperty);

			// ReadLocalValue returns UnsetValue when nothing is set locally, so ClearValue runs
			// only when a local style exists.
			if (local != DependencyProperty.UnsetValue)
				editor.ClearValue(FrameworkElement.StyleProperty);
		}

		/// <summary>
		/// Sets the backing field directly, with no change notification and no layout update.
		/// </summary>
		internal void SetOverallCellPosition(FieldPosition? value)
		{
			this._cellOverallPosition = value;
		}

		internal void SetIsGroupBy(bool isGroupBy)
		{
			// IsGroupBy is announced only on a real change.
			if (this._isGroupBy != isGroupBy)
			{
				this._isGroupBy = isGroupBy;

				base.RaisePropertyChangedEvent("IsGroupBy");
			}

			// the visibility when grouped should be checked whenever the 
			// group-by state changes
			if (this.CellVisibilityWhenGroupedResolved != Visibility.Visible)
				base.RaisePropertyChangedEvent("VisibilityResolved");
		}

		internal void SetIsPrimaryInternal(bool isPrimary)
		{
			// Only the flag is stored; the owner's PrimaryField is not updated here.
			this._isPrimary = isPrimary;
		}

		internal void SetLastFilterOperator(ComparisonOperator? filterOperator)
		{
			// Comparing the nullable values treats two nulls as equal, so setting null twice
			// raises the event only once.
			if (!(filterOperator == this._lastFilterOperator))
			{
				this._lastFilterOperator = filterOperator;
				base.RaisePropertyChangedEvent("LastFilterOperator");
			}
		}

		/// <summary>
		/// Called for consecutive record pairs. It first refuses merges across selection
		/// boundaries, then asks a custom evaluator or compares values by the resolved criteria.
		/// The last record tested and its value are cached, so a run of pairs reads each record's
		/// value once.
		/// </summary>
		internal bool ShouldCellsBeMerged(DataRecord dr1, DataRecord dr2, out object value)
		{
			value = null;

			// don't merge if only one row is selected or active and no cells are selected
			if ((dr1.IsActive || dr1.IsSelected) != (dr2.IsActive || dr2.IsSelected))
			{
				// Exactly one record is active or selected. When no cells are selected, the row
				// highlight would split the merge, so the cells are kept apart.
				if (dr1.DataPresenter.SelectedItems.Cells.Count == 0)
				{
					return false;
				}
			}

			// Only cells that already exist are checked. A record whose cell was never allocated
			// counts as having an unselected cell.
			Cell selectedCell1 = dr1.GetCellIfAllocated(this);
			Cell selectedCell2 = dr2.GetCellIfAllocated(this);

			if (selectedCell1 != null)
			{
				if (selectedCell2 != null)
				{
					// if one is selected but the other isn't, do not merge
					if (selectedCell1.IsSelected != selectedCell2.IsSelected)
						return false;
				}
				else
				{
					// record 1's cell is selected but record 2's cell isn't
					if (selectedCell1.IsSelected)
						return false;
				}
			}
			else if (selectedCell2 != null)
			{
				// record 2's cell is selected but record 1's cell isn't
				if (selectedCell2.IsSelected)
					return false;
			}

			IMergedCellEvaluator evaluator = this.MergedCellEvaluatorResolved;

			if (evaluator != null)
			{
				if (evaluator.ShouldCellsBeMerged(dr1, dr2, this))
				{
					// When dr1 was the second record of the previous merged pair, the value from
					// the start of the run is reused. For example, with A, B and C all merged, the
					// pair (A, B) computes A's value and the pair (B, C) returns that same value.
					value = this._lastRecordTestedForMerge == dr1 ? this._lastMergedCellValue : (this._lastMergedCellValue = evaluator.GetMergedCellValue(dr1, this));
					this._lastRecordTestedForMerge = dr2;
					return true;
				}
				else
				{
					// A failed merge resets the cache, so the next run computes its value from its
					// own first record.
					this._lastRecordTestedForMerge = null;
					this._lastMergedCellValue = null;
					return false;
				}
			}

			CellValueType valueType;

			switch (this.MergedCellEvaluationCriteriaResolved)
			{
				case MergedCellEvaluationCriteria.Converted:
					valueType = CellValueType.Converted;
					break;
				case MergedCellEvaluationCriteria.EditAsType:
					valueType = CellValueType.EditAsType;
					break;
				case MergedCellEvaluationCriteria.RawValue:
					valueType = CellValueType.Raw;
					break;
				case MergedCellEvaluationCriteria.DisplayText:
				default:
					// Display-text comparison is the default and uses no caching; any criteria not
					// listed above also fall back to it.
					return dr1.GetCellText(this) == dr2.GetCellText(this);
			}

			// If dr1 was dr2 in the previous call, the value stored for it then is reused instead
			// of reading the cell again.
			object mergedValue = this._lastRecordTestedForMerge == dr1 ? this._lastMergedCellValue : dr1.GetCellValue(this, valueType);
			// dr2's value is stored before the comparison, so the next pair, which starts with
			// dr2, can reuse it.
			this._lastMergedCellValue = dr2.GetCellValue(this, valueType);
			this._lastRecordTestedForMerge = dr2;

			value = mergedValue;
			// Equality uses Object.Equals, so boxed numbers of different types do not match and
			// two nulls do match.
			bool retVal = Object.Equals(mergedValue, this._lastMergedCellValue);

			if (retVal)
				value = mergedValue;

			return retVal;
		}
		#endregion // Private Members

		#region Base Class Override Implementations

		#region ShouldSerialize

		/// <summary>
		/// Determines if the object or its properties should be serialized.
		/// </summary>
		/// <returns>True if the object or any of its properties are set to other than their default values.</returns>
		/// <seealso cref="ISupportInitialize"/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerialize()
		{			
			if (!this._autoGenerated)
				return true;

			if (this.ShouldSerializeSettings() 
				|| ShouldSerializeColumnSpan()
				|| ShouldSerializeColumn()
				|| ShouldSerializeDataType()
				|| ShouldSerializeIsExpandable()
				|| ShouldSerializeIsPrimary()
				|| ShouldSerializeLabel()
				|| ShouldSerializeName()
				|| ShouldSerializeRow()
				|| ShouldSerializeRowSpan()
				|| ShouldSerializeVisibility()
				)
				return true;

			// If none of the listed properties differ from their defaults, the generic helper
			// checks the field's remaining properties.
			return GridUtilities.ShouldSerialize(this);
		}

		#endregion // ShouldSerialize

		#endregion // Base Class Override Implementations
	}
}
