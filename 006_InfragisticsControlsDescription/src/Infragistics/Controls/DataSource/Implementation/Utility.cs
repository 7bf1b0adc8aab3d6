using System;
using System.Collections.Generic;
using Infragistics.Collections;
#if WPF
using System.Windows;
using System.ComponentModel.Design;
using Infragistics.Collections.Serialization;
#else
using System.Web;
#endif
namespace Infragistics.Controls.DataSource.Implementation
{
	internal class SectionData
	{
		/// <summary>
		/// Gets or sets value that indicates if this structure should be considered temporary
		/// and not be synced with RecyclerSheet. This is in the sense of a section that has been 
		/// collapsed removed in (Grouping and Paging) and that the RecyclerSheet has not
		/// yet updated from the reset. In those cases, we just used what was cached in the
		/// Provider.
		/// </summary>
		public bool IsRemoved { get; set; }
		public int SectionIndex { get; set; }
		public int SectionStartIndex { get; set; }
		public int SectionEndIndex { get; set; }
		public string[] SectionKeyNames { get; set; }
		public object[] SectionKeyValues { get; set; }
		public ISummaryResult[] SummaryResults { get; set; }
		public ISummaryResult[][] SummaryResults2 { get; set; }
		public int[] SummaryLocations { get; set; }
		public SummaryGroup[] SummaryGroups { get; set; }
		public int PinnedCount { get; set; }
		public int SummaryTopCount { get; set; }
		public int SummaryBottomCount { get; set; }

		/// <summary>
		/// This value is set when we include a partial header in our consideration for this section.
		/// Basically, this is only used when the start index is on some level of the last row.
		/// For example:
		///		0:	A
		///			a:	.....
		///		3:	B
		///			a:	...
		///			b:	..
		///		7:	C
		///			a: ...
		///			b: ..
		///			c: .
		/// So, the HeaderOffsets array for index 4 would be [ -3, -2 ]
		/// </summary>
		public int FirstRowDisplacement { get; set; }
		public int[] RowCount { get; set; }

		/// <summary>
		/// The number of footer rows inside the end of this section.
		/// </summary>
		public int FooterCount { get; set; }

		/// <summary>
		/// A parallel array to the HeaderStates. This contains a positive offset
		/// to the first row that should be displayed at this zero-based level.
		/// </summary>
		public int[] HeaderOffsets { get; set; }

		private int _parentSection = -1;
		/// <summary>
		/// The index of the parent section.
		/// </summary>
		public int ParentSection
		{
			get { return _parentSection; }
			set { _parentSection = value; }
		}

		/// <summary>
		/// Gets a virtual start index for this section that accounts for any headers
		///	that only exists due to a partial value at this index.
		/// </summary>
		public int RealSectionStartIndex
		{
			get
			{
				return this.SectionStartIndex + this.HeaderStates.Length - this.FirstRowDisplacement;
			}
		}

		/// <summary>
		/// Gets the virtual end index for this section.
		/// </summary>
		public int RealSectionEndIndex
		{
			get
			{
				return this.RealSectionStartIndex + this.RowCount[this.GetLevel()] - 1;
			}
		}

		public bool[] HeaderStates { get; set; }
		public string[] HeaderExpansionKeys { get; set; }

		/// <summary>
		/// Gets value that indicates if the section is expanded enough that it's expandable area is visible.
		/// In the provider used for paging / chunking, this includes sections that are not (currently) visible due to paging / chunking.
		/// </summary>
		/// <remarks>
		/// This is separate from IsSectionVisible to allow for paging / chunking to hide / show the appropriate sections.
		/// </remarks>
		public bool IsSectionContentVisible
		{
			get
			{
				if (IsSectionVisible == false)
					return false;

				// the section and section content are visible if no headers are collapsed.
				for (var i = 0; i < this.HeaderStates.Length; i++)
				{
					if (this.HeaderStates[i] == false)
					{
						return false;
					}
				}
				return true;
			}
		}

