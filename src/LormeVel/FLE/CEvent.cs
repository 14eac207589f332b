/*
 * Declares two callback shapes, one without arguments and one taking a CEvent, and an empty CEvent
 * class.
 */
namespace LormeVel.FLE
{
	public delegate void EventHandlerFunction ();
	public delegate void DataEventHandlerFunction (CEvent e);

	public class CEvent
	{
	}
}
