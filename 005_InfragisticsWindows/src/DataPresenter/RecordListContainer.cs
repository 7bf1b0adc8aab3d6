/*
 * Hosts at most one child element, usually a record presenter, as both visual and logical child,
 * and sizes itself to that child. SetChild moves the child between this container and the data
 * presenter's logical tree in a fixed order. It also binds this container's alignment and
 * visibility to the child's, so the container follows them. RecordPresenter resolves the presenter
 * from the current child through RecordListControl.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Data;
using System.Windows.Media;
using System.Collections;
using Infragistics.Collections;



namespace Infragistics.Windows.DataPresenter
{
	#region RecordListItemContainer Class

	/// <summary>
	/// The chrome around a record presenter (e.g. borders, selection indicator, row splitter).
	/// </summary>
	[DesignTimeVisible(false)]
	public class RecordListItemContainer : FrameworkElement
		, IRecordPresenterContainer
	{
		#region Member Variables

		/// <summary>
		/// The single hosted element; null means zero visual children and an empty (default)
		/// desired size.
		/// </summary>
		private FrameworkElement _child;

		#endregion //Member Variables

		#region Constructor

		internal RecordListItemContainer( )
		{
		}

		#endregion

		#region Base class overrides

		#region ArrangeOverride

		/// <summary>
		/// Called when the element's parent wants it to render its content.
		/// </summary>
		/// <param name="finalSize">The final size at which the parent wants this element to arrange its content.</param>
		/// <returns>The size that the element will actually use to render itself. In this implementation, the "finalSize" param is returned.</returns>
		protected override Size ArrangeOverride(Size finalSize)
		{
			// The child always gets the full final size at origin (0,0), and the container reports
			// exactly the size it was given.
			if (null != _child)
				_child.Arrange(new Rect(finalSize));
			return finalSize;
		}

		#endregion //ArrangeOverride

		#region Child
		/// <summary>
		/// Gets the child element.
		/// </summary>
		public UIElement Child
		{
			get { return _child; }
		}
		#endregion //Child

		#region GetVisualChild

		/// <summary>
		/// When overridden in a derived class, returns a <see cref="T:System.Windows.Media.Visual"/> child at the specified index position within the current <see cref="T:System.Windows.Media.VisualCollection"/>.
		/// </summary>
		/// <param name="index">The zero-based index of the child <see cref="T:System.Windows.Media.Visual"/> in the parent <see cref="T:System.Windows.Media.VisualCollection"/>.</param>
		/// <returns>
		/// The child <see cref="T:System.Windows.Media.Visual"/> at the specified position.
		/// </returns>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// 
		/// <paramref name="index"/> is not a valid index into the parent <see cref="T:System.Windows.Media.VisualCollection"/>.
		///   </exception>
		protected override Visual GetVisualChild(int index)
		{
			// Index 0 maps to the child; any other index, or a missing child, goes to the base
			// implementation.
			if (0 == index && null != _child)
				return _child;
			return base.GetVisualChild(index);
		}

		#endregion GetVisualChild

		#region LogicalChildren

		/// <summary>
		/// Gets an enumerator to the element's logical children.
		/// </summary>
		protected override IEnumerator LogicalChildren
		{
			get { return new SingleItemEnumerator(_child); }
		}

		#endregion //LogicalChildren

		#region MeasureOverride

		/// <summary>
		/// Overridden. Returns the desired size of this control.
		/// </summary>
		/// <param name="availableSize">The size available to this control</param>
		/// <returns></returns>
		protected override Size MeasureOverride(Size availableSize)
		{
			// The desired size is the child's measured size, so the container adds no space of its
			// own.
			if (null != _child)
			{
				_child.Measure(availableSize);
				return _child.DesiredSize;
			}
			return default(Size);
		}

		#endregion //MeasureOverride

		#region VisualChildrenCount

		/// <summary>
		/// Returns the number of visual child elements within this element.
		/// </summary>
		protected override int VisualChildrenCount
		{
			get 
			{
				if (null == _child)
					return 0;
				return 1;
			}
		}

		#endregion

		#endregion

		#region Other methods

		#region SetChild

		internal void SetChild(FrameworkElement child, DataPresenterBase dp)
		{
			// Setting the same child again, including null over null, changes nothing and leaves
			// existing bindings as they are.
			if (_child == child) // no need to do anything if the child element is already the same as what is being set
				return;

			if (_child != null)
			{
				if (_child.Parent == this)
					RemoveLogicalChild(_child);

				// Without this the recordpresenter stays as a logical child of the dp.
				// 
				if ( null != dp && this.RecordPresenter == dp.PendingActiveRecordPresenter )
				{
					// RecordPresenter still resolves from the old child because _child has not
					// been replaced yet; when it is the dp's pending active presenter, the old
					// child is returned to the dp's logical tree instead of being left with no
					// logical parent.
					dp.InternalAddLogicalChild( _child );
				}

				RemoveVisualChild(_child);
			}

			_child=child;

			if (_child != null)
			{
				// The new child is first detached from the dp's logical tree if the dp is its
				// parent, because AddLogicalChild requires an element with no logical parent.
				AddVisualChild(_child);

				// This is needed since all SetParent routines require that the child element that they get
				// passed is not a logical child of any element, but we added this item as a logical child 
				// of this container. The SetParent routine may simply detach items from the logical tree
				// if the new parent is the same as the one they are currently a child of. So we need
				// to explicitly remove those items from the logical tree before we add this item to
				// the logical tree.
				// NOTE: this does not have any negative side effects since we are not calling into
				// any other code between the removal and the addition - the main thing the removal
				// does is to cause that SetParent routines to see the element is no longer a logical
				// tree and then it just sets the Parent property.
				//
				if (dp != null && _child.Parent == dp)
					dp.InternalRemoveLogicalChild(_child);

				AddLogicalChild(_child);

				// Clearing any local DataContext on the child lets it inherit the value through
				// this container.
				_child.ClearValue(DataContextProperty);
				// Alignment and visibility bindings are built from the child in two-way mode, so
				// this container's layout slot follows the child's settings.
				Binding bindH = Utilities.CreateBindingObject(HorizontalAlignmentProperty, BindingMode.TwoWay, _child);
				Binding bindV = Utilities.CreateBindingObject(VerticalAlignmentProperty, BindingMode.TwoWay, _child);

				BindingOperations.SetBinding(this, HorizontalAlignmentProperty, bindH);
				BindingOperations.SetBinding(this, VerticalAlignmentProperty, bindV);

				// bind the Visibility property as well
				BindingOperations.SetBinding(this, VisibilityProperty, Utilities.CreateBindingObject(VisibilityProperty, BindingMode.TwoWay, _child));
			}
			else
			{
				// When the child is cleared we should also clear the bindings
				// otherwise they would keep referencing the old child.
				BindingOperations.ClearAllBindings(this);
			}
		}

		#endregion //SetChild

		#region RecordPresenter

		/// <summary>
		/// Returns the child <see cref="RecordPresenter"/> (if any).
		/// </summary>
		public RecordPresenter RecordPresenter
		{
			get
			{
				// Derived from the current Child on every read, so it changes as soon as SetChild
				// replaces the child.
				return RecordListControl.GetRecordPresenterFromContainer(Child);
			}
		}

		#endregion //RecordPresenter

		#endregion //Other methods
	}

	#endregion	//	RecordListItemContainer Class
}
