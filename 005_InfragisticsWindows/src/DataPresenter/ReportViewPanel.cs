/*
 * Supplies the panels for flat and tree-style report views, with the tree panel also keeping an
 * overlay that draws connector lines. The tree panel creates its line renderer lazily during
 * measure, and only once the current view's settings are known, tree lines are visible and an
 * adorner layer exists. After that, each measure and arrange invalidates the renderer. Arrange
 * also hooks a one-shot LayoutUpdated handler that arranges the overlay once layout has settled.
 * The line pen comes from a theme resource, and coercion replaces it with the pen from the view
 * settings when one is set.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Infragistics.Windows.Controls.Events;
using Infragistics.Shared;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.DataPresenter.Internal;

namespace Infragistics.Windows.DataPresenter
{
	#region ReportViewPanel

	/// <summary>
	/// This element is rendered within a <see cref="Infragistics.Windows.DataPresenter.ReportView">ReportView</see>. 
	/// </summary>
	/// <seealso cref="Infragistics.Windows.DataPresenter.RecordListUIElement"/>
	[DesignTimeVisible(false)]
	public sealed class TabularReportViewPanel
		: TabularReportViewPanelBase
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public TabularReportViewPanel()
		{
		}

		#endregion //Constructors
	} 
	#endregion // ReportViewPanel

	#region TreeReportViewPanel

	/// <summary>
	/// This element is rendered within a <see cref="Infragistics.Windows.DataPresenter.ReportView">ReportView</see>. 
	/// </summary>
	/// <seealso cref="Infragistics.Windows.DataPresenter.RecordListUIElement"/>
	[DesignTimeVisible(false)]
	public sealed class TreeReportViewPanel
		: TabularReportViewPanelBase
	{
		#region Member Vars

		/// <summary>
		/// Null until MeasureOverride creates it; null means no tree lines are drawn, so every
		/// member checks it first.
		/// </summary>
		private TreeLineRenderer				_lineRenderer;
		/// <summary>
		/// Cached after the first successful lookup; it stays null while the current view is not a
		/// TreeReportView.
		/// </summary>
		private TreeViewSettings				_viewSettings;
		/// <summary>
		/// Prevents LayoutUpdated from being subscribed more than once between layout passes;
		/// OnLayoutUpdated clears it.
		/// </summary>
		private bool							_isLayutUpdatedWired;

		#endregion // Member Vars

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public TreeReportViewPanel()
		{
		}

		#endregion //Constructors

		#region Base Class Overrides

		#region ArrangeOverride

		/// <summary>
		/// Arranges the content of a <see cref="TreeReportViewPanel"/>.
		/// </summary>
		/// <returns>The Size that represents the arranged size of this TreeReportViewPanel.</returns>
		/// <param name="finalSize">The Size that this TreeReportViewPanel should use to arrange its child elements.</param>
		protected override Size ArrangeOverride( Size finalSize )
		{
			if ( null != _lineRenderer )
			{
				// The tree line renderer uses the scroll info to scroll its content (though in reverse 
				// i.e. -n instead of n).
				//
				this._lineRenderer.InvalidateVisual();

				// Repeated arranges before layout completes add only one handler.
				if (!_isLayutUpdatedWired)
				{
					_isLayutUpdatedWired = true;
					this.LayoutUpdated += new EventHandler(OnLayoutUpdated);
				}
			}

			return base.ArrangeOverride( finalSize );
		} 
		#endregion // ArrangeOverride

		#region MeasureOverride

		/// <summary>
		/// Measures the desired size for the TreeReportViewPanel
		/// </summary>
		/// <param name="availableSize">Available size</param>
		/// <returns>The size required</returns>
		protected override Size MeasureOverride( Size availableSize )
		{
			// The base result is returned unchanged; the rest of this method only manages the line
			// overlay.
			Size size = base.MeasureOverride( availableSize );

			if (null == this._lineRenderer)
			{
				if (null == this._viewSettings)
				{
					// The as-cast yields null for other views, and the lookup is then retried on
					// the next measure.
					TreeReportView view = this.DataPresenter.CurrentViewInternal as TreeReportView;

					if (null != view)
						this._viewSettings = view.ViewSettingsResolved;
				}

				if (null != this._viewSettings && this._viewSettings.TreeLineVisibility == Visibility.Visible)
				{
					// With no adorner layer above the panel this returns null, nothing is created
					// and creation is retried on a later measure.
					AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);

					if (null != layer)
					{
						// The lambdas make the renderer read the current settings, pen and negated
						// horizontal offset each time it draws, so later scrolling or pen changes
						// need no new renderer.
						this._lineRenderer = new TreeLineRenderer(this, this.DataPresenter, TreeLineRenderer.Area.All, () => { return this._viewSettings; }, () => this.ConnectorLinePen, () => -this.HorizontalOffset);
						layer.Add(this._lineRenderer);

						// The theme pen is bound first, and CoerceValue is called after the
						// renderer and settings exist so the coerce callback can swap in the view
						// settings pen.
						this.SetResourceReference(ConnectorLinePenProperty, DataPresenterBrushKeys.TreeLinePen);
						this.CoerceValue(ConnectorLinePenProperty);
					}
				}
			}
			else
			{
				// We need to invalidate so the line renderer gets coerced appropriately.
				//
				this._lineRenderer.InvalidateVisual();
			}

			return size;
		}

		#endregion //MeasureOverride

		#endregion // Base Class Overrides

		#region Methods

		#region OnLayoutUpdated
		// We need to wait until the search panel and header panel update so we know their top.
		// Measure means nothing as the view does not 'update' that with the proper position of 
		// the header. For example, it sets its position based on the previous arrange, but the search
		// panel did not measure that size before the arrange first occurred. Thus the first pass the
		// location is wrong and then on the second pass all is well.
		//
		private void OnLayoutUpdated(object sender, EventArgs e)
		{
			// Unsubscribing first makes this run once per wiring; the next arrange hooks it again.
			this._isLayutUpdatedWired = false;
			this.LayoutUpdated -= new EventHandler(OnLayoutUpdated);

			// Arranges the overlay to the panel's full render size only when its arrange is not
			// already valid.
			if (null != this._lineRenderer && !this._lineRenderer.IsArrangeValid)
			{
				this._lineRenderer.Arrange(new Rect(this.RenderSize));
			}
		} 
		#endregion //OnLayoutUpdated

		#region CoerceConnectorLinePen

		/// <summary>
		/// A non-null TreeLinePen from the view settings overrides the theme value, but only after
		/// the renderer exists; before that, the theme pen passes through unchanged.
		/// </summary>
		private static object CoerceConnectorLinePen(DependencyObject target, object value)
		{
			TreeReportViewPanel panel = target as TreeReportViewPanel;

			if (panel._lineRenderer != null && panel._viewSettings != null)
			{
				System.Windows.Media.Pen pen = panel._viewSettings.TreeLinePen;

				if (pen != null)
					return pen;
			}

			return value;
		} 
		#endregion //CoerceConnectorLinePen

		#endregion // Methods

		#region Properties

		#region Internal Properties

		#region ConnectorLinePen

		/// <summary>
		/// Defaults to a plain gray pen, which the renderer receives when neither a resource under
		/// DataPresenterBrushKeys.TreeLinePen nor the view settings give one.
		/// </summary>
		internal static readonly DependencyProperty ConnectorLinePenProperty = DependencyProperty.Register("ConnectorLinePen", typeof(System.Windows.Media.Pen), typeof(TreeReportViewPanel), new FrameworkPropertyMetadata(CreateDefaultConnectorLinePen(), null, new CoerceValueCallback(CoerceConnectorLinePen)));

		private static System.Windows.Media.Pen CreateDefaultConnectorLinePen()
		{
			System.Windows.Media.Pen pen = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Gray, 1);
			pen.Freeze();

			return pen;
		}

		internal System.Windows.Media.Pen ConnectorLinePen
		{
			get { return (System.Windows.Media.Pen)this.GetValue( ConnectorLinePenProperty ); }
			set { this.SetValue( ConnectorLinePenProperty, value ); }
		} 
		#endregion //ConnectorLinePen

		#endregion // Internal Properties

		#endregion // Properties
	} 
	#endregion // TreeReportViewPanel
}
