/*
 * Chooses WPF styles for the grid's cells, editors, labels, headers, record presenters and record
 * selectors. Each selector first finds the relevant field or field layout from the item, then the
 * container, then the container's ancestors, and then walks a fixed precedence of settings down to
 * the control's default style. The two abstract selectors hold that precedence, while each
 * concrete selector only locates the field or layout and, for some, checks a style set directly on
 * the field first. Alongside them are small holders for drill-down and panel state, a one-shot
 * command that waits for the next LayoutUpdated before running at background priority, and a
 * timestamped key record. The last piece is an enumerator that yields the visible records at the
 * pivot's nesting depth between a pivot and an end record, crossing parent boundaries.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Infragistics.Controls;
using Infragistics.Windows.Commands;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataSources;
using Infragistics.Windows.Reporting;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Scrolling;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.DataPresenter
{
	public abstract partial class DataPresenterBase : IGControlBase,
		IResizeHost,
		ISelectionHost,
		ICommandHost,
		IDeferredScrollHost,
		IViewPanelInfo,
		IAutoResizeHost,
		IWeakEventListener,
		ISupportScrollHelper,
		IEmbeddedVisualPaginatorFactory,
		IAsyncPagingDataSourceConsumer,
		IComplexFocusableControl
	{
		#region DrillDownStackItem (class)

		private partial class DrillDownStackItem
		{
			/// <summary>
			/// Read-only accessors for the state kept for one drill-down level: the record
			/// presenter, its list control and that list control's offset.
			/// </summary>
			internal RecordPresenter RecordPresenter
			{
				get { return _recordPresenter; }
			}

			internal RecordListControl RecordListControl
			{
				get { return _recordListControl; }
			}

			internal Point RecordListControlOffset
			{
				get { return _recordListControlOffset; }
			}
		}

		#endregion //DrillDownStackItem

		#region DrillActionItem (class)

		/// <summary>
		/// Pairs a record with a flag telling whether the action expands it or not; both values are
		/// fixed at construction and have no setters.
		/// </summary>
		private class DrillActionItem
		{
			#region Member Variables

			private bool _expand;
			private Record _record;

			#endregion //Member Variables

			#region Constructor

			internal DrillActionItem(bool expand, Record record)
			{
				_expand = expand;
				_record = record;
			}

			#endregion //Constructor

			#region Properties

			internal bool Expand
			{
				get { return _expand; }
			}

			internal Record Record
			{
				get { return _record; }
			}

			#endregion //Properties
		}

		#endregion //DrillActionItem

		#region ListBoxPanelSettings (class)

		/// <summary>
		/// LayoutVersion starts at -1 rather than 0 so that it differs from any nonnegative version
		/// before one is assigned.
		/// </summary>
		private class ListBoxPanelSettings
		{
			internal Panel Panel;
			internal int	LayoutVersion = -1;
		}

		#endregion //ListBoxPanelSettings

		#region DPFieldSettingsStyleSelector Classes

		/// <summary>
		/// Base for selectors whose styles live on FieldSettings. Subclasses supply the style and
		/// selector dependency properties to read, plus the element type whose default style is the
		/// last resort; a null element type makes the chain end in null.
		/// </summary>
		internal abstract class FieldSettingsStyleSelector : StyleSelector
		{
			internal readonly DataPresenterBase _presenter;
			DependencyProperty _styleProperty;
			DependencyProperty _selectorProperty;
			Type _elementType;

			protected FieldSettingsStyleSelector( DataPresenterBase presenter, DependencyProperty styleProperty, DependencyProperty selectorProperty, Type elementType )
			{
				_presenter = presenter;
				_styleProperty = styleProperty;
				_selectorProperty = selectorProperty;
				_elementType = elementType;
			}

			/// <summary>
			/// Within one FieldSettings object the selector wins over the plain style. If the
			/// selector property holds a StyleSelector that returns a style, that style is used;
			/// otherwise the style property value is returned, and a null there sends the caller on
			/// to the next settings level.
			/// </summary>
			protected virtual Style GetSettingsStyle( FieldSettings settings, object item, DependencyObject container )
			{
				StyleSelector styleSelector = (StyleSelector)settings.GetValue( _selectorProperty );

				Style style = null;

				if ( null != styleSelector )
					style = styleSelector.SelectStyle( item, container );

				return style ?? (Style)settings.GetValue( _styleProperty );
			}

			/// <summary>
			/// Stops at the first non-null result, in this order: the field's own settings, then
			/// the owning layout's FieldSettings, then the presenter's FieldSettings, then the
			/// element type's default style. When fieldItem is non-null its Owner replaces the
			/// fieldLayout argument, so that argument only matters when no field item was found.
			/// Example: a Field with no settings whose layout sets only the style property yields
			/// that layout style without the presenter being consulted.
			/// </summary>
			protected Style SelectStyle( FieldItem fieldItem, FieldLayout fieldLayout, object item, DependencyObject container )
			{
				Style result;

				if ( fieldItem != null )
				{
					// A FieldItem that is not a Field skips the field level and starts at its
					// owner's layout settings.
					Field field = fieldItem as Field;

					if ( null != field && field.HasSettings )
					{
						result = this.GetSettingsStyle( field.Settings, item, container );

						if ( null != result )
							return result;
					}

					fieldLayout = fieldItem.Owner;
				}

				if ( null != fieldLayout && fieldLayout.HasFieldSettings )
				{
					result = this.GetSettingsStyle( fieldLayout.FieldSettings, item, container );

					if ( null != result )
						return result;
				}

				if ( _presenter.HasFieldSettings )
				{
					result = this.GetSettingsStyle( _presenter.FieldSettings, item, container );

					if ( null != result )
						return result;
				}

				// Selectors built with a null element type, such as the editor selector, return
				// null when no settings level supplies a style.
				return _elementType != null ? _presenter.GetDefaultStyle( _elementType ) : null;
			}
		}

		#endregion // FieldSettingsStyleSelector

		#region DPFieldLayoutSettingsStyleSelector Classes

		/// <summary>
		/// Same fall-through idea as FieldSettingsStyleSelector, but over FieldLayoutSettings: the
		/// layout's settings, then the presenter's, then the default style.
		/// </summary>
		internal abstract class FieldLayoutSettingsStyleSelector : StyleSelector
		{
			internal readonly DataPresenterBase _presenter;
			DependencyProperty _styleProperty;
			DependencyProperty _selectorProperty;
			Type _elementType;

			protected FieldLayoutSettingsStyleSelector( DataPresenterBase presenter, DependencyProperty styleProperty, DependencyProperty selectorProperty, Type elementType )
			{
				_presenter = presenter;
				_styleProperty = styleProperty;
				_selectorProperty = selectorProperty;
				_elementType = elementType;
			}

			protected Style GetSettingsStyle( FieldLayoutSettings settings, object item, DependencyObject container )
			{
				Style style = null;

				// Subclasses pass a null selector property when the setting has no selector
				// counterpart. Skipping GetValue here keeps a null property from being passed to
				// it, and only the style property is then read.
				if ( _selectorProperty != null )
				{
					StyleSelector styleSelector = (StyleSelector)settings.GetValue( _selectorProperty );

					if ( null != styleSelector )
						style = styleSelector.SelectStyle( item, container );
				}

				return style ?? (Style)settings.GetValue( _styleProperty );
			}

			/// <summary>
			/// Example: a layout whose Settings leave the style unset falls through to the
			/// presenter's FieldLayoutSettings; if that is also unset, the element type's default
			/// style is returned.
			/// </summary>
			protected Style SelectStyle( FieldLayout fieldLayout, object item, DependencyObject container )
			{
				if ( null != fieldLayout && fieldLayout.HasSettings )
				{
					Style style = this.GetSettingsStyle( fieldLayout.Settings, item, container );

					if ( null != style )
						return style;
				}

				if ( _presenter.HasFieldLayoutSettings )
				{
					Style style = this.GetSettingsStyle( _presenter.FieldLayoutSettings, item, container );

					if ( null != style )
						return style;
				}

				return _elementType != null ? _presenter.GetDefaultStyle( _elementType ) : null;
			}
		}

		#endregion // DPStyleSelector(s)

		#region DPCellPresenterStyleSelector Class

		/// <summary>
		/// Resolves the field item for a CellPresenter in this order: the item's Field, the
		/// container's Field, the container's FieldGroup, then the Field and then the FieldGroup
		/// values found on the container's ancestors.
		/// </summary>
		internal class DPCellPresenterStyleSelector : FieldSettingsStyleSelector
		{
			internal DPCellPresenterStyleSelector( DataPresenterBase presenter )
				: base( presenter, FieldSettings.CellPresenterStyleProperty, FieldSettings.CellPresenterStyleSelectorProperty, typeof( CellPresenter ) )
			{ }

			/// <summary>
			/// Reads the typed CellPresenterStyleSelector and CellPresenterStyle properties in the
			/// same order as the base: a selector result first, the plain style second.
			/// </summary>
			protected override Style GetSettingsStyle( FieldSettings settings, object item, DependencyObject container )
			{
				StyleSelector styleSelector = settings.CellPresenterStyleSelector;

				Style style = null;

				if ( null != styleSelector )
					style = styleSelector.SelectStyle( item, container );

				return style ?? settings.CellPresenterStyle;
			}

			public override Style SelectStyle( object item, DependencyObject container )
			{
				FieldItem fieldItem = null;

				CellPresenter cp = item as CellPresenter;

				if ( null != cp )
					fieldItem = cp.Field;

				// The container is only consulted when the item did not yield a field item.
				if ( null == fieldItem && null != container )
				{
					cp = container as CellPresenter;

					if ( null != cp )
					{
						fieldItem = cp.Field;

						// A cell presenter for a field group has no Field, so the group stands in
						// as the field item; because it is not a Field, the base starts it at its
						// owner layout's settings.
						if ( null == fieldItem )
							fieldItem = cp.FieldGroup;
					}

					// Ancestor lookup tries the attached Field value first and the FieldGroup
					// value only if that finds nothing.
					if ( null == fieldItem && container is Visual )
					{
						fieldItem = Utilities.GetAncestorPropertyValue( (Visual)container, CellPresenter.FieldProperty, _presenter ) as FieldItem;

						if ( null == fieldItem )
							fieldItem = Utilities.GetAncestorPropertyValue( (Visual)container, CellPresenter.FieldGroupProperty, _presenter ) as FieldItem;
					}
				}

				// A null layout is passed: the layout comes from the field item's owner, or, with
				// no field item, only the presenter's settings and the default style remain.
				return this.SelectStyle( fieldItem, null, item, container );
			}
		}

		#endregion // DPCellPresenterStyleSelector

		#region DPCellValuePresenterStyleSelector Class

		/// <summary>
		/// Works like the cell presenter selector, but a style set directly on the Field's
		/// CellValuePresenterStyle beats every settings level.
		/// </summary>
		internal class DPCellValuePresenterStyleSelector : FieldSettingsStyleSelector
		{
			internal DPCellValuePresenterStyleSelector( DataPresenterBase presenter )
				: base( presenter, FieldSettings.CellValuePresenterStyleProperty, FieldSettings.CellValuePresenterStyleSelectorProperty, typeof( CellValuePresenter ) )
			{ }

			protected override Style GetSettingsStyle( FieldSettings settings, object item, DependencyObject container )
			{
				StyleSelector styleSelector = settings.CellValuePresenterStyleSelector;

				Style style = null;

				if ( null != styleSelector )
					style = styleSelector.SelectStyle( item, container );

				return style ?? settings.CellValuePresenterStyle;
			}

			public override Style SelectStyle( object item, DependencyObject container )
			{
				Field field = null;

				CellValuePresenter presenter = item as CellValuePresenter;

				if ( null != presenter )
					field = presenter.Field;

				if ( null == field && null != container )
				{
					presenter = container as CellValuePresenter;

					if ( null != presenter )
						field = presenter.Field;

					if ( null == field && container is Visual )
						field = Utilities.GetAncestorPropertyValue( (Visual)container, DataItemPresenter.FieldProperty, _presenter ) as Field;
				}

				if ( null != field )
				{
					// The as cast gives null when the field property holds something other than a
					// Style, and that case falls through to the settings chain.
					Style fieldStyle = field.CellValuePresenterStyle as Style;

					if ( null != fieldStyle )
						return fieldStyle;
				}

				return this.SelectStyle( field, null, item, container );
			}
		}

		#endregion // DPCellValuePresenterStyleSelector

		#region DPEditorStyleSelector Class

		/// <summary>
		/// Editor styles have no default element type, so this selector can return null; any style
		/// it does find must target a ValueEditor.
		/// </summary>
		internal class DPEditorStyleSelector : FieldSettingsStyleSelector
		{
			internal DPEditorStyleSelector( DataPresenterBase presenter )
				: base( presenter, FieldSettings.EditorStyleProperty, FieldSettings.EditorStyleSelectorProperty, null )
			{ }

			protected override Style GetSettingsStyle( FieldSettings settings, object item, DependencyObject container )
			{
				StyleSelector styleSelector = settings.EditorStyleSelector;

				Style style = null;

				if ( null != styleSelector )
					style = styleSelector.SelectStyle( item, container );

				return style ?? settings.EditorStyle;
			}

			public override Style SelectStyle( object item, DependencyObject container )
			{
				Style style = this.SelectStyleHelper( item, container );

				// A null result is returned unchecked; only a found style has its target type
				// validated against ValueEditor.
				if ( null != style )
					Utilities.ValidateTargetTypeOfStyle( style, typeof( Infragistics.Windows.Editors.ValueEditor ), "EditorStyle" );

				return style;
			}

			Style SelectStyleHelper( object item, DependencyObject container )
			{
				Field field = null;

				if ( item is CellValuePresenter )
					field = ((CellValuePresenter)item).Field;

				if ( null == field && null != container )
				{
					if ( container is CellValuePresenter )
						field = ((CellValuePresenter)container).Field;

					if ( null == field && container is Visual )
						field = Utilities.GetAncestorPropertyValue( (Visual)container, DataItemPresenter.FieldProperty, _presenter ) as Field;
				}

				// A Field's own EditorStyle takes precedence over every FieldSettings level.
				if ( null != field )
				{
					Style fieldStyle = field.EditorStyle as Style;

					if ( null != fieldStyle )
						return fieldStyle;
				}

				return this.SelectStyle( field, null, item, container );
			}
		}

		#endregion // DPEditorStyleSelector

		#region DPExpandedCellStyleSelector Class

		/// <summary>
		/// Does not override GetSettingsStyle, so the base reads the expanded-cell style and
		/// selector through GetValue. The field comes from a CellValuePresenter item or container,
		/// or from an ancestor's Field value.
		/// </summary>
		internal class DPExpandedCellStyleSelector : FieldSettingsStyleSelector
		{
			internal DPExpandedCellStyleSelector( DataPresenterBase presenter )
				: base( presenter, FieldSettings.ExpandedCellStyleProperty, FieldSettings.ExpandedCellStyleSelectorProperty, typeof( ExpandedCellPresenter ) )
			{ }

			public override Style SelectStyle( object item, DependencyObject container )
			{
				Field field = null;

				if ( item is CellValuePresenter )
					field = ((CellValuePresenter)item).Field;

				if ( null == field && null != container )
				{
					if ( container is CellValuePresenter )
						field = ((CellValuePresenter)container).Field;

					if ( null == field && container is Visual )
						field = Utilities.GetAncestorPropertyValue( (Visual)container, DataItemPresenter.FieldProperty, _presenter ) as Field;
				}
		
				return this.SelectStyle( field, null, item, container );
			}
		}

		#endregion // DPExpandedCellStyleSelector

		#region DPLabelPresenterStyleSelector Class

		/// <summary>
		/// Finds the field from a LabelPresenter item or container, or from the Field value on an
		/// ancestor, then applies the field settings chain with LabelPresenter as the default type.
		/// </summary>
		internal class DPLabelPresenterStyleSelector : FieldSettingsStyleSelector
		{
			internal DPLabelPresenterStyleSelector( DataPresenterBase presenter )
                : base(presenter, FieldSettings.LabelPresenterStyleProperty, FieldSettings.LabelPresenterStyleSelectorProperty, typeof(LabelPresenter))
			{ }

			protected override Style GetSettingsStyle( FieldSettings settings, object item, DependencyObject container )
			{
				StyleSelector styleSelector = settings.LabelPresenterStyleSelector;

				Style style = null;

				if ( null != styleSelector )
					style = styleSelector.SelectStyle( item, container );

				return style ?? settings.LabelPresenterStyle;
			}

			public override Style SelectStyle( object item, DependencyObject container )
			{
				Field field = null;

				if ( item is LabelPresenter )
					field = ((LabelPresenter)item).Field;

				if ( null == field && null != container )
				{
					if ( container is LabelPresenter )
						field = ((LabelPresenter)container).Field;

					if ( null == field && container is Visual )
						field = Utilities.GetAncestorPropertyValue( (Visual)container, DataItemPresenter.FieldProperty, _presenter ) as Field;
				}

				return this.SelectStyle( field, null, item, container );
			}
		}

		#endregion // DPLabelPresenterStyleSelector

		#region DPHeaderPresenterStyleSelector Class

		/// <summary>
		/// Has no selector property, so at each layout level only HeaderPresenterStyle is read.
		/// </summary>
		internal class DPHeaderPresenterStyleSelector : FieldLayoutSettingsStyleSelector
		{
			internal DPHeaderPresenterStyleSelector( DataPresenterBase presenter )
				: base( presenter, FieldLayoutSettings.HeaderPresenterStyleProperty, null, typeof( HeaderPresenter ) )
			{ }

			public override Style SelectStyle( object item, DependencyObject container )
			{
				// Check the DataContext of the container. It should be the FieldLayout.
				FieldLayout fieldLayout = item as FieldLayout;

				// When the item is not a FieldLayout the container's DataContext is tried; a null
				// layout leaves only the presenter's settings and the default style.
				if ( fieldLayout == null && container is FrameworkElement )
					fieldLayout = ((FrameworkElement)container).DataContext as FieldLayout;

				return this.SelectStyle( fieldLayout, item, container );
			}
		}

		#endregion // DPHeaderPresenterStyleSelector

		#region DPHeaderLabelAreaStyleSelector Class

		/// <summary>
		/// Finds the layout from a Record item, a HeaderLabelArea container or the ancestors'
		/// FieldLayout value; with no selector property, only HeaderLabelAreaStyle is read at each
		/// level.
		/// </summary>
		internal class DPHeaderLabelAreaStyleSelector : FieldLayoutSettingsStyleSelector
		{
			internal DPHeaderLabelAreaStyleSelector( DataPresenterBase presenter )
				: base( presenter, FieldLayoutSettings.HeaderLabelAreaStyleProperty, null, typeof( HeaderLabelArea ) )
			{ }

			public override Style SelectStyle( object item, DependencyObject container )
			{
				Record record = item as Record;

				FieldLayout fieldLayout = null;

				if ( null != record )
					fieldLayout = record.FieldLayout;

				if ( null == fieldLayout && null != container )
				{
					if ( container is HeaderLabelArea )
						fieldLayout = ((HeaderLabelArea)container).FieldLayout;

					if ( null == fieldLayout && container is Visual )
						fieldLayout = Utilities.GetAncestorPropertyValue( (Visual)container, HeaderLabelArea.FieldLayoutProperty, _presenter ) as FieldLayout;
				}

				return this.SelectStyle( fieldLayout, item, container );
			}
		}

		#endregion // DPHeaderLabelAreaStyleSelector

		#region DPHeaderPrefixAreaStyleSelector Class

		/// <summary>
		/// Finds the layout from a Record item, a HeaderPrefixArea container or an ancestor's
		/// attached layout value; only HeaderPrefixAreaStyle is read at each level.
		/// </summary>
		internal class DPHeaderPrefixAreaStyleSelector : FieldLayoutSettingsStyleSelector
		{
			internal DPHeaderPrefixAreaStyleSelector( DataPresenterBase presenter )
				: base( presenter, FieldLayoutSettings.HeaderPrefixAreaStyleProperty, null, typeof( HeaderPrefixArea ) )
			{ }

			public override Style SelectStyle( object item, DependencyObject container )
			{
				Record record = item as Record;

				FieldLayout fieldLayout = null;

				if ( null != record )
					fieldLayout = record.FieldLayout;

				if ( null == fieldLayout && null != container )
				{
					if ( container is HeaderPrefixArea )
						fieldLayout = ((HeaderPrefixArea)container).FieldLayout;

					if ( null == fieldLayout && container is Visual )
						fieldLayout = Utilities.GetAncestorPropertyValue( (Visual)container, RecordPrefixArea.FieldLayoutProperty, _presenter ) as FieldLayout;
				}

				return this.SelectStyle( fieldLayout, item, container );
			}
		}

		#endregion // DPHeaderPrefixAreaStyleSelector

		#region DPMergedCellPresenterStyleSelector Class

		/// <summary>
		/// A style set on the Field's MergedCellPresenterStyle beats every settings level;
		/// otherwise the merged-cell selector and style settings are walked from field to
		/// presenter.
		/// </summary>
		internal class DPMergedCellPresenterStyleSelector : FieldSettingsStyleSelector
		{
			internal DPMergedCellPresenterStyleSelector( DataPresenterBase presenter )
				: base( presenter, FieldSettings.MergedCellPresenterStyleProperty, FieldSettings.MergedCellPresenterStyleSelectorProperty, typeof( MergedCellPresenter ) )
			{ }

			protected override Style GetSettingsStyle( FieldSettings settings, object item, DependencyObject container )
			{
				StyleSelector styleSelector = settings.MergedCellPresenterStyleSelector;

				Style style = null;

				if ( null != styleSelector )
					style = styleSelector.SelectStyle( item, container );

				return style ?? settings.MergedCellPresenterStyle;
			}

			public override Style SelectStyle( object item, DependencyObject container )
			{
				Field field = null;

				MergedCellPresenter mergedCellPresenter = item as MergedCellPresenter;

				if ( null != mergedCellPresenter )
					field = mergedCellPresenter.Field;

				if ( null == field && null != container )
				{
					mergedCellPresenter = container as MergedCellPresenter;

					if ( null != mergedCellPresenter )
						field = mergedCellPresenter.Field;

					if ( null == field && container is Visual )
						field = Utilities.GetAncestorPropertyValue( (Visual)container, MergedCellPresenter.FieldProperty, _presenter ) as Field;
				}

				if ( null != field )
				{
					Style fieldStyle = field.MergedCellPresenterStyle as Style;

					if ( null != fieldStyle )
						return fieldStyle;
				}

				return this.SelectStyle( field, null, item, container );
			}
		}

		#endregion // DPMergedCellPresenterStyleSelector

		#region DPRecordPresenterStyleSelector Class

		/// <summary>
		/// Routes by record type. Group-by and expandable-field records use FieldSettings selectors
		/// keyed by their associated field, and summary records always get the default
		/// SummaryRecordPresenter style. All other items go through the layout settings chain with
		/// DataRecordPresenter as the default.
		/// </summary>
		internal class DPRecordPresenterStyleSelector : FieldLayoutSettingsStyleSelector
		{
            private GroupByRecordStyleSelector groupBySelector;
            private ExpandableFieldRecordStyleSelector expandableSelector;

            #region Constructors

            internal DPRecordPresenterStyleSelector( DataPresenterBase presenter ) : base( presenter, FieldLayoutSettings.DataRecordPresenterStyleProperty, FieldLayoutSettings.DataRecordPresenterStyleSelectorProperty, typeof( DataRecordPresenter ) )
			{
                // The nested selectors are created once per instance and reused on every call.
                this.groupBySelector = new GroupByRecordStyleSelector( presenter );
                this.expandableSelector = new ExpandableFieldRecordStyleSelector( presenter );
			}

            #endregion Constructors

            #region Methods

            #region SelectStyle

            public override Style SelectStyle( object item, DependencyObject container )
			{
                // Verify the current panel before retrieving the style
                _presenter.VerifyCurrentPanel(item, container);

				// The panel check above runs on every call, including items that are not records,
				// before any style is chosen.
				Record record = item as Record;

				if ( null != record )
				{
					if ( record is GroupByRecord )
                        return groupBySelector.SelectStyle( record, container );

                    if (record is ExpandableFieldRecord)
                        return expandableSelector.SelectStyle(record, container);

					// Summary records bypass both field and layout settings.
					if ( record is SummaryRecord )
						return this.SelectSummaryPresenterStyle( record, container );
				}

				FieldLayout fieldLayout = null;

				if ( null != record )
					fieldLayout = record.FieldLayout;

				if ( null == fieldLayout && null != container )
				{
					// In the data filtering case only the RecordPresenter knows the field layout
					if (container is RecordPresenter)
						fieldLayout = ((RecordPresenter)container).FieldLayout;

					if (fieldLayout == null && container is Visual )
						fieldLayout = Utilities.GetAncestorPropertyValue( (Visual)container, RecordPresenter.FieldLayoutProperty, _presenter ) as FieldLayout;
				}

				return base.SelectStyle( fieldLayout, item, container );
			}

			/// <summary>
			/// Always returns the default SummaryRecordPresenter style, whatever the settings hold.
			/// </summary>
			private Style SelectSummaryPresenterStyle( Record record, DependencyObject container )
			{
				FieldLayout fieldLayout = record.FieldLayout;

				return _presenter.GetDefaultStyle( typeof( SummaryRecordPresenter ) );
			}
			#endregion //SelectStyle

            /// <summary>
            /// Private to the enclosing selector, which only passes it GroupByRecord items, so the
            /// cast yields a record. Styles come from the associated field's settings, then the
            /// layout's, then the presenter's.
            /// </summary>
            private class GroupByRecordStyleSelector : FieldSettingsStyleSelector
            {
                internal GroupByRecordStyleSelector(DataPresenterBase presenter)
                    : base(presenter, FieldSettings.GroupByRecordPresenterStyleProperty, FieldSettings.GroupByRecordPresenterStyleSelectorProperty, typeof(GroupByRecordPresenter))
                {
                }

                public override Style SelectStyle(object item, DependencyObject container)
                {
                    GroupByRecord groupByRecord = item as GroupByRecord;

                    Field field = groupByRecord.AssociatedField;
                    FieldLayout fieldLayout = groupByRecord.FieldLayout;

                    // The record's own layout is used only when AssociatedField is null; otherwise
                    // the base takes the layout from the field's Owner.
                    return SelectStyle(field, fieldLayout, item, container);
                }
            }

            /// <summary>
            /// Reached only for ExpandableFieldRecord items and resolved the same way as group-by
            /// records, with ExpandableFieldRecordPresenter as the default type.
            /// </summary>
            private class ExpandableFieldRecordStyleSelector : FieldSettingsStyleSelector
            {
                internal ExpandableFieldRecordStyleSelector(DataPresenterBase presenter)
                    : base(presenter, FieldSettings.ExpandableFieldRecordPresenterStyleProperty, FieldSettings.ExpandableFieldRecordPresenterStyleSelectorProperty, typeof(ExpandableFieldRecordPresenter))
                {
                }

                public override Style SelectStyle(object item, DependencyObject container)
                {
                    ExpandableFieldRecord expandableFieldRecord = item as ExpandableFieldRecord;

                    Field field = expandableFieldRecord.AssociatedField;
                    FieldLayout fieldLayout = expandableFieldRecord.FieldLayout;

                    return SelectStyle(field, fieldLayout, item, container);
                }
            }

            #endregion Methods
        }

		#endregion // DPRecordPresenterStyleSelector

		#region DPRecordSelectorStyleSelector Class

		/// <summary>
		/// Finds the layout from a Record item, a RecordSelector container or an ancestor's
		/// FieldLayout value, then walks the record selector settings chain.
		/// </summary>
		internal class DPRecordSelectorStyleSelector : FieldLayoutSettingsStyleSelector
		{
			internal DPRecordSelectorStyleSelector( DataPresenterBase presenter )
				: base( presenter, FieldLayoutSettings.RecordSelectorStyleProperty, FieldLayoutSettings.RecordSelectorStyleSelectorProperty, typeof( RecordSelector ) )
			{ }

			public override Style SelectStyle( object item, DependencyObject container )
			{
				Record record = item as Record;

				FieldLayout fieldLayout = null;

				if ( null != record )
					fieldLayout = record.FieldLayout;

				if ( null == fieldLayout && null != container )
				{
					if ( container is RecordSelector )
						fieldLayout = ((RecordSelector)container).FieldLayout;

					if ( null == fieldLayout && container is Visual )
						fieldLayout = Utilities.GetAncestorPropertyValue( (Visual)container, RecordSelector.FieldLayoutProperty, _presenter ) as FieldLayout;
				}

				return this.SelectStyle( fieldLayout, item, container );
			}
		}

		#endregion // DPRecordSelectorStyleSelector

		#region DPRecordSelectorNumberStyleSelector Class

		/// <summary>
		/// Same lookup as the record selector, for the number element inside it, reading the
		/// number's own style and selector settings.
		/// </summary>
		internal class DPRecordSelectorNumberStyleSelector : FieldLayoutSettingsStyleSelector
		{
			internal DPRecordSelectorNumberStyleSelector( DataPresenterBase presenter )
				: base( presenter, FieldLayoutSettings.RecordSelectorNumberStyleProperty, FieldLayoutSettings.RecordSelectorNumberStyleSelectorProperty, typeof( RecordSelectorNumber ) )
			{ }

			public override Style SelectStyle( object item, DependencyObject container )
			{
				Record record = item as Record;

				FieldLayout fieldLayout = null;

				if ( null != record )
					fieldLayout = record.FieldLayout;

				if ( null == fieldLayout && null != container )
				{
					if ( container is RecordSelectorNumber )
						fieldLayout = ((RecordSelectorNumber)container).FieldLayout;

					if ( null == fieldLayout && container is Visual )
						fieldLayout = Utilities.GetAncestorPropertyValue( (Visual)container, RecordSelectorNumber.FieldLayoutProperty, _presenter ) as FieldLayout;
				}

				return this.SelectStyle( fieldLayout, item, container );
			}
		}

		#endregion // DPRecordSelectorNumberStyleSelector

		#region DPRecordCellAreaStyleSelector Class

		/// <summary>
		/// Same lookup for the cell area of a data record; the selector setting is tried before the
		/// plain style at each layout level.
		/// </summary>
		internal class DPRecordCellAreaStyleSelector : FieldLayoutSettingsStyleSelector
		{
			internal DPRecordCellAreaStyleSelector( DataPresenterBase presenter )
				: base( presenter, FieldLayoutSettings.DataRecordCellAreaStyleProperty, FieldLayoutSettings.DataRecordCellAreaStyleSelectorProperty, typeof( DataRecordCellArea ) )
			{ }

			public override Style SelectStyle( object item, DependencyObject container )
			{
				Record record = item as Record;

				FieldLayout fieldLayout = null;

				if ( null != record )
					fieldLayout = record.FieldLayout;

				if ( null == fieldLayout && null != container )
				{
					if ( container is DataRecordCellArea )
						fieldLayout = ((DataRecordCellArea)container).FieldLayout;

					if ( null == fieldLayout && container is Visual )
						fieldLayout = Utilities.GetAncestorPropertyValue( (Visual)container, DataRecordCellArea.FieldLayoutProperty, _presenter ) as FieldLayout;
				}

				return this.SelectStyle( fieldLayout, item, container );
			}
		}

		#endregion // DPRecordCellAreaStyleSelector

		#region AsyncPageCommand (Class)

		/// <summary>
		/// Defers a routed command until the presenter's next layout pass. It subscribes to
		/// LayoutUpdated on construction, and on the first event it unsubscribes and queues
		/// ApplyAsyncCommand at Background priority, which the dispatcher runs after
		/// higher-priority layout and render work.
		/// </summary>
		private class AsyncPageCommand
		{
			DataPresenterBase _dp;
			RoutedCommand _command;

			internal AsyncPageCommand( DataPresenterBase dp )
			{
				_dp = dp;
				_dp.LayoutUpdated += OnLayoutUpdated;
			}

			internal RoutedCommand Command
			{
				get { return _command; }
				set { _command = value; }
			}

			/// <summary>
			/// Calling this before any LayoutUpdated arrives removes the handler, so ProcessCommand
			/// is never queued.
			/// </summary>
			internal void Detach()
			{
				_dp.LayoutUpdated -= OnLayoutUpdated;
			}

			private void OnLayoutUpdated( object sender, EventArgs e )
			{
				// Unsubscribing first makes this one-shot: later layout passes do not queue the
				// command again.
				this.Detach();

				// Process the command asynchronously at background priority.
				_dp.Dispatcher.BeginInvoke( DispatcherPriority.Background, new GridUtilities.MethodDelegate( this.ProcessCommand ) );
			}

			private void ProcessCommand()
			{
				_dp.ApplyAsyncCommand( this );
			}
		}

		#endregion // AsyncPageCommand Class

		#region KeyDownInfo class

		/// <summary>
		/// Records a key, its modifiers and Environment.TickCount at creation. TickCount is an int
		/// count of milliseconds since system start that wraps, so two values are compared through
		/// their difference; the setters let an instance be refreshed in place.
		/// </summary>
		private class KeyDownInfo
		{
			private int _tickCount;
			private Key _key;
			private ModifierKeys _modifiers;

			internal KeyDownInfo( Key key, ModifierKeys modifiers )
			{
				this._tickCount = System.Environment.TickCount;
				this._key = key;
				this._modifiers = modifiers;
			}

			internal Key Key
			{
				get { return this._key; }
				set { this._key = value; }
			}

			internal ModifierKeys Modifiers
			{
				get { return this._modifiers; }
				set { this._modifiers = value; }
			}

			internal int TickCount
			{
				get { return this._tickCount; }
				set { this._tickCount = value; }
			}
		}

        #endregion // KeyDownInfo class

        #region RecordSelectionEnumerator

        private partial class RecordSelectionEnumerator : IEnumerator
        {
            #region Member Vars

            /// <summary>
            /// _record is the far end of the range and the last record returned; _pivotRcd anchors
            /// the walk; _step is +1 forward and -1 backward.
            /// </summary>
            private Record _record;
            private Record _pivotRcd;
            private Record _currentRecord;
            private bool _forward;
            private bool _eofReached;

            private int _step;

            /// <summary>
            /// One entry per nesting level, from the pivot's own sibling list at index 0 up to the
            /// top level; each entry holds a sibling collection and a position in it.
            /// </summary>
            private AncestorLevel[] _ancestorLevels;
            #endregion // Member Vars

            #region Constructor

            internal RecordSelectionEnumerator( Record record, Record pivotRcd, bool forward )
            {
                _record = record;
                _pivotRcd = pivotRcd;
                _forward = forward;

                _step = forward ? 1 : -1;

                this.Reset( );

            }

            #endregion // Constructor

            #region IEnumerator Implementation

            /// <summary>
            /// Throws before the first MoveNext and after the end, with a different message for
            /// each case.
            /// </summary>
            public object Current
            {
                get
                {
                    if ( null == _currentRecord )
                    {
                        if ( _eofReached )
                            throw new InvalidOperationException( DataPresenterBase.GetString( "LE_InvalidOperationException_26" ) );
                        else
                            throw new InvalidOperationException( DataPresenterBase.GetString( "LE_InvalidOperationException_25" ) );
                    }

                    return _currentRecord;
                }
            }

            public bool MoveNext( )
            {
                // Unlike the usual IEnumerator contract, calling MoveNext again after it returned
                // false throws instead of returning false.
                if ( _eofReached )
                    throw new InvalidOperationException( DataPresenterBase.GetString( "LE_InvalidOperationException_26" ) );

                // If the current record equals the selection range's record, then
                // there won't be any other records to enumerate so abort the enumeration.
                // 
				if ( _currentRecord == _record )
				{
					_currentRecord = null;
					_eofReached = true;
					return false;
				}

                // Retry while moving to another level yields no record yet, e.g. when
                // a parent at that level has no visible child records.
                //
                bool doWhile = true;
                while ( doWhile )
                    _currentRecord = GetNextSiblingRecord( 0, out doWhile );

                // A null after the retries means every level ran out. The walk passed the edge of
                // the data without meeting _record, which happens when _record lies in the other
                // direction, is hidden, or is not at the pivot's depth, since only level-0 records
                // are ever returned.
                if ( null == _currentRecord )
                {
                    _eofReached = true;
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Rebuilds the level chain from the pivot, so enumeration restarts beside the pivot.
            /// Example: a pivot with NestingDepth 2 gives three levels: the pivot, its parent and
            /// its grandparent.
            /// </summary>
            public void Reset( )
            {
                _currentRecord = null;
                _eofReached = false;

                int count = _pivotRcd.NestingDepth + 1;

                _ancestorLevels = new AncestorLevel[ count ];
                Record r = _pivotRcd;
                for ( int i = 0; i < count; i++ )
                {
                    _ancestorLevels[i] = new AncestorLevel( r );
                    r = r.ParentRecord;
                }
            }

            #endregion // IEnumerator Implementation

            #region GetNextSiblingRecord

			/// <summary>
			/// Returns the next visible record at levelIndex, or null. When this level's list runs
			/// out, it asks the level above for the next visible parent, swaps this list for that
			/// parent's ChildRecordsInternal and sets the index just outside it. It then returns
			/// null with retry true. Example, forward: the pivot is child 3 of 4 under root record
			/// 0; stepping to 4 leaves the list, level 1 returns root record 1, the list becomes
			/// its children at index -1, and the retry returns its first visible child.
			/// </summary>
			private Record GetNextSiblingRecord(int levelIndex, out bool retry)
            {
                retry = false;

                // levelIndex moves from current record to parent to its parent and so on until
                // it passes the root level.
                if ( levelIndex >= _ancestorLevels.Length )
                    return null;

                AncestorLevel levelInfo = _ancestorLevels[levelIndex];

                // Move in the appropriate direction at the current level. For direct children of the pivot record,
                // this will move the index of the pivot record in the parent's child records.
                // 
                levelInfo._currentIndex += _step;

                // Iterate over the siblings and return the one that is visible.
                // 
                while ( levelInfo._currentIndex >= 0 && levelInfo._currentIndex < levelInfo._siblings.Count )
                {
                    Record sibling = levelInfo._siblings[levelInfo._currentIndex];

                    // Check VisibilityResolved here because the selection must be cleared on records that
                    // are hidden via RecordFilters.
                    // 
                    if ( Visibility.Visible == sibling.VisibilityResolved )
                        return sibling;

                    levelInfo._currentIndex += _step;
                }

                // If we hit the end of the records in this level then move up a level and continue
                // the search.
                // 
                if ( levelIndex >= _ancestorLevels.Length )
                    return null;

                // Loops because the level above may itself have to switch parents first; its retry
                // flag stays true until it returns a record or the top level is exhausted.
                bool retry2 = true;
                Record parent = null;
                while ( retry2 )
                    parent = GetNextSiblingRecord( levelIndex + 1, out retry2 );

                // No further parent at any level means the enumeration is over.
                if ( null == parent )
                    return null;

                levelInfo._siblings = parent.ChildRecordsInternal;

                // Depending on the direction, we need to start from the beginning or the end.
                // 
                if ( _forward )
                    levelInfo._currentIndex = -1;
                else
                    levelInfo._currentIndex = levelInfo._siblings.Count;

                // retry tells the caller that this null is not the end. The caller repeats the
                // call at this level, and stepping from -1 or Count lands on the first or last
                // child.
                retry = true;

                return null;
            }

            #endregion // GetNextSiblingRecord

            internal partial class AncestorLevel
            {
                /// <summary>
                /// _currentIndex may rest at -1 or at Count between calls: positions just outside
                /// _siblings from which the next step enters the list.
                /// </summary>
                internal int _currentIndex;
				internal RecordCollectionBase _siblings;
			}
        }

        #endregion // RecordSelectionEnumerator
    }
}
