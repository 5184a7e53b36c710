// Stand-in for the 2005 reporting server's runtime types (Microsoft.ReportingServices.ReportRendering):
// only what the runtime report items call. The server itself is not on these machines.
using System.Collections.Generic;

namespace Microsoft.ReportingServices.ReportRendering
{
	public interface ICustomReportItem
	{
		ChangeType Process();

		Action Action { get; }

		CustomReportItem CustomItem { set; }

		ReportItem RenderItem { get; }
	}

	public enum ChangeType
	{
		None,
		ImageDataOnly,
		NewItem
	}

	public class Action
	{
	}

	public class CustomProperty
	{
		public CustomProperty(string name, object value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; }

		public object Value { get; }
	}

	/// <summary>
	/// The item's properties by name; a missing one is null.
	/// </summary>
	public class CustomPropertyCollection
	{
		private readonly Dictionary<string, CustomProperty> properties = new Dictionary<string, CustomProperty>();

		public void Add(string name, object value)
		{
			properties[name] = new CustomProperty(name, value);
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
		public ReportItem(string name, string id)
		{
			Name = name;
			ID = id;
		}

		public string Name { get; }

		public string ID { get; }
	}

	public class CustomReportItem : ReportItem
	{
		public CustomReportItem(string name, string id) : base(name, id)
		{
		}

		public CustomPropertyCollection CustomProperties { get; } = new CustomPropertyCollection();
	}

	public class ImageMapAreasCollection
	{
		/// <summary>
		/// In this stub Count is always 0, because no areas can be added. The server's collection
		/// counts the image map's areas.
		/// </summary>
		public int Count { get; }
	}

	public class Image : ReportItem
	{
		public enum Sizings
		{
			AutoSize,
			Fit,
			FitProportional,
			Clip
		}

		public Image(string name, string id) : base(name, id)
		{
		}

		public byte[] ImageData { get; set; }

		public string MIMEType { get; set; }

		public Sizings Sizing { get; set; }

		public ImageMapAreasCollection ImageMap { get; set; }
	}
}
