using System;
using System.Windows.Forms;

namespace statistics.UserControls
{
	/// <summary>
	/// Delegate for button push event handling for the individual filter controls
	/// </summary>
	/// <param name="sender">Control that the event is for</param>
	/// <param name="buttonState">Button state</param>
	public delegate void ButtonPushedEventHandler(Object sender, ButtonState buttonState, bool displayTextBox);
	
	/// <summary>
	/// Delegate for button push event handling for the individual filter controls VULNERABILITY_LEVEL clear button.
	/// </summary>
	/// <param name="sender">Control that the event is for</param>
	public delegate void ClearPushedEventHandler(Object sender, bool hideTextBox);

	/// <summary>
	/// Delegate for filter selected index or filter text changed event
	/// </summary>
	/// <param name="sender">Control that the event is for</param>
	public delegate void FilterChangedEventHandler(Object sender);

	/// <summary>
	/// Delegate for header truncated event
	/// </summary>
	/// <param name="sender">Control that the event is for</param>
	/// <param name="showFull">Whether the header is shown in full</param>
	public delegate void HeaderSizeChangedEventHandler(Object sender, bool showFull);

	/// <summary>
	/// Delegate which is raised when a sort is requested for a column header
	/// </summary>
	/// <param name="sender">Control that the event is for</param>
	public delegate void SortRequestedEventHandler(Object sender);
}