		private bool _isSectionVisible = true;
		/// <summary>
		/// Gets value that indicates if the section is expanded enough that it's expandable area is visible.
		/// </summary>
		public bool IsSectionVisible { get { return _isSectionVisible; } set { _isSectionVisible = value; } }

		/// <summary>
		/// Gets or sets the pointer to the same section structure that is in the RecyclerSheet.
		/// </summary>
		/// <remarks>
		/// Needs to be set before initialization and we don't constantly pass around the reference and 
		/// verify that it's passed around.
		/// </remarks>
		public SectionData SyncSection { get; set; }

		/// <summary>
		/// Expands or collapses the headers, right based upon the sectionHeaderDisplayMode.
		/// </summary>
		/// <param name="sectionHeaderDisplayMode"></param>
		/// <param name="defaultState"></param>
		public void InitializeExpandedStates(DataSourceSectionHeaderDisplayMode sectionHeaderDisplayMode, bool defaultState)
		{
			this.InitializeExpandedStates(sectionHeaderDisplayMode, defaultState, this.SectionKeyNames.Length);
		}

		/// <summary>
		/// Expands or collapses the headers, right based upon the sectionHeaderDisplayMode.
		/// </summary>
		/// <param name="sectionHeaderDisplayMode"></param>
		/// <param name="defaultState"></param>
		public void InitializeExpandedStates(DataSourceSectionHeaderDisplayMode sectionHeaderDisplayMode, bool defaultState, int numHeaders)
		{
			switch (sectionHeaderDisplayMode)
			{
				case DataSourceSectionHeaderDisplayMode.Combined:
					this.HeaderStates = new bool[1];
					this.HeaderExpansionKeys = new string[1];
					break;
				case DataSourceSectionHeaderDisplayMode.Split:
					this.HeaderStates = new bool[numHeaders];
					this.HeaderExpansionKeys = new string[numHeaders];
					break;
			}

			for( var i = 0; i < this.HeaderStates.Length; i++ )
				this.HeaderStates[i] = defaultState;
		}
		
		/// <summary>
		/// Generates a list of each row for for the summaries
		/// </summary>
		/// <param name="summaryResults">The array of <see cref="ISummaryResult"/> objects.</param>
		/// <returns>An empty list if there are no summary results.</returns>
		public static List<Dictionary<string, ISummaryResult>> GetSummaryRowsFromResults(ISummaryResult[] summaryResults)
		{
			var rows = new List<Dictionary<string, ISummaryResult>>();
			if ( summaryResults != null )
			{
				// break the summary results into rows
				for (var i = 0; i < summaryResults.Length; i++)
				{
					if ( summaryResults[i] == null )
						continue;

					if ( rows.Count == 0 )
						rows.Add(new Dictionary<string, ISummaryResult>());

					for (var j = 0; j < rows.Count; j++)
					{
						if (rows[j].ContainsKey(summaryResults[i].PropertyName) == false)
						{
							rows[j].Add(summaryResults[i].PropertyName, summaryResults[i]);
							break;
						}

						// If we made it to the end without the key existing, 
						// we must need another row
						if (j == rows.Count - 1)
							rows.Add(new Dictionary<string, ISummaryResult>());
					}
				}
			}
			return rows;
		}

		/// <summary>
		/// Adjusts (up or down) the summary locations below the level provided, skipping those set to -1.
		/// </summary>
		/// <param name="level"></param>
		/// <param name="amount"></param>
		public void ShiftSummaryLocationsFromLevel(int level, int amount)
		{
			for (var i = level - 1; i >= 0; i--)
			{
				if (this.SummaryLocations[i] != -1)
					this.SummaryLocations[i] += amount;
			}
		}

