/*
 * Shape choices for views: box, circle, or circle indicator.
 */
namespace Selbetra.Views
{
	public enum ShapeType { Box, Circle, CircleIndicator }
}
