using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Infragistics.Windows.Internal;
using System.Windows.Controls;

namespace Infragistics.Windows.DataPresenter
{
	/*
	 * This visual element renders the TreeView lines in the tree view style grid.
	 * 
	 **/
	internal class TreeLineRenderer : AdornerEx
	{
		#region Constructors

			static TreeLineRenderer( )
			{
				// We don't need it to be hit test visible.
				// 
				IsHitTestVisibleProperty.OverrideMetadata( typeof( TreeLineRenderer ), new FrameworkPropertyMetadata( KnownBoxes.FalseBox ) );
			}

			internal TreeLineRenderer( Panel panel, 
				DataPresenterBase presenter, 
				Area area,
				Func<GridViewSettingsBase> settingsFunc, 
				Func<Pen> penFunc, 
				Func<double> horizontalOffsetFunc ) : base(panel)
			{
				this._panel = panel;
				this._presenter = presenter;
				this._area = area;
				this._settingsFunc = settingsFunc;
				this._penFunc = penFunc;
				this._horizontalOffsetFunc = horizontalOffsetFunc;
			}

		#endregion // Constructors

			#region Data

				private Panel _panel;

				private DataPresenterBase _presenter;

				private Func<GridViewSettingsBase> _settingsFunc;

				private Func<Pen> _penFunc;

				private Func<double> _horizontalOffsetFunc;

				private Area _area;
			#endregion // Data

		private Rect _lastClipRect = Rect.Empty;
		/// <summary>
		/// Invoked when the visual element needs to be rearranged.
		/// </summary>
		/// <param name="finalSize"></param>
		protected override Size ArrangeOverride(Size finalSize)
		{
			Size retValue = base.ArrangeOverride(finalSize);

			// If the tree line visibility is not visible, don't clip.
			// 
			TreeViewSettings settings = this._settingsFunc( ) as TreeViewSettings;
			if ( null == settings || Visibility.Visible != settings.TreeLineVisibility )
				return retValue;

			if ( null == this._presenter )
				return retValue;

			// We need to skip over special records such as the Summaries record, etc. Those
			// should not be part of the clipping since only records are effected by the tree lines.
			//
			RecordPresenter topPresenter = null;
			TreeCellValuePresenter tcvp = null;
			RecordPresenter bottomPresenter = null;
			List<RecordPresenter> summaryRecords = null;

			foreach ( RecordPresenter rp in this.GetRecordPresenters( ) )
			{
				if ( rp.IsHeaderRecord == false )
				{
					Record record = rp.Record;

					if (record == null || record.IsSpecialRecord)
					{
						if (record != null && record.RecordType == RecordType.SummaryRecord)
						{
							if (summaryRecords == null)
								summaryRecords = new List<RecordPresenter>();

							summaryRecords.Add(rp);
							continue;
						}
					}
					else
					{
						bottomPresenter = rp;

						FrameworkElement expanderHost = rp.TreeExpander;

						if (expanderHost != null)
						{
							TreeCellValuePresenter candidate = Utilities.GetAncestorFromType( expanderHost, typeof(TreeCellValuePresenter), true, rp as DependencyObject ) as TreeCellValuePresenter;

							if (tcvp == null)
							{
								tcvp = candidate;

								if (tcvp != null)
								{
									topPresenter = rp;

									if (this._area == Area.All)
										break;
								}
							}
						}
					}
				}
			}

			if (tcvp != null)
			{
				Point pnt = tcvp.TranslatePoint(new Point(0, 0), this._panel);
				double top = pnt.Y;

				if (topPresenter.HasHeaderContent)
				{
					FrameworkElement content = topPresenter.GetRecordContentSite();
					
					if (content != null)
					{
						Point contentLocation = content.TranslatePoint(new Point(0, 0), this._panel);
						top = contentLocation.Y;
					}
				}

				double bottom = this._panel.ActualHeight - top;

				if (bottomPresenter != null && this._area != Area.All)
				{
					FrameworkElement content;
					content = bottomPresenter.GetRecordContentSite();
					
					FrameworkElement elementToSize = content ?? bottomPresenter;

					Point contentBottomRight = elementToSize.TranslatePoint(new Point(0, elementToSize.ActualHeight), this._panel);

					// take the difference to account for any spacing like on a card
					// we want to take that into account when we're combining this clip
					// with the fixed record.
					//
					bottom = contentBottomRight.Y - top;
				}

				switch (this._area)
				{
					case Area.ScrollableOnly:
						foreach (RecordPresenter rp in this.GetFixedRecordPresenters(false))
						{
							Point contentTopRight = rp.TranslatePoint(new Point(0, 0), this._panel);
							double adjustedBottom = contentTopRight.Y - top;
							bottom = Math.Min(bottom, adjustedBottom);
							break;
						}
						goto default;
					default:
						bottom = Math.Max(bottom, 0);
						Rect clipRect = new Rect(pnt.X, top, tcvp.ActualWidth, bottom);

						this._lastClipRect = clipRect;

						Geometry clipGeometry = new RectangleGeometry(clipRect);

						if (null != summaryRecords)
						{
							foreach (RecordPresenter summary in summaryRecords)
							{
								pnt = summary.TranslatePoint(new Point(0,0), this._panel);
								Rect sumRect = new Rect(pnt, summary.RenderSize);

								if (sumRect.IntersectsWith(clipRect))
									clipGeometry = Geometry.Combine(clipGeometry, new RectangleGeometry(sumRect), GeometryCombineMode.Exclude, null);
							}
						}

						this.Clip = clipGeometry;
						return retValue;
				}
			}

			// If we didn't get a clip rect then clear the one we set.
			//
			if (this._lastClipRect.IsEmpty == false)
			{
				this._lastClipRect = Rect.Empty;
				this.ClearValue(ClipProperty);
			}

			return retValue;
		}

