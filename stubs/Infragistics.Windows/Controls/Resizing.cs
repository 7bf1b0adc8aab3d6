// Stand-in for the vendor's shared WPF library, namespace Infragistics.Windows.Controls (outside code): only the members part 005 calls.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Infragistics.Windows.Resizing;
using Infragistics.Windows.Selection;

namespace Infragistics.Windows.Controls
{
	#region ResizeController

	/// <summary>
	/// Resizes the items of an <see cref="IResizeHost"/> with the mouse: over the far edge (right or bottom) of an item the
	/// host lets resize, the host's resize cursor shows; a press there starts a drag that resizes the item (at once, or
	/// when the button is released with a bar following the mouse meanwhile, as the host's constraints say); a double
	/// click there sizes the item to its content (<see cref="IAutoResizeHost"/>).
	/// </summary>
	public class ResizeController
	{
		#region Member Variables

		private readonly IResizeHost _host;

		// the item whose edge is under the mouse or being dragged, and the axis of that edge
		private FrameworkElement _item;
		private bool _resizeInXAxis;

		// the drag: its constraints, where it started, the item's extent then and as last given to the host
		private ResizeConstraints _constraints;
		private Point _startPoint;
		private double _startExtent;
		private double _appliedExtent;
		private Popup _resizerBar;

		#endregion //Member Variables

		/// <summary>
		/// Creates the controller for the host; with attachToHost it follows the mouse over the host's root element.
		/// </summary>
		public ResizeController( IResizeHost host, bool attachToHost )
		{
			CoreUtilities.ValidateNotNull( host, "host" );

			_host = host;

			if ( !attachToHost )
				return;

			FrameworkElement root = host.RootElement;

			root.AddHandler( UIElement.PreviewMouseMoveEvent, new MouseEventHandler( this.OnPreviewMouseMove ) );
			root.AddHandler( UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler( this.OnPreviewMouseLeftButtonDown ) );
			root.AddHandler( UIElement.PreviewMouseLeftButtonUpEvent, new MouseButtonEventHandler( this.OnPreviewMouseLeftButtonUp ) );
			// over an edge the resize cursor wins over the cursor of the element under the mouse
			root.AddHandler( Mouse.QueryCursorEvent, new QueryCursorEventHandler( this.OnQueryCursor ), true );
			root.AddHandler( UIElement.LostMouseCaptureEvent, new MouseEventHandler( this.OnLostMouseCapture ) );
		}

		/// <summary>Horizontal space between items: the edge of an item reaches over the space after it.</summary>
		public double InterItemSpacingX { get; set; }

		/// <summary>Vertical space between items: the edge of an item reaches over the space after it.</summary>
		public double InterItemSpacingY { get; set; }

		#region Private Methods

		// Ends the drag; the bar goes and the capture is released.
		private void EndResize()
		{
			_constraints = null;

			if ( null != _resizerBar )
			{
				_resizerBar.IsOpen = false;
				_host.RemoveResizerBar( _resizerBar );
				_resizerBar = null;
			}

			_host.RootElement.ReleaseMouseCapture();
		}

		// The extent the item gets with the mouse at the point, within the constraints.
		private double GetExtent( Point point )
		{
			double delta = _resizeInXAxis ? point.X - _startPoint.X : point.Y - _startPoint.Y;

			return Math.Max( _constraints.MinExtent, Math.Min( _constraints.MaxExtent, _startExtent + delta ) );
		}

		// Finds the item whose far edge is at the point (in the root's coordinates) and which the host lets resize there:
		// the element under the point or one of its ancestors, or the one before the space between items the point is in.
		private void HitTest( Point point )
		{
			FrameworkElement root = _host.RootElement;

			_item = null;

			foreach ( bool inXAxis in new bool[] { true, false } )
			{
				double spacing = inXAxis ? this.InterItemSpacingX : this.InterItemSpacingY;
				double edge = inXAxis ? SystemParameters.ResizeFrameVerticalBorderWidth : SystemParameters.ResizeFrameHorizontalBorderHeight;

				foreach ( double offset in spacing > 0 ? new double[] { 0, spacing } : new double[] { 0 } )
				{
					Point probe = inXAxis ? new Point( point.X - offset, point.Y ) : new Point( point.X, point.Y - offset );

					for ( DependencyObject d = root.InputHitTest( probe ) as DependencyObject; null != d && d != root; d = Utilities.GetParent( d ) )
					{
						FrameworkElement element = d as FrameworkElement;

						if ( !( element is IResizableElement ) || !element.IsDescendantOf( root ) )
							continue;

						Point p = root.TranslatePoint( point, element );
						double beyondEdge = inXAxis ? p.X - element.ActualWidth : p.Y - element.ActualHeight;

						if ( beyondEdge >= -edge && beyondEdge <= spacing && _host.CanResize( element, inXAxis ) )
						{
							_item = element;
							_resizeInXAxis = inXAxis;
							return;
						}
					}
				}
			}
		}

		// Places the bar at the item's far edge as it would be with the extent.
		private void MoveResizerBar( double extent )
		{
			FrameworkElement area = (FrameworkElement)_resizerBar.PlacementTarget;
			Point edge = _item.TranslatePoint( _resizeInXAxis ? new Point( extent, 0 ) : new Point( 0, extent ), area );

			_resizerBar.HorizontalOffset = _resizeInXAxis ? edge.X : 0;
			_resizerBar.VerticalOffset = _resizeInXAxis ? 0 : edge.Y;
		}