		/// <summary>
		/// Gets the row type for a row inside or at the edges of this section.
		/// </summary>
		public DataSourceRowType GetRowType(int rowIndex)
		{
			if (rowIndex >= this.SectionStartIndex && rowIndex < this.SectionStartIndex + this.HeaderStates.Length)
				return DataSourceRowType.SectionHeader;
				
			// top summaries
			if(rowIndex >= this.SectionStartIndex + this.HeaderStates.Length && rowIndex < this.SectionStartIndex + this.HeaderStates.Length + this.SummaryTopCount)
				return DataSourceRowType.SummaryRowSection;

			// bottom summaries
			if(rowIndex > this.SectionEndIndex - this.FooterCount - this.SummaryBottomCount && rowIndex <= this.SectionEndIndex - this.FooterCount)
				return DataSourceRowType.SummaryRowSection;

			// footers
			if( rowIndex > this.SectionEndIndex - this.FooterCount && rowIndex <= this.SectionEndIndex )
				return DataSourceRowType.SectionFooter;
				
			return DataSourceRowType.Normal;
		}

		/// <summary>
		/// Gets the corresponding summary row position in the array.
		/// Usually matches exactly with the position (last one at the bottom (-1)), (0 is first at the top)
		/// but not always (there could be 0 pinned rows), in which case this method helps in determining that position on its own.
		/// </summary>
		/// <param name="rowIndex">The row index for the row to determine the summary position of (array position).</param>
		/// <returns>-1 if not a summary row, the position otherwise.</returns>
		public int GetSummaryRowIndex(int rowIndex)
		{
			var index = -1;
			// top summaries
			if (rowIndex >= this.SectionStartIndex + this.HeaderStates.Length && rowIndex < this.SectionStartIndex + this.HeaderStates.Length + this.SummaryTopCount)
				index = rowIndex - (this.SectionStartIndex + this.HeaderStates.Length);

			// bottom summaries
			if (rowIndex > this.SectionEndIndex - this.FooterCount - this.SummaryBottomCount && rowIndex <= this.SectionEndIndex - this.FooterCount)
				index = rowIndex - (this.SectionEndIndex - this.FooterCount - this.SummaryBottomCount + 1);


			return index;
		}

		/// <summary>
		/// Returns the current number of expanded/collapsed
		/// rows at the beginning of this section.
		/// </summary>
		/// <returns></returns>
		public int GetHeaderCount()
		{
			var count = 0;
			if( this.HeaderExpansionKeys != null )
			{
				for( var i = 0; i < this.HeaderExpansionKeys.Length; i++ )
					if( this.HeaderExpansionKeys[i] != null )
						count++;
			}
			return count;
		}

		/// <summary>
		/// Gets the first non-null header index.
		/// This would be the lowest level (0 indexed, 
		///		1 is MajorTick, 2 is MinorTick, 3 is Item ) 
		///	of the header that is at the first offset.
		///	It is the lowest because some things
		///	could have started or ended earlier, causing non-null headers.
		///	We will want to start visualizing at that level, not a lower one.
		/// </summary>
		/// <returns></returns>
		public int GetLevel()
		{
			if (this.HeaderExpansionKeys != null)
			{
				for (var i = 0; i < this.HeaderExpansionKeys.Length; i++)
				{
					if (this.HeaderExpansionKeys[i] != null)
						return i;
				}
			}
			return 0;
		}

		/// <summary>
		/// Returns a value that indicates if the
		/// the header has any rows.	
		///	Same row counts across all headers, so we only have to check the last one.
		/// </summary>
		/// <returns></returns>
		public bool HasRows()
		{
			return this.RowCount[this.RowCount.Length - 1] > 0;
		}

		/// <summary>
		/// Notifies the row index of the summary rows affected
		/// and causes them to send a RowVisibilityChangedEvent.
		/// </summary>
		public void SyncSummaryRows( System.Action<DataSourceSpecialRow> notifier )
		{
			for (var i = 0; i < this.SummaryGroups.Length; i++ )
			{
				var summaryGroup = this.SummaryGroups[i];
				if (summaryGroup != null)
				{
					var summaryRows = GetSummaryRowsFromResults(this.SummaryResults2[i]);
					for (var j = 0; j < summaryRows.Count; j++)
					{
						var results = new ISummaryResult[summaryRows[j].Count];
						summaryRows[j].Values.CopyTo(results, 0);
						summaryGroup.Summaries[j].SummaryResults = results;
						if( notifier != null)
							notifier(summaryGroup.Summaries[j]);
					}
				}
			}
		}
		