		/// <summary>
		/// Called when the visual element needs to be rendered.
		/// </summary>
		/// <param name="drawingContext"></param>
		protected override void OnRender( DrawingContext drawingContext )
		{
			// If the tree line visibility is not visible, don't render the lines.
			// 
			TreeViewSettings settings = this._settingsFunc( ) as TreeViewSettings;
			if ( null == settings || Visibility.Visible != settings.TreeLineVisibility )
				return;
			
			Pen pen = this._penFunc( );
			if ( null == pen )
				return;

			if ( null == this._presenter )
				return;

			FieldLayout fl = this._presenter.DefaultFieldLayout;
			if ( null == fl )
				return;

			// We needed to align the lines so that the edge is aligned (which ever edge is being affected - 
			// e.g. if at 1.25 then we need this at 2 / if at 1.6 then we need this at 2).
			// Since it is guaranteed that we're drawing a horizontal and a vertical edge we can choose
			// the thickness of the line that we draw based on that (and yes it should probably be affected
			// by direction) and we can then draw the start and end points adjusted to align the end 
			// points of that line.
			Matrix screen = Utilities.GetDeviceMatrix( true, this );
			double dpiFactor = 1 / screen.M11;

			if (dpiFactor != 1 )
			{
				// We could set this on StrokeThicknessProperty, but unfortunately that would only allow us
				// to draw full integer thicknesses. This prevents us from drawing 1.5 thick lines which
				// when scaled out (e.g. at 125%) will draw as 1.875 (then aligned)
				//
				// We actually do need the logic to do that otherwise we'll construct a new pen in the
				// middle of rendering.
				double deviceThickness = GridUtilities.RoundToIntegralDevicePixel(dpiFactor, pen.Thickness);

				if (deviceThickness >= dpiFactor && deviceThickness != pen.Thickness)
				{
					// since we don't know if the instance is frozen or is being shared we'll
					// just recreate it. since we're creating a new one anyway for the adjusted
					// points, then we're not creating anything else anyway.
					pen = pen.Clone();
					pen.Thickness = deviceThickness;

					// freeze it so it doesn't consume as much memory
					pen.Freeze();
				}
			}

			// We want the larger of the two because we want to include half by including
			// the left portion and/or right portion of the line. We could do the other
			// edge of one layout and the left of the next layout but that seems riskier.
			Thickness adjustment = new Thickness(pen.Thickness);

			// when on subpixels we'll always have to round at least one edge.
			if (adjustment.Bottom < dpiFactor)
				adjustment = new Thickness(dpiFactor);

			// Calculate the indent per level.
			// 
			double indent = settings.IndentPerLevel;

			List<RecordPresenter> visibleRecordPresenters = new List<RecordPresenter>( this.GetRecordPresenters( ) );
			int visibleRecordPresentersCount = visibleRecordPresenters.Count;

			// Stack to indicate row's nesting depth and position of last parent record for this
			// row's nesting depth. It has length of nesting depth of the row (one more to make 
			// it aligned with the NestingDepthOfDataRcds) with ith element representing the position 
			// of record at nesting depth i (the most parent being 0). When the ith element is NaN 
			// that represents that there is no record at that nesting depth and parent lines need
			// not be drawn. These lines are to represent the vertical tree view parent line that
			// runs down beginning with parent tree view item and comprises of that parent and all
			// it's children.
			//
			Stack<StackEntry> recordsToDraw = null;
			List<double> lastParentRecordPos = new List<double>( );

			// Only the scrollable area and the whole area need to check whether the lines
			// of the first and last records continue beyond the rendered records.
			bool topLineLeafChecked, lastRecord;
			switch (this._area)
			{
				case Area.ScrollableOnly:
				case Area.All:
					topLineLeafChecked = true;
					lastRecord = true;
					break;
				default:
					topLineLeafChecked = false;
					lastRecord = false;
					break;
			}

			// The y location where the lines leading up to the first record end.
			//
			double topLineLeafExtraEndY = 0;
			bool bottomLineExtraYAdjust = fl.ChildRecordsDisplayOrderResolved == ChildRecordsDisplayOrder.AfterParent;

			// First, figure out the point where the lines are to be connected to the first record.
			//
			for (int i = 0; i < visibleRecordPresentersCount; i++)
			{
				RecordPresenter rp = visibleRecordPresenters[i];

				// skip header records
				if (rp.IsHeaderRecord)
					continue;

				Record record = rp.Record;

				if (record != null && record.IsSpecialRecord == false )
				{
					topLineLeafExtraEndY = rp.TranslatePoint( new Point( 0, 0 ), this._panel ).Y;
					break;
				}
			}

			// We have to take into account the readjustment of the root vrc that RPs are maintained for.
			// 
			ViewableRecordCollection rootVrc = this._presenter.ViewableRecords;

			int indexStart = bottomLineExtraYAdjust ? 0 : visibleRecordPresentersCount - 1;
			int indexEnd = bottomLineExtraYAdjust ? visibleRecordPresentersCount : -1;
			int step = bottomLineExtraYAdjust ? 1 : -1;

			int childTreeNodesCount = 0;
			Record lastDataRecord = null;
            
			// Now draw the actual lines.
			//
			for ( int i = indexStart; i != indexEnd; i += step )
			{
				RecordPresenter rp = visibleRecordPresenters[ i ];
				
				// the lines leading up to the records end at the bottom of a header record
				if (rp.IsHeaderRecord)
					topLineLeafExtraEndY = rp.TranslatePoint(new Point(0, 0), this._panel).Y + rp.ActualHeight;
				else
				{
					Record record = rp.Record;

					if (record != null)
					{
						lastDataRecord = record;

						if (!record.IsSpecialRecord)
						{
							FrameworkElement expanderHost = rp.TreeExpander;

							if (expanderHost != null)
							{
								var isExpanderVisible = expanderHost.Visibility == Visibility.Visible;

								if (isExpanderVisible)
									++childTreeNodesCount;

								Point expanderPos = expanderHost.TranslatePoint(new Point(0, 0), this._panel);
								double horzOffset = this._horizontalOffsetFunc();
								expanderPos.X += horzOffset;

								double expanderHeight = expanderHost.ActualHeight;
								double expanderWidth = expanderHost.ActualWidth;
								double expanderTop = expanderPos.Y;
								double expanderBottom = expanderPos.Y + expanderHeight;
								double expanderMidX = expanderPos.X + expanderWidth / 2.0;
								double expanderMidY = expanderPos.Y + expanderHeight / 2.0;

								Point linePos = rp.TranslatePoint(new Point(0, 0), this._panel);
								double linePosTop = linePos.Y;

								double linePosBottom = linePosTop + rp.ActualHeight;

								int recordNestingDepth = record.NestingDepthOfDataRcds;

								if (recordsToDraw == null)
								{
									topLineLeafChecked = this.IsLineContinuationRequired(topLineLeafChecked, true, bottomLineExtraYAdjust, rootVrc, record);

									// Construct the visible parent stack. This should only be done once
									// when there are no collapsed rows yet.
									//
									List<Record> visiblePath = new List<Record>( recordNestingDepth );
									Record parentRecord = record;

									while ( recordNestingDepth > visiblePath.Count )
									{
										parentRecord = parentRecord.ParentDataRecord;
										visiblePath.Add(parentRecord);
									}

									visiblePath.Reverse();

									recordsToDraw = new Stack<StackEntry>();

									for(int j = 0; j < visiblePath.Count; j++)
									{
										lastParentRecordPos.Add(bottomLineExtraYAdjust ? linePosTop : linePosBottom);
										recordsToDraw.Push(new StackEntry(new Point(expanderMidX - indent * (recordNestingDepth - recordsToDraw.Count), linePos.Y), visiblePath[j], isExpanderVisible));
									}

									// draw in the vertical line
									
									if (isExpanderVisible)
									{
										if (topLineLeafChecked)
											this.DrawLine(drawingContext, pen, dpiFactor, adjustment, new Point( expanderMidX, bottomLineExtraYAdjust ? linePosTop : linePosBottom ), new Point(expanderMidX, bottomLineExtraYAdjust ? expanderTop : expanderBottom));
										recordsToDraw.Push(new StackEntry(new Point(expanderMidX, bottomLineExtraYAdjust ? expanderBottom : expanderTop), record, isExpanderVisible));
									}
									else
										recordsToDraw.Push(new StackEntry(new Point(expanderMidX, bottomLineExtraYAdjust ? linePosTop : linePosBottom), record, isExpanderVisible));
								}
								else
								{
									if (recordNestingDepth >= recordsToDraw.Count)
									{
										// draw in the vertical line
										if (isExpanderVisible)
										{
											this.DrawLine(drawingContext, pen, dpiFactor, adjustment, new Point(expanderMidX, bottomLineExtraYAdjust ? linePosTop : linePosBottom), new Point(expanderMidX, bottomLineExtraYAdjust ? expanderTop : expanderBottom));
											recordsToDraw.Push(new StackEntry(new Point(expanderMidX, bottomLineExtraYAdjust ? expanderBottom : expanderTop), record, isExpanderVisible));
										}
										else
										{
											this.DrawLine(drawingContext, pen, dpiFactor, adjustment, new Point( expanderMidX, bottomLineExtraYAdjust ? linePosTop : linePosBottom), new Point(expanderMidX, expanderMidY));
											recordsToDraw.Push(new StackEntry(new Point(expanderMidX, expanderMidY), record, isExpanderVisible));
										}
									}
									else
									{
										// Pop all the parents that don't match nesting depth of this
										// row. Also draw line from the end of the last parent to the beginning
										// of this parent (based on the nesting depth).
										while ( recordNestingDepth + 1 < recordsToDraw.Count )
										{
											StackEntry pop = recordsToDraw.Pop();

											if (recordsToDraw.Count < lastParentRecordPos.Count)
											{
												double lastRow = lastParentRecordPos[recordsToDraw.Count];

												// During export for example we will hit this with the virtualized rows.
												// Only connect the parent with a child record in the same nesting level.
												// 
												if ( !double.IsNaN( lastRow ) 
													&& ( bottomLineExtraYAdjust ? lastRow > pop._lineStartPoint.Y : lastRow < pop._lineStartPoint.Y ) )
													this.DrawLine(drawingContext, pen, dpiFactor, adjustment, pop._lineStartPoint, new Point(pop._lineStartPoint.X, lastRow));
											}
										}

										StackEntry current = recordsToDraw.Pop();

										if (isExpanderVisible)
										{
											this.DrawLine(drawingContext, pen, dpiFactor, adjustment, current._lineStartPoint, new Point(expanderMidX, bottomLineExtraYAdjust ? expanderTop : expanderBottom));
											recordsToDraw.Push(new StackEntry(new Point(expanderMidX, bottomLineExtraYAdjust ? expanderBottom : expanderTop), record, isExpanderVisible));
										}
										else
										{
											this.DrawLine(drawingContext, pen, dpiFactor, adjustment, current._lineStartPoint, new Point(expanderMidX, expanderMidY));
											recordsToDraw.Push(new StackEntry(new Point(expanderMidX, expanderMidY), record, isExpanderVisible));
										}
									}
								}

								Point rootEnd = new Point(expanderPos.X + expanderWidth + expanderHost.Margin.Right + 2, expanderMidY);

								Point lineStart;

								if (isExpanderVisible)
									lineStart = new Point(expanderPos.X + expanderWidth, expanderMidY);
								else
									lineStart = new Point(expanderMidX, expanderMidY);

								this.DrawLine(drawingContext, pen, dpiFactor, adjustment, lineStart, rootEnd);

								if ( false == isExpanderVisible )
								{
									while( lastParentRecordPos.Count < recordNestingDepth + 1 )
										lastParentRecordPos.Add(double.NaN);

									lastParentRecordPos[recordNestingDepth] = expanderMidY;
								}
							}
						}
					}
				}
			}

			// Finally, draw lines extending to the end of the area.
			//
			if ( null != lastDataRecord && (childTreeNodesCount > 0) )
				lastRecord = this.IsLineContinuationRequired( lastRecord, false, bottomLineExtraYAdjust, rootVrc, lastDataRecord );

			if (recordsToDraw != null && lastRecord)
			{
				while ( recordsToDraw.Count > 0 )
				{
					StackEntry current = recordsToDraw.Pop();

					if (bottomLineExtraYAdjust)
					{
						if (current._record.IsLastVisibleSibling)
						{
							if (lastParentRecordPos.Count > recordsToDraw.Count)
							{
								double lastRow = lastParentRecordPos[recordsToDraw.Count];

								// During export for example we will hit this with the virtualized rows.
								// 
								if (!double.IsNaN(lastRow) && lastRow > current._lineStartPoint.Y)
									this.DrawLine(drawingContext, pen, dpiFactor, adjustment, current._lineStartPoint, new Point(current._lineStartPoint.X, lastRow));
							}
						}
						else
						{
							this.DrawLine(drawingContext, pen, dpiFactor, adjustment, current._lineStartPoint, new Point(current._lineStartPoint.X, this.ActualHeight));
						}
						continue;
					}
					else
					{
						if (current._record.IsFirstVisibleSibling)
						{
							if (lastParentRecordPos.Count > recordsToDraw.Count)
							{
								double lastRow = lastParentRecordPos[recordsToDraw.Count];

								// During export for example we will hit this with the virtualized rows.
								// 
								if (!double.IsNaN(lastRow) && lastRow < current._lineStartPoint.Y)
									this.DrawLine(drawingContext, pen, dpiFactor, adjustment, current._lineStartPoint, new Point(current._lineStartPoint.X, lastRow));
							}
						}
						else
						{
							this.DrawLine(drawingContext, pen, dpiFactor, adjustment, current._lineStartPoint, new Point(current._lineStartPoint.X, topLineLeafExtraEndY));
						}

						continue;
					}
				}
			}

		}

