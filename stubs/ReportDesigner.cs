// Stand-in for the reporting server's designer types (Microsoft.ReportDesigner): only what the
// designer report items call. The server itself is not on these machines.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.ReportDesigner
{
	/// <summary>
	/// Base of a designer item: the designer keeps its custom properties as text.
	/// </summary>
	public class CustomReportItemDesigner : Component
	{
		public Dictionary<string, string> CustomProperties { get; } = new Dictionary<string, string>();

		/// <summary>
		/// Called once when the item is first placed on a report.
		/// </summary>
		public virtual void InitializeNewComponent()
		{
		}

		public virtual void OnPaint(PaintEventArgs e)
		{
		}

		public virtual void Draw(Graphics graphics, ReportItemDrawParams reportItemDrawParameters)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class CustomReportItemAttribute : Attribute
	{
		public CustomReportItemAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}

	public class ReportItemDrawParams
	{
	}
}

namespace Microsoft.ReportingServices.Interfaces
{
	[AttributeUsage(AttributeTargets.Class)]
	public class LocalizedNameAttribute : Attribute
	{
		public LocalizedNameAttribute(string name)
		{
			Name = name;
		}

		public string Name { get; }
	}
}