		private void OnLostMouseCapture( object sender, MouseEventArgs e )
		{
			// another element took the mouse: the drag is cancelled
			if ( null != _constraints && e.OriginalSource == _host.RootElement )
				this.EndResize();
		}

		private void OnPreviewMouseLeftButtonDown( object sender, MouseButtonEventArgs e )
		{
			FrameworkElement root = _host.RootElement;

			this.HitTest( e.GetPosition( root ) );

			if ( null == _item )
				return;

			if ( e.ClickCount > 1 )
			{
				IAutoResizeHost autoResizeHost = _host as IAutoResizeHost;

				if ( null != autoResizeHost && autoResizeHost.PerformAutoSize( _item, _resizeInXAxis ) )
					e.Handled = true;

				return;
			}

			FrameworkElement area = _host.GetResizeAreaForItem( _item );

			_constraints = new ResizeConstraints( this, area, _resizeInXAxis );
			_host.InitializeResizeConstraints( area, _item, _constraints );

			_startPoint = e.GetPosition( root );
			_startExtent = _appliedExtent = _resizeInXAxis ? _item.ActualWidth : _item.ActualHeight;

			if ( !root.CaptureMouse() )
			{
				_constraints = null;
				return;
			}

			if ( !_constraints.ResizeWhileDragging )
			{
				Border line = new Border();
				line.SetResourceReference( Border.BackgroundProperty, SystemColors.ControlDarkDarkBrushKey );
				line.Width = _resizeInXAxis ? 2 : area.ActualWidth;
				line.Height = _resizeInXAxis ? area.ActualHeight : 2;

				_resizerBar = new Popup();
				_resizerBar.Child = line;
				_resizerBar.IsHitTestVisible = false;
				_resizerBar.PlacementTarget = area;
				_resizerBar.Placement = PlacementMode.Relative;
				_host.AddResizerBar( _resizerBar );
				this.MoveResizerBar( _startExtent );
				_resizerBar.IsOpen = true;
			}

			e.Handled = true;
		}

		private void OnPreviewMouseLeftButtonUp( object sender, MouseButtonEventArgs e )
		{
			if ( null == _constraints )
				return;

			double extent = this.GetExtent( e.GetPosition( _host.RootElement ) );

			this.EndResize();
			this.Resize( extent );

			e.Handled = true;
		}

		private void OnPreviewMouseMove( object sender, MouseEventArgs e )
		{
			if ( null == _constraints )
			{
				// the edge under the mouse decides the cursor; not while the button is down for something else
				if ( e.LeftButton == MouseButtonState.Released )
					this.HitTest( e.GetPosition( _host.RootElement ) );

				return;
			}

			double extent = this.GetExtent( e.GetPosition( _host.RootElement ) );

			if ( _constraints.ResizeWhileDragging )
				this.Resize( extent );
			else
				this.MoveResizerBar( extent );

			e.Handled = true;
		}

		private void OnQueryCursor( object sender, QueryCursorEventArgs e )
		{
			if ( null == _item )
				return;

			e.Cursor = _host.GetResizeCursor( _item, _resizeInXAxis, _resizeInXAxis ? Cursors.SizeWE : Cursors.SizeNS );
			e.Handled = true;
		}

		// Has the host resize the item by what the extent adds to the one it last gave it.
		private void Resize( double extent )
		{
			double delta = extent - _appliedExtent;

			if ( 0 == delta )
				return;

			_appliedExtent = extent;
			_host.Resize( _item, _resizeInXAxis, delta );
		}

		#endregion //Private Methods
	}

	#endregion //ResizeController

	#region ResizeConstraints

	/// <summary>
	/// The limits of one resize operation, filled in by the host.
	/// </summary>
	public class ResizeConstraints
	{
		/// <summary>
		/// Creates the constraints for resizing within the area along one axis; the extent is unlimited until set.
		/// </summary>
		public ResizeConstraints( ResizeController controller, FrameworkElement resizeArea, bool resizeInXAxis )
		{
			this.ResizeInXAxis = resizeInXAxis;
			this.MaxExtent = double.PositiveInfinity;
		}

		/// <summary>True to resize the width, false the height.</summary>
		public bool ResizeInXAxis { get; private set; }

		/// <summary>Smallest extent the item may get.</summary>
		public double MinExtent { get; set; }

		/// <summary>Largest extent the item may get.</summary>
		public double MaxExtent { get; set; }

		/// <summary>Whether the item takes its size while dragging rather than when the drag ends.</summary>
		public bool ResizeWhileDragging { get; set; }
	}

	#endregion //ResizeConstraints

	#region AutoScrollInfo

	/// <summary>
	/// The directions an element can scroll while a selection is dragged past its edge.
	/// </summary>
	public class AutoScrollInfo
	{
		/// <summary>
		/// Lets the element choose the scroll direction and timer interval itself.
		/// </summary>
		public delegate void AdjustScrollInfoHandler( bool isHorizontal, MouseEventArgs mouseArgs, ISelectableItem item,
			ref ScrollDirection? scrollDirection, ref double timerInterval );

		/// <summary>
		/// Creates the information for the element.
		/// </summary>
		public AutoScrollInfo( UIElement element, bool canScrollDown, bool canScrollLeft, bool canScrollRight, bool canScrollUp )
		{
		}

		/// <summary>Optional callback that adjusts the direction and interval of each automatic scroll step.</summary>
		public AdjustScrollInfoHandler AdjustScrollInfoCallback { get; set; }
	}

	#endregion //AutoScrollInfo
}
