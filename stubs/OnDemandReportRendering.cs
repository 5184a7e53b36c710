// Stand-in for the 2008 reporting server's runtime types (Microsoft.ReportingServices.OnDemandReportRendering):
// only what the runtime report items call. The server itself is not on these machines.
using System.Collections.Generic;

namespace Microsoft.ReportingServices.OnDemandReportRendering
{
	public interface ICustomReportItem
	{
		void GenerateReportItemDefinition(CustomReportItem customReportItem);

		void EvaluateReportItemInstance(CustomReportItem customReportItem);
	}

	/// <summary>
	/// A property's design value: an expression, or a literal.
	/// </summary>
	public class ReportVariantProperty
	{
		public bool IsExpression { get; set; }

		public object Value { get; set; }
	}

	public class CustomPropertyInstance
	{
		public object Value { get; set; }
	}

	public class CustomProperty
	{
		public ReportVariantProperty Value { get; } = new ReportVariantProperty();

		/// <summary>
		/// The evaluated value, for an expression.
		/// </summary>
		public CustomPropertyInstance Instance { get; } = new CustomPropertyInstance();
	}

	/// <summary>
	/// The item's properties by name; a missing one is null.
	/// </summary>
	public class CustomPropertyCollection
	{
		private readonly Dictionary<string, CustomProperty> properties = new Dictionary<string, CustomProperty>();

		/// <summary>
		/// A literal property.
		/// </summary>
		public void Add(string name, object value)
		{
			CustomProperty property = new CustomProperty();
			property.Value.Value = value;
			properties[name] = property;
		}

		public CustomProperty this[string name]
		{
			get
			{
				CustomProperty property;
				return properties.TryGetValue(name, out property) ? property : null;
			}
		}
	}

	public class ReportItem
	{
		public string Name { get; set; }
	}

	public class ImageInstance
	{
		public byte[] ImageData { get; set; }
	}

	public class Image : ReportItem
	{
		public ImageInstance ImageInstance { get; } = new ImageInstance();
	}

	public class CustomReportItem : ReportItem
	{
		public CustomPropertyCollection CustomProperties { get; } = new CustomPropertyCollection();

		public ReportItem GeneratedReportItem { get; private set; }

		/// <summary>
		/// Makes the generated item an image.
		/// </summary>
		public void CreateCriImageDefinition()
		{
			GeneratedReportItem = new Image { Name = Name };
		}
	}
}