		private void DrawLine(DrawingContext drawingContext, Pen pen, double dpiFactor, Thickness thickness,
			Point point1, Point point2)
		{
			Point p1 = GridUtilities.AdjustPoint(point1, dpiFactor, thickness);
			Point p2 = GridUtilities.AdjustPoint(point2, dpiFactor, thickness);

			drawingContext.DrawLine(pen, p1, p2);
		}

        /// <summary>
		/// Returns the record presenters of the fixed records on the top or on the bottom.
        /// </summary>
        /// <param name="top"></param>
        /// <returns></returns>
		private IEnumerable<RecordPresenter> GetFixedRecordPresenters(bool top)
        {
			ViewableRecordCollection vrc = this._presenter.ViewableRecords;
			int count = vrc.Count;
			int cFixedTop = vrc.CountOfFixedRecordsOnTop;
			int cFixedBottom = vrc.CountOfFixedRecordsOnBottom;
            int start = top ? 0 : count - cFixedBottom;
            int end = top ? cFixedTop : count;

            for (int i = start; i < end; i++)
            {
                Record record = vrc[i];
				if (record == null)
					continue;
				
				RecordPresenter rp = record.AssociatedRecordPresenter;
				if (rp == null)
					continue;
				
				yield return rp;
			}
        }

		private IEnumerable<RecordPresenter> GetRecordPresenters()
		{
			switch (this._area)
			{
				case Area.TopFixedOnly: return this.GetFixedRecordPresenters(true);
				case Area.BottomFixedOnly: return this.GetFixedRecordPresenters(false);
				case Area.ScrollableOnly: return this.GetScrollableRecordPresenters();
			}

			return this._presenter.GetRecordPresentersInView(true, true, true, true);
		}

