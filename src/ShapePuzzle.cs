using System.Collections.Generic;
using Commons.Entities.Sprites;

namespace Commons.Entities
{
	/// <summary>
	/// A puzzle piece, or an outline (IsHighlight) that pieces snap onto.
	/// </summary>
	public class ShapePuzzle : Sprite
	{
		public bool Snapped;
		public bool CanBeDraggedWhenSnapped;
		public bool IsHighlight;
		// The outline matched last while dragging or on the drop; it stays set when the piece moves away.
		public ShapePuzzle Highlight;
		public List<ShapePuzzle> Highlights;

		public bool HighlightPossible
		{
			get
			{
				return Highlights != null;
			}
		}
	}
}
