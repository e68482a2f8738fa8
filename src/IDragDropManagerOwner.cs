/*
 * Callbacks a drag-drop manager makes while dragging and on each drop.
 */
using Commons.Entities.Sprites;

namespace Commons.Components
{
	public interface IDragDropManagerOwner<T>
		where T : Sprite
	{
		void ShowDraggingFeedback(Sprite dragged);

		void HandleDrop();
	}
}