		private IEnumerable<RecordPresenter> GetScrollableRecordPresenters()
		{
			foreach (RecordPresenter presenter in this._presenter.GetRecordPresentersInView(true, true, true, true))
			{
				Record rec = presenter.Record;
				if (rec != null && (rec.ParentRecord != null || !rec.IsFixed))
					yield return presenter;
			}
		}

		private bool IsLineContinuationRequired(bool continueLines, bool start, bool forward, ViewableRecordCollection rootVrc, Record record)
		{
			switch (this._area)
			{
				case Area.TopFixedOnly:
					return !start && forward && record.IsExpanded && record.HasChildrenInternal;
				case Area.BottomFixedOnly:
					return start && !forward && record.IsExpanded && record.HasChildrenInternal;
			}

			if (continueLines)
			{
				bool isFirstRecord = start;
				if (!forward)
					isFirstRecord = !isFirstRecord;

				if (isFirstRecord)
				{
					// if its not the first record in the scrollable area then we need
					// to connect the first record in that non-virtualized area to back
					// to the bottom of the top fixed area. we should combine this
					// with the fixed area but for now we'll draw a line which for the 
					// certain styles can look the same
					return record.OverallScrollPosition > rootVrc.CountOfFixedRecordsOnTop;
				}
				else
				{
					return record.OverallScrollPosition != ((IViewPanelInfo)this._presenter).OverallScrollCount - (rootVrc.CountOfFixedRecordsOnBottom + 1);
				}
			}

			return false;
		}

		internal enum Area
		{
			TopFixedOnly,
			BottomFixedOnly,
			ScrollableOnly,
			All
		}

		// A struct to encapsulate the stack entry data
		private struct StackEntry
		{
			#region Member Variables

			internal readonly Point _lineStartPoint;
			internal readonly Record _record;
			internal readonly bool _isExpanderVisible;

			#endregion Member Variables

			internal StackEntry(Point lineStartPoint, Record record, bool isExpanderVisible)
			{
				this._lineStartPoint = lineStartPoint;
				this._record = record;
				this._isExpanderVisible = isExpanderVisible;
			}
		}
	}
}
