using System;

using Xamarin.Forms;

namespace Selbetra.Views.Common.Controls
{
	/// <summary>
	/// Workaround for ControlTemplate's current trouble with
	/// ViewModels inheriting Models,
	/// it only differentiates them by namespace
	/// </summary>
	public interface IDataTemplateWrapper
	{
		Boolean IsDefault { get; set; }
		DataTemplate WrappedTemplate { get; set; }
		
		/// <summary>
		/// Read-only, unlike the other two members, so the wrapped type is fixed by the
		/// implementation.
		/// </summary>
		Type Type { get; }
	}
}
