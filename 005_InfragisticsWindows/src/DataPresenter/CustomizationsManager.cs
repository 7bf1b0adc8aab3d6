using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Xml.Linq;
using Infragistics.Windows.DataPresenter.Calculations;

namespace Infragistics.Windows.DataPresenter
{
	/// <summary>
	/// Saves, loads and clears the user customizations of the field layouts of a <see cref="DataPresenterBase"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body">The customizations are kept as XML: per field layout (matched by its key, or else by its index) the sorted
	/// and group-by fields (<see cref="CustomizationType.FieldSortDirection"/>), the fixed location and visibility of each field
	/// (<see cref="CustomizationType.FieldPositionsAndFixedLocations"/>) and its formula (<see cref="CustomizationType.FieldDescriptions"/>).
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

				if (null != fieldLayout && this.Apply(fieldLayout, pending))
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
				}

				string formula = (string)element.Attribute("formula");

				if (null != formula && 0 == (pending.Excluded & CustomizationType.FieldDescriptions))
				{
					if (null == field.CalculationSettings)
						field.CalculationSettings = new FieldCalculationSettings();

					field.CalculationSettings.Formula = formula;
				}
			}

			return true;
		}

		#endregion //Apply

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

				foreach (Field field in fieldLayout.Fields)
				{
					XElement fieldElement = new XElement(FieldElement, new XAttribute("name", field.Name));

					if (saveFieldPositionInfoAlways || field.FixedLocation != FixedFieldLocation.Scrollable)
						fieldElement.Add(new XAttribute("fixedLocation", field.FixedLocation));

					if (saveFieldPositionInfoAlways || field.Visibility != Visibility.Visible)
						fieldElement.Add(new XAttribute("visibility", field.Visibility));

					if (null != field.CalculationSettings && field.CalculationSettings.HasFormula)
						fieldElement.Add(new XAttribute("formula", field.CalculationSettings.Formula));

					// only fields with more than their name
					if (null != fieldElement.Attribute("name").NextAttribute)
						layoutElement.Add(fieldElement);
				}

				root.Add(layoutElement);
			}

			return new XDocument(root);
		}

		#endregion //Save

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
