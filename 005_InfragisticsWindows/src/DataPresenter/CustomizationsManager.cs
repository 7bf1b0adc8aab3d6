using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Xml.Linq;
using Infragistics.Windows.DataPresenter.Calculations;
using Infragistics.Windows.Helpers;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Saves, loads and clears the user customizations of the field layouts of a <see cref="DataPresenterBase"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body">The customizations are kept as XML: per field layout (matched by its key, or else by its index) the sorted
	/// and group-by fields (<see cref="CustomizationType.FieldSortDirection"/>), the fixed location, visibility and position of each
	/// field (<see cref="CustomizationType.FieldPositionsAndFixedLocations"/>), the widths and heights the user gave it
	/// (<see cref="CustomizationType.FieldExtent"/>) and its formula (<see cref="CustomizationType.FieldDescriptions"/>), the
	/// conditions of the record filters (<see cref="CustomizationType.FilterConditions"/>) and of the cross-field record filters
	/// (<see cref="CustomizationType.CrossFieldRecordFilters"/>) as XAML, and the summary definitions as XAML
	/// (<see cref="CustomizationType.GroupBySummaryDefinitions"/>).
	/// Loaded customizations of a field layout that doesn't exist yet, or whose fields aren't there yet, are kept until
	/// <see cref="ApplyCustomizations"/> finds it.</p>
	/// </remarks>
	internal class CustomizationsManager
	{
		#region Constants

		private const string RootElement = "customizations";
		private const string FieldLayoutElement = "fieldLayout";
		private const string SortedFieldElement = "sortedField";
		private const string FieldElement = "field";
		private const string RecordFilterElement = "recordFilter";
		private const string CrossFieldRecordFilterElement = "crossFieldRecordFilter";
		private const string SummaryDefinitionElement = "summaryDefinition";

		// the attributes of the user's extents of a field, in the order of the label (false, true) and width (false, true) flags
		private static readonly string[] ExtentAttributes = { "cellHeight", "cellWidth", "labelHeight", "labelWidth" };

		#endregion //Constants

		#region Member Variables

		private readonly DataPresenterBase _dataPresenter;
		private readonly List<PendingCustomizations> _pending = new List<PendingCustomizations>();

		#endregion //Member Variables

		#region Constructor

		internal CustomizationsManager(DataPresenterBase dataPresenter)
		{
			_dataPresenter = dataPresenter;
		}

		#endregion //Constructor

		#region Methods

		#region ApplyCustomizations

		/// <summary>
		/// Applies the loaded customizations whose field layout (with its fields) now exists.
		/// </summary>
		internal void ApplyCustomizations()
		{
			for (int i = 0; i < _pending.Count; i++)
			{
				PendingCustomizations pending = _pending[i];
				FieldLayout fieldLayout = this.FindFieldLayout(pending);

				if (null != fieldLayout && this.ApplyHelper(fieldLayout, pending))
					_pending.RemoveAt(i--);
			}
		}

		#endregion //ApplyCustomizations

		#region ClearCustomizations

		/// <summary>
		/// Clears the given customizations of all field layouts, including loaded ones not applied yet.
		/// </summary>
		internal void ClearCustomizations(CustomizationType customizations)
		{
			foreach (PendingCustomizations pending in _pending)
				pending.Excluded |= customizations;

			foreach (FieldLayout fieldLayout in _dataPresenter.FieldLayouts)
				fieldLayout.ClearCustomizations(customizations);
		}

		#endregion //ClearCustomizations

		#region LoadCustomizations

		/// <summary>
		/// Loads customizations saved to a stream and applies them.
		/// </summary>
		/// <param name="stream">The stream to read.</param>
		/// <param name="customizationsToExclude">The customizations not to load.</param>
		/// <param name="useStrictFieldMatching">True to apply the customizations of a field layout only to one that has all the fields they name.</param>
		internal void LoadCustomizations(Stream stream, CustomizationType customizationsToExclude, bool useStrictFieldMatching)
		{
			if (null == stream)
				throw new ArgumentNullException("stream");

			this.Load(XDocument.Load(stream), customizationsToExclude, useStrictFieldMatching);
		}

		/// <summary>
		/// Loads customizations saved to a string and applies them.
		/// </summary>
		/// <param name="customizations">The saved customizations.</param>
		/// <param name="customizationsToExclude">The customizations not to load.</param>
		/// <param name="useStrictFieldMatching">True to apply the customizations of a field layout only to one that has all the fields they name.</param>
		internal void LoadCustomizations(string customizations, CustomizationType customizationsToExclude, bool useStrictFieldMatching)
		{
			if (null == customizations)
				throw new ArgumentNullException("customizations");

			this.Load(XDocument.Parse(customizations), customizationsToExclude, useStrictFieldMatching);
		}

		#endregion //LoadCustomizations

		#region SaveCustomizations

		/// <summary>
		/// Saves the customizations to the stream.
		/// </summary>
		/// <param name="stream">The stream to write.</param>
		/// <param name="saveFieldPositionInfoAlways">True to save the fixed location and visibility of every field, not only those that differ from the defaults.</param>
		internal void SaveCustomizations(Stream stream, bool saveFieldPositionInfoAlways)
		{
			if (null == stream)
				throw new ArgumentNullException("stream");

			this.Save(saveFieldPositionInfoAlways).Save(stream);
		}

		/// <summary>
		/// Returns the customizations as a string.
		/// </summary>
		/// <param name="saveFieldPositionInfoAlways">True to save the fixed location and visibility of every field, not only those that differ from the defaults.</param>
		internal string SaveCustomizations(bool saveFieldPositionInfoAlways)
		{
			return this.Save(saveFieldPositionInfoAlways).ToString();
		}

		#endregion //SaveCustomizations

		#region Private Methods

		#region Apply

		// applies the customizations to the layout; returns false if they must wait (the layout doesn't have the fields yet)
		private bool Apply(FieldLayout fieldLayout, PendingCustomizations pending)
		{
			FieldCollection fields = fieldLayout.Fields;

			if (fields.Count == 0)
				return false;

			if (pending.UseStrictFieldMatching)
			{
				foreach (XElement element in pending.Element.Descendants())
				{
					string name = (string)element.Attribute("name");

					if (null != name && fields.IndexOf(name) < 0)
						return false;
				}
			}

			if (0 == (pending.Excluded & CustomizationType.FieldSortDirection))
			{
				FieldSortDescriptionCollection sortedFields = fieldLayout.SortedFields;

				sortedFields.BeginUpdate();

				try
				{
					sortedFields.Clear();

					foreach (XElement element in pending.Element.Descendants(SortedFieldElement))
					{
						string name = (string)element.Attribute("name");

						if (fields.IndexOf(name) >= 0)
						{
							sortedFields.Add(new FieldSortDescription(name,
								ParseEnum((string)element.Attribute("direction"), ListSortDirection.Ascending),
								(bool?)element.Attribute("isGroupBy") ?? false));
						}
					}
				}
				finally
				{
					sortedFields.EndUpdate();
				}
			}

			// the saved positions only: as in the grid that was saved, the items without one are arranged around them
			LayoutInfo positions = null;

			foreach (XElement element in pending.Element.Descendants(FieldElement))
			{
				int index = fields.IndexOf((string)element.Attribute("name"));

				if (index < 0)
					continue;

				Field field = fields[index];

				if (0 == (pending.Excluded & CustomizationType.FieldPositionsAndFixedLocations))
				{
					string fixedLocation = (string)element.Attribute("fixedLocation");
					string visibility = (string)element.Attribute("visibility");

					if (null != fixedLocation)
					{
						FixedFieldLocation location = ParseEnum(fixedLocation, FixedFieldLocation.Scrollable);

						if (field.IsFixedLocationAllowed(location))
							field.FixedLocation = location;
					}

					if (null != visibility)
						field.Visibility = ParseEnum(visibility, Visibility.Visible);

					if (null != element.Attribute("column"))
					{
						if (null == positions)
							positions = new LayoutInfo(fieldLayout);

						positions.Add(field, ItemLayoutInfo.Create(field, new FieldPosition((int)element.Attribute("column"), (int)element.Attribute("row"),
							(int)element.Attribute("columnSpan"), (int)element.Attribute("rowSpan"))));
					}
				}

				for (int i = 0; i < ExtentAttributes.Length && 0 == (pending.Excluded & CustomizationType.FieldExtent); i++)
				{
					XAttribute extent = element.Attribute(ExtentAttributes[i]);

					if (null != extent)
						field.ExplicitResizeInfo.SetSize(i >= 2, 1 == i % 2,
							new FieldSize((double)extent, ParseEnum((string)element.Attribute(ExtentAttributes[i] + "Type"), ItemSizeType.Explicit)));
				}

				string formula = (string)element.Attribute("formula");

				if (null != formula && 0 == (pending.Excluded & CustomizationType.FieldDescriptions))
				{
					if (null == field.CalculationSettings)
						field.CalculationSettings = new FieldCalculationSettings();

					field.CalculationSettings.Formula = formula;
				}
			}

			if (null != positions)
				fieldLayout.SetFieldLayoutInfo(positions, false, false);

			if (0 == (pending.Excluded & CustomizationType.FilterConditions))
			{
				foreach (RecordFilter filter in fieldLayout.RecordFilters)
					filter.Clear();

				foreach (RecordFilter filter in LoadFilters(pending.Element, RecordFilterElement, fieldLayout))
					fieldLayout.RecordFilters.GetItem(filter.Field, true).SetConditions(filter.Conditions);
			}

			if (0 == (pending.Excluded & CustomizationType.CrossFieldRecordFilters))
			{
				CrossFieldRecordFilterGroup crossFieldFilters = new CrossFieldRecordFilterGroup();

				foreach (RecordFilter filter in LoadFilters(pending.Element, CrossFieldRecordFilterElement, fieldLayout))
					crossFieldFilters.Filters.Add(filter);

				fieldLayout.CrossFieldRecordFilters = crossFieldFilters.Filters.Count > 0 ? crossFieldFilters : null;
			}

			if (0 == (pending.Excluded & CustomizationType.GroupBySummaryDefinitions))
			{
				fieldLayout.SummaryDefinitions.Clear();

				foreach (XElement element in pending.Element.Elements(SummaryDefinitionElement))
				{
					SummaryDefinition summary = (SummaryDefinition)XamlReader.Parse(element.Value);

					// the formula is a field description
					if (0 != (pending.Excluded & CustomizationType.FieldDescriptions))
						summary.CalculationSettings = null;

					fieldLayout.SummaryDefinitions.Add(summary);
				}
			}

			return true;
		}

		#endregion //Apply

		#region ApplyHelper

		// applies the customizations as the data presenter's load of customizations, between its Before and After calls
		private bool ApplyHelper(FieldLayout fieldLayout, PendingCustomizations pending)
		{
			_dataPresenter.OnBeforeApplyCustomizations();
			_dataPresenter.IsApplyingCustomizations = true;

			try
			{
				return this.Apply(fieldLayout, pending);
			}
			finally
			{
				_dataPresenter.IsApplyingCustomizations = false;
				_dataPresenter.OnAfterApplyCustomizations();
			}
		}

		#endregion //ApplyHelper

		#region FindFieldLayout

		private FieldLayout FindFieldLayout(PendingCustomizations pending)
		{
			FieldLayoutCollection fieldLayouts = _dataPresenter.FieldLayouts;
			string key = (string)pending.Element.Attribute("key");

			if (null != key)
			{
				foreach (FieldLayout fieldLayout in fieldLayouts)
				{
					if (null != fieldLayout.Key && key == fieldLayout.Key.ToString())
						return fieldLayout;
				}

				return null;
			}

			int index = (int?)pending.Element.Attribute("index") ?? -1;

			return index >= 0 && index < fieldLayouts.Count ? fieldLayouts[index] : null;
		}

		#endregion //FindFieldLayout

		#region Load

		private void Load(XDocument document, CustomizationType customizationsToExclude, bool useStrictFieldMatching)
		{
			XElement root = document.Root;

			if (null == root || root.Name != RootElement)
				throw new ArgumentException("The customizations are not in the expected format.");

			foreach (XElement element in root.Elements(FieldLayoutElement))
				_pending.Add(new PendingCustomizations(element, customizationsToExclude, useStrictFieldMatching));

			this.ApplyCustomizations();
		}

		#endregion //Load

		#region LoadFilters

		// the filters saved under the element name for fields of the layout, with their conditions
		private static List<RecordFilter> LoadFilters(XElement layoutElement, string elementName, FieldLayout fieldLayout)
		{
			List<RecordFilter> filters = new List<RecordFilter>();

			foreach (XElement element in layoutElement.Elements(elementName))
			{
				int index = fieldLayout.Fields.IndexOf((string)element.Attribute("name"));

				if (index < 0)
					continue;

				RecordFilter filter = new RecordFilter(fieldLayout.Fields[index]);
				filter.SetConditions((ConditionGroup)XamlReader.Parse(element.Value));
				filters.Add(filter);
			}

			return filters;
		}

		#endregion //LoadFilters

		#region ParseEnum

		private static T ParseEnum<T>(string value, T defaultValue) where T : struct
		{
			T result;

			return Enum.TryParse(value, out result) ? result : defaultValue;
		}

		#endregion //ParseEnum

		#region Save

		private XDocument Save(bool saveFieldPositionInfoAlways)
		{
			XElement root = new XElement(RootElement);
			FieldLayoutCollection fieldLayouts = _dataPresenter.FieldLayouts;

			for (int i = 0; i < fieldLayouts.Count; i++)
			{
				FieldLayout fieldLayout = fieldLayouts[i];
				XElement layoutElement = new XElement(FieldLayoutElement, new XAttribute("index", i));

				if (null != fieldLayout.Key)
					layoutElement.Add(new XAttribute("key", fieldLayout.Key.ToString()));

				if (fieldLayout.HasSortedFields)
				{
					foreach (FieldSortDescription sortDescription in fieldLayout.SortedFields)
					{
						layoutElement.Add(new XElement(SortedFieldElement,
							new XAttribute("name", sortDescription.FieldName),
							new XAttribute("direction", sortDescription.Direction),
							new XAttribute("isGroupBy", sortDescription.IsGroupBy)));
					}
				}

				LayoutInfo positions = fieldLayout.GetFieldLayoutInfo(saveFieldPositionInfoAlways, saveFieldPositionInfoAlways);

				foreach (Field field in fieldLayout.Fields)
				{
					XElement fieldElement = new XElement(FieldElement, new XAttribute("name", field.Name));
					ItemLayoutInfo position;
					Field.FieldResizeInfo resizeInfo = field.ExplicitResizeInfoIfAllocated;

					if (saveFieldPositionInfoAlways || field.FixedLocation != FixedFieldLocation.Scrollable)
						fieldElement.Add(new XAttribute("fixedLocation", field.FixedLocation));

					if (saveFieldPositionInfoAlways || field.Visibility != Visibility.Visible)
						fieldElement.Add(new XAttribute("visibility", field.Visibility));

					// the position the user (or the code) gave the field
					if (null != positions && positions.TryGetValue(field, out position))
					{
						fieldElement.Add(new XAttribute("column", position.Column), new XAttribute("row", position.Row),
							new XAttribute("columnSpan", position.ColumnSpan), new XAttribute("rowSpan", position.RowSpan));
					}

					for (int j = 0; j < ExtentAttributes.Length && null != resizeInfo; j++)
					{
						FieldSize size = resizeInfo.GetSize(j >= 2, 1 == j % 2);

						if (size.HasExplicitSize)
							fieldElement.Add(new XAttribute(ExtentAttributes[j], size.Value), new XAttribute(ExtentAttributes[j] + "Type", size.Type));
					}

					if (null != field.CalculationSettings && field.CalculationSettings.HasFormula)
						fieldElement.Add(new XAttribute("formula", field.CalculationSettings.Formula));

					// only fields with more than their name
					if (null != fieldElement.Attribute("name").NextAttribute)
						layoutElement.Add(fieldElement);
				}

				if (fieldLayout.HasRecordFilters)
					layoutElement.Add(SaveFilters(RecordFilterElement, fieldLayout.RecordFilters));

				if (null != fieldLayout.CrossFieldRecordFilters)
					layoutElement.Add(SaveFilters(CrossFieldRecordFilterElement, fieldLayout.CrossFieldRecordFilters.Filters));

				if (null != fieldLayout.SummaryDefinitionsIfAllocated)
				{
					foreach (SummaryDefinition summary in fieldLayout.SummaryDefinitionsIfAllocated)
					{
						layoutElement.Add(new XElement(SummaryDefinitionElement,
							string.IsNullOrEmpty(summary.SourceFieldName) ? null : new XAttribute("name", summary.SourceFieldName),
							XamlWriter.Save(summary)));
					}
				}

				root.Add(layoutElement);
			}

			return new XDocument(root);
		}

		#endregion //Save

		#region SaveFilters

		// the filters with conditions: the name of the field and the conditions as XAML
		private static IEnumerable<XElement> SaveFilters(string elementName, IEnumerable<RecordFilter> filters)
		{
			return filters.Where(filter => filter.HasConditions)
				.Select(filter => new XElement(elementName, new XAttribute("name", filter.FieldName), XamlWriter.Save(filter.Conditions)))
				.ToList();
		}

		#endregion //SaveFilters

		#endregion //Private Methods

		#endregion //Methods

		#region PendingCustomizations

		// the loaded customizations of one field layout, until they are applied
		private class PendingCustomizations
		{
			internal readonly XElement Element;
			internal readonly bool UseStrictFieldMatching;
			internal CustomizationType Excluded;

			internal PendingCustomizations(XElement element, CustomizationType excluded, bool useStrictFieldMatching)
			{
				Element = element;
				Excluded = excluded;
				UseStrictFieldMatching = useStrictFieldMatching;
			}
		}

		#endregion //PendingCustomizations
	}
}