		/// <summary>
		/// Sets a summary row to null, and notifies visibility removed if it wasn't already null.
		/// </summary>
		/// <param name="row">The row to remove from the collection.</param>
		/// <param name="position">The position in the collection in to remove the row from.</param>
		public void SetSummaryRow( DataSourceSpecialRow row, int position )
		{
			if (row == null || row.RowType != DataSourceRowType.SummaryRowSection)
				return;

			if (position < 0 || position >= this.SummaryGroups[row.Level - 1].Summaries.Length)
				return;

			this.SummaryGroups[row.Level - 1].Summaries[position] = row;
		}

		/// <summary>
		/// Gets value that indicates if there are any summaries associated with the section.
		/// </summary>
		/// <returns></returns>
		public bool HasSummaries()
		{
			for (var i = 0; i < this.SummaryGroups.Length; i++)
			{
				var group = this.SummaryGroups[i];
				if (group != null)
				{
					for (var j = 0; j < group.Summaries.Length; j++)
					{
						if (group.Summaries[j] != null)
							return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Updates a summary result in this section and the sync section if it exists.
		/// </summary>
		/// <param name="level">Level of the summary.</param>
		/// <param name="summaryIndex">The summary index.</param>
		/// <param name="result">The new summary result.</param>
		public void UpdateSummary(int level, int summaryIndex, ISummaryResult result)
		{
			result.SummaryIndex = summaryIndex;
			this.SummaryResults2[level][summaryIndex] = result;

			if (this.IsRemoved && this.SyncSection != null)
				this.SyncSection.SummaryResults2[level][summaryIndex] = result;
		}
	}

	internal class SummaryGroup
	{
		public DataSourceSpecialRow[] Summaries { get; set; }
	}

	internal class DefaultDataSourceDataProviderUpdateNotifier : IDataSourceDataProviderUpdateNotifier, ISupportsDataChangeNotifications
	{
		private BaseDataSource _owner;

		public DefaultDataSourceDataProviderUpdateNotifier( BaseDataSource owner )
		{
			_owner = owner;
		}

		#region IDataSourceDataProviderUpdateNotifier Members

		public void NotifySetItem( int index, object oldItem, object newItem )
		{
			_owner.OnSetItem( index, oldItem, newItem );
		}

		public void NotifyClearItems()
		{
			_owner.OnClearItems();
		}

		public void NotifyInsertItem( int index, object newItem )
		{
			_owner.OnInsertItem( index, newItem );
		}

		public void NotifyRemoveItem( int index, object oldItem )
		{
			_owner.OnRemoveItem( index, oldItem );
		}

		#endregion		
	}

	/// <summary>
	/// Represents a row generated by the data source implementation.
	/// </summary>
	[System.Runtime.CompilerServices.DontObfuscate]
	public class DataSourceSpecialRow
	{
		#region Indexer

		/// <summary>
		/// Gets or sets value that identifies the type of row.
		/// </summary>
		public DataSourceRowType RowType { get; set; }

		/// <summary>
		/// Gets or sets the value of the row that it builds off of.
		/// </summary>
		public object TargetRow { get; set; }

		/// <summary>
		/// Gets or sets the level that this special row is located at.
		/// </summary>
		public int Level { get; set; }

		/// <summary>
		/// Gets or sets the summary results shown by this row.
		/// </summary>
		public ISummaryResult[] SummaryResults { get; set; }

		/// <summary>
		/// Gets the property value for the given property name.
		/// </summary>
		/// <param name="name">The property name for which to return the corresponding value.</param>
		/// <returns></returns>
		/// <remarks>
		/// If the value doesn't exist in the 'Values' dictionary,
		/// this will try to find any SummaryResult objects that match.
		/// </remarks>
		public object GetValue(string name)
		{
			if (name == "SectionInformation")
				return _sectionValues;

			object value = null;
			if (_values.TryGetValue(name, out value))
				return value;

			value = this.GetSummaryValue(name);

			return value;
		}

		/// <summary>
		/// Gets the sectionValues dictionary value for the given property name.
		/// </summary>
		/// <param name="name">The property name for which to return the corresponding value.</param>
		/// <returns></returns>
		/// <remarks>
		/// If the value doesn't exist in the 'Values' dictionary,
		/// this will try to find any SummaryResult objects that match.
		/// </remarks>
		public object GetSectionValue(string name)
		{
			if (name == "SectionInformation")
				return _sectionValues;

			object value = null;
			if (_sectionValues.TryGetValue(name, out value))
				return value;

			value = this.GetSummaryValue(name);
			return value;
		}

		/// <summary>
		/// Sets an indexer value.
		/// </summary>
		/// <param name="name">The fake indexer name.</param>
		/// <param name="value">The value to store.</param>
		public void SetValue(string name, object value)
		{
			_values[name] = value;
		}

		/// <summary>
		/// Sets an indexer value under the sectionData dictionary.
		/// </summary>
		/// <param name="name">The fake indexer name.</param>
		/// <param name="value">The value to store.</param>
		public void SetSectionValue(string name, object value)
		{
			_sectionValues[name] = value;
		}
		
		private Dictionary<string, object> _values = new Dictionary<string, object>();
		private Dictionary<string, object> _sectionValues = new Dictionary<string, object>();
		#endregion // Indexer

		#region Methods
		#region Public

		/// <summary>
		/// Returns an array of section keys top most first.
		/// </summary>
		/// <returns></returns>
		public string[] GetSectionKeys()
		{
			string[] result = new string[_sectionValues.Count];

			int i = 0;
			foreach( var key in _sectionValues.Keys )
			{
				result[i] = key;
				i++;
			}

			return result;
		}

		/// <summary>
		/// Gets the summary result with the given <paramref name="propertyName"/>.
		/// </summary>
		/// <param name="propertyName">Name of the property that the summary was performed on.</param>
		/// <returns>`null` if not found, otherwise the value of the summary result.</returns>
		public object GetSummaryValue( string propertyName )
		{
			if( this.SummaryResults != null )
			{
				for( int i = 0; i < this.SummaryResults.Length; i++ )
				{
					if( this.SummaryResults[i] != null && this.SummaryResults[i].PropertyName == propertyName )
						return this.SummaryResults[i].Value;
				}
			}

			return null;
		}

		public ISummaryResult[] GetSummaryResults(string propertyName)
		{
			if (string.IsNullOrWhiteSpace(propertyName))
				return this.SummaryResults;

			var results = new List<ISummaryResult>();
			for (var i = 0; this.SummaryResults != null && i < this.SummaryResults.Length; i++)
			{
				if(this.SummaryResults[i] != null && this.SummaryResults[i].PropertyName == propertyName)
					results.Add(this.SummaryResults[i]);
			}
			return results.ToArray();
		}

		public bool IsHeaderSame(DataSourceSpecialRow header)
		{
			if (header.RowType != DataSourceRowType.SectionHeader)
				return false;

			if (header._sectionValues.Count != _sectionValues.Count)
				return false;

			foreach (var kvp in header._sectionValues)
			{
				if (_sectionValues.ContainsKey(kvp.Key) == false)
					return false;

				if( _sectionValues[kvp.Key] == null  )
				{
					if (_sectionValues[kvp.Key] == kvp.Value)
						continue;

					return false;
				}

				if (_sectionValues[kvp.Key].Equals(kvp.Value) == false)
					return false;
			}

			return true;
		}

		#endregion // Public

		#endregion // Methods
	}
}
